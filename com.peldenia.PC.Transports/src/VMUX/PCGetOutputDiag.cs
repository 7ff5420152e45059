/*
 * Requests output diagnostics for a group or single output in DataLow, with State cleared and
 * Extended choosing the fault-information type; PCTransport answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetOutputDiag : TransportReplyDialog
    {
        public PCGetOutputDiag(bool faultInfoType, byte outputGroupOrNumber)
            : base(CommandValue.PC_GET_OUTPUT_DIAG)
        {
            State = false;
            Extended = faultInfoType;
            DataLow = outputGroupOrNumber;
        }
    }
}

/*
 * Requests output status for the group in DataLow, with State cleared and Extended choosing the
 * output state type; PCTransport answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetOStatus : TransportReplyDialog
    {
        public PCGetOStatus(bool outStateType, byte outputGroup)
            : base(CommandValue.PC_GET_OSTATUS)
        {
            State = false;
            Extended = outStateType;
            DataLow = outputGroup;
        }
    }
}

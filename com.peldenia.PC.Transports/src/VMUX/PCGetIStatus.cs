/*
 * Requests the status of the input group in DataLow, with State cleared and Extended carrying the
 * auto-update flag; PCTransport answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetIStatus : TransportReplyDialog
    {
        public PCGetIStatus(bool autoUpdate, byte inputGroup)
            : base(CommandValue.PC_GET_ISTATUS)
        {
            State = false;
            Extended = autoUpdate;
            DataLow = inputGroup;
        }
    }
}

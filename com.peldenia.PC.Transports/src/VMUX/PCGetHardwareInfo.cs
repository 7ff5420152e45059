/*
 * Requests one hardware information item, identified in DataLow, with State set; any PCTransport
 * reply answers it.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetHardwareInfo : TransportReplyDialog
    {
        public PCGetHardwareInfo(byte infoId)
            : base(CommandValue.PC_GET_HARDWARE_INFO)
        {
            State = true;
            DataLow = infoId;
        }
    }
}

/*
 * Requests flash data at a one-byte address carried in DataLow; any PCTransport reply answers it.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetFlashData : TransportReplyDialog
    {
        public PCGetFlashData(byte flashAddress)
            : base(CommandValue.PC_GET_FLASH_DATA)
        {
            DataLow = flashAddress;
        }
    }
}

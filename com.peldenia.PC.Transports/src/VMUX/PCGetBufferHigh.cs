/*
 * Sends a data-free PC_GET_BUFFER_HIGH request that any PCTransport reply answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetBufferHigh : TransportReplyDialog
    {
        public PCGetBufferHigh()
            : base(CommandValue.PC_GET_BUFFER_HIGH)
        {
        }
    }
}

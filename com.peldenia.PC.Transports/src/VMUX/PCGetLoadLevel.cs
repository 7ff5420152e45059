/*
 * Sends a data-free PC_GET_LOAD_LEVEL request answered by any PCTransport reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetLoadLevel : TransportReplyDialog
    {
        public PCGetLoadLevel()
            : base(CommandValue.PC_GET_LOAD_LEVEL) { }
    }
}

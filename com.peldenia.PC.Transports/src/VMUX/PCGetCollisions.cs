/*
 * Sends a data-free PC_GET_COLLISIONS request answered by any PCTransport reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetCollisions : TransportReplyDialog
    {
        public PCGetCollisions()
            : base(CommandValue.PC_GET_COLLISIONS)
        {
        }
    }
}

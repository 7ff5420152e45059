/*
 * Sends a data-free PC_GET_VOLTAGE request answered by any PCTransport reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetVoltage : TransportReplyDialog
    {
        public PCGetVoltage()
            : base(CommandValue.PC_GET_VOLTAGE) { }
    }
}

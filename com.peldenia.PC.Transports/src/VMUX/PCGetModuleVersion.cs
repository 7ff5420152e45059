/*
 * Asks for a module's version with DataLow fixed at zero, and turns any PCTransport reply into a
 * PCGetModuleVersionReply kept in its own Reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetModuleVersion : VMUXDialogBase
    {
        private const byte SBI_MODULE = 0x00;

        private IMessage _reply = null;
        public override IMessage Reply
        {
            get
            {
                return _reply;
            }
        }

        public PCGetModuleVersion() 
            : base(CommandValue.PC_GET_MODULE_VERSION)
        {
            DataLow = SBI_MODULE;
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCTransport)
            {
                // The wrapper shares the transport's byte list, so both objects read the same
                // frame.
                _reply = new PCGetModuleVersionReply((PCTransport)msg);
                return IsReplyResult.YES;
            }
            else return IsReplyResult.NO;
        }
    }
}

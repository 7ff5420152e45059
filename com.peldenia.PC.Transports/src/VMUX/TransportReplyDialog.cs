/*
 * Base for requests answered by any PCTransport frame; no content is compared, so a transport
 * reply completes the dialog and the base Reply exposes it.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public abstract class TransportReplyDialog : VMUXDialogBase
    {
        public TransportReplyDialog(CommandValue command)
            : base(command)
        {

        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCTransport)
                return IsReplyResult.YES;
            else
                return IsReplyResult.NO;
        }
    }
}

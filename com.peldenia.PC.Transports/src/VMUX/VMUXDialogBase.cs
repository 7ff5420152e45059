/*
 * Adds reply matching to an outgoing message: IsReply passes each VMUX frame to the subclass test
 * and records it when the answer is YES or WAIT, leaving the previous reply in place on NO, so a
 * later YES replaces a WAIT.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public abstract class VMUXDialogBase : VMUXMessageBase, IDialog
    {
        public VMUXDialogBase(CommandValue command)
            : base(command)
        {
            
        }

        private VMUXMessageBase _reply = null;

        /// <summary>
        /// Subclasses that build their own reply object override this, which hides the recorded raw
        /// frame.
        /// </summary>
        public virtual IMessage Reply 
        {
            get { return _reply; }
        }

        protected abstract IsReplyResult IsReplyImplementation(VMUXMessageBase msg);

        public IsReplyResult IsReply(IMessage msg)
        {
            if (msg is VMUXMessageBase)
            {
                IsReplyResult result = IsReplyImplementation((VMUXMessageBase)msg);
                if (result == IsReplyResult.YES || result == IsReplyResult.WAIT)
                    _reply = (VMUXMessageBase)msg;
                return result;
            }
            else return IsReplyResult.NO;
        }
    }
}

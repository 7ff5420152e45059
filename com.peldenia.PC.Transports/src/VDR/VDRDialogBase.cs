/*
 * Base for request messages that expect a reply. IsReply considers a message whose sequence number
 * equals this one's, or any Nack, and asks the IsReplyImplementation hook whether it answers. It
 * stores the message as the reply on YES or WAIT and returns NO for anything else. Subclasses
 * override the hook to inspect or wrap the reply.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public abstract class VDRDialogBase : VDRMessageBase, IDialog
    {
        #region Fields

        private VDRMessageBase _reply = null;

        #endregion

        #region Public Methods

        public VDRDialogBase(CommandValue command)
            : base(command)
        {
        }

        public VDRDialogBase(IList<byte> uninitializedBytes, CommandValue command)
            : base(uninitializedBytes, command)
        {
        }

        #endregion

        #region IDialog Members

        public virtual IMessage Reply
        {
            get 
            {
                return _reply;
            }
        }


        protected virtual IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            // By default every candidate that passed the sequence-number check is accepted.
            return IsReplyResult.YES;
        }

        public IsReplyResult IsReply(IMessage msg)
        {
            if ((msg is VDRMessageBase && ((VDRMessageBase)msg).SequenceNumber == SequenceNumber) 
                || msg is Nack)
            {
                IsReplyResult isReply = IsReplyImplementation((VDRMessageBase)msg);
                if(isReply == IsReplyResult.YES||isReply == IsReplyResult.WAIT)
                    _reply = (VDRMessageBase)msg;
                return isReply;
            }
            else return IsReplyResult.NO;
        }
        #endregion
    }
}

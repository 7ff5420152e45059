/*
 * Builds a GET_VERSION dialog with an empty payload; an accepted reply is wrapped as a
 * GetVersionReply, which Reply returns.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetVersion : VDRDialogBase
    {
        #region Fields

        private GetVersionReply _reply = null;

        #endregion

        #region Public Methods

        public GetVersion()
            : base(CommandValue.GET_VERSION)
        {
        }
        #endregion

        #region IDialog Members

        public override IMessage Reply
        {
            get
            {
                return _reply;
            }
        }

        /// <summary>
        /// Only a YES from the base check builds the wrapper; the result is still returned so the
        /// base stores the raw message.
        /// </summary>
        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetVersionReply(msg);
            return isReply;
        }

        #endregion
    }
}

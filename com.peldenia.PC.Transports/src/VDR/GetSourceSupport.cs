/*
 * Builds a GET_SOURCE_SUPPORT dialog; each reply accepted with YES is wrapped as a
 * GetSourceSupportResponse for Reply.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetSourceSupport : VDRDialogBase
    {
        #region Fields

        private GetSourceSupportResponse _reply = null;

        #endregion

        #region Public Methods

        public GetSourceSupport()
            : base(CommandValue.GET_SOURCE_SUPPORT)
        {
        }
        #endregion

        #region IDialog Members

        /// <summary>
        /// Hides the base reply so callers receive the typed response; it stays null until IsReply
        /// accepts a message with YES.
        /// </summary>
        public override IMessage Reply
        {
            get
            {
                return _reply;
            }
        }

        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetSourceSupportResponse(msg);
            return isReply;
        }

        #endregion
    }
}

/*
 * Builds a GET_RECORD_SUPPORT dialog; an accepted reply is wrapped in a GetRecordSupportResponse,
 * which Reply returns.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetRecordSupport : VDRDialogBase
    {
        #region Fields

        private GetRecordSupportResponse _reply = null;
        #endregion

        #region Public Methods

        public GetRecordSupport() : base(CommandValue.GET_RECORD_SUPPORT)
        {
        }
        #endregion

        #region IDialog Members

        /// <summary>
        /// Overrides the base reply so callers get the typed response; it stays null until IsReply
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
            if (isReply == IsReplyResult.YES) _reply = new GetRecordSupportResponse(msg);
            return isReply;
        }

        #endregion
    }
}

/*
 * Builds a GET_DATE_TIME dialog with an empty payload; an accepted reply is wrapped as a
 * GetDateTimeResponse for callers to read through Reply.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetDateTime : VDRDialogBase
    {
        #region Fields

        private GetDateTimeResponse _reply = null;
        #endregion

        #region Public Methods

        public GetDateTime()
            : base(CommandValue.GET_DATE_TIME)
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
        /// IsReply calls this only after the sequence number matched; only a YES from the base
        /// check builds the wrapper, so Reply stays null otherwise.
        /// </summary>
        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetDateTimeResponse(msg);
            return isReply;
        }

        #endregion
    }
}

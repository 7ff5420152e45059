/*
 * Builds a GET_SEAT_CONFIG dialog with an empty payload; its accepted reply is wrapped in a
 * GetSeatConfigResponse returned by Reply.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetSeatConfig : VDRDialogBase
    {
        #region Fields

        private GetSeatConfigResponse _reply = null;

        #endregion

        #region Public Methods

        public GetSeatConfig()
            : base(CommandValue.GET_SEAT_CONFIG)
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
        /// The base check decides acceptance; only on YES is a new wrapper built, replacing any
        /// earlier one if several replies are accepted.
        /// </summary>
        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetSeatConfigResponse(msg);
            return isReply;
        }

        #endregion
    }
}

/*
 * Builds a GET_DATA_RANGE dialog; when the base accepts a received message as its reply, it is
 * wrapped in a GetDataRangeResponse that Reply then returns.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetDataRange : VDRDialogBase
    {
        #region Fields

        private GetDataRangeResponse _reply = null;

        #endregion

        #region Public Methods

        public GetDataRange()
            : base(CommandValue.GET_DATA_RANGE)
        {
        }
        #endregion

        #region IDialog Members

        /// <summary>
        /// Returns the typed wrapper instead of the raw message the base stores; null until an
        /// accepted reply arrives.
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
            if(isReply == IsReplyResult.YES) _reply = new GetDataRangeResponse(msg);
            return isReply;
        }

        #endregion
    }
}

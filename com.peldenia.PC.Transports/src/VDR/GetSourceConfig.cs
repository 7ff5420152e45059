/*
 * Builds a GET_SOURCE_CONFIG dialog with no payload; an accepted reply is wrapped in a
 * GetSourceConfigResponse, which Reply returns.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetSourceConfig : VDRDialogBase
    {
        #region Fields

        private GetSourceConfigResponse _reply = null;

        #endregion

        #region Public Methods

        public GetSourceConfig()
            : base(CommandValue.GET_SOURCE_CONFIG)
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
        /// Runs after IsReply matched the sequence number; only a YES result builds the wrapper,
        /// and the result is returned so the base can store the message.
        /// </summary>
        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetSourceConfigResponse(msg);
            return isReply;
        }

        #endregion
    }
}

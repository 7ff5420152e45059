/*
 * Builds a GET_FRIENDLY_NAME dialog with no payload and keeps its accepted reply as a
 * GetFriendlyNameResponse, exposed through Reply.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetFriendlyName : VDRDialogBase
    {
        #region Fields

        private GetFriendlyNameResponse _reply = null;

        #endregion

        #region Public Methods

        public GetFriendlyName()
            : base(CommandValue.GET_FRIENDLY_NAME)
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
        /// Runs after IsReply's sequence-number check; the wrapper is built only on YES, and the
        /// result is passed back unchanged so the base still stores the raw message.
        /// </summary>
        protected override IsReplyResult IsReplyImplementation(VDRMessageBase msg)
        {
            IsReplyResult isReply = base.IsReplyImplementation(msg);
            if (isReply == IsReplyResult.YES) _reply = new GetFriendlyNameResponse(msg);
            return isReply;
        }

        #endregion
    }
}

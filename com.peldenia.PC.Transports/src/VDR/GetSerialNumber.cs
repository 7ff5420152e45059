/*
 * Builds a GET_SERIAL_NUMBER dialog; an accepted reply is wrapped as a GetSerialnumberResponse and
 * exposed through Reply.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetSerialNumber : VDRDialogBase
    {
        #region Fields

        private GetSerialnumberResponse _reply = null;

        #endregion

        #region Public Methods

        public GetSerialNumber()
            : base(CommandValue.GET_SERIAL_NUMBER)
        {
        }
        #endregion

        #region IDialog Members

        /// <summary>
        /// Returns the typed wrapper rather than the raw message held by the base; null until a
        /// reply has been accepted with YES.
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
            if (isReply == IsReplyResult.YES) _reply = new GetSerialnumberResponse(msg);
            return isReply;
        }

        #endregion
    }
}

/*
 * Builds a GET_SIGNATURE dialog; with no override, Reply returns the raw accepted message.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class GetSignature : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public GetSignature()
            : base(CommandValue.GET_SIGNATURE)
        {
        }
        #endregion
    }
}

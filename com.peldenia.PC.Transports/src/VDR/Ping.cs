/*
 * Builds a PING dialog with an empty payload; Reply returns whatever message is accepted.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class Ping : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public Ping(): base(CommandValue.PING)
        {
        }

        #endregion
    }
}

/*
 * Builds a CHANGE_PASSWORD dialog whose whole payload is the new password hash.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class ChangePassword : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public ChangePassword(IList<byte> passwordHash)
            : base(CommandValue.CHANGE_PASSWORD)
        {
            PasswordHash = passwordHash;
        }

        /// <summary>
        /// Reads and writes Data directly, so the list passed in is what gets sent, not a copy.
        /// </summary>
        public IList<byte> PasswordHash
        {
            get
            {
                return Data;
            }
            set
            {
                Data = value;
            }
        }

        #endregion
    }
}

/*
 * Builds an AUTH_REQUEST dialog whose whole payload is the given password hash.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class AuthRequest : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public AuthRequest(IList<byte> passwordHash)
            : base(CommandValue.AUTH_REQUEST)
        {
            PasswordHash = passwordHash;
        }

        /// <summary>
        /// Reads and writes Data directly, so the caller's list becomes the payload itself and
        /// later edits to it change what is sent.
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

/*
 * Builds a SET_FRIENDLY_NAME dialog whose payload is the name encoded with ASCIIEncoding, one byte
 * per character.
 */
using System;
using System.Text;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    public class SetFriendlyName : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public SetFriendlyName(String friendlyName)
            : base(CommandValue.SET_FRIENDLY_NAME)
        {
            FriendlyName = friendlyName;
        }

        #region Properties
        public string FriendlyName
        {
            get
            {
                return ANSI_ENCODER.GetString(Data.ToArray());
            }
            set
            {
                // Replaces Data with a new array sized to the encoded name; a null name throws
                // ArgumentNullException.
                Data = ANSI_ENCODER.GetBytes(value);
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Builds an ERROR message, either outbound with an empty payload and an auto-assigned sequence
 * number, or from received, validated frame bytes.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class Error : VDRMessageBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public Error()
            : base(CommandValue.ERROR)
        {

        }

        internal Error(IList<byte> bytes)
            : base(bytes)
        {
        }

        #endregion
    }
}

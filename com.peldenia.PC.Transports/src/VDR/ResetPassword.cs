/*
 * Builds a RESET_PASSWORD dialog whose payload is a serial number encoded with ASCIIEncoding, one
 * byte per character.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    public class ResetPassword : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        /// <summary>
        /// The array is sized from the encoded byte count first, so the constructor body can copy
        /// the encoded bytes into it.
        /// </summary>
        public ResetPassword(string serialNumber)
            : base(new byte[ANSI_ENCODER.GetByteCount(serialNumber)], CommandValue.RESET_PASSWORD)
        {
            ANSI_ENCODER.GetBytes(serialNumber).CopyTo((byte[])Data, 0);
        }

        public string SerialNumber
        {
            get
            {
                return ANSI_ENCODER.GetString(Data.ToArray());
            }
        }

        #endregion
    }
}

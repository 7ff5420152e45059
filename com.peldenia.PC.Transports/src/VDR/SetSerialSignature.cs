/*
 * Builds a SET_SERIAL_SIGNATURE dialog whose payload is a 128-byte signature followed by the
 * ASCII-encoded serial number.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    public class SetSerialSignature : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        /// <summary>
        /// A signature shorter than 128 bytes leaves zero padding before the serial number, which
        /// always starts at offset 128.
        /// </summary>
        public SetSerialSignature(string serialNumber, IList<byte> signature)
            : base(new byte[128 + ANSI_ENCODER.GetByteCount(serialNumber)], CommandValue.SET_SERIAL_SIGNATURE)
        {
            signature.CopyTo((byte[])Data, 0);
            ANSI_ENCODER.GetBytes(serialNumber).CopyTo((byte[])Data, 128);
        }

        #region Properties
        public string SerialNumber
        {
            get
            {
                // Everything past byte 128 is the serial number; Signature takes the first 128.
                return ANSI_ENCODER.GetString(Data.Skip(128).ToArray());
            }
        }
        public IList<byte> Signature
        {
            get
            {
                return Data.Take(128).ToArray();
            }
        }
        #endregion
        #endregion
    }
}

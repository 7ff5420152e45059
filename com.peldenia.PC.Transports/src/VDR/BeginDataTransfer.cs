/*
 * Builds a BEGIN_DATA_TRANSFER dialog whose 8-byte payload holds two 4-byte encoded times: Begin
 * in bytes 0–3, End in bytes 4–7.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    public class BeginDataTransfer : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        /// <summary>
        /// The base is given a fixed 8-byte array, which the setters copy into; their (byte[])
        /// casts rely on Data staying that array.
        /// </summary>
        public BeginDataTransfer(DateTime begin, DateTime end)
            : base(new byte[8],CommandValue.BEGIN_DATA_TRANSFER)
        {
            Begin = begin;
            End = end;
        }

        #region Properties
        public DateTime Begin
        {
            get
            {
                return DateTimeExtensions.FromVDREncoding(Data);
            }
            set
            {
                DateTimeExtensions.ToVDREncoding(value).CopyTo((byte[])Data, 0);
            }
        }

        public DateTime End
        {
            get
            {
                // Skips indices 0–3 so decoding starts at byte 4.
                return DateTimeExtensions.FromVDREncoding(Data.SkipWhile((byte val, int index) => index <= 3).ToArray());
            }
            set
            {
                DateTimeExtensions.ToVDREncoding(value).CopyTo((byte[])Data, 4);
            }
        }

        #endregion
        #endregion
    }
}

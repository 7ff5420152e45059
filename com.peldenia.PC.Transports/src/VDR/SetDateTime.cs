/*
 * Builds a SET_DATE_TIME dialog whose 4-byte payload is the encoded time, read and written in
 * place through Value.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class SetDateTime : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        /// <summary>
        /// Data must stay this 4-byte array, since the setter casts it to byte[] and copies at
        /// offset 0.
        /// </summary>
        public SetDateTime(DateTime value)
            : base(new byte[4], CommandValue.SET_DATE_TIME)
        {
            Value = value;
        }

        #region Properties

        public DateTime Value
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
        #endregion
        #endregion
    }
}

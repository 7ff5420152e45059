/*
 * Converts DateTime to and from a 4-byte big-endian count of whole seconds since BASE_DATE, the
 * time format the message payloads use.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public static class DateTimeExtensions
    {
        #region Fields

        private static readonly DateTime BASE_DATE = new DateTime(2000, 1, 1);
        private const byte BYTE_MASK = 0xFF;

        #endregion

        #region Public Methods

        public static byte[] ToVDREncoding(this DateTime dateTime)
        {
            TimeSpan diff = dateTime - BASE_DATE;
            // Fractional seconds are truncated before the four bytes are taken high byte first.
            int secs = (int)diff.TotalSeconds;

            return new byte[]{
                (byte)(secs >> 24),
                (byte)(secs >> 16 & BYTE_MASK),
                (byte)(secs >> 8 & BYTE_MASK),
                (byte)(secs & BYTE_MASK)
            };
        }

        public static DateTime FromVDREncoding(this IList<byte> vdrenc)
        {
            // Only the first four entries are read, so a longer payload can be passed whole.
            uint secs = ((uint)(vdrenc[0])) << 24;
            secs |= ((uint)(vdrenc[1])) << 16;
            secs |= ((uint)(vdrenc[2])) << 8;
            secs |= (uint)(vdrenc[3]);

            // An all-zero field maps to DateTime.MinValue, not BASE_DATE; 00 00 00 3C gives
            // BASE_DATE plus 60 seconds.
            if (secs == 0) return DateTime.MinValue;
            return BASE_DATE.AddSeconds((double)secs);
        }


        #endregion
    }
}

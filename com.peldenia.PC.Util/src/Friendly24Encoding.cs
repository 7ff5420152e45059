namespace com.peldenia.PC.Util {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// uses 24 chars instead of 36, human friendly. note the conversion from bytes to chars will take more characters, but for encoding the
    /// custome numbe to have words like BOOBS into it, you need not allow the vowel "O"
    /// </summary>
    public class Friendly24Encoding : Encoding {
        /// <summary>
        /// 24 symbols: the digits plus 14 letters. A digit's value is its index here, least
        /// significant first.
        /// </summary>
        private static readonly List<Char> _TABLE = new Char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'P', 'Q', 'R', 'W', 'Y' }.ToList();
        private const Byte _BYTE_MASK = (Byte)255;

        #region Encoding
        public override int GetByteCount(char[] chars, int index, int count) {
            Int32 val = ConvertToInt(chars, index, count);

            // Number of bytes needed for the value, e.g. 300 needs 2; 0 needs one.
            if (val == 0) return 1;
            return System.Convert.ToInt32(Math.Floor(Math.Log(val, 256)) + 1);
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex) {
            Int32 val = ConvertToInt(chars, charIndex, charCount);

            // Writes the bytes the value needs, from byteIndex on.
            int byteCount = GetByteCount(chars, charIndex, charCount);
            for (int i = 0; i < byteCount; i++) {
                bytes[byteIndex + i] = (Byte)((val >> (8 * i)) & _BYTE_MASK);
            }
            return byteCount;
        }
        #endregion

        #region Decoding

        public override int GetCharCount(byte[] bytes, int index, int count) {
            // Read unsigned, so a fourth byte of 0x80 or more is a large value, not a negative one.
            UInt32 val = (UInt32)ConvertToInt(bytes, index, count);

            if (val == 0) return 1;
            return System.Convert.ToInt32(Math.Floor(Math.Log(val, 24)) + 1);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex) {
            UInt32 val = (UInt32)ConvertToInt(bytes, byteIndex, byteCount);

            int charCount = GetCharCount(bytes, byteIndex, byteCount);
            for (int i = 0; i < charCount; i++) {
                // Little-endian base 24: 25 becomes '1','1'. The chars the value needs are written
                // from charIndex on.
                chars[charIndex + i] = _TABLE[(int)(val % 24)];
                val /= 24;
            }
            return charCount;
        }

        #endregion

        #region Conversion Utilities
        /// <summary>
        /// A character not in the table throws ArgumentException. Results past Int32 range
        /// throw OverflowException.
        /// </summary>
        private Int32 ConvertToInt(Char[] chars, Int32 index, Int32 count) {
            Int32 val = 0;
            for (int i = 0; i < count; i++) {
                Int32 pos = _TABLE.IndexOf(chars[index + i]);
                if (pos == -1) throw new ArgumentException("'" + chars[index + i] + "' is not a Friendly24 character.", "chars");
                val += System.Convert.ToInt32((pos * Math.Pow(24, i)));
            }
            return val;
        }

        private Int32 ConvertToInt(Byte[] bytes, Int32 index, Int32 count) {
            Int32 val = 0;
            for (int i = 0; i < count; i++) {
                // Little-endian; a fourth byte of 0x80 or more sets the sign bit, so callers read
                // the result unsigned.
                val |= (bytes[i + index] << (8 * i));
            }
            return val;
        }


        #endregion

        #region Getting Limits

        /// <summary>
        /// For 2 chars the largest value is 575, which needs 2 bytes. charCount 0 gives log of 0
        /// and fails.
        /// </summary>
        public override int GetMaxByteCount(int charCount) {
            var maxVal = Math.Pow(24, charCount) - 1;
            return System.Convert.ToInt32(Math.Floor(Math.Log(maxVal, 256)) + 1);
        }

        public override int GetMaxCharCount(int byteCount) {
            var maxVal = Math.Pow(256, byteCount) - 1;
            return System.Convert.ToInt32(Math.Floor(Math.Log(maxVal, 24)) + 1);
        }
        #endregion
    }
}

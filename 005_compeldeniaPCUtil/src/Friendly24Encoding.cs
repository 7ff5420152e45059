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

            // Number of bytes needed for the value, e.g. 300 needs 2. A value of 0 gives Log =
            // -infinity, so the conversion fails.
            return System.Convert.ToInt32(Math.Floor(Math.Log(val, 256)) + 1);
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex) {
            Int32 val = ConvertToInt(chars, charIndex, charCount);

            // Writes as many bytes as the whole array holds, ignoring byteIndex in the bound, so
            // the byteIndex > 0 case runs past the end.
            for (int i = 0; i < bytes.Length; i++) {
                bytes[byteIndex + i] = (Byte)((val >> (8 * i)) & _BYTE_MASK);
            }
            return bytes.Length;
        }
        #endregion

        #region Decoding

        public override int GetCharCount(byte[] bytes, int index, int count) {
            Int32 val = ConvertToInt(bytes, index, count);

            return System.Convert.ToInt32(Math.Floor(Math.Log(val, 24)) + 1);
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex) {
            Int32 val = ConvertToInt(bytes, byteIndex, byteCount);

            for (int i = 0; i < chars.Length; i++) {
                // Little-endian base 24: 25 becomes '1','1'. The whole chars array is filled, so
                // extra slots become '0'.
                chars[charIndex + i] = _TABLE[val % 24];
                val = System.Convert.ToInt32(Math.Floor(val / 24d));
            }
            return chars.Length;
        }

        #endregion

        #region Conversion Utilities
        /// <summary>
        /// A character not in the table gives -1 and makes the sum wrong. Results past Int32 range
        /// throw OverflowException.
        /// </summary>
        private Int32 ConvertToInt(Char[] chars, Int32 index, Int32 count) {
            Int32 val = 0;
            for (int i = 0; i < count; i++) {
                Int32 pos = _TABLE.IndexOf(chars[index + i]);
                val += System.Convert.ToInt32((pos * Math.Pow(24, i)));
            }
            return val;
        }

        private Int32 ConvertToInt(Byte[] bytes, Int32 index, Int32 count) {
            Int32 val = 0;
            for (int i = 0; i < count; i++) {
                // Little-endian; a fourth byte of 0x80 or more makes val negative, and the later %
                // 24 then indexes out of range.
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

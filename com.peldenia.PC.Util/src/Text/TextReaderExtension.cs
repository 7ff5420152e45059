using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace com.peldenia.PC.Util.Text
{
    public static class TextReaderExtension
    {
        /// <summary>
        /// 텍스트 리더에게 violation채크를 함수를 매개변수로 하 주어 그것이 만족될 때 까지 문자열을 읽게 한다.
        /// </summary>
        /// <param name="reader">TextReader 인테페이스를 상속받은 객체.</param>
        /// <param name="violationPredicate">violation채크 함수.</param>
        /// <returns>텍스트 리더가 읽은 문자열</returns>
        public static string ReadTo(this TextReader reader, Func<string, bool> violationPredicate)
        {
            // Reads characters one at a time until the text read so far satisfies the predicate;
            // the character that first satisfies it is left unread in the reader.
            StringBuilder builder = new StringBuilder();
            while(true)
            {
                int cc = reader.Peek();
                // At end of input everything read is returned, even though the predicate was never
                // met.
                if(cc == -1)
                    return builder.ToString();
                builder.Append((char)cc);
                // The predicate sees the text including the peeked character; when it returns
                // true, that character has not been consumed.
                if(violationPredicate(builder.ToString()))
                    break;
                reader.Read();
            }
            // Drops the peeked character so the returned text ends just before it; e.g. input
            // "ab;c" with a predicate that checks for ';' returns "ab" and leaves ";c" in the
            // reader.
            builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }
    }

}

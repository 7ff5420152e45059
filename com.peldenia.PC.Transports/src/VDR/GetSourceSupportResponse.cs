using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetSourceSupport"/> command containing a bitset
    /// of supported VDR source configurations.
    /// </summary>
    public class GetSourceSupportResponse : TransportMessage, IEnumerable<SourceSupportField>
    {
        internal GetSourceSupportResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// One support field per payload byte, made lazily each time the sequence is walked.
        /// </summary>
        public IEnumerator<SourceSupportField> GetEnumerator()
        {
            return Data.Select(value => new SourceSupportField(value)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

using System;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetDataRange"/> command containing the range of data
    /// stored within the VDR's internal memory.
    /// </summary>
    public class GetDataRangeResponse : TransportMessage
    {
        /// <summary>
        /// The constructor keeps a reference to the message's data rather than parsing it, so each
        /// property decodes from those bytes when read.
        /// </summary>
        internal GetDataRangeResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The first record sample time stamp.
        /// </summary>
        public DateTime Begin { get { return Data.FromVDREncoding(); } }

        /// <summary>
        /// The last record sample time stamp.
        /// </summary>
        public DateTime End { get { return Data.Skip(4).ToArray().FromVDREncoding(); } }
    }
}

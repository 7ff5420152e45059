using System.Linq;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// Represents the NonVolatileReadResponse payload. Callers can use its NonVolatileData property
    /// to read back the result of an executed NonVolatileRead operation.
    /// </summary>
    public class NonVolatileReadResponse : TransportMessage
    {
        /// <summary>
        /// The reply reuses the same layout, header first and then the bytes read.
        /// </summary>
        internal NonVolatileReadResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// A new copy is parsed on each read, so changes to it do not reach the response.
        /// </summary>
        public NonVolatileData NonVolatileData { get { return new NonVolatileData(Data.ToArray()); } }
    }
}

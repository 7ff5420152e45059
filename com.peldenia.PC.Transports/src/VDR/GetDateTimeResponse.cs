using System;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetDateTime"/> command containing the VDR's internal time clock setting.
    /// </summary>
    public class GetDateTimeResponse : TransportMessage
    {
        /// <summary>
        /// Keeps the message bytes; Value decodes them on every read, so a short payload fails only
        /// when Value is read.
        /// </summary>
        internal GetDateTimeResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The value of <see cref="DateTime"/> represented by this response
        /// </summary>
        public System.DateTime Value { get { return Data.FromVDREncoding(); } }
    }
}

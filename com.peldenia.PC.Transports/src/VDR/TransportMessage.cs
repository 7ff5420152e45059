/*
 * A TRANSPORT message built either from received, validated frame bytes or empty and outbound,
 * drawing the next shared sequence number; GetVersionReply uses the latter.
 */
using System.Collections.Generic;
using com.peldenia.PC.Util.IEnumerable;


namespace com.peldenia.PC.Transports.VDR
{
    public class TransportMessage : VDRMessageBase
    {
        #region Fields
        #endregion

        #region Public Methods

        internal TransportMessage(IList<byte> bytes)
            : base(bytes)
        {
        }
        internal TransportMessage()
            : base(CommandValue.TRANSPORT)
        {
        }
        #endregion
    }
}

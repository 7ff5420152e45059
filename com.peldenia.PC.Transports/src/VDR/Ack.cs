/*
 * Builds an ACK either outbound, replacing the auto-assigned sequence number with the given one,
 * or from received, validated frame bytes.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class Ack : VDRMessageBase
    {

        #region Public Methods

        public Ack(byte sequenceNumber)
            : base(CommandValue.ACK)
        {
            SequenceNumber = sequenceNumber;
        }

        internal Ack(IList<byte> bytes)
            : base(bytes)
        {
        }

        #endregion
    }
}

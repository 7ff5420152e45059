/*
 * Builds a NACK either outbound, replacing the auto-assigned sequence number with the given one,
 * or from received, validated frame bytes.
 */
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VDR
{
    public class Nack : VDRMessageBase
    {

        #region Public Methods

        public Nack(byte sequenceNumber)
            : base(CommandValue.NACK)
        {
            SequenceNumber = sequenceNumber;
        }

        internal Nack(IList<byte> bytes)
            : base(bytes)
        {
        }

        #endregion
    }
}

/*
 * Wraps a received frame whose command must be PC_ACK, throwing InvalidOperationException
 * otherwise, and reads the node number with DataHigh as the high byte.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCAck : VMUXMessageBase
    {
        internal PCAck(IList<byte> bytes)
            : base(bytes)
        {
            if (this.Command != CommandValue.PC_ACK)
            {
                throw new InvalidOperationException("Attempted to construct a PCAck without a PC_ACK command.");
            }
        }

        public ushort NodeNumber
        {
            get { return JoinShort(DataHigh, DataLow); }
        }
    }
}

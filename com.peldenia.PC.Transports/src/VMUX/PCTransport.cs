/*
 * Wraps a received PC_TRANSPORT frame, the reply every TransportReplyDialog accepts, and exposes
 * both data bytes joined with DataHigh high; other commands throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCTransport : VMUXMessageBase
    {
        internal PCTransport(IList<byte> bytes)
            : base(bytes)
        {
            if (this.Command != CommandValue.PC_TRANSPORT)
            {
                throw new InvalidOperationException("Attempted to construct a PCTransport without a PC_TRANSPORT command.");
            }
        }

        public ushort JoinedData
        {
            get { return JoinShort(DataHigh, DataLow); }
        }
    }
}

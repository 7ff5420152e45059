/*
 * Wraps a received PC_PING_REPLY frame, throwing InvalidOperationException for any other command,
 * and joins the data bytes high first, so 0x01 0x02 gives node 258.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCPingReply : VMUXMessageBase
    {
        internal PCPingReply(byte[] bytes)
            : base(bytes)
        {
            if (this.Command != CommandValue.PC_PING_REPLY)
            {
                throw new InvalidOperationException("Attempted to construct a PCPingReply without a PC_PING_REPLY command.");
            }
        }

        public ushort NodeNumber
        {
            get { return VMUXMessageBase.JoinShort(DataHigh, DataLow); }
        }
    }
}

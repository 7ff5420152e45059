/*
 * Requests a C array entry by 16-bit command number, high byte in DataHigh and low byte in
 * DataLow; PCTransport frames answer.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetCArray : TransportReplyDialog
    {
        public PCGetCArray(UInt16 commandNumber)
            : base(CommandValue.PC_GET_CARRAY)
        {
            byte[] split = SplitShort(commandNumber);
            DataHigh = split[0];
            DataLow = split[1];
        }
    }
}

/*
 * Sends PC_ULDATA with a baud rate in DataLow and completes on any PCAck; BaudRate converts that
 * byte back without checking it is defined.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCULData : VMUXDialogBase
    {
        public PCULData(BaudRate baud)
            :base(CommandValue.PC_ULDATA)
        {
            DataLow = (byte)baud;
        }

        public BaudRate BaudRate
        {
            get { return (BaudRate)Enum.ToObject(typeof(BaudRate), DataLow); }
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCAck)
                return IsReplyResult.YES;
            else return IsReplyResult.NO;
        }
    }
}

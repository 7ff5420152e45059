/*
 * Sends PC_INVALIDATE for a node number with State set, then matches acknowledgements against that
 * node number.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCInvalidate : VMUXDialogBase
    {
        public PCInvalidate(ushort nodeNumber)
            :base(CommandValue.PC_INVALIDATE)
        {
            State = true;
            byte[] data = SplitShort(nodeNumber);
            DataHigh = data[0];
            DataLow = data[1];
        }

        public ushort NodeNumber
        {
            get { return VMUXMessageBase.JoinShort(DataHigh, DataLow); }
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCAck)
            {
                // An ack naming node 12345 gives WAIT, so the base class records it and the dialog
                // stays open; an ack for this node completes it, and any other ack is ignored.
                if (((PCAck)msg).NodeNumber == 12345) return IsReplyResult.WAIT;
                else if (((PCAck)msg).NodeNumber == this.NodeNumber) return IsReplyResult.YES;
                else return IsReplyResult.NO;
            }
            else return IsReplyResult.NO;
        }
    }
}

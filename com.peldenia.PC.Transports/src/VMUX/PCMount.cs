/*
 * Sends PC_MOUNT for a node, with State choosing mount or unmount, and completes on the
 * acknowledgement naming the same node.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCMount : VMUXDialogBase
    {
        public PCMount(bool mount, ushort nodeNumber)
            :base(CommandValue.PC_MOUNT)
        {
            State = mount;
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
                // Node 12345 in an ack gives WAIT instead of a match. Example: mounting node 7
                // completes on an ack carrying 0x00 0x07, while an ack for node 8 gives NO.
                if (((PCAck)msg).NodeNumber == 12345) return IsReplyResult.WAIT;
                else if (((PCAck)msg).NodeNumber == this.NodeNumber) return IsReplyResult.YES;
                else return IsReplyResult.NO;
            }
            else return IsReplyResult.NO;
        }
    }
}

/*
 * Pings a numbered node and completes on the PCPingReply naming that node.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCPing : VMUXDialogBase
    {
        public PCPing(ushort nodeNumber)
            : base(CommandValue.PC_PING)
        {
            byte[] data = SplitShort(nodeNumber);
            DataHigh = data[0];
            DataLow = data[1];
        }

        public ushort NodeNumber
        {
            get { return JoinShort(DataHigh, DataLow); }
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCPingReply)
            {
                // A reply naming node 12345 gives WAIT, which the base class still records as the
                // reply; replies for other nodes are ignored with NO.
                if (((PCPingReply)msg).NodeNumber == 12345) return IsReplyResult.WAIT;
                else if (((PCPingReply)msg).NodeNumber == this.NodeNumber) return IsReplyResult.YES;
                else return IsReplyResult.NO;
            }
            else return IsReplyResult.NO;
        }
    }
}

/*
 * Pings by node type rather than number, carrying the type as one byte in DataLow; any PCPingReply
 * completes it, whatever node it names.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCPingNodeType : VMUXDialogBase
    {
        public PCPingNodeType(NodeType type)
            : base(CommandValue.PC_PING_NODE_TYPE)
        {
            DataLow = (byte)type;
        }

        public NodeType NodeType
        {
            // Enum.ToObject does not check that the byte is a defined NodeType.
            get { return (NodeType)System.Enum.ToObject(typeof(NodeType), DataLow); }
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCPingReply)
                return IsReplyResult.YES;
            else return IsReplyResult.NO;
        }
    }
}

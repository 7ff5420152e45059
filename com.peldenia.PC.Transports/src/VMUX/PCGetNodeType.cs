/*
 * Asks a numbered node for its type and wraps any PCNonDistinctReply into a PCNodeTypeReply held
 * in its own Reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetNodeType : VMUXDialogBase
    {
        private IMessage _reply = null;
        public override IMessage Reply
        {
            get { return _reply; }
        }

        public PCGetNodeType(ushort nodeNumber)
            : base(CommandValue.PC_NODE_TYPE_OR_CLEAR_MESSAGE)
        {
            byte[] data = SplitShort(nodeNumber);
            DataHigh = data[0];
            DataLow = data[1];
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            if (msg is PCNonDistinctReply)
            {
                // A PC_GET_BOOTLOADER_VERSION frame is also a PCNonDistinctReply, but it makes
                // this constructor throw InvalidOperationException out of IsReply.
                _reply = new PCNodeTypeReply((PCNonDistinctReply)msg);
                return IsReplyResult.YES;
            }
            else return IsReplyResult.NO;
        }
    }
}

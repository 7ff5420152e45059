/*
 * Asks a numbered node for its bootloader version and keeps the accepted answer in its own Reply:
 * a direct version reply only when State is set, or any other PCNonDistinctReply rewrapped as a
 * version reply.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetBootloaderVersion : VMUXDialogBase
    {
        private IMessage _reply = null;
        public override IMessage Reply
        {
            get { return _reply; }
        }

        public PCGetBootloaderVersion(ushort nodeNumber)
            : base(CommandValue.PC_GET_BOOTLOADER_VERSION)
        {
            byte[] data = SplitShort(nodeNumber);
            DataHigh = data[0];
            DataLow = data[1];
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg)
        {
            // Must come before the PCNonDistinctReply test, since a version reply is one too and
            // rewrapping it would throw.
            if (msg is PCBootloaderVersionReply)
            {
                if (((PCBootloaderVersionReply)msg).State)
                {
                    _reply = msg;
                    return IsReplyResult.YES;
                }
                else return IsReplyResult.NO;
            }
            else if (msg is PCNonDistinctReply)
            {
                _reply = new PCBootloaderVersionReply((PCNonDistinctReply)msg);
                return IsReplyResult.YES;
            }
            else return IsReplyResult.NO;
        }
    }
}

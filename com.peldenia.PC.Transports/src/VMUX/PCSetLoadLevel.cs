/*
 * One-way message setting the load-shed level, split high byte into DataHigh; it is not a dialog,
 * so no reply is matched.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCSetLoadLevel : VMUXMessageBase
    {
        public PCSetLoadLevel(ushort loadShedLevel)
            : base((CommandValue)0x3A3)
        {
            byte[] split = SplitShort(loadShedLevel);
            DataHigh = split[0];
            DataLow = split[1];
        }
    }
}

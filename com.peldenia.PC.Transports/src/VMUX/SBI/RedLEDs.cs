/*
 * Builds an SBI_RED_LEDS message: allowMix sets Extended, and the 16-bit flags split into DataHigh
 * (high byte) and DataLow (low byte).
 */
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VMUX.SBI
{
    public class RedLEDs : VMUXMessageBase
    {
        public RedLEDs(bool allowMix, LedStateFlags flags)
            : base(CommandValue.SBI_RED_LEDS)
        {
            Extended = allowMix;
            byte[] split = SplitShort((ushort)(flags));
            DataHigh = split[0];
            DataLow = split[1];
        }

    }
}

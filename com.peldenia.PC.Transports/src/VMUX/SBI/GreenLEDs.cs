/*
 * Builds an SBI_GREEN_LEDS message: allowMix sets Extended, and the 16-bit flags split into
 * DataHigh (high byte) and DataLow (low byte).
 */
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VMUX.SBI
{
    public class GreenLEDs : VMUXMessageBase
    {
        public GreenLEDs(bool allowMix, LedStateFlags flags)
            : base(CommandValue.SBI_GREEN_LEDS)
        {
            Extended = allowMix;
            byte[] split = SplitShort((ushort)(flags));
            DataHigh = split[0];
            DataLow = split[1];
        }

    }
}

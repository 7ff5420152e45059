/*
 * Sends a brightness from 0 to 16 in DataLow; a higher value throws ArgumentException before
 * DataLow is set.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX.SBI
{
    public class LEDDim : VMUXMessageBase
    {
        public LEDDim(byte brightness)
            : base((CommandValue)0x03D2)
        {
            if (brightness > 16)
                throw new ArgumentException("LEDDim brightness cannot be higher than 16.");
            DataLow = brightness;
        }
    }
}

/*
 * Builds an SBI_BEEP message whose low data byte encodes the length in seven bits, with bit 7
 * marking a tenths scale.
 */
using System;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VMUX.SBI
{
    public class Beep : VMUXMessageBase
    {
        public Beep(ushort length)
            : base(CommandValue.SBI_BEEP)
        {
            if (length > 1270) throw new ArgumentException("Beep length cannot be higher than 1270.");
            // Up to 127 is sent as is; e.g. 500 becomes 50 | 0x80 = 0xB2.
            if(length <= 127) DataLow = (byte)length;
            else DataLow = (byte)(Convert.ToInt32(Math.Round((double)length/10))|0x80);
        }

    }
}

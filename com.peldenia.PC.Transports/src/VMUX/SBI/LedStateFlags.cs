/*
 * Bit flags for twelve LEDs, one bit per LED starting at bit 0; members combine with |.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX.SBI
{
    [Flags]
    public enum LedStateFlags : ushort
    {
        AllOff = 0x0000,

        One = 0x0001,
        Two = 0x0002,
        Three = 0x0004,
        Four = 0x0008,
        Five = 0x0010,
        Six = 0x0020,
        Seven = 0x0040,
        Eight = 0x0080,
        Nine = 0x0100,
        Ten = 0x0200,
        Eleven = 0x0400,
        Twelve = 0x0800,

        /// <summary>
        /// Equals 0x0FFF, so the top four bits of the ushort belong to no LED.
        /// </summary>
        AllOn = One | Two | Three | Four | Five | Six | Seven | Eight | Nine | Ten | Eleven | Twelve
    };
}

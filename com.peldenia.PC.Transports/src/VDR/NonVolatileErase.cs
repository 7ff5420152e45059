using System;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// Represents the NonVolatileErase operation, which can be used to erase data in the VDR's
    /// non-volatile memory subsystems.
    /// </summary>
    public class NonVolatileErase : VDRDialogBase
    {
        /// <summary>
        /// Sends only the eight-byte header; the size tells the device how many bytes to erase.
        /// </summary>
        public NonVolatileErase(NonVolatileData.NonVolatileDevice device, byte index, UInt32 address, UInt16 size)
            : base(new NonVolatileData(device, index, address, size).Data, CommandValue.NON_VOLATILE_ERASE) { }
    }
}

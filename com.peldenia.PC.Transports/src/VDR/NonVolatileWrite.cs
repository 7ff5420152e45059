using System;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// Represents the NonVolatileWrite operation, which can be used to write data to the VDR's
    /// non-volatile memory subsystems.
    /// </summary>
    public class NonVolatileWrite : VDRDialogBase
    {
        /// <summary>
        /// The payload length becomes DataSize, and the bytes are placed after the eight-byte
        /// header.
        /// </summary>
        public NonVolatileWrite(NonVolatileData.NonVolatileDevice device, byte index, UInt32 address, byte[] payload) : base(new NonVolatileData(device, index, address, payload).Data, CommandValue.NON_VOLATILE_WRITE) { }
    }
}

using System;
using System.Linq;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// Represents the NonVolatileRead operation, which can be used to read data from the VDR's
    /// non-volatile memory subsystems.
    /// </summary>
    public class NonVolatileRead : VDRDialogBase
    {
        /// <summary>
        /// The size in the header asks for that many bytes, and the reply comes back as a
        /// NonVolatileReadResponse.
        /// </summary>
        public NonVolatileRead(NonVolatileData.NonVolatileDevice device, byte index, UInt32 address, UInt16 size)
            : base(new NonVolatileData(device, index, address, size).Data, CommandValue.NON_VOLATILE_READ) { }
    }
}

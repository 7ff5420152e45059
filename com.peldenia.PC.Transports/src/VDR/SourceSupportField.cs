/*
 * Wraps one support byte: bit 6 marks a CAN source, bit 7 a VMUX source, bits 3–0 hold a pin
 * count, and bits 5–4 are kept as given. Each setter changes only its own bits, and GetByte
 * returns the packed byte.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class SourceSupportField
    {
        #region Fields

        public const byte CAN_SOURCE_MASK = 0x40;
        public const byte VMUX_SOURCE_MASK = 0x80;
        public const byte PIN_SOURCE_MASK = 0x0F;

        private byte _value;

        #endregion

        #region Public Methods

        public SourceSupportField(byte value)
        {
            _value = value;
        }

        #region Properties
        public bool IsCanSource
        {
            get
            {
                return (_value & CAN_SOURCE_MASK) == CAN_SOURCE_MASK;
            }
            set
            {
                // Sets or clears only bit 6; e.g. 0x83 set to true gives 0xC3.
                _value = value ? (byte)(_value | CAN_SOURCE_MASK) : (byte)(_value & ~CAN_SOURCE_MASK);
            }
        }

        public bool IsVMUXSource
        {
            get
            {
                return (_value & VMUX_SOURCE_MASK) == VMUX_SOURCE_MASK;
            }
            set
            {
                _value = value ? (byte)(_value | VMUX_SOURCE_MASK) : (byte)(_value & ~VMUX_SOURCE_MASK);
            }
        }

        public byte PinCount
        {
            get
            {
                // The 4-bit field caps the count at 15 pins.
                return (byte)(_value & PIN_SOURCE_MASK);
            }
            set
            {
                // Counts above 15 keep only their low nibble; e.g. 18 stores 2.
                _value = (byte)((_value & ~PIN_SOURCE_MASK) | (value & PIN_SOURCE_MASK));
            }
        }
        #endregion

        #region Static Methods
        public byte GetByte()
        {
            return _value;
        }
        #endregion

        #endregion

        #region Private Methods

        #endregion
    }
}

/*
 * Packs one pin's settings into a single byte: bit 7 is the switch type, bits 6–5 the polarity,
 * bits 3–0 the location, and bit 4 is kept as given. Each setter clears its own field and ORs in
 * the new value, so the other bits survive, and GetByte returns the packed byte for SourceConfig
 * to send.
 */
namespace com.peldenia.PC.Transports.VDR
{
    public class PinConfiguration
    {
        #region Fields

        public enum PinPolarity : byte
        {
            /// <summary>
            /// Polarity values are already shifted into bits 6–5, so they are masked in place
            /// rather than shifted.
            /// </summary>
            GROUND              =0x20,
            BATTERY             =0x40,
            GROUND_OR_BATTERY   =0x60
        }

        public enum PinSwitchType : byte
        {
            NO  =0x00,
            NC  =0x80
        }

        public enum PinLocation : byte
        {
            /// <summary>
            /// Locations fit the low nibble; A3 is 0x0F, the largest value it holds.
            /// </summary>
            B1          =0x01,
            B2          =0x02,
            B3          =0x03,
            B4          =0x04,
            B5          =0x05,
            B6          =0x06,
            B7          =0x07,
            B8          =0x08,
            B9          =0x09,
            B10         =0x0A,
            B11         =0x0B,
            B12         =0x0C,
            A1          =0x0D,
            A2          =0x0E,
            A3          =0x0F
        }

        private byte _value;

        #endregion

        #region Public Methods

        public PinConfiguration(byte value)
        {
            _value = value;
        }

        #region Properties

        public PinSwitchType SwitchType
        {
            get
            {
                return (PinSwitchType)(byte)(_value & 0x80);
            }
            set
            {
                // E.g. _value 0x25 (GROUND, B5) set to NC gives 0xA5.
                _value = (byte)((_value & ~0x80) | ((byte)value & 0x80));
            }
        }

        public PinPolarity Polarity
        {
            get
            {
                // A byte with both polarity bits clear yields 0, which has no named value.
                return (PinPolarity)(byte)(_value & 0x60);
            }
            set
            {
                _value = (byte)((_value & ~0x60) | ((byte)value & 0x60));
            }
        }

        public PinLocation Location
        {
            get
            {
                return (PinLocation)(byte)(_value & 0x0F);
            }
            set
            {
                _value = (byte)((_value & ~0x0F) | ((byte)value & 0x0F));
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

/*
 * Holds a list of seat bytes and converts it to and from the seat-config payload. FromDataBytes
 * wraps each received byte in a Seat and GetBytes flattens the seats back to bytes. Each Seat
 * packs a normal flag in bit 7, a polarity in bits 6–5 and a source in bits 4–0 of one byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    public class SeatConfigData
    {
        #region Fields

        IList<Seat> _data;

        #endregion

        #region Public Methods

        public SeatConfigData(IList<Seat> data)
        {
            _data = data;
        }

        private SeatConfigData() { }

        #region Properties

        public IList<Seat> Seats
        {
            get
            {
                return _data;
            }
        }
        #endregion

        #region Static Methods

        public static SeatConfigData FromDataBytes(IList<byte> data)
        {
            SeatConfigData seatConfig = new SeatConfigData();

            // The array is fixed at 28 entries: a shorter payload leaves the later entries null,
            // and more than 28 bytes throws IndexOutOfRangeException.
            seatConfig._data = new Seat[28];
            for (int i = 0; i < data.Count; ++i)
            {
                seatConfig._data[i] = new Seat(data[i]);
            }
            return seatConfig;
        }

        #endregion

        #endregion

        #region Private Methods
        public IList<byte> GetBytes()
        {
            // Emits one byte per seat, in list order.
            return _data.Select((Seat seat) => seat.Data).ToArray();
        }
        #endregion

        #region Enums and Sub-Structs

        public enum Source : byte
        {
            NOT_IN_USE                      = 0,
            PIN_B1                          = 1,
            PIN_B2                          = 2,
            PIN_B3                          = 3,
            PIN_B4                          = 4,
            PIN_B5                          = 5,
            PIN_B6                          = 6,
            PIN_B7                          = 7,
            PIN_B8                          = 8,
            PIN_B9                          = 9,
            PIN_B10                         = 10,
            PIN_B11                         = 11,
            PIN_B12                         =12,
            RESERVED                        =13,
            /// <summary>
            /// Values 14 to 28 have no name; 0x1D–0x1F sit at the top of the 5-bit field.
            /// </summary>
            VMUX_COMMAND                    = 0x1D,
            REVERT_TO_SYSTEM_DESIGNER       = 0x1E,
            NO_CHANGE                       = 0x1F
        }

        public enum Normal : byte
        {
            /// <summary>
            /// NO is 0 and NC is 1, stored in bit 7.
            /// </summary>
            NO, NC
        }

        public enum Polarity : byte
        {
            /// <summary>
            /// Two-bit values stored in bits 6–5; 0 has no name.
            /// </summary>
            GROUND              = 0x1,
            BATTERY             = 0x2,
            GROUND_OR_BATTERY   = 0x3
        }

        public class Seat
        {
            private byte _data = 0x00;

            public Seat() 
            {
            }

            public Seat(byte data)
            {
                _data = data;
            }

            public byte Data
            {
                get
                {
                    return _data;
                }
            }

            public Source Source
            {
                get
                {
                    // Enum.ToObject accepts any 5-bit value, so an unnamed one such as 20 comes
                    // back as an undefined Source rather than throwing.
                    return (Source)Enum.ToObject(typeof(Source), (_data & 0x1F));
                }
                set
                {
                    // Keeps bits 7–5 and ORs in the new value, which must fit in 5 bits.
                    _data = (byte)((byte)value | (_data & 0xE0));
                }
            }

            public Normal Normal
            {
                get
                {
                    return (Normal)Enum.ToObject(typeof(Normal), _data >> 7);
                }
                set
                {
                    // E.g. data 0x21 (GROUND, PIN_B1) set to NC gives 0x80 | 0x21 = 0xA1.
                    _data = (byte)(((byte)value << 7) | (_data & 0x7F));
                }
            }

            public Polarity Polarity
            {
                get
                {
                    return (Polarity)Enum.ToObject(typeof(Polarity), (_data >> 5) & 0x3);
                }
                set
                {
                    // Mask 0x9F keeps bit 7 and bits 4–0; e.g. 0xA1 set to BATTERY gives 0x40 |
                    // 0x81 = 0xC1.
                    _data = (byte)(((byte)value << 5) | (_data & 0x9F));
                }
            }

        }
        #endregion
    }
}

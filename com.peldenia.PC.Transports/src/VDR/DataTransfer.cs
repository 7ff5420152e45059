/*
 * Decodes a received DATA_TRANSFER payload into timestamped records. After two 4-byte encoded
 * times come blocks, each a count byte, a seconds-offset byte and that many 9-byte records. The
 * constructor walks the blocks in one pass and fills Records, carrying a running clock across
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    public class DataTransfer : VDRMessageBase
    {
        #region Fields

        /// <summary>
        /// Masks for the four 2-bit seat fields packed in one byte, most significant pair first.
        /// </summary>
        private static readonly byte[] SEAT_MASKS = new byte[] {0xC0,0x30,0x0C,0x03};
        private const byte RECORD_SET_SIZE = 9;
        private const byte CONTROL_HEADER_SIZE = 2;
        /// <summary>
        /// Blocks start right after StartTime (bytes 0–3) and RecordBreakTime (bytes 4–7).
        /// </summary>
        private const byte FIRST_HEADER_POS = 8;

        public struct RecordSet
        {
            public ushort VehicleSpeed;
            public ushort EngineSpeed;
            public byte Throttle;
            public byte[] SeatStates;
            public bool ABS;
            public bool EmergencyMaster;
            public bool ServiceBrake;
            public bool ParkBrake;
            public DateTime DateTime;
        }

        private const byte ABS_MASK = 0x08;
        private const byte EMASTER_MASK = 0x04;
        private const byte SBRAKE_MASK = 0x02;
        private const byte PBRAKE_MASK = 0x01;

        private List<RecordSet> _records = new List<RecordSet>();
        #endregion

        #region Public Methods

        internal DataTransfer(IList<byte> bytes)
            : base(bytes)
        {
            int pos = FIRST_HEADER_POS;
            // The clock starts at StartTime; a zero start decodes to DateTime.MinValue and the
            // offsets are added from there.
            DateTime time = this.StartTime;
            while (pos < Data.Count)
            {
                int records = Data[pos];
                // The block's offset is added to the clock left by the previous block, which
                // already sits one second past that block's last record.
                time = time.AddSeconds(Data[pos + 1]);
                
                //record_count * RECORD_SET_SIZE + current_pos
                for (int i = pos + CONTROL_HEADER_SIZE; i < ((records * RECORD_SET_SIZE) + pos); i += RECORD_SET_SIZE)
                {
                    // The loop runs exactly records times: for records=2, i takes pos+2 and
                    // pos+11, and pos+20 fails the pos+18 bound.
                    RecordSet loop;
                    loop.VehicleSpeed = (ushort)((Data[i] << 8) + Data[i + 1]);
                    loop.EngineSpeed = (ushort)((Data[i + 2] << 8) + Data[i + 3]);
                    loop.Throttle = Data[i + 4];
                    loop.SeatStates = new byte[14];

                    for (int j = 0; j < 14; ++j)
                    {
                        int remain = j % 4;
                        int shift = (3 - remain) * 2;
                        // Integer division already floors j/4, so seats 0–3 come from byte i+5 and
                        // seats 12–13 from the top of byte i+8; e.g. byte 0xB4 gives seats 2, 3,
                        // 1, 0.
                        int index = (int)Math.Floor((double)(j / 4)) + i + 5;
                        byte seat_state = (byte)((Data[index] & SEAT_MASKS[remain]) >> shift);
                        loop.SeatStates[j] = seat_state;
                    }

                    // The low nibble of byte i+8 holds the four flags, sharing that byte with
                    // seats 12–13.
                    loop.ABS = (Data[i + 8] & ABS_MASK) == ABS_MASK;
                    loop.EmergencyMaster = (Data[i + 8] & EMASTER_MASK) == EMASTER_MASK;
                    loop.ServiceBrake = (Data[i + 8] & SBRAKE_MASK) == SBRAKE_MASK;
                    loop.ParkBrake = (Data[i + 8] & PBRAKE_MASK) == PBRAKE_MASK;
                    loop.DateTime = time;
                    _records.Add(loop);
                    time = time.AddSeconds(1);
                }

                // Skips this block's two header bytes and its records to reach the next count
                // byte.
                pos = (records * RECORD_SET_SIZE) + pos + CONTROL_HEADER_SIZE;
            }
        }
        #region Properties

        public DateTime StartTime
        {
            get
            {
                return DateTimeExtensions.FromVDREncoding(Data);
            }
        }

        public DateTime RecordBreakTime
        {
            get
            {
                return DateTimeExtensions.FromVDREncoding(Data.SkipWhile((byte val, int index) => index < 4).Take(4).ToArray());
            }
        }

        public List<RecordSet> Records
        {
            get
            {
                return _records;
            }
        }
        #endregion
        #endregion

        #region Private Methods
        #endregion
    }

}

/*
 * Builds PC_NODE_TEST requests that pack a test selector and one data byte into the two data
 * bytes, and wraps the PCAck answer as a PCNodeTestReply. Nested types build the payloads some
 * tests use: a CAN controller setup block, a fixed-layout CAN frame with standard or extended
 * identifiers, and a block of random bytes for communication tests. Each payload's GetBytes
 * returns its own array rather than a copy, so changes made through it reach the payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCNodeTest : VMUXDialogBase
    {
        /// <summary>
        /// Every selector uses only the high byte, leaving the low byte free for the test's data
        /// byte.
        /// </summary>
        public enum Test : ushort
        {
            SwitchMode = 0x0000,
            LEDControl = 0x0100,
            LEDRelease = 0x0200,

            Test_RAM = 0x0A00,
            Test_Flash = 0x0B00,
            Test_EEPROM = 0x0C00,
            Test_NVRAM = 0x0D00,
            Test_RTC = 0x0E00,

            ReadDigital = 0x1400,
            ReadADC = 0x1500,
            ReadLoad = 0x1600,
            ReadTempSensor = 0x1700,

            WriteOutput = 0x1E00,

            CommsToNode = 0x2800,
            CommsFromNode = 0x2900,
            BytesToTX = 0x2A00,
            BytesToRX = 0x2B00,
            ForwardBytes = 0x2C00,
            CanSetup = 0x2D00,
            CanTX = 0x2E00,
            CanRX = 0x2F00,

            Retention_Flash = 0x3300,
            Retention_EEPROM = 0x3400,
            Retention_NVRAM = 0x3500,
            RTC = 0x3600,

            Button_Test = 0x3C00,
            TouchScreen_Test = 0x3D00,
            Buzzer_Test = 0x3E00,
            Backlight_Test = 0x3F00,
            Color_Test = 0x4000,
            VideoSource_Test = 0x4100,

            //BULK TRANSFER DIALOG
            InitiateBulkTransferDialog = 0x6400
        }

        private IMessage _reply = null;
        public override IMessage Reply
        {
            get { return _reply; }
        }

        /// <summary>
        /// Example: ReadADC (0x1500) with data 0x03 ORs to 0x1503, so DataHigh is 0x15 and DataLow
        /// 0x03. The OR keeps both intact because every selector's low byte is zero.
        /// </summary>
        public PCNodeTest(PCNodeTest.Test test, byte data, bool extended)
            : base(CommandValue.PC_NODE_TEST)
        {
            this.Extended = extended;
            ushort testUnion = (ushort)test;
            testUnion |= data;
            byte[] split = SplitShort(testUnion);
            DataHigh = split[0];
            DataLow = split[1];
        }

        protected override IsReplyResult IsReplyImplementation(VMUXMessageBase msg) 
        {
            // Any PCAck completes the dialog; unlike the mount, ping and invalidate dialogs, no
            // node number is compared.
            if (msg is PCAck)
            {
                _reply = new PCNodeTestReply((PCAck)msg);
                return IsReplyResult.YES;
            }
            else return IsReplyResult.NO;
        }

        /// <summary>
        /// Nine-byte CAN setup payload: byte 0 is the baud selector, bytes 1–4 the acceptance code
        /// and bytes 5–8 the acceptance mask, each in the order Util.Marshal.SplitBytes returns.
        /// </summary>
        public class CanSetupData : IMessage
        {
            public enum Baud : byte
            {
                CAN_BAUD_2500K = 0x01,
                CAN_BAUD_1250K = 0x02,
                CAN_BAUD_625K = 0x04,
                CAN_BAUD_500K = 0x05,
                CAN_BAUD_250K = 0x0A,
                CAN_BAUD_125K = 0x14,
                CAN_BAUD_100K = 0x19,
                CAN_BAUD_50K = 0x32,
                CAN_BAUD_25K = 0x64,
                CAN_BAUD_20K = 0x7D,
                CAN_BAUD_10K = 0xFA
            }
            
            public CanSetupData(CanSetupData.Baud rate, uint acceptanceCode, uint acceptanceMask)
            {
                // The array already exists here, because field initializers run before the
                // constructor body even though _bytes is declared below.
                _bytes[0] = (byte)rate;
                byte[] code = Util.Marshal.SplitBytes(acceptanceCode);
                _bytes[1] = code[0];
                _bytes[2] = code[1];
                _bytes[3] = code[2];
                _bytes[4] = code[3];
                byte[] mask = Util.Marshal.SplitBytes(acceptanceMask);
                _bytes[5] = mask[0];
                _bytes[6] = mask[1];
                _bytes[7] = mask[2];
                _bytes[8] = mask[3];
            }

            private byte[] _bytes = new byte[9];

            public IList<byte> GetBytes()
            {
                return _bytes;
            }
        }

        /// <summary>
        /// Fifteen-byte CAN frame payload: byte 0 marks the identifier kind (zero standard, nonzero
        /// extended), bytes 1–4 hold the identifier, byte 5 the remote request flag, byte 6 the
        /// data length and bytes 7–14 up to eight data bytes.
        /// </summary>
        public class CanMessage : IMessage
        {
            /// <summary>
            /// Common shape of standard and extended identifiers: the numeric value and whether the
            /// identifier is extended.
            /// </summary>
            public interface IID<V>
            {
                V Value { get; }
                bool Extended { get; }
            }

            public class StandardCanID : IID<ushort>
            {
                private byte[] _id;

                /// <summary>
                /// Copies the given bytes into a new array, so later changes to the source do not
                /// reach this identifier.
                /// </summary>
                internal StandardCanID(IEnumerable<byte> id)
                {
                    _id = id.ToArray();
                }

                public StandardCanID(ushort value)
                {
                    // Four bytes are allocated before Value is set so the setter has an array to
                    // copy into.
                    _id = new byte[4];
                    Value = value;
                }

                public ushort Value
                {
                    get { return Util.Marshal.JoinShort(_id); }
                    set { Util.Marshal.SplitBytes(value).CopyTo(_id, 0); }
                }

                public bool Extended
                {
                    get { return false; }
                }
            }

            public class ExtendedCanID : IID<uint>
            {
                private byte[] _id;

                internal ExtendedCanID(IEnumerable<byte> id)
                {
                    // Copies the bytes, so the identifier does not track the frame it was read
                    // from.
                    _id = id.ToArray();
                }

                public ExtendedCanID(uint value)
                {
                    // No allocation is needed first, because Value's setter replaces _id with a
                    // new array.
                    Value = value; 
                }

                public ExtendedCanID(byte source, ushort pgn, byte dataPage, byte priority)
                {
                    // Starts zeroed; DataPage and Priority share byte 3.
                    _id = new byte[4];
                    Source = source;
                    PGN = pgn;
                    DataPage = dataPage;
                    Priority = priority;
                }

                /// <summary>
                /// Byte 0 of the identifier.
                /// </summary>
                public byte Source
                {
                    get { return _id[0]; }
                    set { _id[0] = value; }
                }

                /// <summary>
                /// Bytes 1 and 2 of the identifier, joined and split by Util.Marshal.
                /// </summary>
                public ushort PGN
                {
                    get { return Util.Marshal.JoinShort(_id[1], _id[2]); }
                    set { Util.Marshal.SplitBytes(value).CopyTo(_id, 1); }
                }

                public byte DataPage
                {
                    get { return (byte)(_id[3] & 0x03); }
                    // Replaces bits 0–1 only; the priority bits are kept.
                    set { _id[3] = (byte)((_id[3] & ~0x03) | (value & 0x03)); }
                }

                public byte Priority
                {
                    get { return (byte)((_id[3] & 0x1C) >> 2); }
                    // Priority occupies bits 2–4 of byte 3. For example, 5 becomes 0x14. Like
                    // DataPage, only its own bits are replaced.
                    set { _id[3] = (byte)((_id[3] & ~0x1C) | ((value << 2) & 0x1C)); }
                }

                /// <summary>
                /// Setting Value replaces the whole array, overwriting Source, PGN, DataPage and
                /// Priority at once.
                /// </summary>
                public uint Value
                {
                    get { return Util.Marshal.JoinInt(_id); }
                    set { _id = Util.Marshal.SplitBytes(value); }
                }

                public bool Extended
                {
                    get { return true; }
                }
            }

            private byte[] _bytes;

            public CanMessage()
            {
                _bytes = new byte[15];
            }

            /// <summary>
            /// The getter returns a new identifier over a copy of bytes 1 onward, so changing it
            /// does not alter the frame; assign it back through the setter. It returns null when
            /// byte 0 marks an extended identifier.
            /// </summary>
            public CanMessage.StandardCanID StandardID
            {
                get { return _bytes[0] == 0 ? new StandardCanID(_bytes.Skip(1)) : null; }
                set { _bytes[0] = 0x00; Util.Marshal.SplitBytes(value.Value).CopyTo(_bytes, 1); }
            }

            /// <summary>
            /// Any nonzero byte 0 reads as extended, while the setter always writes 1.
            /// </summary>
            public CanMessage.ExtendedCanID ExtendedID 
            {
                get { return _bytes[0] != 0 ? new ExtendedCanID(_bytes.Skip(1)) : null; }
                set { _bytes[0] = 0x01; Util.Marshal.SplitBytes(value.Value).CopyTo(_bytes, 1); }
            }

            /// <summary>
            /// Any nonzero byte 5 reads as set; the setter writes only 0 or 1.
            /// </summary>
            public bool RemoteTransitRequest 
            {
                get { return _bytes[5] != 0x00; }
                set { _bytes[5] = (value ? (byte)0x01 : (byte)0x00); }
            }

            /// <summary>
            /// Byte 6 is the count: the getter returns that many bytes from byte 7, and the setter
            /// stores the count before copying, so more than eight bytes make CopyTo throw after
            /// the count is already written.
            /// </summary>
            public IEnumerable<byte> Data
            {
                get { return _bytes.Skip(7).Take(_bytes[6]); }
                set 
                { 
                    _bytes[6] = (byte)value.Count();
                    value.ToArray().CopyTo(_bytes, 7); 
                }
            }

            /// <summary>
            /// Fewer than 15 bytes gives null; a longer list is kept whole and replaces the array
            /// the constructor allocated.
            /// </summary>
            internal static CanMessage BuildCanMessage(IList<byte> bytes)
            {
                if (bytes.Count() < 15) return null;
                else return new CanMessage() { _bytes = bytes.ToArray() };
            }

            public IList<byte> GetBytes()
            {
                return _bytes;
            }
        }

        /// <summary>
        /// Communication test payload carrying an arbitrary byte array.
        /// </summary>
        public class CommPayload : IMessage
        {
            /// <summary>
            /// Fills 256 bytes from a newly created Random.
            /// </summary>
            public static CommPayload GeneratePayload()
            {
                Random random = new Random();
                byte[] data = new byte[0x100];
                random.NextBytes(data);
                return new CommPayload(data);
            }

            private byte[] _bytes;
            /// <summary>
            /// Keeps the caller's array without copying.
            /// </summary>
            internal CommPayload(byte[] bytes)
            {
                _bytes = bytes;
            }

            public IList<byte> GetBytes()
            {
                return _bytes;
            }
        }
    }
}

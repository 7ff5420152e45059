/*
 * Base for all VDR messages, handling framing in both directions. BuildVDRMessage checks the
 * ESCAPE/HEADER pair and the checksum of a received frame, then dispatches on the command byte to
 * a subclass whose constructor copies the payload. Outbound messages take the next value of a
 * shared static sequence counter and are serialized by GetBytes, which escapes every byte after
 * the leading pair. The frame is ESCAPE, HEADER, sequence, command, a 16-bit big-endian size, the
 * payload, and a 16-bit big-endian checksum.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace com.peldenia.PC.Transports.VDR
{
    public abstract class VDRMessageBase : IMessage
    {
        #region Fields

        protected static ASCIIEncoding ANSI_ENCODER = new ASCIIEncoding();

        public static readonly byte ESCAPE = 0xAA;
        public static readonly byte HEADER = 0x55;

        private static readonly uint CHECKSUM_MODULUS = 0x10000;

        /// <summary>
        /// The top bit of the command byte is ignored when a command is read.
        /// </summary>
        private const byte COMMAND_MASK = 0x7F;
        /// <summary>
        /// Shared by every instance; reading SequenceCounter increments it first, so the first
        /// message gets 1.
        /// </summary>
        private static byte _sequenceCounter = 0;
        private byte _sequenceNumber;
        private CommandValue _command;
        private IList<byte> _data = new List<byte>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor used by the MessageDispatcher
        /// Called by BuildVDRMessage to construct a new message from the passed
        /// bytes. The bytes contained in 'bytes' are expected to be validated already.
        /// </summary>
        /// <param name="bytes"></param>
        protected VDRMessageBase(IList<byte> bytes)
        {
            // Sequence is at index 2 and command at 3, and the payload runs from 6 up to the two
            // checksum bytes; the size field is not read, so the payload length comes from the
            // list length.
            SequenceNumber = GetSequenceNumber(bytes);
            Command = GetCommand(bytes);

            for (int i = 6; i < bytes.Count - 2; ++i)
                _data.Add(bytes[i]);
        }

        /// <summary>
        /// Constructor used for transmitting messages.
        /// Called by subclasses only
        /// </summary>
        /// <param name="command"></param>
        protected VDRMessageBase(CommandValue command)
        {
            // Each outbound message draws the next counter value at construction, so construction
            // order fixes numbering.
            SequenceNumber = SequenceCounter;
            Command = command;
        }

        /// <summary>
        /// Constructor used for transmitting messages.
        /// </summary>
        /// <param name="uninitializedBytes"></param>
        /// <param name="command"></param>
        protected VDRMessageBase(IList<byte> uninitializedBytes, CommandValue command)
            : this(command)
        {
            // Takes the caller's list as the payload without copying; subclasses rely on it
            // staying a byte[] for in-place writes.
            _data = uninitializedBytes;
        }

        internal static VDRMessageBase BuildVDRMessage(IList<byte> bytes)
        {
            #region Validation
            // A frame not starting with ESCAPE then HEADER yields null, as does a checksum
            // mismatch or an unlisted command.
            if (bytes[0] != ESCAPE || bytes[1] != HEADER)
                return null;
            // The stored checksum is the last two bytes, high first, compared with the sum of
            // bytes 2 through Count-3.
            if (JoinShort(bytes[bytes.Count - 2], bytes[bytes.Count - 1]) != CalculateChecksum(bytes))
                return null;
            #endregion Validation
            #region Factory

            // Only these six commands become objects; any other command yields null.
            switch (GetCommand(bytes))
            {
                case CommandValue.ACK:
                    return new Ack(bytes);

                case CommandValue.NACK:
                    return new Nack(bytes);

                case CommandValue.TRANSPORT:
                    return new TransportMessage(bytes);

                case CommandValue.ERROR:
                    return new Error(bytes);

                case CommandValue.DATA_TRANSFER:
                    return new DataTransfer(bytes);

                case CommandValue.END_SEQUENCE:
                    return new EndSequenceMessage(bytes);
            }
            #endregion Factory

            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reading has a side effect: each get returns a new number, so reading it just to inspect
        /// it consumes a value.
        /// </summary>
        public static byte SequenceCounter
        {
            get
            {
                _sequenceCounter++; // auto overflow at 255 -> 0
                return _sequenceCounter;
            }
            set
            {
                _sequenceCounter = value;
            }
        }

        public byte SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
            set
            {
                _sequenceNumber = value;
            }
        }

        public CommandValue Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public IList<byte> Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public ushort MessageSize
        {
            get
            {
                return (ushort)_data.Count;
            }
        }


        /// <summary>
        /// Computed from the unescaped fields on each read, so it reflects later payload edits.
        /// </summary>
        public ushort Checksum
        {
            get { return CalculateChecksum(SequenceNumber, Command, MessageSize, _data); }
        }

        #endregion

        #region Protected Methods

        protected static CommandValue GetCommand(IList<byte> bytes)
        {
            return (CommandValue)Enum.ToObject(typeof(CommandValue), (COMMAND_MASK & bytes[3]));
        }

        protected static byte GetSequenceNumber(IList<byte> bytes)
        {
            return bytes[2];
        }

        public static byte[] SplitShort(ushort toSplit)
        {
            return new byte[] { (byte)((toSplit & 0xFF00) / 0x100), (byte)(toSplit % 0x100) };
        }

        public static ushort JoinShort(byte high, byte low)
        {
            return (ushort)((high * 0x100) + low);
        }

        private static ushort CalculateChecksum(byte sequenceNumber, CommandValue command, ushort size, IList<byte> data)
        {
            // It sums the same fields the frame-based overload sums; e.g. seq 1, command 5, size
            // 2, data {0x10, 0x20}: 1+5+0+2+16+32 = 56 = 0x0038.
            ushort sum = 0;
            byte[] sizeBytes = SplitShort(size);

            sum += sequenceNumber;
            sum += (byte)command;
            sum += sizeBytes[0];  //HIGH Size
            sum += sizeBytes[1];  //LOW Size

            for (int i = 0; i < data.Count; ++i)
                sum += data[i];

            return (ushort)(sum % CHECKSUM_MODULUS);
        }

        public static ushort CalculateChecksum(IList<byte> byteArray)
        {
            ushort sum = 0;
            // Skips the ESCAPE/HEADER pair and the two trailing checksum bytes.
            for (int i = 2; i < byteArray.Count - 2; ++i)
            {
                sum += byteArray[i];
            }
            return (ushort)(sum % CHECKSUM_MODULUS);
        }

        #endregion

        #region Private Methods

        // A single escape character is expected to be doubled if it is to be sent
        // normally. An escape followed by w/e character other than another escape
        // represents a control character. They're turned into instructions to the
        // microcontroller.
        private static void AddAndEscape(List<byte> bytes, byte value)
        {
            // E.g. a payload byte 0xAA goes out as 0xAA 0xAA.
            if (value == ESCAPE) bytes.Add(ESCAPE);
            bytes.Add(value);
        }

        private static void AddAndEscape(List<byte> bytes, ushort value)
        {
            // High byte first, each half escaped on its own.
            byte[] split = SplitShort(value);
            AddAndEscape(bytes, split[0]);
            AddAndEscape(bytes, split[1]);
        }

        public IList<byte> GetBytes()
        {
            // The capacity covers the unescaped frame of 6 header bytes, the payload and 2
            // checksum bytes; escaping may grow it.
            List<byte> bytes = new List<byte>(_data.Count + 8);

            // The leading pair is written unescaped, unlike every later byte.
            bytes.Add(ESCAPE);
            bytes.Add(HEADER);
            AddAndEscape(bytes, SequenceNumber);
            AddAndEscape(bytes, (byte)Command);
            AddAndEscape(bytes, MessageSize);
            for (int i = 0; i < _data.Count; ++i) AddAndEscape(bytes, _data[i]);
            // The checksum is over the unescaped values, so doubled ESCAPE bytes are not counted.
            AddAndEscape(bytes, Checksum);

            return bytes;
        }

        #endregion
    }
}

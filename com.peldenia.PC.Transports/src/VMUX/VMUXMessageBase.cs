/*
 * Encodes and decodes the six-byte frame these messages share: byte 0 a zero tracer, byte 1 header
 * bits plus the command's top four bits, byte 2 the command's low six bits with State in bit 1 and
 * Extended in bit 0, bytes 3 and 4 data, byte 5 a checksum. Subclasses fill fields through the
 * protected setters, GetBytes recomputes the checksum before handing out the frame, and
 * BuildVMUXMessage validates received bytes and picks the reply type by command.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VMUX
{
    public abstract class VMUXMessageBase : IMessage
    {
        private static readonly byte TRACER = 0;
        private static readonly byte HEADER = 0xA0;
        private static readonly ushort CHECKSUM_MODULUS = 0x100;
        private static readonly byte COMMAND_LOW_MASK = 0xFC;
        private static readonly byte COMMAND_HIGH_MASK = 0x0F;
        private static readonly byte STATE_MASK = 0x02;
        private static readonly byte EXTENDED_MASK = 0x01;

        public CommandValue Command
        {
            get { return VMUXMessageBase.GetCommand(_bytes[1], _bytes[2]); }
            // Example: command 0x390 times 4 is 0xE40, masked to 0x40 in byte 2, and 0x390 / 64 =
            // 14 puts 0x0E in byte 1's low bits; bits are ORed in without clearing earlier ones.
            protected set
            {
                _bytes[2] = (byte)(_bytes[2] | (((ushort)value * 4) & COMMAND_LOW_MASK));
                _bytes[1] = (byte)(_bytes[1] | ((((ushort)value / 64) & COMMAND_HIGH_MASK)));
            }
        }

        public bool State
        {
            get { return (_bytes[2] & STATE_MASK) != 0; }
            protected set
            {
                // Clears the bit first so that assigning false also takes effect; Extended does
                // the same with bit 0.
                byte state_reset = (byte)(0xFF ^ STATE_MASK);
                _bytes[2] = (byte)(_bytes[2] & state_reset);
                if (value) _bytes[2] = (byte)(_bytes[2] | STATE_MASK);
            }
        }

        public bool Extended
        {
            get { return (_bytes[2] & EXTENDED_MASK) != 0; }
            protected set
            {
                byte state_reset = (byte)(0xFF ^ EXTENDED_MASK);
                _bytes[2] = (byte)(_bytes[2] & state_reset);
                if (value) _bytes[2] = (byte)(_bytes[2] | EXTENDED_MASK);
            }
        }

        public byte DataHigh
        {
            get { return _bytes[3]; }
            protected set { _bytes[3] = value; }
        }

        public byte DataLow
        {
            get { return _bytes[4]; }
            protected set { _bytes[4] = value; }
        }

        public byte Checksum
        {
            get
            {
                // Reading the checksum recomputes it and stores it in byte 5, so this getter also
                // writes to the frame.
                this.SetChecksum();
                return _bytes[5];
            }
        }

        protected VMUXMessageBase(IList<byte> bytes)
        {
            // Kept by reference, so a subclass built from another message's GetBytes shares one
            // frame with it.
            this._bytes = bytes;
        }

        protected VMUXMessageBase(CommandValue command)
        {
            this._bytes = new byte[6];
            // The header bits go in before Command, whose setter ORs the command's high bits into
            // the same byte.
            _bytes[1] = 0xA0;
            Command = command;
        }

        private IList<byte> _bytes = null;

        public static byte[] SplitShort(ushort toSplit)
        {
            // Example: 0x1234 becomes { 0x12, 0x34 }, and JoinShort(0x12, 0x34) gives back 0x1234.
            return new byte[] { (byte)((toSplit & 0xFF00) / (0x100)), (byte)(toSplit & 0x00FF) };
        }

        public static ushort JoinShort(byte high, byte low)
        {
            return (ushort)(high * (0x100) + low);
        }

        /// <summary>
        /// Reads the first six bytes without dequeuing any, so the queue is left as it was. Returns
        /// null when fewer than six bytes are queued, the tracer or header bits do not match, the
        /// checksum fails, or the command has no reply type.
        /// </summary>
        internal static VMUXMessageBase BuildVMUXMessage(Queue<byte> byteQueue)
        {
            if (byteQueue.Count < 6) return null;
            byte[] bytes = byteQueue.Take(6).ToArray();
            if ( bytes[0] != TRACER || ((bytes[1] & HEADER) != HEADER) ||  bytes[5] != CalculateChecksum((IList<byte>)bytes))
                return null;
            CommandValue comm = GetCommand(bytes[1], bytes[2]);
            switch (comm)
            {
                case CommandValue.PC_PING_REPLY:
                    return new PCPingReply(bytes);
                case CommandValue.PC_ACK:
                    return new PCAck(bytes);
                case CommandValue.PC_NODE_TYPE_OR_CLEAR_MESSAGE:
                case CommandValue.PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES:
                case CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY:
                    return new PCNonDistinctReply(bytes);
                case CommandValue.PC_GET_BOOTLOADER_VERSION:
                    return new PCBootloaderVersionReply((IList<byte>)bytes);
                case CommandValue.PC_TRANSPORT:
                    return new PCTransport(bytes);
                default:
                    return null;
            }
        }

        private static CommandValue GetCommand(byte high, byte low)
        {
            byte low_masked = (byte)(low & COMMAND_LOW_MASK);
            byte high_masked = (byte)(high & COMMAND_HIGH_MASK);
            // Enum.ToObject accepts values with no named member, so an unknown command reaches the
            // switch's default.
            return (CommandValue)Enum.ToObject(typeof(CommandValue), high_masked * 64 + low_masked / 4);
        }

        private void SetChecksum()
        {
            _bytes[5] = VMUXMessageBase.CalculateChecksum(_bytes);
        }

        /// <summary>
        /// Adds bytes 0 to 4 in a byte, wrapping at 256; for example 00 AE 40 12 34 sums to 308,
        /// stored as 0x34.
        /// </summary>
        private static byte CalculateChecksum(IList<byte> bytes)
        {
            byte sum = 0;
            for (int i = 0; i < 5; i++)
            {
                sum += bytes[i];
            }
            return (byte)(sum % CHECKSUM_MODULUS);
        }

        public IList<byte> GetBytes()
        {
            this.SetChecksum();
            return _bytes;
        }
    }
}

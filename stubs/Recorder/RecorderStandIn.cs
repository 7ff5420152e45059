// Stand-in for the VDR recorder. No recorder can be had here and Mono's serial port carries no
// traffic, so this answers the PC's VDR frames at the transceiver boundary from its own state.
// It is built from what the suite sends and expects (004's VDR messages and framing, 006's
// CommunicationsFlow), not from any published device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Encoding = System.Text.Encoding;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Transports.VDR;

namespace com.peldenia.PC.StandIn
{
    /// <summary>
    /// A recorder that answers VDR frames. CommunicationsFlow casts a Virtual device's transceiver
    /// to SerialCommTransceiver, so the stand-in derives from it and implements ITranceiver again.
    /// </summary>
    public class RecorderStandIn : SerialCommTransceiver, ITranceiver
    {
        const int SOURCE_COUNT = 21;
        readonly object _synch = new object();
        bool _isOpen;
        TimeSpan _clockOffset = TimeSpan.Zero;

        public string FriendlyName = "Engine 7";
        public string SerialNumber = "VDR0001";
        public byte[] Signature = Enumerable.Range(0, 128).Select(i => (byte)i).ToArray();
        public byte[] PasswordHash;
        public byte[] Version = { 2, 1, 4 };
        /// <summary>The source configuration: 21 entries, each a support byte and its pin bytes.</summary>
        public List<byte[]> SourceConfig;
        /// <summary>What each of the 21 sources can be: VMUX, CAN and a pin count.</summary>
        public byte[] SourceSupport;
        /// <summary>The older seat configuration: 28 bytes, occupancy and belt per seat.</summary>
        public byte[] SeatConfig = new byte[28];
        /// <summary>An older recorder knows nothing of sources and leaves those requests unanswered.</summary>
        public bool IsOlderRecorder;
        /// <summary>A silent recorder answers nothing, as when the link is lost.</summary>
        public bool IsSilent;
        /// <summary>Every command received, in order.</summary>
        public readonly List<CommandValue> Received = new List<CommandValue>();

        public RecorderStandIn(string password)
            : base("stand-in", 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, System.IO.Ports.Handshake.None)
        {
            using (SHA1 sha = SHA1.Create())
                PasswordHash = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
            SourceConfig = Enumerable.Range(0, SOURCE_COUNT).Select(i => new byte[] { 0 }).ToList();
            for (int seat = 3; seat < 17; seat++)
                SourceConfig[seat] = new byte[] { SourceSupportField.VMUX_SOURCE_MASK };
            SourceSupport = new byte[SOURCE_COUNT];
            for (int i = 3; i < SOURCE_COUNT; i++)
                SourceSupport[i] = i == 17 ? (byte)0 : (byte)(SourceSupportField.VMUX_SOURCE_MASK | 2);
        }

        /// <summary>The recorder's clock, in UTC.</summary>
        public DateTime Clock
        {
            get { return DateTime.UtcNow + _clockOffset; }
            set { _clockOffset = value - DateTime.UtcNow; }
        }

        public new void Open() { _isOpen = true; }

        public new void Close() { _isOpen = false; }

        public new bool IsOpen { get { return _isOpen; } }

        public new event DataReadHandler DataReadEvent;

        public new void WriteData(IList<byte> data)
        {
            List<byte> frame = Unescape(data);
            if (frame.Count < 8 || frame[0] != VDRMessageBase.ESCAPE || frame[1] != VDRMessageBase.HEADER)
                return;
            byte sequence = frame[2];
            CommandValue command = (CommandValue)(frame[3] & 0x7F);
            List<byte> payload = frame.Skip(6).Take(frame.Count - 8).ToList();
            IList<byte> reply;
            lock (_synch)
            {
                Received.Add(command);
                if (IsSilent)
                    return;
                reply = Answer(command, payload);
            }
            if (reply == null)
                return;
            byte[] bytes = Frame(sequence, reply == ERROR ? CommandValue.ERROR : reply == ACK ? CommandValue.ACK : CommandValue.TRANSPORT,
                reply == ERROR || reply == ACK ? new byte[0] : reply);
            DataReadHandler handler = DataReadEvent;
            if (handler != null)
                handler(new DataReadEventArgs { Event = DataReadEventArgs.EventType.DATA, Data = bytes });
        }

        static readonly byte[] ACK = new byte[0], ERROR = new byte[0];

        /// <summary>
        /// The reply's payload, ACK or ERROR, or null for no answer.
        /// </summary>
        IList<byte> Answer(CommandValue command, List<byte> payload)
        {
            bool sourceCommand = command == CommandValue.GET_SOURCE_SUPPORT || command == CommandValue.GET_SOURCE_CONFIG
                || command == CommandValue.SET_SOURCE_CONFIG;
            if (sourceCommand && IsOlderRecorder)
                return null;
            switch (command)
            {
                case CommandValue.PING: return ACK;
                case CommandValue.GET_FRIENDLY_NAME: return Encoding.ASCII.GetBytes(FriendlyName);
                case CommandValue.SET_FRIENDLY_NAME: FriendlyName = Encoding.ASCII.GetString(payload.ToArray()); return ACK;
                case CommandValue.GET_SERIAL_NUMBER: return Encoding.ASCII.GetBytes(SerialNumber);
                case CommandValue.GET_SIGNATURE: return Signature;
                case CommandValue.AUTH_REQUEST: return payload.SequenceEqual(PasswordHash) ? ACK : ERROR;
                case CommandValue.CHANGE_PASSWORD: PasswordHash = payload.ToArray(); return ACK;
                case CommandValue.GET_SOURCE_SUPPORT: return SourceSupport;
                case CommandValue.GET_SOURCE_CONFIG: return SourceConfig.SelectMany(entry => entry).ToArray();
                case CommandValue.SET_SOURCE_CONFIG: return SetSourceConfig(payload) ? ACK : ERROR;
                case CommandValue.GET_SEAT_CONFIG: return SeatConfig;
                case CommandValue.SET_SEAT_CONFIG:
                    if (payload.Count != SeatConfig.Length)
                        return ERROR;
                    SeatConfig = payload.ToArray();
                    if (!IsOlderRecorder)
                        SeatsToSources();
                    return ACK;
                case CommandValue.SET_DATE_TIME: Clock = payload.FromVDREncoding(); return ACK;
                case CommandValue.GET_DATE_TIME: return Clock.ToVDREncoding();
                case CommandValue.GET_VERSION: return Version;
            }
            return ERROR;
        }

        /// <summary>
        /// Reads the 21 entries back to back; a lone 0xFF keeps the entry the recorder has.
        /// </summary>
        bool SetSourceConfig(List<byte> payload)
        {
            List<byte[]> entries = new List<byte[]>();
            int offset = 0;
            while (offset < payload.Count && entries.Count < SOURCE_COUNT)
            {
                if (payload[offset] == 0xFF)
                {
                    entries.Add(SourceConfig[entries.Count]);
                    offset++;
                    continue;
                }
                int length = (payload[offset] & SourceSupportField.PIN_SOURCE_MASK) + 1;
                if (offset + length > payload.Count)
                    return false;
                entries.Add(payload.Skip(offset).Take(length).ToArray());
                offset += length;
            }
            if (entries.Count != SOURCE_COUNT || offset != payload.Count)
                return false;
            SourceConfig = entries;
            return true;
        }

        /// <summary>
        /// A newer recorder keeps its seats as sources 3 to 16: a seat on pins becomes a two-pin
        /// source whose pin bytes are the occupancy and belt bytes (same layout), a V-MUX seat a
        /// V-MUX source, any other seat an unused source.
        /// </summary>
        void SeatsToSources()
        {
            for (int seat = 0; seat < 14; seat++)
            {
                byte occupancy = SeatConfig[seat * 2], belt = SeatConfig[seat * 2 + 1];
                SeatConfigData.Source source = (SeatConfigData.Source)(occupancy & 0x1F);
                if (source >= SeatConfigData.Source.PIN_B1 && source <= SeatConfigData.Source.PIN_B12)
                    SourceConfig[3 + seat] = new byte[] { SourceSupportField.VMUX_SOURCE_MASK | 2, occupancy, belt };
                else if (source == SeatConfigData.Source.VMUX_COMMAND)
                    SourceConfig[3 + seat] = new byte[] { SourceSupportField.VMUX_SOURCE_MASK };
                else
                    SourceConfig[3 + seat] = new byte[] { 0 };
            }
        }

        /// <summary>
        /// Undoes the doubled escape bytes that follow the frame's first two bytes.
        /// </summary>
        static List<byte> Unescape(IList<byte> data)
        {
            List<byte> frame = data.Take(2).ToList();
            for (int i = 2; i < data.Count; i++)
            {
                frame.Add(data[i]);
                if (data[i] == VDRMessageBase.ESCAPE && i + 1 < data.Count && data[i + 1] == VDRMessageBase.ESCAPE)
                    i++;
            }
            return frame;
        }

        static byte[] Frame(byte sequence, CommandValue command, IList<byte> payload)
        {
            List<byte> plain = new List<byte> { VDRMessageBase.ESCAPE, VDRMessageBase.HEADER, sequence, (byte)command };
            plain.AddRange(VDRMessageBase.SplitShort((ushort)payload.Count));
            plain.AddRange(payload);
            plain.AddRange(new byte[2]);
            ushort checksum = VDRMessageBase.CalculateChecksum(plain);
            plain.RemoveRange(plain.Count - 2, 2);
            plain.AddRange(VDRMessageBase.SplitShort(checksum));

            List<byte> wire = plain.Take(2).ToList();
            foreach (byte b in plain.Skip(2))
            {
                if (b == VDRMessageBase.ESCAPE)
                    wire.Add(b);
                wire.Add(b);
            }
            return wire.ToArray();
        }
    }

    /// <summary>
    /// A plugged-in virtual recorder whose link is the stand-in.
    /// </summary>
    public class StandInDevice : com.peldenia.PC.Virtual.SerialCommDevice
    {
        public RecorderStandIn Recorder = new RecorderStandIn("password");

        public override string Name
        {
            get { return "Stand-in recorder"; }
        }

        public override MessageDispatcher BuildMessageDispatcher()
        {
            return new WaitingMessageDispatcher(null, Recorder, TimeSpan.FromSeconds(2));
        }
    }
}

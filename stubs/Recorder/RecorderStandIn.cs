// Stand-in for the VDR recorder. No recorder can be had here and Mono's serial port carries no
// traffic, so this answers the PC's VDR frames at the transceiver boundary from its own state.
// It is built from what the suite sends and expects (the Transports library's VDR messages and
// framing, the recorder library's CommunicationsFlow), not from any published device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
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
        const int RECORDS_PER_FRAME = 16;
        /// <summary>How long it searches its memory before a transfer's first frame.</summary>
        const int SEARCH_MILLISECONDS = 100;
        readonly object _synch = new object();
        bool _isOpen;
        TimeSpan _clockOffset = TimeSpan.Zero;
        List<byte[]> _transfer;
        Thread _sender;
        volatile int _transferNumber;

        /// <summary>One second of the log, in the recorder's units.</summary>
        public class LogRecord
        {
            public DateTime Time;
            /// <summary>In 1/256 km/h.</summary>
            public ushort VehicleSpeed;
            /// <summary>In 1/8 rpm.</summary>
            public ushort EngineSpeed;
            /// <summary>In 1/250 of full throttle.</summary>
            public byte Throttle;
            /// <summary>Two bits a seat: 1 occupied, 2 buckled.</summary>
            public byte[] Seats = new byte[14];
            public bool ABS, EMaster, ServiceBrake, ParkBrake;

            /// <summary>
            /// Nine bytes: speed, engine speed, throttle, then the seats two bits each (first seat
            /// in the top bits), the last byte's low four bits holding ABS, E-master, service and
            /// park brake.
            /// </summary>
            internal byte[] GetBytes()
            {
                byte[] bytes = { (byte)(VehicleSpeed >> 8), (byte)VehicleSpeed, (byte)(EngineSpeed >> 8), (byte)EngineSpeed, Throttle, 0, 0, 0, 0 };
                for (int seat = 0; seat < Seats.Length; seat++)
                    bytes[5 + seat / 4] |= (byte)((Seats[seat] & 3) << (6 - seat % 4 * 2));
                bytes[8] |= (byte)((ABS ? 8 : 0) | (EMaster ? 4 : 0) | (ServiceBrake ? 2 : 0) | (ParkBrake ? 1 : 0));
                return bytes;
            }
        }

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
        /// <summary>The log, one record a second in time order, with gaps where the recorder was off.</summary>
        public List<LogRecord> Log;
        /// <summary>
        /// What it records, one byte each: vehicle speed, engine speed, throttle, 14 seats, ABS,
        /// E-master, service brake, park brake.
        /// </summary>
        public byte[] RecordSupport = Enumerable.Repeat((byte)1, SOURCE_COUNT).ToArray();
        /// <summary>The number of a data frame that the next transfer loses, once; -1 for none.</summary>
        public int FrameToLose = -1;
        /// <summary>The spans asked for by BEGIN_DATA_TRANSFER, in order.</summary>
        public readonly List<KeyValuePair<DateTime, DateTime>> Transfers = new List<KeyValuePair<DateTime, DateTime>>();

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
            Log = TwoRuns(Clock);
        }

        /// <summary>
        /// Two one-minute runs an hour apart, the first two hours ago: parked, then up to 60 km/h
        /// and back (throttle while speeding up, service brake while slowing down), parked again.
        /// The first run has the E-master on and a second occupant who buckles up after 15 s.
        /// </summary>
        static List<LogRecord> TwoRuns(DateTime now)
        {
            DateTime start = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc).AddHours(-2);
            List<LogRecord> log = new List<LogRecord>();
            for (int run = 0; run < 2; run++)
                for (int second = 0; second < 60; second++)
                {
                    int kmh = second < 10 || second >= 50 ? 0 : second < 30 ? 3 * (second - 9) : 3 * (50 - second);
                    LogRecord record = new LogRecord
                    {
                        Time = start.AddHours(run).AddSeconds(second),
                        VehicleSpeed = (ushort)(kmh * 256),
                        EngineSpeed = (ushort)((700 + 30 * kmh) * 8),
                        Throttle = (byte)(second >= 10 && second < 30 ? 125 : 0),
                        EMaster = run == 0,
                        ServiceBrake = second >= 30 && second < 50,
                        ParkBrake = kmh == 0,
                    };
                    record.Seats[0] = 3;
                    record.Seats[1] = (byte)(run == 1 ? 0 : second < 15 ? 1 : 3);
                    log.Add(record);
                }
            return log;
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
            List<byte[]> transfer;
            lock (_synch)
            {
                Received.Add(command);
                if (IsSilent)
                    return;
                reply = Answer(command, payload);
                transfer = _transfer;
                _transfer = null;
            }
            if (reply == null)
                return;
            // A new transfer ends the one being sent before it is acknowledged.
            if (transfer != null)
                StopSending();
            Send(Frame(sequence, reply == ERROR ? CommandValue.ERROR : reply == ACK ? CommandValue.ACK : CommandValue.TRANSPORT,
                reply == ERROR || reply == ACK ? new byte[0] : reply));
            if (transfer != null)
            {
                int number = _transferNumber;
                _sender = new Thread(() => SendTransfer(transfer, number)) { IsBackground = true };
                _sender.Start();
            }
        }

        void Send(byte[] bytes)
        {
            DataReadHandler handler = DataReadEvent;
            if (handler != null)
                handler(new DataReadEventArgs { Event = DataReadEventArgs.EventType.DATA, Data = bytes });
        }

        void StopSending()
        {
            _transferNumber++;
            if (_sender != null)
                _sender.Join();
        }

        /// <summary>
        /// After its search, sends the frames in order until a newer transfer starts, losing the
        /// data frame FrameToLose once.
        /// </summary>
        void SendTransfer(List<byte[]> frames, int number)
        {
            Thread.Sleep(SEARCH_MILLISECONDS);
            for (int i = 0; i < frames.Count && number == _transferNumber; i++)
            {
                if (i == FrameToLose && i < frames.Count - 1)
                    FrameToLose = -1;
                else
                    Send(frames[i]);
            }
        }

        /// <summary>
        /// The log from begin to end as DATA_TRANSFER frames numbered from 0, then END_SEQUENCE with
        /// the next number. A frame holds up to RECORDS_PER_FRAME consecutive seconds: its start
        /// time, the record-break time (a second after its last record) where the log has a gap
        /// after that record (after its last record the recorder was off too), then one group of
        /// a count byte, no gap and nine bytes a record.
        /// </summary>
        List<byte[]> TransferFrames(DateTime begin, DateTime end)
        {
            List<LogRecord> records = Log.Where(r => r.Time >= begin && r.Time <= end).ToList();
            List<byte[]> frames = new List<byte[]>();
            for (int first = 0; first < records.Count; )
            {
                int count = 1;
                while (first + count < records.Count && count < RECORDS_PER_FRAME && records[first + count].Time == records[first + count - 1].Time.AddSeconds(1))
                    count++;
                DateTime after = records[first + count - 1].Time.AddSeconds(1);
                List<byte> data = new List<byte>(records[first].Time.ToVDREncoding());
                data.AddRange(Log.Any(r => r.Time == after) ? new byte[4] : after.ToVDREncoding());
                data.Add((byte)count);
                data.Add(0);
                foreach (LogRecord record in records.Skip(first).Take(count))
                    data.AddRange(record.GetBytes());
                frames.Add(Frame((byte)frames.Count, CommandValue.DATA_TRANSFER, data));
                first += count;
            }
            frames.Add(Frame((byte)frames.Count, CommandValue.END_SEQUENCE, new byte[0]));
            return frames;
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
                case CommandValue.GET_RECORD_SUPPORT: return RecordSupport;
                case CommandValue.GET_DATA_RANGE:
                    return Log.Count == 0 ? new byte[8] : Log.First().Time.ToVDREncoding().Concat(Log.Last().Time.ToVDREncoding()).ToArray();
                case CommandValue.BEGIN_DATA_TRANSFER:
                    DateTime begin = payload.FromVDREncoding(), end = payload.Skip(4).ToList().FromVDREncoding();
                    Transfers.Add(new KeyValuePair<DateTime, DateTime>(begin, end));
                    _transfer = TransferFrames(begin, end);
                    return ACK;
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

/*
 * Drives CommunicationsFlow against a StandInDevice, whose RecorderStandIn answers VDR frames from
 * its own state, and checks both sides: what the flow returns and what the recorder received or
 * stored. Each test gets a fresh device and flow from SetUp, and TearDown closes the flow and
 * restores the configuration. The download tests fetch the data range, start a transfer and wait
 * for DataTransferComplete, then read the recording back through VDRecordCache and compare it with
 * speeds derived from the recorder's log. The heartbeat tests depend on real time and sleep for
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.peldenia.PC.StandIn;
using com.peldenia.PC.Transports.VDR;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.Configuration;
using com.peldenia.PC.VDR.Flow;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class CommunicationsFlowTests
    {
        StandInDevice _device;
        CommunicationsFlow _flow;

        [SetUp]
        public void Connect()
        {
            _device = new StandInDevice();
            _flow = new CommunicationsFlow();
            // Connecting sends commands at once, so the Received assertions in the tests count
            // these too.
            _flow.InitDevice(_device);
        }

        [TearDown]
        public void Close()
        {
            _flow.Close();
            EntryPoint.RestoreConfig();
        }

        [Test]
        public void ConnectsAndReadsTheName()
        {
            Assert.That(_device.Recorder.Received.First(), Is.EqualTo(CommandValue.PING));
            // The transceiver is built at 9600 baud; the test expects connecting to leave it at
            // 115200.
            Assert.That(((Transports.SerialCommTransceiver)_device.Recorder).BaudRate, Is.EqualTo(115200));
            Assert.That(_flow.GetFriendlyName(), Is.EqualTo("Engine 7"));
            Assert.That(_flow.GetSerialNumber(), Is.EqualTo("VDR0001"));
        }

        [Test]
        public void AuthenticatesWithTheRightPasswordOnly()
        {
            // The recorder compares the request payload with the SHA-1 hash it made from
            // "password" and answers ERROR on a mismatch, which has to come back as false.
            Assert.That(_flow.Authenticate("wrong", false), Is.False);
            Assert.That(_flow.Authenticate("password", false), Is.True);

            // The heartbeat pings the recorder once a second.
            int pings = _device.Recorder.Received.Count(c => c == CommandValue.PING);
            // Two and a half seconds leaves room for at least two heartbeats, so the count must
            // grow even if a ping was already in flight when it was first taken.
            Thread.Sleep(2500);
            Assert.That(_device.Recorder.Received.Count(c => c == CommandValue.PING), Is.GreaterThan(pings));

            // CHANGE_PASSWORD stores the payload as the recorder's new hash, so after it only
            // "secret" matches.
            _flow.SetPassword("secret");
            Assert.That(_flow.Authenticate("password", false), Is.False);
            Assert.That(_flow.Authenticate("secret", false), Is.True);
        }

        [Test]
        public void ReadsTheConfigurationAndWhatIsUnavailable()
        {
            _device.Recorder.SourceConfig = VehicleConfigTests.SourceEntries().Select(e => e.GetBytes().ToArray()).ToList();
            _device.Recorder.SourceSupport[3] = 0; // The first seat can be nothing.
            // A CAN-only support byte leaves V-MUX and pins unavailable for that switch.
            _device.Recorder.SourceSupport[18] = SourceSupportField.CAN_SOURCE_MASK;

            IList<IList<object>> unavailable = _flow.GetUnavailableSources();
            Assert.That(unavailable[3], Is.EquivalentTo(new object[] { SeatSource.CAN, SeatSource.VMUX,
                SeatSource.B1_B12, SeatSource.B2_B11, SeatSource.B3_B10, SeatSource.B4_B9, SeatSource.B5_B8, SeatSource.B6_B7 }));
            // Seat index 4 keeps its constructor support, V-MUX plus a two-pin count, so only CAN
            // is missing.
            Assert.That(unavailable[4], Is.EquivalentTo(new object[] { SeatSource.CAN }));
            Assert.That(unavailable[18], Is.EquivalentTo(new object[] { SwitchSource.VMUX, SwitchSource.PIN }));
            // Index 17 also has zero support from the constructor, yet the flow gives null for it
            // rather than a list of every choice, as it does for seat 3.
            Assert.That(unavailable[17], Is.Null);

            IVehicleConfig config = _flow.GetVehicleConfig();
            Assert.That(config.FriendlyName, Is.EqualTo("Engine 7"));
            Assert.That(config.VehicleSwitches.Seats.Select(s => s.Source),
                Is.EqualTo(new[] { SeatSource.NONE, SeatSource.B1_B12 }.Concat(Enumerable.Repeat(SeatSource.VMUX, 11)).Concat(new[] { SeatSource.B6_B7 })));
            Assert.That(config.VehicleSwitches.Other.Select(s => s.Source), Is.EqualTo(new[] { SwitchSource.PIN, SwitchSource.CAN, SwitchSource.ALL }));
        }

        [Test]
        public void OlderRecorderGivesSeatsOnly()
        {
            // An older recorder leaves the source commands unanswered, so the unavailable sources
            // and seats below must come from the 28-byte seat configuration instead.
            _device.Recorder.IsOlderRecorder = true;
            // Seat 14 on pins B6 (belt) and B7 (occupancy), normally closed on battery.
            _device.Recorder.SeatConfig[26] = 0x80 | 0x40 | 7;
            _device.Recorder.SeatConfig[27] = 0x80 | 0x40 | 6;

            Assert.That(_flow.GetUnavailableSources()[3], Is.EquivalentTo(new object[] { SeatSource.CAN }));
            IVehicleConfig config = _flow.GetVehicleConfig();
            // Seat 1's two bytes are still zero, which reads back as no source.
            Assert.That(config.VehicleSwitches.Seats.First().Source, Is.EqualTo(SeatSource.NONE));
            ISeatPinConfig last = (ISeatPinConfig)config.VehicleSwitches.Seats.Last();
            Assert.That(last.Source, Is.EqualTo(SeatSource.B6_B7));
            Assert.That(last.BeltNormal, Is.EqualTo(NormalMode.NC));
            Assert.That(last.OccupiedPolarity, Is.EqualTo(Polarity.BATTERY));
        }

        [Test]
        public void WritesTheConfigurationAndReadsItBack()
        {
            // Seats only: the older seat command.
            SeatConfigData seats = new SeatConfigData(Enumerable.Range(0, 28).Select(i => new SeatConfigData.Seat(0x1D)).ToArray());
            seats.Seats[26] = new SeatConfigData.Seat(0x20 | 7);
            seats.Seats[27] = new SeatConfigData.Seat(0x80 | 0x20 | 6);
            // This recorder is not older, so SET_SEAT_CONFIG also runs SeatsToSources: seats on
            // pins B1 to B12 become two-pin entries carrying both bytes, V-MUX seats a bare V-MUX
            // entry. The read-back below goes through those entries.
            _flow.SetVehicleConfig(new CommVehicleConfig("Ladder 2", seats));
            Assert.That(_device.Recorder.Received.Last(), Is.EqualTo(CommandValue.SET_SEAT_CONFIG));
            IVehicleConfig back = _flow.GetVehicleConfig();
            Assert.That(back.FriendlyName, Is.EqualTo("Ladder 2"));
            // The 26 bytes of value 0x1D give the first 13 seats, all read back as V-MUX.
            Assert.That(back.VehicleSwitches.Seats.Take(13).Select(s => s.Source), Is.All.EqualTo(SeatSource.VMUX));
            ISeatPinConfig last = (ISeatPinConfig)back.VehicleSwitches.Seats.Last();
            Assert.That(last.Source, Is.EqualTo(SeatSource.B6_B7));
            Assert.That(last.BeltNormal, Is.EqualTo(NormalMode.NC));
            Assert.That(last.OccupiedNormal, Is.EqualTo(NormalMode.NO));

            // With other switches: the source-config command, the fourteenth seat included.
            List<SourceConfig> entries = VehicleConfigTests.SourceEntries();
            _flow.SetVehicleConfig(new CommVehicleConfig("Engine 9", entries));
            Assert.That(_device.Recorder.Received.Last(), Is.EqualTo(CommandValue.SET_SOURCE_CONFIG));
            // Entries 3 to 16 are the seats and 18 to 20 the other switches; each must be stored
            // byte for byte as sent.
            foreach (int i in Enumerable.Range(3, 14).Concat(Enumerable.Range(18, 3)))
                Assert.That(_device.Recorder.SourceConfig[i], Is.EqualTo(entries[i].GetBytes()), "entry " + i);
            back = _flow.GetVehicleConfig();
            Assert.That(back.VehicleSwitches.Seats.Last().Source, Is.EqualTo(SeatSource.B6_B7));
            Assert.That(back.VehicleSwitches.Other.Select(s => s.Source), Is.EqualTo(new[] { SwitchSource.PIN, SwitchSource.CAN, SwitchSource.ALL }));

            // The Clock setter keeps only an offset from UtcNow, so the recorder's clock runs on
            // from the year 2001 until SynchTime overwrites it.
            _device.Recorder.Clock = new DateTime(2001, 1, 1);
            _flow.SynchTime();
            // Two seconds either way allows for the time the exchange itself takes.
            Assert.That(_device.Recorder.Clock - DateTime.UtcNow, Is.LessThan(TimeSpan.FromSeconds(2)).And.GreaterThan(TimeSpan.FromSeconds(-2)));
            Assert.That(_flow.GetDateTime() - DateTime.UtcNow, Is.LessThan(TimeSpan.FromSeconds(2)).And.GreaterThan(TimeSpan.FromSeconds(-2)));
        }

        [Test]
        public void LostLinkFailsTheHeartbeatOnce()
        {
            int failures = 0;
            // The handler may run off the test thread, hence the interlocked count.
            _flow.HeartbeatFailed += () => Interlocked.Increment(ref failures);
            Assert.That(_flow.Authenticate("password", false), Is.True);
            _device.Recorder.IsSilent = true;
            // Six seconds of silence lets several heartbeats go unanswered, yet the event must
            // fire only once.
            Thread.Sleep(6000);
            Assert.That(failures, Is.EqualTo(1));

            // So does unplugging the recorder.
            _device.Recorder.IsSilent = false;
            // Connecting again after the silence ends has to restore a working link before the
            // next case.
            _flow.InitDevice(_device);
            Assert.That(_flow.Authenticate("password", false), Is.True);
            Ui.Unplug(_device);
            // SpinUntil polls for up to five seconds for the second failure.
            Assert.That(SpinWait.SpinUntil(() => failures == 2, 5000), Is.True);
        }

        /// <summary>
        /// Downloads all that the recorder holds, as a caller does, and waits for the end.
        /// </summary>
        void Download()
        {
            ManualResetEvent complete = new ManualResetEvent(false);
            Action done = () => complete.Set();
            _flow.DataTransferComplete += done;
            // GET_DATA_RANGE answers the times of the log's first and last records.
            GetDataRangeResponse range = _flow.GetDataRange();
            // The recorder acknowledges BEGIN_DATA_TRANSFER first, then sends the frames on a
            // background thread after a 100 ms search.
            _flow.StartDataTransfer(range.Begin, range.End);
            Assert.That(complete.WaitOne(10000), Is.True, "DataTransferComplete");
            // Unsubscribing keeps a later Download in the same test from setting this call's
            // event.
            _flow.DataTransferComplete -= done;
        }

        /// <summary>
        /// The recording's speeds, in miles per hour (UnitConversion is ENGLISH in the test
        /// config), second by second; a record break is NaN.
        /// </summary>
        static IEnumerable<float> Speeds(IEnumerable<RecorderStandIn.LogRecord> log)
        {
            // The snapshots run one per second over the log's span, with a single snapshot for
            // each record break, however long the gap.
            return VDRecordCache.CreateSnapshotEnumerator("VDR0001", log.First().Time, log.Last().Time)
                .Select(s => s.Records.ContainsKey(MsgID.VSPEED) ? ((IVDRecord<float>)s.Records[MsgID.VSPEED]).RecordValue : float.NaN).ToList();
        }

        /// <summary>
        /// The log's speeds in miles per hour, with the break a run of breakAfter seconds ends in.
        /// </summary>
        static IEnumerable<float> ExpectedSpeeds(IEnumerable<RecorderStandIn.LogRecord> log, int breakAfter)
        {
            // Speeds are stored in 1/256 km/h; for example, 15360 is 60 km/h, which times
            // 0.6213712 is about 37.28 mph.
            IEnumerable<float> speeds = log.Select(r => r.VehicleSpeed / 256f * 0.6213712f);
            // The NaN marks the break snapshot that follows the last record of the first run.
            return speeds.Take(breakAfter).Concat(new[] { float.NaN }).Concat(speeds.Skip(breakAfter));
        }

        [Test]
        public void DownloadsTheLogIntoARecording()
        {
            // A fresh folder keeps recordings from earlier tests out of the cache, so that Trucks
            // holds a single truck.
            VdrFile.UseNewFolder();
            List<RecorderStandIn.LogRecord> log = _device.Recorder.Log;
            Download();

            TruckInformation truck = VDRecordCache.Trucks.Single();
            Assert.That(truck.SerialNumber, Is.EqualTo("VDR0001"));
            Assert.That(truck.FriendlyName, Is.EqualTo("Engine 7"));
            // Two runs of 60 s, and a break a second after the first.
            Assert.That(Speeds(log), Is.EqualTo(ExpectedSpeeds(log, 60)).Within(0.001f));
            CacheableVDRecordReader.RecordBreakSpan gap = VDRecordCache.GetRecordBreakSpans("VDR0001", log[0].Time, log.Last().Time).Single();
            // This matches the break time the recorder puts in the frame holding the first run's
            // last record.
            Assert.That(gap.BreakTime, Is.EqualTo(log[59].Time.AddSeconds(1)));
            Assert.That(gap.PostBreakRecordTime, Is.EqualTo(log[60].Time));

            // 20 s into the first run: 33 km/h, 3 km/h faster than a second before.
            VDRecordCache.Snapshot snapshot = VDRecordCache.CreateSnapshotEnumerator("VDR0001", log[20].Time, log[20].Time).First();
            Assert.That(((IVDRecord<float>)snapshot.Records[MsgID.ACCELERATION]).RecordValue, Is.EqualTo(3 / 35.28f).Within(0.0001f));
            // At 33 km/h the log holds (700 + 30 × 33) × 8 eighths, so the recording must show
            // 1690 rpm.
            Assert.That(((IVDRecord<float>)snapshot.Records[MsgID.ENGINERPM]).RecordValue, Is.EqualTo(700 + 30 * 33));
            // The first seat holds value 3 in every record: occupied and buckled.
            Assert.That(((IVDRecord<SeatStateRecord.SeatState>)snapshot.Records[MsgID.SEAT_STATE_01]).RecordValue,
                Is.EqualTo(SeatStateRecord.SeatState.OCCUPIED_BUCKLED));
            Assert.That(((IVDRecord<bool>)snapshot.Records[MsgID.PARKBRAKE]).RecordValue, Is.False);
            // The E-master is on throughout the first run only.
            Assert.That(((IVDRecord<bool>)snapshot.Records[MsgID.EMASTER]).RecordValue, Is.True);
        }

        [Test]
        public void ALostFrameIsAskedForAgain()
        {
            string folder = VdrFile.UseNewFolder();
            List<RecorderStandIn.LogRecord> log = _device.Recorder.Log;
            // The second data frame, numbered 1, is skipped once while the rest still arrive.
            _device.Recorder.FrameToLose = 1;
            Download();

            // The first frame holds 16 seconds; the second is lost and asked for again.
            Assert.That(_device.Recorder.Transfers[1].Key, Is.EqualTo(log[16].Time));
            // No record may be written twice once the lost frame's span is fetched again.
            Assert.That(File.ReadAllLines(Directory.GetFiles(folder).Single()), Is.Unique);
            Assert.That(Speeds(log), Is.EqualTo(ExpectedSpeeds(log, 60)).Within(0.001f));
        }

        [Test]
        public void ASecondDownloadAsksOnlyForWhatFollows()
        {
            VdrFile.UseNewFolder();
            List<RecorderStandIn.LogRecord> log = _device.Recorder.Log;
            Download();
            DateTime end = log.Last().Time;
            // Five seconds at 2560, that is 10 km/h, ten minutes after the last record already
            // downloaded.
            log.AddRange(Enumerable.Range(0, 5).Select(i => new RecorderStandIn.LogRecord { Time = end.AddMinutes(10).AddSeconds(i), VehicleSpeed = 2560 }));
            Download();

            // The second transfer must start a second after the end of the first download.
            Assert.That(_device.Recorder.Transfers[1], Is.EqualTo(new KeyValuePair<DateTime, DateTime>(end.AddSeconds(1), log.Last().Time)));
            // The test expects the second download to add a second reader for the truck.
            Assert.That(VDRecordCache.RecordReaders["VDR0001"].Count, Is.EqualTo(2));
            // Skipping the 120 records of the two runs leaves the five new ones, each 10 ×
            // 0.6213712 mph.
            Assert.That(Speeds(log.Skip(120)), Is.All.EqualTo(10 * 0.6213712f).Within(0.001f));
        }

        [Test]
        public void NoAnswerIsATimeout()
        {
            _device.Recorder.IsSilent = true;
            // The recorder logs the command but never replies, so the dispatcher's two-second wait
            // runs out.
            Assert.Throws<CommunicationsFlow.CommunicationsTimeoutException>(() => _flow.GetFriendlyName());
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using com.peldenia.PC.VDR;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class RecordingTests
    {
        static readonly DateTime T0 = new DateTime(2026, 3, 2, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Ten seconds of data, a break at 10:00:05 and recording again from 10:01:00 to 10:01:03.
        /// </summary>
        static void WriteDay()
        {
            string folder = VdrFile.UseNewFolder();
            new VdrFile()
                .Add(T0, MsgID.VSPEED, "100").Add(T0, MsgID.EMASTER, "1").Add(T0, MsgID.SEAT_STATE_00, "3")
                .Add(T0.AddSeconds(2), MsgID.VSPEED, "50")
                .Add(T0.AddSeconds(3), MsgID.ENGINERPM, "700")
                .Break(T0.AddSeconds(5))
                .Add(T0.AddSeconds(60), MsgID.VSPEED, "10")
                .Add(T0.AddSeconds(63), MsgID.EMASTER, "0")
                .Write(folder, "VDR1234", "Engine 7", T0, T0.AddSeconds(63));
        }

        [Test]
        public void RecordingIsReadIntoSnapshots()
        {
            WriteDay();
            Assert.That(VDRecordCache.RecordReaders.Keys, Is.EquivalentTo(new[] { "VDR1234" }));
            TruckInformation truck = VDRecordCache.Trucks.Single();
            Assert.That(truck.FriendlyName, Is.EqualTo("Engine 7"));
            Assert.That(truck.NumOfDownloads, Is.EqualTo(1));

            List<VDRecordCache.Snapshot> snapshots = VDRecordCache.CreateSnapshotEnumerator("VDR1234", T0, T0.AddSeconds(63))
                .Select(s => s.Clone()).ToList();
            // 10:00:00 to 10:00:05 (the last one the break), then 10:01:00 to 10:01:03.
            Assert.That(snapshots.Select(s => s.DateTime), Is.EqualTo(
                new[] { 0, 1, 2, 3, 4, 5, 60, 61, 62, 63 }.Select(s => T0.AddSeconds(s))));

            // Speeds are converted to miles per hour (UnitConversion is ENGLISH in the test config).
            Assert.That(((IVDRecord<float>)snapshots[1].Records[MsgID.VSPEED]).RecordValue, Is.EqualTo(62.137f).Within(0.001f));
            Assert.That(((IVDRecord<float>)snapshots[2].Records[MsgID.VSPEED]).RecordValue, Is.EqualTo(31.069f).Within(0.001f));
            Assert.That(((IVDRecord<bool>)snapshots[4].Records[MsgID.EMASTER]).RecordValue, Is.True);
            Assert.That(((IVDRecord<float>)snapshots[4].Records[MsgID.ENGINERPM]).RecordValue, Is.EqualTo(700f));
            Assert.That(((IVDRecord<SeatStateRecord.SeatState>)snapshots[4].Records[MsgID.SEAT_STATE_00]).RecordValue,
                Is.EqualTo(SeatStateRecord.SeatState.OCCUPIED_BUCKLED));
            Assert.That(snapshots[5].Records, Is.Empty);
            // Nothing carries across the break.
            Assert.That(snapshots[6].Records.Keys, Is.EquivalentTo(new[] { MsgID.VSPEED }));
            Assert.That(((IVDRecord<bool>)snapshots[9].Records[MsgID.EMASTER]).RecordValue, Is.False);

            List<CacheableVDRecordReader.RecordBreakSpan> spans = VDRecordCache.GetRecordBreakSpans("VDR1234", T0, T0.AddSeconds(63)).ToList();
            Assert.That(spans.Single().BreakTime, Is.EqualTo(T0.AddSeconds(5)));
            Assert.That(spans.Single().PostBreakRecordTime, Is.EqualTo(T0.AddSeconds(60)));

            // Before the first record there is no snapshot.
            Assert.That(VDRecordCache.RecordReaders["VDR1234"].Single().GetSnapshotAt(T0.AddSeconds(-1)), Is.Null);
            // A rescan lists each recording once for the cache to evict.
            VDRecordCache.ClearCache();
            Assert.That(VDRecordCache.Trucks.Single().NumOfDownloads, Is.EqualTo(1));
            IList<VDRecordCache.ICacheableVDRecordCollection> evictable = (IList<VDRecordCache.ICacheableVDRecordCollection>)typeof(VDRecordCache)
                .GetField("_priorityList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.That(evictable.OfType<CacheableVDRecordReader>().Count(), Is.EqualTo(1));
        }

        /// <summary>
        /// Recordings are written and read the same way on every machine: a recording without
        /// footers (as an earlier flush left them) reads to its end, a reader lets its file go, a
        /// writer that flushed everything still writes its footers, and a fraction survives a
        /// culture with a decimal comma.
        /// </summary>
        [Test]
        public void RecordingsWriteAndReadWhole()
        {
            WriteDay();
            string file = Directory.GetFiles(VDRecordCache.NorvirixProperPathName).Single();
            string text = File.ReadAllText(file);
            File.WriteAllText(file, text.Substring(0, text.IndexOf('#')));
            VDRecordCache.ClearCache();
            List<VDRecordCache.Snapshot> snapshots = null;
            Thread reading = new Thread(() => snapshots = VDRecordCache.CreateSnapshotEnumerator("VDR1234", T0, T0.AddSeconds(63)).ToList()) { IsBackground = true };
            reading.Start();
            Assert.That(reading.Join(10000), Is.True, "read to the end");
            Assert.That(snapshots.Count, Is.EqualTo(10));

            // A copy that the cache does not hold open.
            string copy = Path.Combine(VdrFile.UseNewFolder(), Path.GetFileName(file));
            File.Copy(file, copy);
            CacheableVDRecordReader.CreateCacheableVDRecordReader(copy).Dispose();
            File.Open(copy, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

            VdrFile.UseNewFolder();
            CacheableVDRecordWriter writer = VDRecordCache.CreateWriter(T0, T0.AddSeconds(1), "VDR0009", "Pumper 1");
            writer.Add(new VehicleSpeedRecord(T0, 10));
            writer.Add(new VehicleSpeedRecord(T0.AddSeconds(1), 20));
            writer.InvalidateContainedObjects();
            writer.Dispose();
            Assert.That(VDRecordCache.Trucks.Single().FriendlyName, Is.EqualTo("Pumper 1"));

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                string line = VDRecordBase.CSVDataSerializeVDRecord(new EngineRPMRecord(T0, 700.5f));
                Assert.That(((IVDRecord<float>)VDRecordBase.BuildVDRecord(line)).RecordValue, Is.EqualTo(700.5f));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Two recordings, 10:00:00-05 and 10:00:10-14: the chain gives a break between them, and a
        /// subset made for an index (the raw-data grid's column) goes on as stepping from the start does.
        /// </summary>
        [Test]
        public void RecordingsChainWithABreakAndSubsetsStartAtTheirIndex()
        {
            string folder = VdrFile.UseNewFolder();
            foreach (var span in new[] { Tuple.Create(0, 5), Tuple.Create(10, 14) })
                new VdrFile().Add(T0.AddSeconds(span.Item1), MsgID.VSPEED, "10").Add(T0.AddSeconds(span.Item2), MsgID.VSPEED, "20")
                    .Write(folder, "VDR1235", "Engine 8", T0.AddSeconds(span.Item1), T0.AddSeconds(span.Item2));
            IEnumerable<VDRecordCache.Snapshot> all = VDRecordCache.CreateSnapshotEnumerator("VDR1235", T0, T0.AddSeconds(14));

            List<VDRecordCache.Snapshot> steps = all.Select(s => s.Clone()).ToList();
            Assert.That(steps.Select(s => (int)(s.DateTime - T0).TotalSeconds), Is.EqualTo(new[] { 0, 1, 2, 3, 4, 5, 6, 10, 11, 12, 13, 14 }));
            Assert.That(steps.Select(s => s.Records.Count), Is.EqualTo(new[] { 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1 }));
            for (int i = 0; i < steps.Count; i++)
            {
                List<VDRecordCache.Snapshot> subset = all.CreateSubsetStartingAt(i).Select(s => s.Clone()).ToList();
                Assert.That(subset.Select(s => s.DateTime), Is.EqualTo(steps.Skip(i).Select(s => s.DateTime)), "index " + i);
                Assert.That(subset[0].Records.Count, Is.EqualTo(steps[i].Records.Count), "index " + i);
            }
            Assert.That(all.CreateSubsetStartingAt(steps.Count).Any(), Is.False);
        }

        /// <summary>
        /// A range that starts on the break ending the first recording (named to run on past it)
        /// starts at the next one.
        /// </summary>
        [Test]
        public void ARangeFromTheLastBreakStartsAtTheNextRecording()
        {
            string folder = VdrFile.UseNewFolder();
            new VdrFile().Add(T0, MsgID.VSPEED, "10").Break(T0.AddSeconds(2)).Add(T0.AddSeconds(3), MsgID.VSPEED, "10").Break(T0.AddSeconds(5))
                .Write(folder, "VDR1236", "Engine 6", T0, T0.AddSeconds(8));
            new VdrFile().Add(T0.AddSeconds(10), MsgID.VSPEED, "20").Add(T0.AddSeconds(14), MsgID.VSPEED, "20")
                .Write(folder, "VDR1236", "Engine 6", T0.AddSeconds(10), T0.AddSeconds(14));
            Assert.That(VDRecordCache.CreateSnapshotEnumerator("VDR1236", T0.AddSeconds(5), T0.AddSeconds(14)).First().DateTime,
                Is.EqualTo(T0.AddSeconds(10)));
        }

        /// <summary>
        /// A seat row's "Compliant" summary: an unbelted occupant outranks a belted one, whatever the order.
        /// </summary>
        [Test]
        public void IfEverRanksUnbuckledAboveBuckled()
        {
            SeatStateRecord.SeatState unbuckled = SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED, buckled = SeatStateRecord.SeatState.OCCUPIED_BUCKLED;
            Assert.That(new[] { unbuckled, buckled }.IfEver(), Is.EqualTo(unbuckled));
            Assert.That(new[] { buckled, unbuckled }.IfEver(), Is.EqualTo(unbuckled));

            // Seat records of one time sort by seat, and one seat's record equals itself.
            SeatStateRecord driver = new SeatStateRecord(T0, buckled, MsgID.SEAT_STATE_01);
            Assert.That(driver.CompareTo(driver), Is.EqualTo(0));
            Assert.That(driver.CompareTo(new SeatStateRecord(T0, buckled, MsgID.SEAT_STATE_00)), Is.EqualTo(1));
        }

        [Test]
        public void SnapshotsExportAsCsv()
        {
            WriteDay();
            List<VDRecordCache.Snapshot> snapshots = VDRecordCache.CreateSnapshotEnumerator("VDR1234", T0, T0.AddSeconds(4))
                .Select(s => s.Clone()).Skip(3).ToList();
            Func<KeyValuePair<MsgID, IVDRecord>, object> order = kvp => kvp.Key;
            Assert.That(VDRecordCache.Snapshot.CSVExportHeader(snapshots, order),
                Is.EqualTo("Date/Time,Seat Unknown Occupant,EMASTER,Engine RPM,Vehicle Speed (MPH)"));
            string row = VDRecordCache.Snapshot.CSVExportSerializeSnapshot(snapshots[0], order);
            Assert.That(row, Does.EndWith(",Seated/Buckled,Engaged,700," + (50 * 0.6213712f) + "\r\n"));
            Assert.That(row, Does.StartWith("\"" + T0.AddSeconds(3).ToLocalTime() + "\""));
        }
    }
}

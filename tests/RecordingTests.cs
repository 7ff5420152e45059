using System;
using System.Collections.Generic;
using System.Linq;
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

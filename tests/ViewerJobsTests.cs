/*
 * Runs the viewer's background workers for statistics, CSV export and summary reports on small
 * recordings written into a fresh cache folder, and checks their results against values worked out
 * from the recorded seconds. WriteDay and each test that writes its own files call
 * VdrFile.UseNewFolder first, so the cache holds only that test's truck and Trucks.Single() finds
 * it. Run starts a worker, pumps messages until it completes and rethrows its error, so each
 * worker's result is checked on the test thread. Tests that change unit system or culture restore
 * them in finally blocks, since both are global.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.FireRunAnalyzer;
using com.peldenia.PC.VDR.PDF;
using com.peldenia.PC.VDR.Viewer;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// The viewer's jobs through the classes its main form calls, on a small recorded day.
    /// </summary>
    [TestFixture]
    public class ViewerJobsTests
    {
        /// <summary>
        /// Every recording starts at this UTC instant; report hours are compared in local time.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 3, 4, 9, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Parked with the engine idling; a response (hard then extreme acceleration, ABS with
        /// extreme then hard braking, recorded in g);
        /// on scene; travel without the E-master; parked.
        /// </summary>
        static TruckInformation WriteDay()
        {
            // Clears the cache and points it at an empty folder before the file is written.
            string folder = VdrFile.UseNewFolder();
            VdrFile day = new VdrFile();
            Action<int, MsgID, string> at = (s, id, v) => day.Add(T0.AddSeconds(s), id, v);
            // At second 0 every signal gets its starting value, so each column has a value from
            // the first second.
            foreach (var r in new[] { Tuple.Create(MsgID.ENGINERPM, "700"), Tuple.Create(MsgID.PARKBRAKE, "1"), Tuple.Create(MsgID.EMASTER, "0"),
                Tuple.Create(MsgID.VSPEED, "0"), Tuple.Create(MsgID.THROTTLE, "0.1"), Tuple.Create(MsgID.ABS, "0"), Tuple.Create(MsgID.ACCELERATION, "0"),
                Tuple.Create(MsgID.DECELERATION, "0"), Tuple.Create(MsgID.SEAT_STATE_01, "3") })
                at(0, r.Item1, r.Item2);
            // The response: the E-master goes on, the park brake off, 80 km/h at 2000 RPM and
            // throttle 0.8.
            at(5, MsgID.EMASTER, "1"); at(5, MsgID.PARKBRAKE, "0"); at(5, MsgID.VSPEED, "80"); at(5, MsgID.ENGINERPM, "2000"); at(5, MsgID.THROTTLE, "0.8"); at(5, MsgID.ACCELERATION, "0.4");
            // Acceleration of 0.4 then 0.6 g gives one hard and one extreme event.
            at(6, MsgID.ACCELERATION, "0.6"); at(7, MsgID.ACCELERATION, "0");
            // ABS with 0.6 g braking, then 0.45 g without ABS: one extreme and one hard
            // deceleration.
            at(8, MsgID.ABS, "1"); at(8, MsgID.DECELERATION, "0.6");
            at(9, MsgID.ABS, "0"); at(9, MsgID.DECELERATION, "0.45");
            // Parked brake on at 800 RPM with the E-master still on: the on-scene stage.
            at(10, MsgID.DECELERATION, "0"); at(10, MsgID.PARKBRAKE, "1"); at(10, MsgID.VSPEED, "0"); at(10, MsgID.ENGINERPM, "800");
            // Moving at 40 km/h without the E-master: the travel counted as stageCtNETravel.
            at(15, MsgID.EMASTER, "0"); at(15, MsgID.PARKBRAKE, "0"); at(15, MsgID.VSPEED, "40");
            at(20, MsgID.PARKBRAKE, "1"); at(20, MsgID.VSPEED, "0");
            // This last record at second 25 makes the recording run to the end time given to
            // Write.
            at(25, MsgID.THROTTLE, "0");
            day.Write(folder, "VDR3000", "Ladder 5", T0, T0.AddSeconds(25));
            return VDRecordCache.Trucks.Single();
        }

        static IEnumerable<VDRecordCache.Snapshot> Day()
        {
            return VDRecordCache.CreateSnapshotEnumerator("VDR3000", T0, T0.AddSeconds(25));
        }

        /// <summary>
        /// Waits up to 60 s for RunWorkerCompleted while pumping messages, removes the handler so
        /// the worker can be reused, and rethrows any worker exception on the test thread.
        /// </summary>
        static object Run(BackgroundWorker worker, object argument)
        {
            RunWorkerCompletedEventArgs done = null;
            RunWorkerCompletedEventHandler handler = (s, e) => done = e;
            worker.RunWorkerCompleted += handler;
            worker.RunWorkerAsync(argument);
            Assert.That(Ui.Pump(() => done != null, 60000), Is.True, "the worker finishes");
            worker.RunWorkerCompleted -= handler;
            if (done.Error != null)
                throw done.Error;
            return done.Result;
        }

        static StatsContainer Statistics(TruckInformation truck, IEnumerable<VDRecordCache.Snapshot> snapshots)
        {
            // The worker must be initialised and given the truck before it runs; the snapshots are
            // passed as the run argument.
            BGUIWorker worker = new BGUIWorker();
            worker.InitializeBackgroundWorker();
            worker.Truck = truck;
            return (StatsContainer)Run(worker.Worker, snapshots);
        }

        [Test]
        public void StatisticsOfADay()
        {
            StatsContainer stats = Statistics(WriteDay(), Day());
            Assert.That(stats.areSummaryStatsValid, Is.True);
            // 80 and 40 km/h are 49.7 and 24.9 mph.
            Assert.That(stats.speed.speedMax, Is.EqualTo(49.7f));
            // Moving seconds split evenly between 49.7 and 24.9 mph, so the average is (49.7 +
            // 24.9) / 2 = 37.3.
            Assert.That(stats.speed.movingAvg, Is.EqualTo(37.3f));
            // 5 s at 80 km/h plus 5 s at 40 km/h is about 0.167 km, or 0.104 miles, shown as 0.1.
            Assert.That(stats.speed.distance, Is.EqualTo(0.1f));
            Assert.That(new[] { stats.speed.speedDurationBand1, stats.speed.speedDurationBand2, stats.speed.speedDurationBand3, stats.speed.speedDurationBand4 },
                Is.EqualTo(new[] { TimeSpan.Zero, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5), TimeSpan.Zero }));
            // Seconds 0..25 give 26 one-second samples: 10 moving and 16 stopped.
            Assert.That(stats.elapsedTime.moving, Is.EqualTo(TimeSpan.FromSeconds(10)));
            Assert.That(stats.elapsedTime.stopped, Is.EqualTo(TimeSpan.FromSeconds(16)));
            Assert.That(stats.elapsedTime.response, Is.EqualTo(TimeSpan.FromSeconds(5)));
            Assert.That(stats.elapsedTime.parked, Is.EqualTo(TimeSpan.FromSeconds(11)));

            Assert.That(stats.stageCount.stageCtTotalTrips, Is.EqualTo(1));
            Assert.That(stats.stageCount.stageCtDispatch, Is.EqualTo(1));
            Assert.That(stats.stageCount.stageCtOnScene, Is.EqualTo(1));
            Assert.That(stats.stageCount.stageCtNETravel, Is.EqualTo(1));
            Assert.That(stats.stageCount.stageCtParked, Is.EqualTo(2));
            Assert.That(stats.stageCount.stageCtMustering, Is.EqualTo(0));

            Assert.That(stats.truckPerformance.performMaxRPM, Is.EqualTo(2000f));
            // Of the 16 stopped seconds, 5 are at 700 RPM and 11 at 800: (5 × 700 + 11 × 800) / 16
            // = 768.75.
            Assert.That(stats.truckPerformance.performAvgIdleRPM, Is.EqualTo(768.75f));
            Assert.That(stats.truckPerformance.performMaxThrottlePos, Is.EqualTo(0.8f));
            Assert.That(stats.excessiveDriving.ABS, Is.EqualTo(1));
            Assert.That(stats.excessiveDriving.hardAccel, Is.EqualTo(1));
            Assert.That(stats.excessiveDriving.extremeAccel, Is.EqualTo(1));
            Assert.That(stats.excessiveDriving.hardDecel, Is.EqualTo(1));
            Assert.That(stats.excessiveDriving.extremeDecel, Is.EqualTo(1));
            // The driver's seat stays at 3 all day, so it has no violations.
            Assert.That(stats.seatViolations[MsgID.SEAT_STATE_01], Is.EqualTo(0));
        }

        [Test]
        public void MetricUnitsGiveKilometresPerHour()
        {
            try
            {
                // The unit system is static, so the finally block sets it back to English,
                // restores the configuration and starts a fresh folder for later tests.
                VDRecordBase.UnitConversion = VDRecordBase.UnitSystem.METRIC;
                StatsContainer stats = Statistics(WriteDay(), Day());
                Assert.That(stats.speed.speedMax, Is.EqualTo(80f));
                // In metric the band limits are in km/h, and 80 km/h falls in the third band.
                Assert.That(Aggregate.getSpeedBand(0).High, Is.EqualTo(20));
                Assert.That(Aggregate.getSpeedBand(3).Low, Is.EqualTo(90));
                Assert.That(stats.speed.speedDurationBand3, Is.EqualTo(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                VDRecordBase.UnitConversion = VDRecordBase.UnitSystem.ENGLISH;
                EntryPoint.RestoreConfig();
                VdrFile.UseNewFolder();
            }
        }

        [Test]
        public void EveryMovingSecondFallsInOneSpeedBand()
        {
            // Speeds are written in km/h, and each holds until the next record.
            string folder = VdrFile.UseNewFolder();
            VdrFile day = new VdrFile();
            // 10.5, 30.5 and 55.5 mph lie between the whole-number limits; 18.6 mph is inside a band.
            foreach (var v in new[] { Tuple.Create(0, "0"), Tuple.Create(1, "16.9"), Tuple.Create(3, "49.1"), Tuple.Create(6, "89.3"),
                Tuple.Create(9, "30"), Tuple.Create(12, "0"), Tuple.Create(25, "0") })
                day.Add(T0.AddSeconds(v.Item1), MsgID.VSPEED, v.Item2);
            day.Write(folder, "VDR3000", "Ladder 5", T0, T0.AddSeconds(25));

            StatsContainer stats = Statistics(VDRecordCache.Trucks.Single(), Day());
            TimeSpan[] bands = { stats.speed.speedDurationBand1, stats.speed.speedDurationBand2, stats.speed.speedDurationBand3, stats.speed.speedDurationBand4 };
            // Seconds 1–2 at 10.5 mph and 9–11 at 18.6 mph give band 2 its 5 s, 3–5 at 30.5 mph
            // give band 3 three, and 6–8 at 55.5 mph give band 4 three; together they are all 11
            // moving seconds.
            Assert.That(bands, Is.EqualTo(new[] { 0, 5, 3, 3 }.Select(s => TimeSpan.FromSeconds(s))));
            Assert.That(stats.elapsedTime.moving, Is.EqualTo(TimeSpan.FromSeconds(11)));

            // The band limits read the same under a culture with a decimal comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.That(Aggregate.getSpeedBand(1).Low, Is.EqualTo(10));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A stage's time in a window counts only the part inside it: a response that began ten
        /// minutes before and one that runs on for twenty minutes after give ten minutes each.
        /// </summary>
        [Test]
        public void StageTimeIsClippedToItsWindow()
        {
            // The window is T0 to T0 plus one hour; the parked marker between the two responses
            // must not add to the response time.
            Timeline timeline = new Timeline();
            timeline.Add(new Timeline.Marker(FireRun.Stage.RESPONSE, T0.AddMinutes(-10), T0.AddMinutes(10)));
            timeline.Add(new Timeline.Marker(FireRun.Stage.PARKED, T0.AddMinutes(10), T0.AddMinutes(50)));
            timeline.Add(new Timeline.Marker(FireRun.Stage.RESPONSE, T0.AddMinutes(50), T0.AddMinutes(80)));
            // 10 minutes from the first response plus 10 from the second make 20.
            Assert.That(timeline.CalculateStageDuration(FireRun.Stage.RESPONSE, T0, TimeSpan.FromHours(1)), Is.EqualTo(TimeSpan.FromMinutes(20)));
        }

        /// <summary>
        /// Two recordings a day apart, each parked for 21 s with the driver unbelted for 21 s (no
        /// violation): the gap between them is a record break, not parked or unbelted time.
        /// </summary>
        [Test]
        public void RangeOverTwoRecordings()
        {
            string folder = VdrFile.UseNewFolder();
            // Two files for the same serial, each written with its own start and end in the file
            // name.
            foreach (DateTime start in new[] { T0, T0.AddDays(1) })
            {
                VdrFile day = new VdrFile();
                foreach (var r in new[] { Tuple.Create(MsgID.PARKBRAKE, "1"), Tuple.Create(MsgID.VSPEED, "0"), Tuple.Create(MsgID.EMASTER, "0"), Tuple.Create(MsgID.SEAT_STATE_01, "1") })
                    day.Add(start, r.Item1, r.Item2);
                // The last record at second 20 gives each recording 21 one-second samples.
                day.Add(start.AddSeconds(20), MsgID.VSPEED, "0");
                day.Write(folder, "VDR5000", "Engine 9", start, start.AddSeconds(20));
            }
            // The range runs from the first recording's start to the second's end, so it includes
            // the break.
            IEnumerable<VDRecordCache.Snapshot> both = VDRecordCache.CreateSnapshotEnumerator("VDR5000", T0, T0.AddDays(1).AddSeconds(20));

            StatsContainer stats = Statistics(VDRecordCache.Trucks.Single(), both);
            // 21 parked seconds from each recording; the day between them adds nothing.
            Assert.That(stats.elapsedTime.parked, Is.EqualTo(TimeSpan.FromSeconds(42)));
            Assert.That(stats.seatViolations[MsgID.SEAT_STATE_01], Is.EqualTo(0));
            // Before the first recording, the last time before a break is the first recording's end.
            Assert.That(VDRecordCache.GetPreBreakTime("VDR5000", T0.AddDays(-1)), Is.EqualTo(T0.AddSeconds(20)));
        }

        [Test]
        public void SeatViolationsPerSeat()
        {
            string folder = VdrFile.UseNewFolder();
            VdrFile day = new VdrFile();
            Action<int, MsgID, string> at = (s, id, v) => day.Add(T0.AddSeconds(s), id, v);
            at(0, MsgID.SEAT_STATE_00, "0"); // never occupied
            at(0, MsgID.SEAT_STATE_01, "3"); // belted throughout
            // Unbelted 40 s, belted 10 s, unbelted again with a 2 s belted flip: two violations.
            at(0, MsgID.SEAT_STATE_02, "1"); at(40, MsgID.SEAT_STATE_02, "3"); at(50, MsgID.SEAT_STATE_02, "1");
            at(60, MsgID.SEAT_STATE_02, "3"); at(62, MsgID.SEAT_STATE_02, "1");
            // Unbelted 20 s, a record break, then 15 s more: the break ends the first spell.
            at(70, MsgID.SEAT_STATE_03, "1");
            day.Break(T0.AddSeconds(91));
            at(120, MsgID.SEAT_STATE_03, "1");
            at(135, MsgID.SEAT_STATE_03, "1");
            day.Write(folder, "VDR4000", "Rescue 2", T0, T0.AddSeconds(135));

            // Never occupied is reported as -1, not 0, which separates an empty seat from a seat
            // with no violations.
            Dictionary<MsgID, int> violations = SeatViolations.Analyze(VDRecordCache.CreateSnapshotEnumerator("VDR4000", T0, T0.AddSeconds(135)));
            Assert.That(violations, Is.EquivalentTo(new Dictionary<MsgID, int> {
                { MsgID.SEAT_STATE_00, -1 }, { MsgID.SEAT_STATE_01, 0 }, { MsgID.SEAT_STATE_02, 2 }, { MsgID.SEAT_STATE_03, 0 } }));
        }

        [Test]
        public void ExportWritesARowPerSecond()
        {
            WriteDay();
            // The export file goes in the shared test temp folder under a unique name.
            string file = Path.Combine(Path.GetTempPath(), "vdrtests", Guid.NewGuid().ToString("N") + ".csv");
            // The same ordering is given to the header and to the worker, so header columns and
            // row values line up.
            Func<KeyValuePair<MsgID, IVDRecord>, object> orderBy = kvp => (int)kvp.Key;
            StreamWriter writer = new StreamWriter(file);
            // The header is written before the worker runs; the worker appends rows to the same
            // writer, and Day() is called again for a fresh enumeration.
            writer.WriteLine(VDRecordCache.Snapshot.CSVExportHeader(Day(), orderBy));
            BGExportWorker export = new BGExportWorker();
            export.InitializeBackgroundWorker();
            // The export worker takes its writer, snapshots and ordering under these keys.
            Run(export.Worker, new Dictionary<string, object> { { "writer", writer }, { "iter", Day() }, { "orderBy", orderBy } });

            // A range with no recording has nothing to export.
            Assert.That(VDRecordCache.CreateSnapshotEnumerator("VDR3000", T0.AddDays(1), T0.AddDays(2)).Any(), Is.False);

            string[] lines = File.ReadAllLines(file);
            // One header line plus one row for each second from 0 to 25.
            Assert.That(lines.Length, Is.EqualTo(27));
            // Columns follow MsgID order, and speed is converted to miles per hour.
            Assert.That(lines[0], Is.EqualTo("Date/Time,Seat Driver,Acceleration,Deceleration,EMASTER,Parking Brake,ABS,Throttle,Engine RPM,Vehicle Speed (MPH)"));
            Assert.That(lines[6].Split(',').Length, Is.EqualTo(lines[0].Split(',').Length));
            // 80 km/h times the factor, formatted in the current culture.
            Assert.That(lines[6], Does.Contain((80 * 0.6213712f).ToString()));
            // Throttle in percent.
            Assert.That(lines[6], Does.Contain(",80,2000,"));
        }

        [Test]
        public void ReportDataOfADay()
        {
            WriteDay();
            BGReportWorker worker = new BGReportWorker();
            worker.InitializeBackgroundWorker();
            // The report worker returns a SummaryReport whose data sit in private fields, read
            // here by reflection.
            SummaryReport report = (SummaryReport)Run(worker.Worker, Day());

            SummaryData daily = Ui.Field<SummaryData>(report, "_dailyData");
            SummaryLine line = daily[daily.GetDatetimeStamps().Single()];
            // The day's top speed, 80 km/h in mph, within rounding.
            Assert.That((float)line[MsgID.VSPEED], Is.EqualTo(49.7f).Within(0.05f));
            Assert.That((float)line[MsgID.ENGINERPM], Is.EqualTo(2000f));
            Assert.That(line[MsgID.ABS], Is.EqualTo(1));
            Assert.That(line[MsgID.EMASTER], Is.EqualTo(1));
            // The seat check message reports 0 for the driver, who stays belted.
            Assert.That(line[MessageIDs.FireRunSeatCheckMessageID], Is.EqualTo(0));

            List<SummaryData> hours = Ui.Field<List<SummaryData>>(report, "_hourlyDataList");
            // All 26 seconds lie in one hour, which starts at T0.
            Assert.That(hours.Single().GetDatetimeStamps(), Is.EqualTo(new[] { T0 }));
            List<SummaryData> minutes = Ui.Field<List<SummaryData>>(report, "_minuteDataList");
            SummaryLine minute = minutes.Single()[minutes.Single().GetDatetimeStamps().Single()];
            // The state at :30 is the last of the minute's 26 seconds.
            Assert.That(minute[MsgID.ABS], Is.EqualTo(false));
            Assert.That(minute[MsgID.EMASTER], Is.EqualTo(false));
        }

        /// <summary>
        /// Speeds and the service brake only, from 09:30 one day to 09:10 the next with a break
        /// between: what was not recorded has no value, each day's window keeps its own hours,
        /// and the service brake count goes over the break.
        /// </summary>
        [Test]
        public void ReportDataOfTwoDaysWithSpeedsOnly()
        {
            string folder = VdrFile.UseNewFolder();
            // 09:30 on the first day and 09:10 on the next.
            DateTime first = T0.AddMinutes(30), second = T0.AddDays(1).AddMinutes(10);
            new VdrFile().Add(first, MsgID.VSPEED, "10").Add(first, MsgID.SERVICEBRAKE, "1").Add(first.AddSeconds(5), MsgID.VSPEED, "10")
                .Break(first.AddSeconds(6))
                .Add(second, MsgID.VSPEED, "50").Add(second, MsgID.SERVICEBRAKE, "1").Add(second.AddSeconds(5), MsgID.VSPEED, "50")
                .Write(folder, "VDR6000", "Tanker 1", first, second.AddSeconds(5));
            IEnumerable<VDRecordCache.Snapshot> both = VDRecordCache.CreateSnapshotEnumerator("VDR6000", first, second.AddSeconds(5));
            BGReportWorker worker = new BGReportWorker();
            worker.InitializeBackgroundWorker();
            SummaryReport report = (SummaryReport)Run(worker.Worker, both);

            SummaryData daily = Ui.Field<SummaryData>(report, "_dailyData");
            SummaryLine line = daily[daily.GetDatetimeStamps().Min()];
            // Acceleration and throttle are never recorded here, so they have no value rather than
            // zero.
            Assert.That(line[MsgID.ACCELERATION], Is.Null);
            Assert.That(line[MsgID.THROTTLE], Is.Null);
            List<SummaryData> hours = Ui.Field<List<SummaryData>>(report, "_hourlyDataList");
            // One hour stamp per day, each the local-time 09:00 hour its recording falls in.
            Assert.That(hours.Select(h => h.GetDatetimeStamps().Single()), Is.EqualTo(new[] { T0.ToLocalTime(), T0.AddDays(1).ToLocalTime() }));
            // One service brake application on each side of the break makes 2.
            Assert.That(Aggregate.CalculateServiceBrakeCount(both), Is.EqualTo(2));
        }
    }
}

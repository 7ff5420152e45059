/*
 * Writes one recorder's day of fire-run data and checks that FireRun.AssignStages turns its
 * snapshots into timed stages and that FireRun.ParseIntoRuns groups those stages into runs.
 * WriteFireRunDay is internal so ReportTests can build its report on the same recording. Span
 * reduces each marker to its stage and whole seconds from T0, so a whole timeline compares against
 * a plain array of expected values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.FireRunAnalyzer;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class FireRunTests
    {
        /// <summary>
        /// Every record time written below and every offset Span computes counts from this UTC
        /// instant.
        /// </summary>
        internal static readonly DateTime T0 = new DateTime(2026, 3, 3, 8, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Parked with the engine on; a response with the E-master on; on scene, parked with it
        /// on; travel without it; parked; a record break; then a trip without the E-master.
        /// </summary>
        internal static void WriteFireRunDay()
        {
            // The recording is written under serial VDR2000 for T0 to T0+67 s; the test reads it
            // back by that serial and range.
            string folder = VdrFile.UseNewFolder();
            // Stage changes come at 5 s (E-master on, brake off, moving), 10 s (brake on), 15 s
            // (E-master off, moving), 20 s (parked), the break at 23 s, and then 60, 63 and 66 s;
            // the engine stops at 67 s.
            new VdrFile()
                .Add(T0, MsgID.ENGINERPM, "700").Add(T0, MsgID.PARKBRAKE, "1").Add(T0, MsgID.EMASTER, "0").Add(T0, MsgID.VSPEED, "0")
                .Add(T0.AddSeconds(5), MsgID.EMASTER, "1").Add(T0.AddSeconds(5), MsgID.PARKBRAKE, "0").Add(T0.AddSeconds(5), MsgID.VSPEED, "50")
                .Add(T0.AddSeconds(10), MsgID.PARKBRAKE, "1").Add(T0.AddSeconds(10), MsgID.VSPEED, "0")
                .Add(T0.AddSeconds(15), MsgID.EMASTER, "0").Add(T0.AddSeconds(15), MsgID.PARKBRAKE, "0").Add(T0.AddSeconds(15), MsgID.VSPEED, "50")
                .Add(T0.AddSeconds(20), MsgID.PARKBRAKE, "1").Add(T0.AddSeconds(20), MsgID.VSPEED, "0")
                .Break(T0.AddSeconds(23))
                .Add(T0.AddSeconds(60), MsgID.ENGINERPM, "700").Add(T0.AddSeconds(60), MsgID.PARKBRAKE, "1").Add(T0.AddSeconds(60), MsgID.EMASTER, "0").Add(T0.AddSeconds(60), MsgID.VSPEED, "0")
                .Add(T0.AddSeconds(63), MsgID.PARKBRAKE, "0").Add(T0.AddSeconds(63), MsgID.VSPEED, "50")
                .Add(T0.AddSeconds(66), MsgID.PARKBRAKE, "1").Add(T0.AddSeconds(66), MsgID.VSPEED, "0")
                .Add(T0.AddSeconds(67), MsgID.ENGINERPM, "0")
                .Write(folder, "VDR2000", "Engine 3", T0, T0.AddSeconds(67));
        }

        /// <summary>
        /// The casts truncate to whole seconds, which is enough because every record time sits on a
        /// whole second.
        /// </summary>
        static object[] Span(Timeline.Marker m)
        {
            return new object[] { m.Stage, (int)(m.StartTime - T0).TotalSeconds, (int)(m.EndTime - T0).TotalSeconds };
        }

        /// <summary>
        /// Each stage covers its snapshots' seconds: five one-second snapshots last 5 s.
        /// </summary>
        [Test]
        public void StagesAndRunsOfADay()
        {
            WriteFireRunDay();
            Timeline stages = FireRun.AssignStages(VDRecordCache.CreateSnapshotEnumerator("VDR2000", T0, T0.AddSeconds(67)));
            // A stage ends one second after its last snapshot, so the break takes 23 to 24 and the
            // final parked stage, with snapshots at 66 and 67, ends at 68.
            Assert.That(stages.Select(Span), Is.EqualTo(new[] {
                new object[] { FireRun.Stage.PARKED, 0, 5 },
                new object[] { FireRun.Stage.RESPONSE, 5, 10 },
                new object[] { FireRun.Stage.SCENE, 10, 15 },
                new object[] { FireRun.Stage.NE_TRAVEL, 15, 20 },
                new object[] { FireRun.Stage.PARKED, 20, 23 },
                new object[] { FireRun.Stage.BREAK, 23, 24 },
                new object[] { FireRun.Stage.PARKED, 60, 63 },
                new object[] { FireRun.Stage.NE_TRAVEL, 63, 66 },
                new object[] { FireRun.Stage.PARKED, 66, 68 } }));
            // Only the first stage's engine flag is checked; it follows the 700 RPM written at T0.
            Assert.That(stages[0].IsEngineOn, Is.True);

            // A response run goes on until the break; a travel run takes the parked periods on each side.
            List<Timeline> runs = FireRun.ParseIntoRuns(stages);
            // The parked stage from 0 to 5 s joins no run, and the BREAK stage is in neither run.
            Assert.That(runs.Select(r => r.Select(m => m.Stage)), Is.EqualTo(new[] {
                new[] { FireRun.Stage.RESPONSE, FireRun.Stage.SCENE, FireRun.Stage.NE_TRAVEL, FireRun.Stage.PARKED },
                new[] { FireRun.Stage.PARKED, FireRun.Stage.NE_TRAVEL, FireRun.Stage.PARKED } }));
            // The second run's start comes from its first marker, the parked stage at 60 s, not
            // from the break at 23 s.
            Assert.That(runs[1].StartTime, Is.EqualTo(T0.AddSeconds(60)));

            // A travel run straight into a response: both runs are parsed.
            Timeline travelThenResponse = new Timeline();
            // These markers are built by hand, with no recording, so this case rests on
            // ParseIntoRuns alone.
            travelThenResponse.Add(new Timeline.Marker(FireRun.Stage.NE_TRAVEL, T0, T0.AddSeconds(5)));
            travelThenResponse.Add(new Timeline.Marker(FireRun.Stage.RESPONSE, T0.AddSeconds(5), T0.AddSeconds(10)));
            Assert.That(FireRun.ParseIntoRuns(travelThenResponse).Select(r => r.Select(m => m.Stage)), Is.EqualTo(new[] {
                new[] { FireRun.Stage.NE_TRAVEL }, new[] { FireRun.Stage.RESPONSE } }));
        }
    }
}

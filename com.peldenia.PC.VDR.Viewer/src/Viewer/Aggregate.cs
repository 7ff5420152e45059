using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

using com.peldenia.PC.VDR.FireRunAnalyzer;
using com.peldenia.PC.VDR.PDF;

namespace com.peldenia.PC.VDR.Viewer
{
    public static partial class Aggregate
    {
        #region GENERICS
        /// <summary>
        /// The LRDescription keys are the labels shown for each choice.
        /// </summary>
        public enum FloatTypes
        {
            [LRDescription("AVERAGE")]
            AVERAGE,

            [LRDescription("MIN")]
            MINIMUM,

            [LRDescription("MAX")]
            MAXIMUM
        }

        /// <summary>
        /// Choices for reducing bool samples. The LRDescription keys name each one for display.
        /// </summary>
        public enum BoolTypes
        {
            [LRDescription("MODE")]
            MODE,

            [LRDescription("IF_ALWAYS")]
            IF_ALWAYS,

            [LRDescription("IF_EVER")]
            IF_EVER,

            [LRDescription("MEDIAN")]
            MEDIAN,
        }

        /// <summary>
        /// Choices for reducing seat-belt samples. The LRDescription keys name each one for
        /// display.
        /// </summary>
        public enum SeatTypes
        {
            [LRDescription("MODE")]
            MODE,

            [LRDescription("NON_COMPLIANT")]
            NON_COMPLIANT,

            [LRDescription("COMPLIANT")]
            COMPLIANT,

            [LRDescription("MEDIAN")]
            MEDIAN,
        }
        #endregion
        #region DAILY AGGREGATES

        /// <summary>
        /// Groups the snapshots carrying msgID by local calendar date and reduces each day's floats
        /// with aggregateType. Days without that message get no key.
        /// </summary>
        public static Dictionary<DateTime, float> CalculateAggregateValueByDay(
                IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID, FloatTypes aggregateType)
        {
            iter.GetEnumerator().Reset();

            Dictionary<DateTime, float> retVal = new Dictionary<DateTime, float>();

            // Note: Must use .ToLocalTime().Date to group by local, not UTC
            var summaries = targetedSnapshotIter(iter, msgID, false)
                        .GroupBy(
                                snapCacheVal => snapCacheVal.DateTime.ToLocalTime().Date,
                                snapCacheVal => ConvertDelegates.converters[typeof(float)](snapCacheVal.Records[msgID])
                                ).Select(

                                g => new
                                {
                                    day = g.Key,
                                    value = g.AggregateFloats(aggregateType)
                                });

            foreach (var g in summaries)
            {
                retVal.Add(g.day, g.value);
            }

            return retVal;
        }

        public static Dictionary<DateTime, int> CountBoolByDay(
                IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID)
        {
            iter.GetEnumerator().Reset();

            Dictionary<DateTime, int> retVal = new Dictionary<DateTime, int>();

            // Note: Must use .ToLocalTime().Date to group by local, not UTC
            foreach (var group in from snapCacheVal in targetedSnapshotIter(iter, msgID, true)
                                  group snapCacheVal by snapCacheVal.DateTime.ToLocalTime().Date
                                       into b
                                  select new { day = b.Key, value = b.ToList() })
            {
                // Receives every record of the day, breaks included, and counts switches into
                // true.
                int aggregateResults = countBoolRecordSwitches(group.value, msgID, true);
                retVal.Add(group.day, aggregateResults);
            }

            return retVal;
        }

        /// <summary>
        /// One entry for each local day that has any snapshot. Each day's snapshots are analysed on
        /// their own, and only positive per-key counts are summed, so a day without violations
        /// gives 0.
        /// </summary>
        public static Dictionary<DateTime, int> CountSeatViolationsByDay(
                IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            Dictionary<DateTime, int> retVal = new Dictionary<DateTime, int>();

            Console.WriteLine("---Seat violations by day---");

            // Note: Must use .ToLocalTime().Date to group by local, not UTC
            foreach (var dayKey in from snapCacheVal in iter
                               group snapCacheVal.DateTime by snapCacheVal.DateTime.ToLocalTime().Date
                                   into d
                                   select new { day = d.Key })
            {
                iter.GetEnumerator().Reset();

                var daySnapshots = iter.Where(val => val.DateTime.ToLocalTime().Date == dayKey.day);

                // Each day filters the whole sequence again. The cost grows with the number of
                // days times the length of the log.
                int count = daySnapshots.Any() ? SeatViolations.Analyze(daySnapshots).Values.Where(val => val > 0).Sum() : 0;

                retVal.Add(dayKey.day, count);
            }

            return retVal;
        }
        #endregion

        #region HOURLY AGGREGATES

        /// <summary>
        /// Groups by DateTime.Hour without ToLocalTime, unlike the daily grouping. Hours from
        /// different dates in the same sequence merge into one key.
        /// </summary>
        public static Dictionary<int, float> CalculateAggregateValueByHour(
                IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID, FloatTypes aggregateType)
        {
            Dictionary<int, float> retVal = new Dictionary<int, float>();

            var summaries = targetedSnapshotIter(iter, msgID, false)
                                .GroupBy(
                                snapCacheVal => snapCacheVal.DateTime.Hour,
                                snapCacheVal => ConvertDelegates.converters[typeof(float)](snapCacheVal.Records[msgID])
                                ).Select(
                                f => new
                                {
                                    hour = f.Key,
                                    value = f.AggregateFloats(aggregateType)
                                });
            foreach (var f in summaries)
            {
                retVal.Add(f.hour, f.value);
            }

            return retVal;
        }

        public static Dictionary<int, int> CountBoolByHour(
                IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID)
        {
            Dictionary<int, int> retVal = new Dictionary<int, int>();

            foreach (var group in from snapCacheVal in targetedSnapshotIter(iter, msgID, true)
                                  group snapCacheVal by snapCacheVal.DateTime.Hour
                                       into b
                                       select new { hour = b.Key, value = b.ToList() })
            {
                int aggregateResults = countBoolRecordSwitches(group.value, msgID, true);
                retVal.Add(group.hour, aggregateResults);
            }

            return retVal;
        }

        /// <summary>
        /// Considers only snapshots within [startTime, endTime], with both bounds inclusive. Each
        /// hour key is analysed on its own, and only positive counts are summed.
        /// </summary>
        public static Dictionary<int, int> CountSeatViolationsByHour(
                IEnumerable<VDRecordCache.Snapshot> iter, DateTime startTime, DateTime endTime)
        {
            iter.GetEnumerator().Reset();

            Dictionary<int, int> retVal = new Dictionary<int, int>();

            Console.WriteLine("---Seat violations by hour---");

            var src = from val in iter
                      where val.DateTime >= startTime && val.DateTime <= endTime
                      select val;

            foreach (var hourKey in from val in src
                               group val.DateTime by val.DateTime.Hour
                                   into d
                                   select new { hour = d.Key })
            {
                Console.WriteLine("   Hour " + hourKey.hour);

                iter.GetEnumerator().Reset();

                var hourSnapshots = iter.Where(val => val.DateTime >= startTime && val.DateTime <= endTime
                                                && val.DateTime.Hour == hourKey.hour);

                int count = hourSnapshots.Any() ? SeatViolations.Analyze(hourSnapshots).Values.Where(val => val > 0).Sum() : 0;

                retVal.Add(hourKey.hour, count);
            }

            return retVal;
        }
        #endregion

        #region MINUTE BY MINUTE DETAIL
        /// <summary>
        /// Groups by DateTime.Minute alone. Callers must pass a range of at most one hour, or
        /// minutes from different hours merge into one key.
        /// </summary>
        public static Dictionary<int, float> CalculateAggregateValueByMinute(
                IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID, FloatTypes aggregateType)
        {
            Dictionary<int, float> retVal = new Dictionary<int, float>();

            var summaries = targetedSnapshotIter(iter, msgID, false)
                                .GroupBy(
                                snapCacheVal => snapCacheVal.DateTime.Minute,
                                snapCacheVal => ConvertDelegates.converters[typeof(float)](snapCacheVal.Records[msgID])
                                ).Select(
                                f => new
                                {
                                    minute = f.Key,
                                    value = f.AggregateFloats(aggregateType)
                                });

            foreach (var f in summaries)
            {
                retVal.Add(f.minute, f.value);
            }

            return retVal;
        }
        #endregion

        #region REPORTING UTILITIES
        private static void reportProgress(
            BackgroundWorker worker, DoWorkEventArgs e,
            int progress, int totalSteps)
        {
            reportProgress(worker, e, progress, totalSteps, (string)null);
        }

        /// <summary>
        /// The seat check message shows its own label, because its description is not the one
        /// wanted in progress text.
        /// </summary>
        private static void reportProgress(
            BackgroundWorker worker, DoWorkEventArgs e,
            int progress, int totalSteps, MsgID msgID)
        {
            if (msgID == (MsgID)(MessageIDs.FireRunSeatCheckMessageID))
            {
                reportProgress(worker, e, progress, totalSteps,
                    Resources.Strings.SeatNumberOfViolations);
            }
            else
                reportProgress(worker, e, progress, totalSteps,
                    MessageID.GetDescription(msgID));
        }


        /// <summary>
        /// Prefixes the step name, so progress reads like "Daily/&lt;measure&gt;".
        /// </summary>
        private static void reportProgress(
            BackgroundWorker worker, DoWorkEventArgs e,
            int progress, int totalSteps, string stepName, MsgID msgID)
        {
            if (msgID == (MsgID)(MessageIDs.FireRunSeatCheckMessageID))
            {
                reportProgress(worker, e, progress, totalSteps,
                    stepName + "/" + Resources.Strings.SeatNumberOfViolations);
            }
            else
                reportProgress(worker, e, progress, totalSteps,
                    stepName + "/" + MessageID.GetDescription(msgID));
        }

        /// <summary>
        /// When cancellation is pending, this sets e.Cancel and reports nothing; the caller must
        /// still stop on its own. Otherwise the percent is rounded with Math.Round, which rounds
        /// halves to even. Example: 3 of 8 gives 37.5, which reports 38, and 5 of 8 gives 62.5,
        /// which reports 62.
        /// </summary>
        private static void reportProgress(
            BackgroundWorker worker, DoWorkEventArgs e,
            int progress, int totalSteps, string nextStepName)
        {
            if (worker.CancellationPending)
            {
                // Signal that cancellation has occurred
                e.Cancel = true;
                return;
            }
            else
            {
                double percentSteps =
                    (double)progress / (double)totalSteps;

                worker.ReportProgress(
                    (int)Math.Round((percentSteps * 100)),
                    // Pass off name of next step for display
                    nextStepName
                );
            }
        }


        #endregion

        #region DAILY SUMMARY DATA

        public static SummaryData CollectDailySummaryData(
                IEnumerable<VDRecordCache.Snapshot> snapshotIter, FloatTypes aggregateType,
                BackgroundWorker worker, DoWorkEventArgs e)
        {
            snapshotIter.GetEnumerator().Reset();

            string sumName = "Daily";

            SummaryData localData = new SummaryData();

            ////////////////////////////
            reportProgress(worker, e, 0, 8,
                MessageIDs.SpeedMessageID);

            var speedSummary = CalculateAggregateValueByDay(
                    snapshotIter, MessageIDs.SpeedMessageID, aggregateType);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 1, 8,
                sumName, MessageIDs.AccelMessageID);

            var accelSummary = CalculateAggregateValueByDay(
                    snapshotIter, MessageIDs.AccelMessageID, aggregateType);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 2, 8,
                sumName, MessageIDs.DecelMessageID);

            var decelSummary = CalculateAggregateValueByDay(
                    snapshotIter, MessageIDs.DecelMessageID, aggregateType);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 3, 8,
                sumName, MessageIDs.RPMMessageID);

            var rpmSummary = CalculateAggregateValueByDay(
                    snapshotIter, MessageIDs.RPMMessageID, aggregateType);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 4, 8,
                sumName, MessageIDs.ThrottleMessageID);

            var throttleSummary = CalculateAggregateValueByDay(
                snapshotIter, MessageIDs.ThrottleMessageID, aggregateType);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 5, 8,
                sumName, MessageIDs.ABSMessageID);

            var absSummary = CountBoolByDay(snapshotIter, MessageIDs.ABSMessageID);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 6, 8,
                sumName, MessageIDs.EmasterMessageID);

            var emasterSummary = CountBoolByDay(snapshotIter, MessageIDs.EmasterMessageID);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 7, 8,
                sumName, MessageIDs.FireRunSeatCheckMessageID);

            var seatSummary = CountSeatViolationsByDay(snapshotIter);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }
            ////////////////////////////
            reportProgress(worker, e, 8, 8,
                "Finishing " + sumName);

            // Speed days drive the rows. A day that another summary lacks, as when nothing of
            // that kind was recorded, gets no value (null) there.
            foreach (var day in speedSummary.Keys)
            {
                SummaryLine sl = new SummaryLine();
                sl.Add(MessageIDs.SpeedMessageID, speedSummary[day]);
                sl.Add(MessageIDs.AccelMessageID, valueOrNull(accelSummary, day));
                sl.Add(MessageIDs.DecelMessageID, valueOrNull(decelSummary, day));
                sl.Add(MessageIDs.RPMMessageID, valueOrNull(rpmSummary, day));
                sl.Add(MessageIDs.ThrottleMessageID, valueOrNull(throttleSummary, day));
                sl.Add(MessageIDs.EmasterMessageID, valueOrNull(emasterSummary, day));
                sl.Add(MessageIDs.ABSMessageID, valueOrNull(absSummary, day));
                sl.Add(MessageIDs.FireRunSeatCheckMessageID, valueOrNull(seatSummary, day));

                // day already comes from ToLocalTime().Date, so this second ToLocalTime works on a
                // date whose Kind is Unspecified. DateTime treats an Unspecified value as UTC here
                // and shifts it.
                DateTime lsDay = day.ToLocalTime();
                localData.Add(lsDay, sl);
            }

            return localData;
        }
#endregion

        #region HOURLY SUMMARY DATA

        public static List<SummaryData> CollectHourlySummaryData(
                IEnumerable<VDRecordCache.Snapshot> snapshotIter, FloatTypes aggregateType,
                 BackgroundWorker worker, DoWorkEventArgs e)
        {
            List<SummaryData> summaryData = new List<SummaryData>();

            if (!snapshotIter.Any()) return summaryData;

            DateTime first = snapshotIter.First().DateTime;
            DateTime last = snapshotIter.Last().DateTime;
            // Windows start on the hour, so the 24 hours of a window are 24 different hour keys.
            first = new DateTime(first.Year, first.Month, first.Day, first.Hour, 0, 0, first.Kind);

            snapshotIter.GetEnumerator().Reset();

            int totalDays = (int)last.Subtract(first).TotalDays;

            for (int day = 0; day <= totalDays; day++)
            {
                string sumName = "Hourly (day " + (day + 1) + " of "
                        + (totalDays + 1) + ")";

                DateTime startDate = first.AddDays(day);
                // One second short of a full day, so snapshots exactly on the next window's start
                // are not counted twice. The bounds are inclusive on both ends.
                DateTime endDate = startDate.AddDays(1).AddSeconds(-1);

                // The last window ends at the final snapshot instead of a full day later.
                if (endDate > last) endDate = last; // Adjust to final potential endpoint

                if (timerangeSnapshotIter(snapshotIter, startDate, endDate).Any())
                {
                    SummaryData localData = new SummaryData();

                    ////////////////////////////
                    reportProgress(worker, e, 0, 8,
                        sumName, MessageIDs.SpeedMessageID);

                    var speedSummary = CalculateAggregateValueByHour
                        (timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                    MessageIDs.SpeedMessageID, aggregateType);
                    ////////////////////////////
                    reportProgress(worker, e, 1, 8,
                        sumName, MessageIDs.AccelMessageID);

                    var accelSummary = CalculateAggregateValueByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.AccelMessageID, aggregateType);
                    ////////////////////////////
                    reportProgress(worker, e, 2, 8,
                        sumName, MessageIDs.DecelMessageID);

                    var decelSummary = CalculateAggregateValueByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.DecelMessageID, aggregateType);
                    ////////////////////////////
                    reportProgress(worker, e, 3, 8,
                        sumName, MessageIDs.RPMMessageID);

                    var rpmSummary = CalculateAggregateValueByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.RPMMessageID, aggregateType);
                    ////////////////////////////
                    reportProgress(worker, e, 4, 8,
                        sumName, MessageIDs.ThrottleMessageID);

                    var throttleSummary = CalculateAggregateValueByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.ThrottleMessageID, aggregateType);
                    ////////////////////////////
                    reportProgress(worker, e, 5, 8,
                        sumName, MessageIDs.ABSMessageID);

                    var absSummary = CountBoolByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                MessageIDs.ABSMessageID);
                    ////////////////////////////
                    reportProgress(worker, e, 6, 8,
                        sumName, MessageIDs.EmasterMessageID);

                    var emasterSummary = CountBoolByHour(
                                    timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                MessageIDs.EmasterMessageID);
                    ////////////////////////////
                    reportProgress(worker, e, 7, 8,
                        sumName, MessageIDs.FireRunSeatCheckMessageID);

                    var seatSummary = CountSeatViolationsByHour(snapshotIter, startDate, endDate);
                    ////////////////////////////
                    reportProgress(worker, e, 8, 8,
                        "Finishing " + sumName);

                    // Rows follow the speed hours. An hour that another summary lacks gets no
                    // value (null) there.
                    foreach (var hour in speedSummary.Keys)
                    {
                        SummaryLine sl = new SummaryLine();
                        sl.Add(MessageIDs.SpeedMessageID, speedSummary[hour]);
                        sl.Add(MessageIDs.AccelMessageID, valueOrNull(accelSummary, hour));
                        sl.Add(MessageIDs.DecelMessageID, valueOrNull(decelSummary, hour));
                        sl.Add(MessageIDs.RPMMessageID, valueOrNull(rpmSummary, hour));
                        sl.Add(MessageIDs.ThrottleMessageID, valueOrNull(throttleSummary, hour));
                        sl.Add(MessageIDs.ABSMessageID, valueOrNull(absSummary, hour));
                        sl.Add(MessageIDs.EmasterMessageID, valueOrNull(emasterSummary, hour));
                        sl.Add(MessageIDs.FireRunSeatCheckMessageID, valueOrNull(seatSummary, hour));

                        // Adding to local timestamp via range here.
                        // We need to keep track of the original date start,
                        //  instead of the potentially tweaked endpoint
                        DateTime lsHour = (hour >= startDate.Hour ?
                                                        startDate.Date.AddHours(hour)
                                                     : startDate.Date.AddDays(1).AddHours(hour))
                                                .ToLocalTime();

                        localData.Add(lsHour, sl);
                    }

                    summaryData.Add(localData);
                }
            }

            return summaryData;
        }
        #endregion

        #region HALF-MINUTE DETAILED
        public static List<SummaryData> CollectMinuteDetailedData(
                IEnumerable<VDRecordCache.Snapshot> snapshotIter, FloatTypes aggregateType,
                BackgroundWorker worker, DoWorkEventArgs e)
        {
            List<SummaryData> summaryData = new List<SummaryData>();

            if (!snapshotIter.Any()) return summaryData;

            DateTime first = snapshotIter.First().DateTime;
            DateTime last = snapshotIter.Last().DateTime;

            snapshotIter.GetEnumerator().Reset();

            int totalDays = (int)last.Subtract(first).TotalDays;

            for (int day = 0; day <= totalDays; day++)
            {
                if (!(timerangeSnapshotIter(snapshotIter, first.AddDays(day),
                                                    first.AddDays(day + 1)).Any()))
                    continue;

                for (int hour = 0; hour <= 23; hour++)
                {
                    string sumName = "Minute-by-minute (day " + (day + 1) + " of "
                        + (totalDays + 1) + ", " +
                         "hour " + (hour + 1) + " of 24)";

                    if (worker.CancellationPending)
                    {
                        // Signal that cancellation has occurred
                        e.Cancel = true;
                        return null;
                    }

                    // Range setup
                    DateTime startDate = first.AddDays(day).AddHours(hour);
                    startDate = startDate.AddMinutes(first.Minute * -1);
                    startDate = startDate.AddSeconds(first.Second * -1);

                    DateTime endDate = startDate.AddHours(1).AddSeconds(-1);

                    // The first window would otherwise begin before any data. Clamping keeps it
                    // from starting before the first snapshot.
                    if (startDate < first) startDate = first;
                    if (endDate > last) endDate = last; // Adjust to final potential endpoint

                    SummaryData localData = new SummaryData();

                    reportProgress(worker, e, 0, 8, sumName);

                    if (snapshotIter.Any(val => val.DateTime >= startDate &&
                                                    val.DateTime <= endDate))
                    {
                        ////////////////////////////
                        reportProgress(worker, e, 0, 8,
                            sumName, MessageIDs.SpeedMessageID);

                        var speedSummary = CalculateAggregateValueByMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                        MessageIDs.SpeedMessageID, aggregateType);
                        ////////////////////////////
                        reportProgress(worker, e, 1, 8,
                            sumName, MessageIDs.AccelMessageID);

                        var accelSummary = CalculateAggregateValueByMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                        MessageIDs.AccelMessageID, aggregateType);
                        ////////////////////////////
                        reportProgress(worker, e, 2, 8,
                            sumName, MessageIDs.DecelMessageID);

                        var decelSummary = CalculateAggregateValueByMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                        MessageIDs.DecelMessageID, aggregateType);
                        ////////////////////////////
                        reportProgress(worker, e, 3, 8,
                            sumName, MessageIDs.RPMMessageID);

                        var rpmSummary = CalculateAggregateValueByMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                        MessageIDs.RPMMessageID, aggregateType);
                        ////////////////////////////
                        reportProgress(worker, e, 4, 8,
                            sumName, MessageIDs.ThrottleMessageID);

                        var throttleSummary = CalculateAggregateValueByMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                        MessageIDs.ThrottleMessageID, aggregateType);
                        ////////////////////////////
                        reportProgress(worker, e, 5, 8,
                            sumName, MessageIDs.ABSMessageID);

                        var absSummary = CalculateStateAtHalfMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.ABSMessageID);
                        ////////////////////////////
                        reportProgress(worker, e, 6, 8,
                            sumName, MessageIDs.EmasterMessageID);

                        var emasterSummary = CalculateStateAtHalfMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate),
                                                    MessageIDs.EmasterMessageID);
                        ////////////////////////////
                        reportProgress(worker, e, 7, 8,
                            sumName, MessageIDs.FireRunSeatCheckMessageID);

                        var seatSummary = CountViolationsAtHalfMinute(
                                        timerangeSnapshotIter(snapshotIter, startDate, endDate));
                        ////////////////////////////
                        reportProgress(worker, e, 8, 8,
                            "Finishing " + sumName);

                        foreach (var minuteHalf in speedSummary.Keys)
                        {
                            SummaryLine sl = new SummaryLine();

                            sl.Add(MessageIDs.SpeedMessageID, speedSummary[minuteHalf]);
                            sl.Add(MessageIDs.AccelMessageID, valueOrNull(accelSummary, minuteHalf));
                            sl.Add(MessageIDs.DecelMessageID, valueOrNull(decelSummary, minuteHalf));
                            sl.Add(MessageIDs.RPMMessageID, valueOrNull(rpmSummary, minuteHalf));
                            sl.Add(MessageIDs.ThrottleMessageID, valueOrNull(throttleSummary, minuteHalf));

                            // State columns are filled only for minutes that have an ABS entry.
                            // Otherwise all three are null. A minute the emaster summary lacks gets
                            // null there. A missing seat entry counts as 0 violations.
                            if (absSummary.ContainsKey(minuteHalf))
                            {
                                sl.Add(MessageIDs.ABSMessageID, absSummary[minuteHalf]);
                                sl.Add(MessageIDs.EmasterMessageID, valueOrNull(emasterSummary, minuteHalf));

                                if (seatSummary.ContainsKey(minuteHalf))
                                {
                                    sl.Add(MessageIDs.FireRunSeatCheckMessageID, seatSummary[minuteHalf]);
                                }
                                else
                                {
                                    sl.Add(MessageIDs.FireRunSeatCheckMessageID, 0);
                                }
                            }
                            else
                            {
                                sl.Add(MessageIDs.ABSMessageID, null);
                                sl.Add(MessageIDs.EmasterMessageID, null);
                                sl.Add(MessageIDs.FireRunSeatCheckMessageID, null);
                            }

                            // Adding local timestamp via range here.
                            // We need to keep track of the original date start,
                            //  instead of the potentially tweaked endpoint
                            // ONLY DO IF VALUES ADDED!!! IF BLANK, DO NOT ALLOW
                            DateTime lsMinuteHalf = new DateTime(startDate.Ticks);
                            lsMinuteHalf = lsMinuteHalf.AddSeconds(lsMinuteHalf.Second * -1);
                            lsMinuteHalf = lsMinuteHalf.AddMinutes(lsMinuteHalf.Minute * -1);
                            lsMinuteHalf = lsMinuteHalf.AddMinutes(minuteHalf)
                                                        .ToLocalTime();

                            localData.Add(lsMinuteHalf, sl);
                        }

                        // An hour with no rows adds nothing to the result.
                        if (!localData.IsEmpty)
                            summaryData.Add(localData);
                    }
                }
            }

            return summaryData;
        }
        #endregion

        #region HELPERS
        /// <summary>
        /// With includeBreaks set, snapshots with no records at all are kept beside those carrying
        /// msgID. This keeps the gaps that the bool counters receive.
        /// </summary>
        private static IEnumerable<VDRecordCache.Snapshot> targetedSnapshotIter(
                    IEnumerable<VDRecordCache.Snapshot> snapshotIter, MsgID msgID, bool includeBreaks)
        {
            if (includeBreaks)
                return snapshotIter.Where(val => val.Records.ContainsKey(msgID) || val.Records.Count == 0);

            else
                return snapshotIter.Where(val => val.Records.ContainsKey(msgID));
        }

        /// <summary>
        /// A summary's value for the key, or null when the summary has none, which the report
        /// shows as no data.
        /// </summary>
        private static object valueOrNull<K, V>(Dictionary<K, V> summary, K key)
        {
            V value;
            return summary.TryGetValue(key, out value) ? (object)value : null;
        }

        private static IEnumerable<VDRecordCache.Snapshot> timerangeSnapshotIter(
            IEnumerable<VDRecordCache.Snapshot> snapshotIter,
            DateTime targetStartDate, DateTime targetEndDate)
        {
            var timeFilteredIter = snapshotIter.Where(
                val => val.DateTime >= targetStartDate && val.DateTime <= targetEndDate);

            return timeFilteredIter;
        }
        #endregion

        private enum UNIT_TYPE
        {
            ENGLISH,
            METRIC
        };
        /// <summary>
        /// The unit system as VDRecordBase.UnitConversion holds it, where the Units menu writes it.
        /// </summary>
        private static UNIT_TYPE UnitsSetting
        {
            get
            {
                return VDRecordBase.UnitConversion == VDRecordBase.UnitSystem.ENGLISH ? UNIT_TYPE.ENGLISH : UNIT_TYPE.METRIC;
            }
        }
        /// <summary>
        /// The English list is chosen only when UnitsSetting is ENGLISH. A missing per-unit key
        /// falls back to the built-in list for that unit.
        /// </summary>
        private static string BandsSetting
        {
            get
            {
                if (UnitsSetting == UNIT_TYPE.ENGLISH)
                {
                    if (ConfigurationSettings.AppSettings.AllKeys.Contains(DEFAULT_SPEEDBANDS_KEY_ENGLISH))
                    {
                        return ConfigurationSettings.AppSettings[DEFAULT_SPEEDBANDS_KEY_ENGLISH];
                    }
                    else
                    {
                        return DEFAULT_SPEEDBANDS_ENGLISH;
                    }
                }
                else
                {
                    if (ConfigurationSettings.AppSettings.AllKeys.Contains(DEFAULT_SPEEDBANDS_KEY_METRIC))
                    {
                        return ConfigurationSettings.AppSettings[DEFAULT_SPEEDBANDS_KEY_METRIC];
                    }
                    else
                    {
                        return DEFAULT_SPEEDBANDS_METRIC;
                    }
                }
            }
        }

        private const string DEFAULT_UNITKEYNAME = "UnitConversion";
        // Choices: ENGLISH or METRIC
        private const UNIT_TYPE DEFAULT_UNITS = UNIT_TYPE.ENGLISH;
        private const string DEFAULT_SPEEDBANDS_KEY_ENGLISH = "SpeedBandsENGLISH";
        private const string DEFAULT_SPEEDBANDS_KEY_METRIC = "SpeedBandsMETRIC";
        /// <summary>
        /// These limits are in km/h, and speedBand turns them into whole mph values. 16.09, 48.28
        /// and 88.51 km/h become 10, 30 and 55 mph.
        /// </summary>
        private const string DEFAULT_SPEEDBANDS_ENGLISH = "16.09,48.28,88.51";
        private const string DEFAULT_SPEEDBANDS_METRIC = "20,50,90";
        private const float MPH_TO_KMH = 1.609344F;

        /// <summary>
        /// Thresholds in g. The hard bands include 0.3 to 0.5, and extreme starts above 0.5.
        /// </summary>
        public const float HARD_ACCELERATION_G = 0.3F;
        public const float EXTREME_ACCELERATION_G = 0.5F;
        public const float HARD_DECELERATION_G = 0.3F;
        public const float EXTREME_DECELERATION_G = 0.5F;

        public struct speedBand
        {
            // Since these values are used for
            // display, convert them into their integer forms
            public int Low;
            public int High;

            /// <summary>
            /// Values are rounded to whole numbers for display. Conversion runs only when the
            /// units are ENGLISH. In that case convertSpeed is ToMPH, so the band
            /// limits are read as km/h. Example: the default 16.09,48.28,88.51 become 10, 30 and 55
            /// mph.
            /// </summary>
            public speedBand(float lowArg, float highArg)
            {
                if (UnitsSetting == UNIT_TYPE.ENGLISH)
                {
                    Low = (int)Math.Round(Aggregate.convertSpeed(lowArg));
                    High = (int)Math.Round(Aggregate.convertSpeed(highArg));
                }
                else
                {
                    Low = (int)Math.Round(lowArg, 0);
                    High = (int)Math.Round(highArg, 0);
                }
            }
        }

        public delegate float convertSpeedDelegate(float speedBefore);

        public static float ToMPH(float fromKMH) { return fromKMH / MPH_TO_KMH; }
        public static float ToKMH(float fromMPH) { return fromMPH * MPH_TO_KMH; }
        /// <summary>
        /// Returns ToMPH when the units setting is English. Callers must pass km/h in that case and
        /// mph otherwise; the two directions are never applied together.
        /// </summary>
        public static convertSpeedDelegate convertSpeed
        {
            get
            {
                if (UnitsSetting == UNIT_TYPE.ENGLISH)
                {
                    return ToMPH;
                }
                else
                {
                    return ToKMH;
                }
            }
        }

        /// <summary>
        /// Maps a band index to an integer low/high pair taken from the comma list in BandsSetting,
        /// whose limits are written with a decimal point whatever the culture.
        /// Index 0 starts at 1. Each band starts at the previous limit, and any index past the last
        /// limit gives an open top band. Example with "20,50,90": 0 gives 1–20, 1 gives 20–50, 2
        /// gives 50–90, and 3 or more gives 90–251. The top figure 250.996 rounds to 251. A band
        /// holds its low limit and not its high one (CalculateSpeedDuration), so every moving
        /// speed falls in exactly one band.
        /// </summary>
        public static speedBand getSpeedBand(int bandIdx)
        {
            string speedBands = BandsSetting;

            string[] speedBandSplit = speedBands.Split(',');

            if (bandIdx == 0)
            {
                // Speed 0 is left out of every band, because the lowest band starts at 1.
                return new speedBand(1.0f, float.Parse(speedBandSplit[0], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (bandIdx > speedBandSplit.Length - 1)
            {
                // Every index past the list lands in this same top band, so callers must bound
                // their loop themselves.
                return new speedBand(float.Parse(speedBandSplit[speedBandSplit.Length - 1], System.Globalization.CultureInfo.InvariantCulture),
                                            250.996f);
            }
            else
            {
                return new speedBand(float.Parse(speedBandSplit[bandIdx - 1], System.Globalization.CultureInfo.InvariantCulture),
                                     float.Parse(speedBandSplit[bandIdx], System.Globalization.CultureInfo.InvariantCulture));
            }
        }

#region SPEED TREND
        /// <summary>
        /// Create a list of Speed Values
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static List<float> GetSpeedList(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Zero speeds are dropped, so stopped time is absent from the list and from anything
            // built on it.
            var nonZeroSpeedValues = iter.Where(val => (val.Records.ContainsKey(MessageIDs.SpeedMessageID) &&
                                        ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue != 0));

            if (nonZeroSpeedValues.Any())
                return nonZeroSpeedValues.Select(val => ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue).ToList();

            else
                return new List<float>();
        }

        /// <summary>
        /// Calculate the Moving Average Speed given a list of potential speeds
        ///     -- Meant to be used after GetSpeedList
        /// </summary>
        /// <param name="speedValues"></param>
        /// <returns></returns>
        public static float CalculateMovingAverageSpeed(this List<float>  speedValues)
        {
            // Only positive speeds are averaged. A list with none gives 0 instead of throwing.
            if (speedValues.Any(s => s > 0))
                return speedValues.Where(s => s > 0).Average();

            else
                return 0;
        }

        /// <summary>
        /// Calculate the Moving Average Speed straight from the Snapshot iterator
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static float CalculateMovingAverageSpeed(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Averages only non-zero speeds, so stopped time does not pull the average down.
            var nonZeroSpeedValues = iter.Where(val => (val.Records.ContainsKey(MessageIDs.SpeedMessageID) &&
                                        ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue != 0));

            if (nonZeroSpeedValues.Any())
                return nonZeroSpeedValues.Select(val => ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue).Average();

            else
                return 0;
        }

        /// <summary>
        /// Calculate Maximum speed, provided a list of speed values
        /// </summary>
        /// <param name="speedValues"></param>
        /// <returns></returns>
        public static float CalculateMaxSpeed(this List<float> speedValues)
        {
            if (speedValues.Count > 0)
                return speedValues.Max();

            else
                return 0;
        }

        /// <summary>
        /// Calculate Maximum speed straight from the Snapshot iterator
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static float CalculateMaxSpeed(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Zero speeds are kept here. With no speed records the result is 0.
            var nonZeroSpeedValues = iter.Where(val => (val.Records.ContainsKey(MessageIDs.SpeedMessageID)));

            if (nonZeroSpeedValues.Any())
                return nonZeroSpeedValues.Select(val => ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue).Max();

            else
                return 0;
        }

        /// <summary>
        /// Calculate Time in speed bands
        /// </summary>
        /// <param name="iter"></param>
        /// <param name="minSpeed"></param>
        /// <param name="maxSpeed"></param>
        /// <returns></returns>
        public static TimeSpan CalculateSpeedDuration(
                this IEnumerable<VDRecordCache.Snapshot> iter, float minSpeed, float maxSpeed)
        {
            // Each matching snapshot counts as one second, so the result assumes one snapshot per
            // second. Both speed bounds are inclusive, so a value on a shared limit counts in both
            // bands.
            iter.GetEnumerator().Reset();

            var records = iter.Where(val => (val.Records.ContainsKey(MessageIDs.SpeedMessageID) &&
                    (((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue) >= minSpeed &&
                    (((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue) <= maxSpeed));

            int seconds = records.Count();

            TimeSpan ts = new TimeSpan(0, 0, seconds);

            return ts;
        }

        /// <summary>
        /// Calculate Time in speed bands, provided a list of speed values
        /// </summary>
        /// <param name="speedValues"></param>
        /// <param name="minSpeed"></param>
        /// <param name="maxSpeed"></param>
        /// <returns></returns>
        public static TimeSpan CalculateSpeedDuration(this List<float> speedValues, float minSpeed, float maxSpeed)
        {
            // One second per listed value, the low bound inclusive and the high one exclusive, so
            // bands that share a limit do not overlap. The list from GetSpeedList has no zero
            // speeds, so a band from 0 gets no time for stopped periods.
            int seconds = speedValues.Where(speed => speed >= minSpeed &&
                                                    speed < maxSpeed).Count();

            TimeSpan ts = new TimeSpan(0, 0, seconds);

            return ts;
        }
#endregion
#region RPM TREND
        /// <summary>
        /// Create a list of RPM Values
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static List<float> GetRPMList(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();
            // Zeros are kept, so the maximum and any averages include the engine at rest.
            var rpmValuesIter = iter.Where(val => val.Records.ContainsKey(MessageIDs.RPMMessageID)).
                                        Select(val => ((IVDRecord<float>)val.Records[MessageIDs.RPMMessageID]).RecordValue);

            var rpmValues = rpmValuesIter.ToList();

            return rpmValues;
        }

        /// <summary>
        /// Calculate Maximum RPM, provided a list of RPM values
        /// </summary>
        /// <param name="rpmValues"></param>
        /// <returns></returns>
        public static float CalculateMaxRPM(this List<float> rpmValues)
        {
            if (rpmValues.Count > 0)
                return rpmValues.Max();

            else
                return 0;
        }

        /// <summary>
        /// Calculate Maximum RPM straight from the Snapshot iterator
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static float CalculateMaxRPM(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            var rpmValueIter = iter.Where(val => val.Records.ContainsKey(MessageIDs.RPMMessageID)).
                                Select(val => ((IVDRecord<float>)val.Records[MessageIDs.RPMMessageID]).RecordValue);

            if (rpmValueIter.Any())

                return rpmValueIter.Max();

            else
                return 0;
        }
        #endregion
        #region OTHER TELEMETRY VALUES
        /// <summary>
        /// Calculate Average Engine Idle RPM
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static float CalculateAvgIdleRPM(
                this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Idle means a speed of exactly 0. Every snapshot with an RPM record must also hold a
            // speed record, or the indexer throws.
            var rpmValuesIter = iter.Where(val => (
                    val.Records.ContainsKey(MessageIDs.RPMMessageID) &&
                    (((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue) == 0)).
                        Select(val => ((IVDRecord<float>)val.Records[MessageIDs.RPMMessageID]).RecordValue);

            if (rpmValuesIter.Any())
                return rpmValuesIter.Average();

            else
                return 0;
        }

        /// <summary>
        /// Calculate Maximum Recorded Throttle Position
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static float CalculateMaxThrottlePosition(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Checks for presence first, because Max on an empty sequence throws. With no throttle
            // records the result is 0.
            if (iter.Any(val => val.Records.ContainsKey(MessageIDs.ThrottleMessageID)))
            {
                iter.GetEnumerator().Reset();

                var throttlePosIter = iter.Where(val => val.Records.ContainsKey(MessageIDs.ThrottleMessageID)).
                                        Select(val => ((IVDRecord<float>)val.Records[MessageIDs.ThrottleMessageID]).RecordValue);

                var retVal = throttlePosIter.Max();

                return retVal;
            }

            return 0;
        }

        /// <summary>
        /// Calculate number of service brake applications
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static long CalculateServiceBrakeCount(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Like the daily counts, snapshots without a service brake record are left out, and a
            // record break ends the current state.
            var records = targetedSnapshotIter(iter, MessageIDs.ServiceBrakeAppliedMessageID, true).ToList();

            return countBoolRecordSwitches(records, MessageIDs.ServiceBrakeAppliedMessageID, true);
        }
        #endregion
        #region FIRE STAGE
        /// <summary>
        /// Count the number of times the current stage occurred
        /// </summary>
        /// <param name="markers"></param>
        /// <param name="stage"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static int StageCount(this Timeline markers, FireRun.Stage stage, DateTime startTime, DateTime endTime)
        {
            // Leaving an emergency stage: an emergency marker followed by one that is not, the
            // change falling inside the window.
            if (stage == FireRun.Stage.EmergencyConditionExit)
                return Enumerable.Range(1, Math.Max(markers.Count - 1, 0)).Count(i =>
                    FireRun.isEmergency(markers[i - 1].Stage) && !FireRun.isEmergency(markers[i].Stage) &&
                    markers[i].StartTime >= startTime && markers[i].StartTime <= endTime);

            // A marker is counted if it starts inside [startTime, endTime], or if it starts by
            // endTime and ends at or after endTime. A marker that starts before startTime and ends
            // inside the window is not counted. Both bounds are inclusive.
            var list = (from m in markers
                        where m.Stage == stage &&
                            (m.StartTime >= startTime && m.StartTime <= endTime ||
                            m.EndTime >= endTime && m.StartTime <= endTime) //start time in range, OR end time in range
                        select m).Count();

            return list;
        }

        /// <summary>
        /// Calculate Time in current stage
        ///     -- Specifically calculates stage-by-stage with cutoffs for ends of targetted ranges
        /// </summary>
        /// <param name="stageTimeline"></param>
        /// <param name="targetStage"></param>
        /// <param name="targetStartTime"></param>
        /// <param name="targetEndTime"></param>
        /// <returns></returns>
        public static TimeSpan CalculateStageDuration(
                                this Timeline stageTimeline, FireRun.Stage targetStage,
                                DateTime targetStartTime, DateTime targetEndTime)
        {
            // The end time is turned into a length that includes the end's own second, as each
            // marker covers its own second. An end before the start gives a negative length.
            return CalculateStageDuration(stageTimeline, targetStage,
                        targetStartTime, targetEndTime - targetStartTime + TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Calculate Time in current stage
        ///     -- Specifically calculates stage-by-stage with cutoffs for ends of targetted ranges
        /// </summary>
        /// <param name="stageTimeline"></param>
        /// <param name="targetStage"></param>
        /// <param name="targetStartTime"></param>
        /// <param name="timespan"></param>
        /// <returns></returns>
        public static TimeSpan CalculateStageDuration(
                                this Timeline stageTimeline, FireRun.Stage targetStage,
                                DateTime targetStartTime, TimeSpan timespan)
        {
            DateTime targetEndTime = targetStartTime + timespan;

            // Calculate total duration of the markers that overlap the range
            TimeSpan sumDur =
                new TimeSpan(
                    Convert.ToInt64(
                        (from m in stageTimeline
                         where m.Stage == targetStage &&
                             m.StartTime <= targetEndTime && m.EndTime >= targetStartTime //starts by the end, ends from the start on
                         select m.Length.Ticks).Sum()));

            // Timeline marker lengths are by marker, but can be constrained by time periods
            // We only want timespans within specified time ranges
            //      So where markers run past either end, adjust appropriately, whatever the total
            // For each marker that exceeds the targeted durations, determine which sections to remove
            foreach (Timeline.Marker m in
                from m in stageTimeline
                where m.Stage == targetStage &&
                    m.StartTime <= targetEndTime && m.EndTime >= targetStartTime
                select m)
            {
                if (m.StartTime < targetStartTime)
                {
                    // Marker Length - (Represented Start Time - Marker Start)
                    //  Example: 120min marker, but only care about 10pm-11pm, and it starts at 9:45pm
                    //      Marker.length(120) - (repr. start(10pm) - marker start(9:45pm))
                    //      120 - (10pm - 9:45pm) = 120-15 = 105 minutes (instead of 120min) for the hour

                    sumDur -= targetStartTime - m.StartTime;
                }
                if (m.EndTime > targetEndTime)
                {
                    // Marker Length - (Marker End - Represented End Time) (example: 4min marker, but only care about 10:00:58-10:01:00)
                    //      Portion: The 58-60th second of the 4 minute drive
                    //          Marker.length(4) - (repr. start(58s) - marker end(120s))
                    //          4-(120-58) = 4-62s = -58s difference because we still care about 58 to 120 seconds for the minute period
                    //          (58s - starting part is handled by the first if)

                    sumDur -= m.EndTime - targetEndTime;
                }
            }
            return sumDur;
        }
        #endregion
        #region ACCELERATION/DECELERATION
        /// <summary>
        /// The recordings hold acceleration and deceleration in g (the download writes them so),
        /// so the value is compared with the g thresholds as it is.
        /// </summary>
        private static float convertAcceleration(float accelG)
        {
            return accelG;
        }

        /// <summary>
        /// Count acceleration events that exceed 0.3g, but were not 'extreme'
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountHardAcceleration(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            var accelIter =
                iter.Where(val => val.Records.ContainsKey(MessageIDs.AccelMessageID)).
                    Select(val => (AccelerationRecord)val.Records[MessageIDs.AccelMessageID]);

            // Rising-edge counting: a block of consecutive hard samples counts as one event. Any
            // sample that is not hard, including an extreme one, ends the block. Example: hard,
            // hard, extreme, hard gives 2.
            bool lastOne = false;
            int count = 0;
            foreach (var val in accelIter)
            {
                if (isHardAcceleration(val.RecordValue))
                {
                    if (!lastOne)
                    {
                        count += 1;
                        lastOne = true;
                    }
                }
                else
                {
                    lastOne = false;
                }
            }
            return count;
        }

        /// <summary>
        /// Count acceleration events that exceed 0.5g
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountExtremeAcceleration(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            var accelIter =
                iter.Where(val => val.Records.ContainsKey(MessageIDs.AccelMessageID)).
                    Select(val => (AccelerationRecord)val.Records[MessageIDs.AccelMessageID]);

            // Same rising-edge rule as the hard count: consecutive extreme samples count once.
            // Only snapshots carrying an acceleration record take part, so a snapshot without one
            // does not end a block.
            bool lastOne = false;
            int count = 0;
            foreach (var val in accelIter)
            {
                if (isExtremeAcceleration(val.RecordValue))
                {
                    if (!lastOne)
                    {
                        count += 1;
                        lastOne = true;
                    }
                }
                else
                {
                    lastOne = false;
                }
            }
            return count;
        }

        /// <summary>
        /// Check if acceleration value would be considered simply hard, as opposed to extreme
        /// </summary>
        /// <param name="accelerationValue"></param>
        /// <returns></returns>
        public static bool isHardAcceleration(float accelerationValue)
        {
            float convertedAccel = convertAcceleration(accelerationValue);
            // Hard covers 0.3 g to 0.5 g with both ends included. Extreme starts strictly above
            // 0.5 g, so no sample is both hard and extreme.
            return convertedAccel >= HARD_ACCELERATION_G && convertedAccel <= EXTREME_ACCELERATION_G;
        }

        /// <summary>
        /// Check if acceleration value would be considered 'extreme'
        /// </summary>
        /// <param name="accelerationValue"></param>
        /// <returns></returns>
        public static bool isExtremeAcceleration(float accelerationValue)
        {
            float convertedAccel = convertAcceleration(accelerationValue);
            // Strictly greater than the limit, so exactly 0.5 g is counted as hard, not extreme.
            return convertedAccel > EXTREME_ACCELERATION_G;
        }

        /// <summary>
        /// Count deceleration events that exceed 0.3g, but were not 'extreme'
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountHardDeceleration(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            var decelIter =
                iter.Where(val => val.Records.ContainsKey(MessageIDs.DecelMessageID)).
                    Select(val => (DecelerationRecord)val.Records[MessageIDs.DecelMessageID]);

            // Rising-edge counting over deceleration records: consecutive hard samples count as
            // one event. A sample that is not hard ends the block.
            bool lastOne = false;
            int count = 0;
            foreach (var val in decelIter)
            {
                if (isHardDeceleration(val.RecordValue))
                {
                    if (!lastOne)
                    {
                        count += 1;
                        lastOne = true;
                    }
                }
                else
                {
                    lastOne = false;
                }
            }
            return count;
        }

        /// <summary>
        /// Count deceleration events that exceed 0.5g
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountExtremeDeceleration(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            var decelIter =
                iter.Where(val => val.Records.ContainsKey(MessageIDs.DecelMessageID)).
                    Select(val => (DecelerationRecord)val.Records[MessageIDs.DecelMessageID]);

            // Consecutive extreme deceleration samples count as one event. Any sample at or below
            // the extreme threshold ends the block.
            bool lastOne = false;
            int count = 0;
            foreach (var val in decelIter)
            {
                if (isExtremeDeceleration(val.RecordValue))
                {
                    if (!lastOne)
                    {
                        count += 1;
                        lastOne = true;
                    }
                }
                else
                {
                    lastOne = false;
                }
            }
            return count;
        }

        /// <summary>
        /// Check if deceleration value would be considered simply hard, as opposed to extreme
        /// </summary>
        /// <param name="decelerationValue"></param>
        /// <returns></returns>
        public static bool isHardDeceleration(float decelerationValue)
        {
            float convertedAccel = convertAcceleration(decelerationValue);
            // Deceleration uses the same mph/s-to-g conversion. Values are compared as positive
            // magnitudes, so a negative input is never hard.
            return convertedAccel >= HARD_DECELERATION_G && convertedAccel <= EXTREME_DECELERATION_G;
        }

        /// <summary>
        /// Check if deceleration value would be considered 'extreme'
        /// </summary>
        /// <param name="decelerationValue"></param>
        /// <returns></returns>
        public static bool isExtremeDeceleration(float decelerationValue)
        {
            float convertedAccel = convertAcceleration(decelerationValue);
            // Exactly 0.5 g falls in the hard band, not here.
            return convertedAccel > EXTREME_DECELERATION_G;
        }
        #endregion
        #region ABS/EMASTER EVALUATION
        /// <summary>
        /// Count ABS firing instances from iterator
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountABSEvents(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Only snapshots carrying ABS take part, and each run of true counts once.
            var records = iter.Where(val => (val.Records.ContainsKey(MessageIDs.ABSMessageID))).
                Select(val => ((IVDRecord<bool>)val.Records[MessageIDs.ABSMessageID]).RecordValue).ToList();

            return countBoolRecordSwitches(records, true);
        }

        /// <summary>
        /// Count Emaster firing instances from iterator
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public static int CountEmasterEvents(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            iter.GetEnumerator().Reset();

            // Each run of emaster true counts once, as with ABS.
            var records = iter.Where(val => (val.Records.ContainsKey(MessageIDs.EmasterMessageID))).
                Select(val => ((IVDRecord<bool>)val.Records[MessageIDs.EmasterMessageID]).RecordValue).ToList();

            return countBoolRecordSwitches(records, true);
        }

        // On and off alternative functions (as in watch out for 'off' when desiring full summary).
        // Prior best practice is not to call this, unless it's specifically what you want
        /// <summary>
        /// Count instances of bool val switches to the target state
        /// </summary>
        /// <param name="boolList"></param>
        /// <param name="targetState"></param>
        /// <returns></returns>
        private static int countBoolRecordSwitches(List<bool> boolList, bool targetState)
        {
            int trueCounter = 0;

            if (boolList.Count == 0)
                return 0;

            bool lastState = boolList.First();

            // The first element is also the seed for lastState, so it is counted here rather than
            // in the loop. The loop then sees it again and changes nothing, because state equals
            // lastState.
            if (lastState == targetState)
                trueCounter++;

            foreach (bool state in boolList)
            {
                // lastState is flipped rather than set to state, which is the same thing for bool.
                // It only changes when a run starts or ends, so repeated values leave the count
                // alone.
                if (lastState != targetState && state == targetState)
                {
                    trueCounter++;
                    lastState = !lastState;
                }
                else if (lastState == targetState && state != targetState)
                {
                    lastState = !lastState;
                }
            }

            return trueCounter;
        }
        #endregion
    }
    
}

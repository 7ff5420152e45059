/*
 * Computes a StatsContainer of summary statistics for one truck from a sequence of snapshots on a
 * background thread, with numbered progress reports. Set Truck and call InitializeBackgroundWorker
 * before starting the worker with the snapshot sequence as its argument. DoWork resets the step
 * counter, checks the truck and calls getStats, whose result becomes e.Result. getStats finds the
 * time range, the stage break times and a stage timeline, then fills the speed, stage count,
 * performance, elapsed time and driving fields. It checks CancellationPending between steps and
 * returns null on cancel. nextProgress turns _currentStep/_totalSteps into the percentage of each
 * report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using com.peldenia.PC.VDR.FireRunAnalyzer;
using com.peldenia.PC.VDR.Properties;

namespace com.peldenia.PC.VDR.Viewer
{
    public class BGUIWorker
    {
        /// <summary>
        /// One worker per instance.
        /// </summary>
        BackgroundWorker _bgWorker = new BackgroundWorker();

        /// <summary>
        /// Denominator of the progress fraction; DoWork replaces the initial 1 before the first
        /// report.
        /// </summary>
        int _totalSteps = 1;
        /// <summary>
        /// The steps done in a run, out of _totalSteps.
        /// </summary>
        int _currentStep = 0;

        /// <summary>
        /// Its serial number is used to open the second record enumerator that the stage timeline
        /// is built from.
        /// </summary>
        TruckInformation _selectedTruck;

        public BackgroundWorker Worker
        {
            get { return _bgWorker; }
        }

        /// <summary>
        /// Must run before the worker starts; without WorkerReportsProgress every nextProgress call
        /// would throw.
        /// </summary>
        public void InitializeBackgroundWorker()
        {
            _bgWorker.DoWork +=
                new DoWorkEventHandler(backgroundWorker_DoWork);
            _bgWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            _bgWorker.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
        }


        /// <summary>
        /// Read on the worker thread by DoWork, so set it before starting the worker.
        /// </summary>
        public TruckInformation Truck
        {
            set { _selectedTruck = value; }
            get { return _selectedTruck; }
        }


        private void backgroundWorker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            // Reset so that a second run counts from 0 again; otherwise its percentages would be
            // capped at 100 from the start.
            _currentStep = 0;
            // Must match the number of nextProgress calls in a full pass: this first one plus 31
            // in getStats when engine and throttle data exist, so the last report is 32/32 =
            // 100%. Without those data the bar ends at 30/32 or 31/32. Set before the first
            // report, so that one reads 1/32.
            _totalSteps = 32;
            // Reported before the truck check, so even a run that fails here shows 1/32, which
            // rounds to 3%.
            nextProgress("Starting work");

            if (_selectedTruck == null) {
                // BackgroundWorker catches this and passes it to RunWorkerCompleted as e.Error,
                // leaving no result.
                throw new InvalidOperationException("Truck not found or not set.");
            }
            Console.WriteLine("Government worker woken up.  Hang on to your wallets.");

            // Get the BackgroundWorker object that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Assign the result of the computation
            // to the Result property of the DoWorkEventArgs
            // object. This is will be available to the 
            // RunWorkerCompleted eventhandler.
            IEnumerable<VDRecordCache.Snapshot> argSnapshotIter = (IEnumerable<VDRecordCache.Snapshot>)e.Argument;
            //
            // Generate stats from the list of snapshots
            //
            StatsContainer adStats = getStats(worker, e, argSnapshotIter);
            // Also covers a cancel request that arrives after getStats's last check; e.Result
            // stays unset when cancelled.
            if (worker.CancellationPending) {
                e.Cancel = true;
                return;
            }

            e.Result = adStats;

        }   // DoWork()


        /// <summary>
        /// snapshotIter is walked again by First, Last and each analysis helper, so it must be
        /// re-enumerable and give the same snapshots each time.
        /// </summary>
        private StatsContainer getStats(BackgroundWorker worker, DoWorkEventArgs e, IEnumerable<VDRecordCache.Snapshot> snapshotIter)
        {
            StatsContainer adStats = new StatsContainer();
            // Cleared only when the timeline has no stages.
            adStats.areSummaryStatsValid = true;

            // Get the start and end datetime
            nextProgress("Determining range");
            // First throws InvalidOperationException on an empty sequence; rebuilding from Ticks
            // keeps the instant but gives DateTimeKind.Unspecified.
            DateTime startWhen = new DateTime(snapshotIter.First().DateTime.Ticks);
            DateTime endWhen = new DateTime(snapshotIter.Last().DateTime.Ticks);

            //
            // Count the number of stage changes
            //
            nextProgress("Stage information (pre)");
            snapshotIter.GetEnumerator().Reset();
            // The pre-break time is searched relative to the end of the range, and the post-break
            // time relative to the start.
            DateTime preBreakDateTime = VDRecordCache.GetPreBreakTime(snapshotIter, endWhen);
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            nextProgress("Stage information (post)");
            snapshotIter.GetEnumerator().Reset();
            DateTime postBreakDateTime = VDRecordCache.GetPostBreakTime(snapshotIter, startWhen);
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            //
            // Get the stages from the FireRun package
            //
            nextProgress("Stage information (markers)");
            // The timeline comes from fresh records for the truck between postBreakDateTime and
            // preBreakDateTime, not from snapshotIter; no cancellation check follows this step.
            Timeline timeline = FireRun.AssignStages(VDRecordCache.CreateSnapshotEnumerator(_selectedTruck.SerialNumber, postBreakDateTime, preBreakDateTime));

            nextProgress("Seat violations");
            snapshotIter.GetEnumerator().Reset();
            // Computed before the stage check, so seat violations are returned even when the
            // summary is marked invalid.
            adStats.seatViolations = SeatViolations.Analyze(snapshotIter);
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            // If no stages exist, then we cannot validate other summary stats.
            if (timeline.Count == 0) {
                // Every field except seatViolations keeps its default; progress stops at 6/32, and
                // 6/32*100 = 18.75 rounds to 19%.
                adStats.areSummaryStatsValid = false;
                return adStats;
            }

            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            nextProgress("Speeds");
            // Built once and reused for the average, the maximum, the four bands and the moving
            // time; it holds no zero speeds, so stopped time is counted from the snapshots.
            List<float> speeds = snapshotIter.GetSpeedList();

            // Speed
            nextProgress("Avg speed");
            // Rounded to one decimal, as are the maximum speed and the distance.
            adStats.speed.movingAvg = (float)Math.Round(speeds.CalculateMovingAverageSpeed(), 1);
            nextProgress("Max speed");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            adStats.speed.speedMax = (float)Math.Round(speeds.CalculateMaxSpeed(), 1);

            nextProgress("Speed bands 1");
            // Bands 0 to 3 come from Aggregate.getSpeedBand, and each Low/High bound is cast to
            // float.
            adStats.speed.speedDurationBand1 = speeds.CalculateSpeedDuration((float)Aggregate.getSpeedBand(0).Low, (float)Aggregate.getSpeedBand(0).High);

            nextProgress("Speed bands 2");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.speed.speedDurationBand2 = speeds.CalculateSpeedDuration((float)Aggregate.getSpeedBand(1).Low, (float)Aggregate.getSpeedBand(1).High);

            nextProgress("Speed bands 3");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.speed.speedDurationBand3 = speeds.CalculateSpeedDuration((float)Aggregate.getSpeedBand(2).Low, (float)Aggregate.getSpeedBand(2).High);

            nextProgress("Speed bands 4");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.speed.speedDurationBand4 = speeds.CalculateSpeedDuration((float)Aggregate.getSpeedBand(3).Low, (float)Aggregate.getSpeedBand(3).High);

            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            nextProgress("Distance");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            // Distance is computed from the snapshots, not from the speeds list.
            adStats.speed.distance = (float)Math.Round(snapshotIter.CalculateDistance(), 1);

            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            // Stage count
            nextProgress("Stage counts");
            // Trips are counted as EmergencyConditionExit stages, and all counts use the full
            // startWhen to endWhen range rather than the break window.
            adStats.stageCount.stageCtTotalTrips = timeline.StageCount(FireRun.Stage.EmergencyConditionExit, startWhen, endWhen);

            nextProgress("Stage counts");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.stageCount.stageCtDispatch = timeline.StageCount(FireRun.Stage.RESPONSE, startWhen, endWhen);

            nextProgress("Stage counts");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.stageCount.stageCtMustering = timeline.StageCount(FireRun.Stage.MUSTERING, startWhen, endWhen);

            nextProgress("Stage counts");
            adStats.stageCount.stageCtOnScene = timeline.StageCount(FireRun.Stage.SCENE, startWhen, endWhen);

            nextProgress("Stage counts");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.stageCount.stageCtParked = timeline.StageCount(FireRun.Stage.PARKED, startWhen, endWhen);

            nextProgress("Stage counts");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.stageCount.stageCtNETravel = timeline.StageCount(FireRun.Stage.NE_TRAVEL, startWhen, endWhen);

            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }

            // Throttle and RPM
            nextProgress("Truck performance: RPM");
            // Data presence is judged from the first snapshot only; if it lacks these records, the
            // RPM and throttle stats stay 0.
            bool hasEngineData = snapshotIter.First().Records.ContainsKey(MsgID.ENGINERPM);
            bool hasThrottleData = snapshotIter.First().Records.ContainsKey(MsgID.THROTTLE);
            if (hasEngineData) {
                adStats.truckPerformance.performAvgIdleRPM = snapshotIter.CalculateAvgIdleRPM();
                // Reported only in this branch, so a run without engine data ends one step short
                // of 32.
                nextProgress("Truck performance: RPM");
                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return null;
                }
                adStats.truckPerformance.performMaxRPM = snapshotIter.CalculateMaxRPM();

                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return null;
                }
            }

            if (hasThrottleData) {
                nextProgress("Truck performance: Throttle");
                adStats.truckPerformance.performMaxThrottlePos = snapshotIter.CalculateMaxThrottlePosition();

                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return null;
                }
            }

            // Elapsed times
            nextProgress("Speed duration, moving");
            // Moving time is taken from the speeds list with bounds 1.0 to 250.996.
            adStats.elapsedTime.moving = speeds.CalculateSpeedDuration(1.0F, 250.996F);
            nextProgress("Speed duration, stopped");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.elapsedTime.stopped = snapshotIter.CalculateSpeedDuration(0.0F, 0.0F);
            nextProgress("Speed duration, total");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            // The total is the sum of the moving and stopped durations, not the end time minus the
            // start time.
            adStats.elapsedTime.total = adStats.elapsedTime.moving + adStats.elapsedTime.stopped;

            // Filled without a progress step of its own, so only four "Stage duration" reports
            // follow.
            adStats.elapsedTime.parked = timeline.CalculateStageDuration(FireRun.Stage.PARKED, startWhen, endWhen);

            nextProgress("Stage duration");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.elapsedTime.response = timeline.CalculateStageDuration(FireRun.Stage.RESPONSE, startWhen, endWhen);
            nextProgress("Stage duration");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.elapsedTime.mustering = timeline.CalculateStageDuration(FireRun.Stage.MUSTERING, startWhen, endWhen);

            nextProgress("Stage duration");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.elapsedTime.onScene = timeline.CalculateStageDuration(FireRun.Stage.SCENE, startWhen, endWhen);

            nextProgress("Stage duration");
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }
            adStats.elapsedTime.NETravel = timeline.CalculateStageDuration(FireRun.Stage.NE_TRAVEL, startWhen, endWhen);
            if (worker.CancellationPending) {
                e.Cancel = true;
                return null;
            }


            // Excessive driving
            nextProgress("ABS");
            // As with engine data, only the first snapshot decides; the five counts run without
            // progress reports in between.
            bool hasAccelerometerData = snapshotIter.First().Records.ContainsKey(MsgID.ACCELERATION);
            if (hasAccelerometerData) {
                adStats.excessiveDriving.hardAccel = Aggregate.CountHardAcceleration(snapshotIter);
                adStats.excessiveDriving.extremeAccel = Aggregate.CountExtremeAcceleration(snapshotIter);
                adStats.excessiveDriving.hardDecel = Aggregate.CountHardDeceleration(snapshotIter);
                adStats.excessiveDriving.extremeDecel = Aggregate.CountExtremeDeceleration(snapshotIter);
                adStats.excessiveDriving.ABS = snapshotIter.CountABSEvents();
                if (worker.CancellationPending) {
                    e.Cancel = true;
                    return null;
                }
            }

            // Step 32 when engine and throttle data both exist, which gives 100%.
            nextProgress("Finishing up");


            return adStats;
        }   // getStats()

        private void backgroundWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {

        }   // backgroundWorker_RunWorkerCompleted()


        private void backgroundWorker_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {

        }


        // Progress reporting function, with custom message
        //
        private void nextProgress(String status)
        {
            _currentStep++;
            // Example: step 5 of 32 gives 15.625, which rounds to 16; extra calls beyond
            // _totalSteps are capped at 100.
            float percentDone = _currentStep / (float)_totalSteps * 100.0F;
            if (percentDone > 100.0F) {
                percentDone = 100.0F;
            }

            if (status != null) {
                // The text reads as the localized Working string, the status, then
                // "(current/total)".
                String formattedStatus = String.Format("{0} {1} ({2}/{3})", Resources.Strings.Working, status, _currentStep, _totalSteps);
                _bgWorker.ReportProgress((int)Math.Round(percentDone), formattedStatus);
            }
            else {
                _bgWorker.ReportProgress((int)Math.Round(percentDone));
            }
        }

        // Progress reporting function, generic message
        //
        private void nextProgress()
        {
            nextProgress(null);
        }

        /// <summary>
        /// Only requests cancellation; CancelAsync sets CancellationPending, which getStats acts on
        /// at its next check, so a long helper call runs to its end first.
        /// </summary>
        protected internal static void CancelWork(BackgroundWorker worker)
        {
            if (worker.IsBusy) {
                worker.CancelAsync();
            }

        }


    }
}

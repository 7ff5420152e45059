/*
 * Runs summary-report generation on a BackgroundWorker. The DoWork handler takes a snapshot
 * sequence as its argument, fills a PDF.SummaryReport with daily, hourly and per-minute maximum
 * aggregates, and hands the report back as the worker's result. The worker is a static field, so
 * every instance exposes and configures the same one. InitializeBackgroundWorker has to run before
 * RunWorkerAsync so that the handlers are attached and progress reporting and cancellation are
 * allowed.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace com.peldenia.PC.VDR.Viewer
{
    public class BGReportWorker
    {
        #region Fields (1) 

        /// <summary>
        /// Static, so it is shared by all instances, and each InitializeBackgroundWorker call adds
        /// its handlers to this one worker.
        /// </summary>
        private static BackgroundWorker _bgReportWorker = new BackgroundWorker();

        #endregion Fields 

        #region Constructors (1) 

        public BGReportWorker()
        {
        }

        #endregion Constructors 

        #region Properties (1) 

        public BackgroundWorker Worker
        {
            get { return _bgReportWorker; }
        }

        #endregion Properties 

        #region Methods (4) 

        public void InitializeBackgroundWorker()
        {
            _bgReportWorker.DoWork += new DoWorkEventHandler(backgroundReportWorker_DoWork);
            _bgReportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundReportWorker_RunWorkerCompleted);
            _bgReportWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundReportWorker_ProgressChanged);
            // Without these two flags, ReportProgress and CancelAsync throw
            // InvalidOperationException.
            _bgReportWorker.WorkerReportsProgress = true;
            _bgReportWorker.WorkerSupportsCancellation = true;
        }

        private void backgroundReportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            // The caller must pass the snapshots to RunWorkerAsync; any other argument makes this
            // cast throw.
            IEnumerable<VDRecordCache.Snapshot> snapshots = (IEnumerable<VDRecordCache.Snapshot>)e.Argument;
            PDF.SummaryReport report = new PDF.SummaryReport();

            bgWorker.ReportProgress(0);

            // The worker and event args go into each aggregation pass so it can report progress
            // and watch for cancellation. After each pass, a pending cancel sets e.Cancel and
            // returns with e.Result left unset.
            report.SetDailyData(Aggregate.CollectDailySummaryData(snapshots, Aggregate.FloatTypes.MAXIMUM, bgWorker, e));
            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            report.SetHourlyData(Aggregate.CollectHourlySummaryData(snapshots, Aggregate.FloatTypes.MAXIMUM, bgWorker, e));
            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            report.SetMinuteData(Aggregate.CollectMinuteDetailedData(snapshots, Aggregate.FloatTypes.MAXIMUM, bgWorker, e));
            if (bgWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // The text travels as UserState, which FormProgress shows as the step label.
            bgWorker.ReportProgress(100, "Finalizing...");
            e.Result = report;
        }

        private void backgroundReportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void backgroundReportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        #endregion Methods 
    }
}

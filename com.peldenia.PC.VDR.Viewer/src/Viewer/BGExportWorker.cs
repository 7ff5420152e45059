/*
 * Writes a sequence of snapshots to a CSV stream on a background thread. A caller runs
 * InitializeBackgroundWorker to attach the handlers and enable progress and cancellation. It then
 * starts the worker with a dictionary argument holding "writer", "iter" and "orderBy". DoWork
 * serializes each snapshot and hands the writer through the _writer field to the completed
 * handler, which closes it. The worker is static, so every instance shares it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using com.peldenia.PC.VDR.FireRunAnalyzer;

namespace com.peldenia.PC.VDR.Viewer
{
    public class BGExportWorker
    {
        /// <summary>
        /// Static, so handlers added through any instance all attach to this one worker.
        /// </summary>
        static BackgroundWorker _bgWorker = new BackgroundWorker();
        /// <summary>
        /// Set by DoWork on the worker thread and closed by the completed handler.
        /// </summary>
        StreamWriter _writer;

        public BackgroundWorker Worker
        {
            get { return _bgWorker; }
        }

        /// <summary>
        /// Run before starting the worker; without these two flags, ReportProgress and CancelAsync
        /// throw InvalidOperationException.
        /// </summary>
        public void InitializeBackgroundWorker()
        {
            _bgWorker.DoWork +=
                new DoWorkEventHandler(backgroundExportWorker_DoWork);
            _bgWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundExportWorker_RunWorkerCompleted);
            _bgWorker.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundExportWorker_ProgressChanged);
            _bgWorker.WorkerReportsProgress = true;
            _bgWorker.WorkerSupportsCancellation = true;
        }


        private void backgroundExportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            // The argument must be a Dictionary<string, object>; a missing key throws
            // KeyNotFoundException and a wrong value type throws InvalidCastException.
            System.Collections.Generic.Dictionary<string, object> args = (Dictionary<string, object>)e.Argument;

            _writer = (StreamWriter)args["writer"];

            IEnumerable<VDRecordCache.Snapshot> snapshotIter = (IEnumerable<VDRecordCache.Snapshot>)args["iter"];
            Func<KeyValuePair<MsgID, IVDRecord>, object> orderBy = (Func<KeyValuePair<MsgID, IVDRecord>, object>)args["orderBy"];

            foreach (VDRecordCache.Snapshot snapshot in snapshotIter) {
                _writer.Write(VDRecordCache.Snapshot.CSVExportSerializeSnapshot(snapshot, orderBy));
                string message = snapshot.DateTime.ToLocalTime().ToShortDateString() + " " + snapshot.DateTime.ToLocalTime().ToString("HH:mm");
                // The percentage is always 50; only the local date and 24-hour time message
                // changes for each snapshot.
                backgroundWorker.ReportProgress(50, message);

                // If the user cancels during this operation, get out.
                if (backgroundWorker.CancellationPending) {
                    e.Cancel = true;
                    return;
                }

            }
        }

        private void backgroundExportWorker_RunWorkerCompleted(object sender,
                                               RunWorkerCompletedEventArgs e)
        {
            // Raised after DoWork finishes, is cancelled or throws, so the writer is closed in
            // each of those cases.
            _writer.Close();

        }

        private void backgroundExportWorker_ProgressChanged(object sender,
                                                    ProgressChangedEventArgs e)
        {

        }

    }
}

/*
 * Shows the progress of a BackgroundWorker's job in a small window. The constructor picks a title
 * from the work type and subscribes to the worker's progress and completion events. Progress
 * updates move the bar and set the step label, and the Cancel button asks the worker to stop. The
 * worker only notices that request at its own checkpoints, so the label keeps saying it is
 * cancelling until the work returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Viewer
{
    public partial class FormProgress : Form
    {
        #region Fields (3) 

        private BackgroundWorker _worker;
        FormVDRMain _formParent;
        string _statusTitle;

        #endregion Fields 

        #region Constructors (1) 

        public FormProgress(FormVDRMain formParent, BackgroundWorker worker, workType workTypeArg)
        {
            InitializeComponent();

            // An unlisted work type leaves _statusTitle null, so the title label and the default
            // step text come out empty.
            switch (workTypeArg)
            {
                case workType.REPORT:
                    {
                        _statusTitle = VDR.Resources.Strings.StatusGeneratingReport;
                        break;
                    }
                case workType.EXPORT:
                    {
                        _statusTitle = VDR.Resources.Strings.StatusExportingData;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }


            progressBarWork.Style = ProgressBarStyle.Marquee;
            lblWorkTitle.Text = _statusTitle;
            _formParent = formParent;
            _worker = worker;
            // When the worker is started from the UI thread, these handlers run on that thread,
            // which is what lets them set the controls directly.
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        #endregion Constructors 

        #region Methods (3) 

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            // ProgressPercentage must lie in 0 to 100 or the ProgressBar throws; in Marquee style
            // the value is not drawn.
            progressBarWork.Value = e.ProgressPercentage;
            // Once cancelling, the step text keeps saying so.
            if (bgWorker.CancellationPending)
            {
                lblWorkStep.Text = "Cancelling...please wait";
            }
            else
                lblWorkStep.Text = (e.UserState != null ? e.UserState.ToString() : _statusTitle);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Switching from Marquee to Blocks at 100 turns the moving bar into a full, still one
            // while the worker winds down.
            progressBarWork.Style = ProgressBarStyle.Blocks;
            progressBarWork.Value = 100;
            lblWorkStep.Text = "Cancelling...please wait";
            _worker.CancelAsync();
        }

        #endregion Methods 
    }
}

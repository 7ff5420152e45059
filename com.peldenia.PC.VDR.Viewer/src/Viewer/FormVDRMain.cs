/*
 * Main window of the viewer. It lists trucks from VDRecordCache and builds a selected UTC range
 * from the span unit, span count, start pickers and trip list. It then runs the UI background
 * worker over a snapshot enumerator for that range, and the completion callback fills the
 * statistics, seat icons and raw-data table. Setup runs in a fixed order: constructor, then Shown,
 * then loadData, initDisplay and registerEvents, so control handlers only fire once the combos
 * hold items. Most handlers follow one pattern: recompute _selectedStartTime/_selectedEndTime,
 * cancel a busy run and let its cancel callback refresh again. Report and export use their own
 * workers behind a modal progress form.
 */
using com.peldenia.PC.VDR.PDF;
using com.peldenia.PC.VDR.Viewer.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Viewer
{
    public partial class FormVDRMain : Form
    {
        private const bool DEBUG = true;
        /// <summary>
        /// Composite format for file-name timestamps: year, month and day, an underscore, then
        /// hours, minutes and seconds, giving a 15-character stamp of the form yyyyMMdd_HHmmss.
        /// </summary>
        private const string EXPORT_FILENAME_DEFAULT_FORMAT = "{0:yyyy}{0:MM}{0:dd}_{0:HH}{0:mm}{0:ss}";
        private const char METADATA_PREFIX = '#';
        private const char METADATA_DELIM = ':';
        /// <summary>
        /// Upper bounds for nudSpan per span unit; the hours and minutes bounds are the ones
        /// cbSpan_SelectedIndexChanged reads.
        /// </summary>
        private const int MAX_SPAN_MINUTES = 59;
        private const int MAX_SPAN_HOURS = 23;
        private const int MAX_SPAN_DAYS = 30;
        private const int MAX_SPAN_WEEKS = 4;
        private const int MAX_SPAN_MONTHS = 1;
        /// <summary>
        /// Tooltip timing in milliseconds, applied to ttSeatElapsedTime in initSeatDisplay.
        /// </summary>
        private const int TT_AUTOPOP_DELAY = 5000;
        private const int TT_RESHOW_DELAY = 10;
        private const int SEGMENT_HORIZONTAL_MARGIN = 5;
        private const int SEGMENT_VERTICAL_MARGIN = 15;
        private const int MIN_SEGMENT_WIDTH = 15;
        public const int DEBOUNCE_THRESHOLD_SECONDS = 5;
        public const int OCCUPIED_THRESHOLD_SECONDS = 30;

        /// <summary>
        /// The numeric values do not follow the combo order: populateSpanCB adds MINUTE first, so
        /// code reads the span through the item key (_selectedSpan), never through
        /// cbSpan.SelectedIndex.
        /// </summary>
        public enum SPAN_INTERVAL
        {
            MONTH = 0,
            WEEK = 1,
            DAY = 2,
            HOUR = 3,
            MINUTE = 4,
        }

        /// <summary>
        /// While true, refreshAllScreens only resets the status. It is set around initDisplay when
        /// the truck changes.
        /// </summary>
        private bool _ignoreRefreshCommand;
        // Set when the units change during a stats run: the cancel callback clears the cache,
        // which holds values converted in the old units, before it refreshes.
        private bool _clearCacheOnCancel;
        /// <summary>
        /// Cleared by every refreshAllScreens. It is set once populateTable has run for the current
        /// range, so the worker's completion callback fills the table only if the raw-data tab did
        /// not already do it.
        /// </summary>
        private bool _dataTabRefreshed;
        /// <summary>
        /// Record breaks for the selected truck and range. initDisplay sets them, and
        /// setUserSelectedTimeRange sets them again whenever no specific trip is chosen.
        /// refreshCbPowerOn builds trip entries from them, and setUserSelectedTimeRange finds a
        /// trip's end in them.
        /// </summary>
        private IEnumerable<CacheableVDRecordReader.RecordBreakSpan> _breakSpans;
        /// <summary>
        /// Created on the first click of the truck-info picture for the truck selected at that
        /// moment; disposed and nulled on truck change so the next click builds one for the new
        /// truck.
        /// </summary>
        private Form _truckInfoForm;
        /// <summary>
        /// A single progress dialog shared by report and export. It is created only when null, and
        /// each completion callback hides, disposes and nulls it, which also ends the ShowDialog
        /// call that opened it.
        /// </summary>
        private FormProgress _progressForm;
        /// <summary>
        /// Set once in loadData; the report, truck-info, span-count and picker handlers return at
        /// once while it is false.
        /// </summary>
        private bool _isDataLoaded;
        /// <summary>
        /// Start and end of the displayed range, stored with Utc kind. The end is inclusive: the
        /// span minus one second, clamped to the truck's end time.
        /// </summary>
        private DateTime _selectedStartTime;
        private DateTime _selectedEndTime;

        /// <summary>
        /// Seat widgets keyed by seat message ID; tagSeats fills exactly the fourteen IDs
        /// SEAT_STATE_00 to SEAT_STATE_13.
        /// </summary>
        private Dictionary<MsgID, SeatWidgetGroup> _seatWidgets = new Dictionary<MsgID, SeatWidgetGroup>();
        /// <summary>
        /// Stopwatch state for the timer helpers: start stamps and accumulated elapsed time, both
        /// in DateTime ticks (100 ns) and keyed by timer name.
        /// </summary>
        private Dictionary<string, long> _timer = new Dictionary<string, long>();
        private Dictionary<string, long> _timerElapsed = new Dictionary<string, long>();
        /// <summary>
        /// One worker per job type: the report worker builds the PDF summary, the UI worker
        /// computes stats, and the export worker writes CSV rows.
        /// </summary>
        private BGReportWorker _reportWorker = new BGReportWorker();
        private BGUIWorker _backgroundUIWorker = new BGUIWorker();
        private BGExportWorker _exportWorker = new BGExportWorker();

        /// <summary>
        /// InitializeComponent must run first, because tagSeats and the label setters use the
        /// controls it creates. Each worker is initialised before its events are hooked, so Worker
        /// is read only after InitializeBackgroundWorker.
        /// </summary>
        public FormVDRMain()
        {
            InitializeComponent();

            tagSeats();

            // Appends threshold ranges to the title texts set in InitializeComponent; it is called
            // only here, because a second call would append them again.
            this.setExcessiveThresholdLabelText();

            this.setSpeedRangeLabels();

            ttStartingDate.SetToolTip(dtpStartingDate, Resources.Strings.StartingDate);
            ttStartingTime.SetToolTip(dtpStartingTime, Resources.Strings.StartingTime);

            this._exportWorker.InitializeBackgroundWorker();
            this._exportWorker.Worker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundExportWorker_RunWorkerCompleted);

            this._reportWorker.InitializeBackgroundWorker();
            this._reportWorker.Worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(this.backgroundReportWorker_RunWorkerCompleted);

            this._backgroundUIWorker.InitializeBackgroundWorker();
            this._backgroundUIWorker.Worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(this.backgroundUIWorker_RunWorkerCompleted);
            this._backgroundUIWorker.Worker.ProgressChanged += new ProgressChangedEventHandler(backgroundUIWorker_ProgressChanged);

            // Export and report stay disabled until loadData has found at least one truck.
            exportToolStripMenuItem.Enabled = false;
            reportStripMenuItem.Enabled = false;

            // The check marks mirror the static unit setting, which the unit menu handlers later
            // change together with the marks.
            metricToolStripMenuItem.Checked = VDRecordBase.UnitConversion == VDRecordBase.UnitSystem.METRIC;
            englishToolStripMenuItem.Checked = VDRecordBase.UnitConversion == VDRecordBase.UnitSystem.ENGLISH;

        }

        /// <summary>
        /// Writes "Low-High unit" for speed bands 0 to 2 and "Low+ unit" for band 3. Each text is
        /// assigned before the unit is appended, so calling this again after a unit change replaces
        /// the text and does not stack suffixes. If band 0 had Low 0 and High 30, its label would
        /// read "0-30" followed by a space and the current speed unit label.
        /// </summary>
        private void setSpeedRangeLabels()
        {
            lblDurationBand1.Text = Aggregate.getSpeedBand(0).Low.ToString() + "-" + Aggregate.getSpeedBand(0).High.ToString();
            lblDurationBand2.Text = Aggregate.getSpeedBand(1).Low.ToString() + "-" + Aggregate.getSpeedBand(1).High.ToString();
            lblDurationBand3.Text = Aggregate.getSpeedBand(2).Low.ToString() + "-" + Aggregate.getSpeedBand(2).High.ToString();
            lblDurationBand4.Text = Aggregate.getSpeedBand(3).Low.ToString() + "+";
            lblDurationBand1.Text += " " + VDRecordBase.UnitLabelSpeed;
            lblDurationBand2.Text += " " + VDRecordBase.UnitLabelSpeed;
            lblDurationBand3.Text += " " + VDRecordBase.UnitLabelSpeed;
            lblDurationBand4.Text += " " + VDRecordBase.UnitLabelSpeed;
        }


        // on the main VDR Viewer
        private void FormVDRMain_Shown(object sender, EventArgs e)
        {

            // DoEvents lets the status label and marquee bar paint before loadData, which runs on
            // the UI thread, starts its work.
            setStatusLabel(Resources.Strings.Loading);
            System.Windows.Forms.Application.DoEvents();

            loadData();

        }
        /// <summary>
        /// Called once, from loadData, after initDisplay. Programmatic changes made during the
        /// first setup therefore raise none of these handlers, and a second call would attach every
        /// handler twice.
        /// </summary>
        private void registerEvents()
        {
            nudSpan.ValueChanged += new EventHandler(nudSpan_ValueChanged);
            cbTrip.SelectedIndexChanged += new EventHandler(cbTrip_SelectedIndexChanged);
            dtpStartingDate.ValueChanged += new EventHandler(dtpStartingDate_ValueChanged);
            cbSpan.SelectedIndexChanged += new EventHandler(cbSpan_SelectedIndexChanged);
            cbTruck.SelectedIndexChanged += new EventHandler(cbTruck_SelectedIndexChanged);
            dtpStartingTime.ValueChanged += new EventHandler(dtpStartingTime_ValueChanged);
            btnNavPrev.Click += new EventHandler(btnNavPrev_Click);
            btnNavNext.Click += new EventHandler(btnNavNext_Click);
        }
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Runs the summary report over the selected range. The stats run is cancelled first, and
        /// the snapshot enumerator is handed to the report worker as its argument.
        /// </summary>
        private void reportStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!_isDataLoaded)
            {
                return;
            }

            cancelRefresh();

            setStatusLabel(Resources.Strings.StatusGeneratingReport);

            this.Cursor = Cursors.WaitCursor;

            var iter = VDRecordCache.CreateSnapshotEnumerator(_selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime);
            if (_progressForm == null)
            {
                // The dialog is bound to the report worker only when no dialog exists yet; the
                // completion callback disposes it, so each report normally gets a fresh one.
                this._progressForm = new FormProgress(this, _reportWorker.Worker, FormProgress.workType.REPORT);
            }

            _reportWorker.Worker.RunWorkerAsync(iter);

            moveChildForms();

            // ShowDialog blocks here until backgroundReportWorker_RunWorkerCompleted hides the
            // dialog.
            this._progressForm.ShowDialog(this);
        }

        /// <summary>
        /// Writes the selected range to a CSV file. The header is written here, and the rows are
        /// written by the export worker behind the progress dialog. Nothing happens if the range
        /// holds no snapshots.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            var iter = VDRecordCache.CreateSnapshotEnumerator(_selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime);

            if (!iter.Any())
            {
                return;
            }

            // Local-time copies for the file name only. new DateTime(ticks) gives them Unspecified
            // kind, so the format shows the local clock values.
            DateTime startTime = new DateTime(this._selectedStartTime.ToLocalTime().Ticks),
                     endTime = new DateTime(this._selectedEndTime.ToLocalTime().Ticks);

            string startTimeFileName = string.Format(EXPORT_FILENAME_DEFAULT_FORMAT, startTime),
                     endTimeFileName = string.Format(EXPORT_FILENAME_DEFAULT_FORMAT, endTime);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Resources.Strings.CSVFiles;
            // The default name is "VDR_", the truck name, the start stamp, a dash, the end stamp
            // and ".csv".
            saveFileDialog.FileName = "VDR_" + this._selectedTruck.Name + "_" + startTimeFileName + "-" + endTimeFileName + ".csv";
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.CheckPathExists = true;
            string directorySeparator = null;

            try
            {
                DialogResult result = saveFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // Picks whichever separator the chosen path uses, so the substring before its
                    // last occurrence is the target folder, which becomes the process's current
                    // directory.
                    if (saveFileDialog.FileName.ToString().Contains("\\"))
                    {
                        directorySeparator = "\\";
                    }
                    else
                    {
                        directorySeparator = "/";
                    }

                    Directory.SetCurrentDirectory(saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.LastIndexOf(directorySeparator)));

                    DateTime s = DateTime.Now;

                    // Sets the column order for the CSV. Header and rows get the same function, so
                    // they line up. Speed, RPM and throttle come first (4, 5, 8), seats follow at
                    // 100-113, and any other message sorts last at Int32.MaxValue.
                    Func<KeyValuePair<MsgID, IVDRecord>, object> orderBy = (entry) =>
                    {
                        switch (entry.Key)
                        {
                            case MsgID.VSPEED:
                                return 4;
                            case MsgID.ENGINERPM:
                                return 5;
                            case MsgID.THROTTLE:
                                return 8;
                            case MsgID.SEAT_STATE_00:
                                return 100;
                            case MsgID.SEAT_STATE_01:
                                return 101;
                            case MsgID.SEAT_STATE_02:
                                return 102;
                            case MsgID.SEAT_STATE_03:
                                return 103;
                            case MsgID.SEAT_STATE_04:
                                return 104;
                            case MsgID.SEAT_STATE_05:
                                return 105;
                            case MsgID.SEAT_STATE_06:
                                return 106;
                            case MsgID.SEAT_STATE_07:
                                return 107;
                            case MsgID.SEAT_STATE_08:
                                return 108;
                            case MsgID.SEAT_STATE_09:
                                return 109;
                            case MsgID.SEAT_STATE_10:
                                return 110;
                            case MsgID.SEAT_STATE_11:
                                return 111;
                            case MsgID.SEAT_STATE_12:
                                return 112;
                            case MsgID.SEAT_STATE_13:
                                return 113;
                            default:
                                return Int32.MaxValue;
                        }
                    };
                    // The header line is written synchronously with the same iterator and orderBy
                    // that the worker gets. The worker receives the writer, iterator and sort
                    // function by the dictionary keys "writer", "iter" and "orderBy".
                    StreamWriter writer = new StreamWriter(saveFileDialog.FileName);
                    writer.WriteLine(VDRecordCache.Snapshot.CSVExportHeader(iter, orderBy));
                    Dictionary<string, object> args = new Dictionary<string, object>() { { "writer", writer }, { "iter", iter }, { "orderBy", orderBy } };

                    if (_progressForm == null)
                    {
                        // Same lazy creation as for reports, but bound to the export worker.
                        this._progressForm = new FormProgress(this, _exportWorker.Worker, FormProgress.workType.EXPORT);
                    }

                    _exportWorker.Worker.RunWorkerAsync(args);
                    moveChildForms();
                    this._progressForm.ShowDialog(this);

                    // Measured around the modal dialog, so it covers the whole worker run plus the
                    // time the completion message box stays open.
                    TimeSpan exportTime = DateTime.Now - s;
                    Console.WriteLine("Export finished in " + exportTime.TotalSeconds + " seconds.  (Includes time for user to clear 'Export finished' dialog)");
                }
            }
            catch (System.InvalidOperationException operationException)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Strings.UnableToOpenFileInvalidOperationException +
                    "\n" + Resources.Strings.MessageReportedBySystem + "\n" + operationException.Message,
                    Resources.Strings.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (System.IO.IOException ioException)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Strings.UnableToOpenFileIOException +
                    "\n" + Resources.Strings.MessageReportedBySystem + "\n" + ioException.Message,
                    Resources.Strings.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Closes the progress dialog, which releases the ShowDialog call in the export handler,
        /// then shows the worker's error, or a completion message unless the run was cancelled.
        /// </summary>
        private void backgroundExportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           this._progressForm.Hide();
           this._progressForm.Dispose();
           this._progressForm = null;
            resetStatus();
            this.Cursor = Cursors.Default;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (!e.Cancelled)
            {
                MessageBox.Show(Resources.Strings.ExportComplete, Resources.Strings.ExportComplete, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// On success the worker's Result must be a SummaryReport. The range in local time and the
        /// truck are stamped onto it before Generate runs. The teardown below runs whether the run
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void backgroundReportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (!e.Cancelled)
            {
                var report = (SummaryReport)e.Result;
                report.StartTime = this._selectedStartTime.ToLocalTime();
                report.EndTime = this._selectedEndTime.ToLocalTime();
                // The report path has no folder part; it is built from the same timestamp format
                // as the export, for example "vdr_report_" + start stamp + "-" + end stamp +
                // ".pdf".
                string reportPath = "vdr_report_" + String.Format(EXPORT_FILENAME_DEFAULT_FORMAT, _selectedStartTime.ToLocalTime()) + "-" + String.Format(EXPORT_FILENAME_DEFAULT_FORMAT, _selectedEndTime.ToLocalTime()) + ".pdf";
                report.TruckInformation = _selectedTruck;
                this.Cursor = Cursors.Default;
                report.Generate(reportPath);
            }
           this._progressForm.Hide();
           this._progressForm.Dispose();
           this._progressForm = null;
            resetStatus();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Completion of a stats run. After a cancel it may clear the cache for a unit change, and
        /// its refreshAllScreens starts the replacement run: by now IsBusy is false, so the worker
        /// can start again. Handlers that cancel and return depend on this call.
        /// </summary>
        private void backgroundUIWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (e.Cancelled)
            {
                Console.WriteLine("Cancellation callback");
                if (_clearCacheOnCancel)
                {
                    _clearCacheOnCancel = false;
                    VDRecordCache.ClearCache();
                }
                refreshAllScreens();
                return;
            }

            // An error is only reported in the status bar; the table update below still runs.
            if (e.Error != null)
            {
                setStatusLabel(Resources.Strings.ModelError + ":" + e.Error.Message);
            }
            else
            {
                // On success, Result must be a StatsContainer. The summary panel is filled only
                // when its summary stats are valid; otherwise the labels show N/A and the warning
                // panel is shown. Seat violations are shown in both cases.
                StatsContainer statsResult = (StatsContainer)e.Result;
                Console.WriteLine("Got stats, requesting display to refresh");
                if (statsResult.areSummaryStatsValid)
                {
                    pnlNoStatsWarning.Hide();
                    refreshStatsDisplay((StatsContainer)e.Result);
                }
                else
                {
                    clearStatsDisplay();
                    pnlNoStatsWarning.Show();
                }
                refreshSeatStatusDisplay(((StatsContainer)e.Result).seatViolations);
                resetStatus();
            }

            // finally, update the data table after everything else has been refreshed
            if (!this._dataTabRefreshed)
            {
                Console.WriteLine("Asking table view to update");
                this.populateTable(VDRecordCache.CreateSnapshotEnumerator(_selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime));
                this._dataTabRefreshed = true;
            }

            this.Cursor = Cursors.Default;

            this.progressBarWork.Value = 0;
        }

        /// <summary>
        /// The percentage drives the bar. A string UserState replaces the status text; without one,
        /// a Ready status becomes Working, which setStatusLabel also turns into a shown block-style
        /// bar.
        /// </summary>
        private void backgroundUIWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBarWork.Value = e.ProgressPercentage;


            if ((e.UserState != null) && (e.UserState is string))
            {
                setStatusLabel((string)e.UserState);
            }
            else if (this.lblApplicationStatus.Text == Resources.Strings.Ready)
            {
                setStatusLabel(Resources.Strings.Working);
            }
        }


        /// <summary>
        /// Reading the truck list can throw FormatException, which is reported as a model error.
        /// The early returns skip registerEvents and leave export and report disabled, so the
        /// navigation controls stay inert.
        /// </summary>
        private void loadData()
        {
            Console.WriteLine(Resources.Strings.Loading);

            // if there's nothing to show then go ahead and die
            try
            {
                if (VDRecordCache.Trucks.Count < 1)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.Strings.NoDataAvailable, Application.ProductName + " - " + Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    setStatusLabel(Resources.Strings.NoDataAvailable);
                    progressBarWork.Hide();
                    return;
                }
            }
            catch (FormatException)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Strings.ModelError, Application.ProductName + " - " + Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                setStatusLabel(Resources.Strings.NoDataAvailable);
                progressBarWork.Hide();
                return;
            }

            // _isDataLoaded is true only if the first truck has at least one snapshot over its
            // whole time span. Most handlers do nothing while it is false, and the display, which
            // starts from that first snapshot, is then left empty.
            var chk = VDRecordCache.CreateSnapshotEnumerator(VDRecordCache.Trucks[0].SerialNumber, VDRecordCache.Trucks[0].StartTime, VDRecordCache.Trucks[0].EndTime);
            _isDataLoaded = chk.Any();
            if (_isDataLoaded)
                this.initDisplay();
            else
                setStatusLabel(Resources.Strings.NoDataAvailable);
            // Events are wired even when no data was found; the handlers then return at once
            // because _isDataLoaded is false.
            this.registerEvents();

            // Both menus become enabled after any successful truck read; the report handler still
            // checks _isDataLoaded, and indicateDataAvailable later sets the report item by range.
            exportToolStripMenuItem.Enabled = true;
            reportStripMenuItem.Enabled = true;
        }


        /// <summary>
        /// Rebuilds the whole display for the truck in cbTruck, or for truck 0 while the combo is
        /// still empty. First() requires that truck to have at least one snapshot over its full
        /// time span. The status is set to Loading twice: once before the snapshot read and again
        /// before the DoEvents pump.
        /// </summary>
        private void initDisplay()
        {
            setStatusLabel(Resources.Strings.Loading);
            int truckIndex = (this.cbTruck.SelectedIndex == -1) ? 0 : this.cbTruck.SelectedIndex;
            var truckID = VDRecordCache.Trucks[truckIndex].SerialNumber;
            var rdr = VDRecordCache.CreateSnapshotEnumerator(truckID,
                VDRecordCache.Trucks[truckIndex].StartTime,
                VDRecordCache.Trucks[truckIndex].EndTime);
            var firstRecord = rdr.First();

            pnlNoStatsWarning.Hide();
            setStatusLabel(Resources.Strings.Loading);
            System.Windows.Forms.Application.DoEvents(); // give the user a friendly refreshed screen before we start loading everything
            // Force breakspans now since we've selected a file
            _breakSpans = VDRecordCache.GetRecordBreakSpans(rdr, _selectedStartTime, _selectedEndTime);
            // This must run before any read of _selectedTruck, because that property indexes
            // cbTruck.Items with SelectedIndex, and the truck list is filled here on the first
            // call.
            this.populateNavDropDowns();

            this._backgroundUIWorker.Truck = this._selectedTruck;

            rdr.GetEnumerator().Reset();

            // Seats present in the truck's first snapshot are marked installed; the others stay
            // gray.
            this.initSeatDisplay(firstRecord);
            this.refreshCbPowerOn();
            // When called from cbTruck_SelectedIndexChanged, _ignoreRefreshCommand is set, so this
            // only resets the status, and the caller refreshes afterwards.
            this.refreshAllScreens();

            indicateDataAvailable();
        }

        /// <summary>
        /// Puts the header labels and window title back to their no-file texts; Form.ActiveForm is
        /// the form that has focus at the moment of the call.
        /// </summary>
        private void resetUI()
        {
            lblDepartmentName.Hide();
            lblFileStartTime.Text = Resources.Strings.DataNA;
            lblFileEndTime.Text = Resources.Strings.DataNA;
            lblFileTotalTime.Text = Resources.Strings.DataNA;
            System.Windows.Forms.Form.ActiveForm.Text = Resources.Strings.ApplicationTitle + " - (" + Resources.Strings.NoFileLoaded + ")";
            lblDisplayedTimeRange.Text = "";
        }


        /// <summary>
        /// Starts or restarts a timer. A first use of an ID also creates its elapsed entry at zero,
        /// and a restart keeps the elapsed total, so start and stop pairs add up.
        /// </summary>
        private void timerStart(string timerID)
        {
            if (_timer.ContainsKey(timerID)) _timer[timerID] = DateTime.Now.Ticks;
            else { _timer.Add(timerID, DateTime.Now.Ticks); _timerElapsed.Add(timerID, 0); }
        }
        /// <summary>
        /// Adds the time since the last start to the total; the ID must have been started, or the
        /// dictionary indexer throws. An elapsed total of 25,000,000 ticks prints as 2500 ms.
        /// </summary>
        private void timerStop(string timerID)
        {
            _timerElapsed[timerID] += DateTime.Now.Ticks - _timer[timerID];
        }
        /// <summary>
        /// Zeros one timer's total but keeps its start stamp; an unknown ID is registered as if
        /// started now.
        /// </summary>
        private void timerReset(string timerID)
        {
            if (_timerElapsed.ContainsKey(timerID)) _timerElapsed[timerID] = 0;
            else { _timer.Add(timerID, DateTime.Now.Ticks); _timerElapsed.Add(timerID, 0); }
        }
        private void timerReset()
        {
            _timer.Clear();
            _timerElapsed.Clear();
            Console.WriteLine("---Cleared all timers---");
        }
        /// <summary>
        /// Stops the timer before printing, so calling it twice for one start adds the time since
        /// that start a second time.
        /// </summary>
        private void timerDisplay(string timerID)
        {
            this.timerStop(timerID);
            System.Console.WriteLine("timer " + timerID + ": " + new TimeSpan(_timerElapsed[timerID]).TotalMilliseconds);
        }
        private void timerDisplay()
        {
            System.Console.WriteLine("---Timers---");
            foreach (string k in _timerElapsed.Keys)
            {
                System.Console.WriteLine("timer #" + k + ": " + new TimeSpan(_timerElapsed[k]).TotalMilliseconds);
            }
        }

        /// <summary>
        /// A new RecordCollectionView is installed on every call, so the DataContext check below
        /// always finds null and a fresh RecordDataProvider is made each time. A null or empty set
        /// leaves an empty view with no DataContext.
        /// </summary>
        private void populateTable(IEnumerable<VDRecordCache.Snapshot> dataSet)
        {
            this.elementHost1.Child = null;

            if (this.elementHost1.Child == null)
            {
                this.elementHost1.Child = new RecordCollectionView();
            }

            if (dataSet != null && dataSet.Any())
            {
                if (
                    ((RecordCollectionView)this.elementHost1.Child).DataContext == null
                    )
                {
                    ((RecordCollectionView)this.elementHost1.Child).DataContext = new RecordDataProvider();
                }

                ((RecordDataProvider)((RecordCollectionView)this.elementHost1.Child).DataContext).SetData(dataSet);

            }
            else
            {
                ((RecordCollectionView)this.elementHost1.Child).DataContext = null;
            }
        }

        /// <summary>
        /// When the range has data, the label shows the first and last snapshot times actually
        /// inside it, not the selected bounds; Last() enumerates the whole range to find them. The
        /// status always ends as Ready with the bar hidden.
        /// </summary>
        private void resetStatus()
        {

            if (isDataAvailable(_selectedStartTime, _selectedEndTime))
            {
                var iter = VDRecordCache.CreateSnapshotEnumerator(this._selectedTruck.SerialNumber, this._selectedStartTime, this._selectedEndTime);
                DateTime startTime = new DateTime(iter.First().DateTime.ToLocalTime().Ticks),
                         endTime = new DateTime(iter.Last().DateTime.ToLocalTime().Ticks);
                lblDisplayedTimeRange.Text = Resources.Strings.OnScreen + " " + startTime.ToShortDateString() + " " + startTime.TimeOfDay.ToString() + " - " + endTime.ToShortDateString() + " " + endTime.TimeOfDay.ToString();

                progressBarWork.Hide();
                lblDisplayedTimeRange.Show();
                lblNoDataFound.Hide();
            }
            else
            {
                lblNoDataFound.Show();
            }
            lblApplicationStatus.Text = Resources.Strings.Ready;
            progressBarWork.Hide();

        }

        /// <summary>
        /// Matches the text against resource strings: Working gives a block bar, Loading a marquee,
        /// NoDataAvailable hides the bar, and any other text leaves the bar as it is.
        /// </summary>
        private void setStatusLabel(string newStatusLabel)
        {
            if (newStatusLabel == Resources.Strings.Working)
            {
                this.progressBarWork.Style = ProgressBarStyle.Blocks;
                this.progressBarWork.Show();
            }
            else if (newStatusLabel == Resources.Strings.Loading)
            {
                this.progressBarWork.Style = ProgressBarStyle.Marquee;
                this.progressBarWork.Show();
            }
            else if (newStatusLabel == Resources.Strings.NoDataAvailable)
            {
                this.progressBarWork.Hide();
            }
            lblApplicationStatus.Text = newStatusLabel;
        }

        /// <summary>
        /// All six tab switchers look tab pages up by their Name, so they depend on the names set
        /// in InitializeComponent.
        /// </summary>
        private void btnViewSeatbelts_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabSeatbelts"];
        }

        private void btnViewStats_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabSummary"];
        }

        private void btnViewRawData_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabRawData"];
        }

        private void seatbeltToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabSeatbelts"];
        }

        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabSummary"];
        }

        private void rawDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tabGroupMainScreens.SelectedTab = this.tabGroupMainScreens.TabPages["tabRawData"];
        }

        /// <summary>
        /// Binds each seat's designer controls to its seat ID. The name handlers read the ID back
        /// from the sender's Tag and use it as the key here, so each group must be tagged with the
        /// same ID it is stored under; Add throws on a duplicate ID.
        /// </summary>
        private void tagSeats()
        {
            SeatWidgetGroup w = null;
            w = new SeatWidgetGroup(this.lblTruckSeat00ComplianceTime, this.picTruckSeat00, this.lblTruckSeatName00, this.lblTruckSeat00ViolationsCount, this.txtTruckSeatName00);
            w.Tag(MsgID.SEAT_STATE_00);
            _seatWidgets.Add(MsgID.SEAT_STATE_00, w);

            w = new SeatWidgetGroup(this.lblTruckSeat01ComplianceTime, this.picTruckSeat01, this.lblTruckSeatName01, this.lblTruckSeat01ViolationsCount, this.txtTruckSeatName01);
            w.Tag(MsgID.SEAT_STATE_01);
            _seatWidgets.Add(MsgID.SEAT_STATE_01, w);

            w = new SeatWidgetGroup(this.lblTruckSeat02ComplianceTime, this.picTruckSeat02, this.lblTruckSeatName02, this.lblTruckSeat02ViolationsCount, this.txtTruckSeatName02);
            w.Tag(MsgID.SEAT_STATE_02);
            _seatWidgets.Add(MsgID.SEAT_STATE_02, w);

            w = new SeatWidgetGroup(this.lblTruckSeat03ComplianceTime, this.picTruckSeat03, this.lblTruckSeatName03, this.lblTruckSeat03ViolationsCount, this.txtTruckSeatName03);
            w.Tag(MsgID.SEAT_STATE_03);
            _seatWidgets.Add(MsgID.SEAT_STATE_03, w);

            w = new SeatWidgetGroup(this.lblTruckSeat04ComplianceTime, this.picTruckSeat04, this.lblTruckSeatName04, this.lblTruckSeat04ViolationsCount, this.txtTruckSeatName04);
            w.Tag(MsgID.SEAT_STATE_04);
            _seatWidgets.Add(MsgID.SEAT_STATE_04, w);

            w = new SeatWidgetGroup(this.lblTruckSeat05ComplianceTime, this.picTruckSeat05, this.lblTruckSeatName05, this.lblTruckSeat05ViolationsCount, this.txtTruckSeatName05);
            w.Tag(MsgID.SEAT_STATE_05);
            _seatWidgets.Add(MsgID.SEAT_STATE_05, w);

            w = new SeatWidgetGroup(this.lblTruckSeat06ComplianceTime, this.picTruckSeat06, this.lblTruckSeatName06, this.lblTruckSeat06ViolationsCount, this.txtTruckSeatName06);
            w.Tag(MsgID.SEAT_STATE_06);
            _seatWidgets.Add(MsgID.SEAT_STATE_06, w);

            w = new SeatWidgetGroup(this.lblTruckSeat07ComplianceTime, this.picTruckSeat07, this.lblTruckSeatName07, this.lblTruckSeat07ViolationsCount, this.txtTruckSeatName07);
            w.Tag(MsgID.SEAT_STATE_07);
            _seatWidgets.Add(MsgID.SEAT_STATE_07, w);

            w = new SeatWidgetGroup(this.lblTruckSeat08ComplianceTime, this.picTruckSeat08, this.lblTruckSeatName08, this.lblTruckSeat08ViolationsCount, this.txtTruckSeatName08);
            w.Tag(MsgID.SEAT_STATE_08);
            _seatWidgets.Add(MsgID.SEAT_STATE_08, w);

            w = new SeatWidgetGroup(this.lblTruckSeat09ComplianceTime, this.picTruckSeat09, this.lblTruckSeatName09, this.lblTruckSeat09ViolationsCount, this.txtTruckSeatName09);
            w.Tag(MsgID.SEAT_STATE_09);
            _seatWidgets.Add(MsgID.SEAT_STATE_09, w);

            w = new SeatWidgetGroup(this.lblTruckSeat10ComplianceTime, this.picTruckSeat10, this.lblTruckSeatName10, this.lblTruckSeat10ViolationsCount, this.txtTruckSeatName10);
            w.Tag(MsgID.SEAT_STATE_10);
            _seatWidgets.Add(MsgID.SEAT_STATE_10, w);

            w = new SeatWidgetGroup(this.lblTruckSeat11ComplianceTime, this.picTruckSeat11, this.lblTruckSeatName11, this.lblTruckSeat11ViolationsCount, this.txtTruckSeatName11);
            w.Tag(MsgID.SEAT_STATE_11);
            _seatWidgets.Add(MsgID.SEAT_STATE_11, w);

            w = new SeatWidgetGroup(this.lblTruckSeat12ComplianceTime, this.picTruckSeat12, this.lblTruckSeatName12, this.lblTruckSeat12ViolationsCount, this.txtTruckSeatName12);
            w.Tag(MsgID.SEAT_STATE_12);
            _seatWidgets.Add(MsgID.SEAT_STATE_12, w);

            w = new SeatWidgetGroup(this.lblTruckSeat13ComplianceTime, this.picTruckSeat13, this.lblTruckSeatName13, this.lblTruckSeat13ViolationsCount, this.txtTruckSeatName13);
            w.Tag(MsgID.SEAT_STATE_13);
            _seatWidgets.Add(MsgID.SEAT_STATE_13, w);

            // Before any data is loaded, every seat shows gray with empty texts.
            foreach (SeatWidgetGroup seat in _seatWidgets.Values)
            {
                seat.ComplianceTimeLabel.Text = "";
                seat.ViolationsCountLabel.Text = "";
                seat.SeatIcon.Image = Properties.Resources.seatbelt_gray;
            }
        }

        /// <summary>
        /// Resets all fourteen seats to gray with default names. User-edited names are overwritten,
        /// because this runs on every initDisplay. It then marks as installed each seat whose ID
        /// appears with a non-null record in the first snapshot.
        /// </summary>
        private void initSeatDisplay(VDRecordCache.Snapshot firstSnapshotRecord)
        {
            foreach (SeatWidgetGroup widget in this._seatWidgets.Values)
            {
                widget.SeatIcon.Image = Properties.Resources.seatbelt_gray;
                widget.IdentificationLabel.Text = MessageID.GetDescription(widget.SeatID);
                widget.IdentificationTextbox.Text = widget.IdentificationLabel.Text;
                widget.IdentificationLabel.ForeColor = SystemColors.GrayText;
                this.centerSeatLabel(widget);
                widget.ViolationsCountLabel.Text = "";
            }
            // Seats 12 and 13 stay hidden until refreshSeatStatusDisplay receives violation data
            // for either of them.
            this.gbAlternateSeats.Hide();

            var accountedSeats = firstSnapshotRecord.Records.Keys.ToList();

            for (var i = 0; i < accountedSeats.Count(); i++)
            {
                var seat = accountedSeats[i];
                // The range test compares underlying enum values; any ID that passes must be one
                // of the fourteen keys added in tagSeats, or the dictionary lookup below throws.
                if (seat >= MsgID.SEAT_STATE_00 && seat <= MsgID.SEAT_STATE_13 && firstSnapshotRecord.Records[seat] != null)
                {
                    SeatWidgetGroup seatWidget = this._seatWidgets[seat];
                    seatWidget.SeatIcon.Image = Properties.Resources.seatbelt_black;
                    seatWidget.ViolationsCountLabel.Text = "--";
                    seatWidget.IdentificationLabel.ForeColor = SystemColors.ControlText;
                    seatWidget.Installed = true;
                    seatWidget.Show();
                    // The count label stays hidden until a run reports violations for this seat.
                    seatWidget.ViolationsCountLabel.Hide();
                    ttSeatElapsedTime.AutoPopDelay = TT_AUTOPOP_DELAY;
                    ttSeatElapsedTime.ReshowDelay = TT_RESHOW_DELAY;
                    ttSeatElapsedTime.SetToolTip(seatWidget.ViolationsCountLabel, Resources.Strings.Seat + " " + seatWidget.IdentificationLabel.Text + ": " + Resources.Strings.SeatNumberOfViolations);
                }
            }
        }

        /// <summary>
        /// Integer arithmetic: an icon at Left 100 with Width 32 and a label 50 wide give Left =
        /// 100 + 16 - 25 = 91.
        /// </summary>
        private void centerSeatLabel(SeatWidgetGroup seatWidget)
        {
            seatWidget.IdentificationLabel.Left = seatWidget.SeatIcon.Left + seatWidget.SeatIcon.Width / 2 - seatWidget.IdentificationLabel.Width / 2;
        }

        /// <summary>
        /// For each seat in the map: a count above zero shows red with the count, -1 shows black,
        /// and any other value shows green; these last two hide the count. Seats absent from the
        /// map turn gray. A null map changes nothing, and the alternate group is shown only if seat
        /// 12 or 13 is a key.
        /// </summary>
        private void refreshSeatStatusDisplay(IDictionary<MsgID, int> violations)
        {
            if (violations != null)
            {
                foreach (MsgID k in this._seatWidgets.Keys)
                {
                    if (violations.ContainsKey(k))
                    {
                        this._seatWidgets[k].ViolationsCountLabel.Text = violations[k].ToString();
                        if (violations[k] > 0)
                        {
                            this._seatWidgets[k].SeatIcon.Image = Properties.Resources.seatbelt_red;
                            this._seatWidgets[k].ViolationsCountLabel.Show();
                        }
                        else if (violations[k] == -1)
                        {
                            this._seatWidgets[k].SeatIcon.Image = Properties.Resources.seatbelt_black;
                            this._seatWidgets[k].ViolationsCountLabel.Hide();
                        }
                        else
                        {
                            this._seatWidgets[k].SeatIcon.Image = Properties.Resources.seatbelt_green;
                            this._seatWidgets[k].ViolationsCountLabel.Hide();
                        }
                        this._seatWidgets[k].IdentificationLabel.ForeColor = SystemColors.ControlText;
                    }
                    else
                    {
                        this._seatWidgets[k].SeatIcon.Image = Properties.Resources.seatbelt_gray;
                        this._seatWidgets[k].ViolationsCountLabel.Hide();
                        this._seatWidgets[k].IdentificationLabel.ForeColor = SystemColors.GrayText;
                    }
                }
                if (violations.ContainsKey(MsgID.SEAT_STATE_12) || violations.ContainsKey(MsgID.SEAT_STATE_13))
                {
                    this.gbAlternateSeats.Show();
                    return;
                }

                this.gbAlternateSeats.Hide();
            }
        }

        /// <summary>
        /// Used when the range has no data. Every seat is set to black with N/A as its count text;
        /// the count labels' visibility and the alternate group are left as they are.
        /// </summary>
        private void clearSeatDisplay()
        {
            foreach (MsgID k in this._seatWidgets.Keys)
            {
                this._seatWidgets[k].ViolationsCountLabel.Text = Resources.Strings.DataNA;
                this._seatWidgets[k].SeatIcon.Image = Properties.Resources.seatbelt_black;
            }
        }

        /// <summary>
        /// The form is built for cbTruck's index at first use. If it is already visible it only
        /// gets focus; otherwise it is centred over this window and shown as an owned window.
        /// </summary>
        private void picTruckInfoBtn_Click(object sender, EventArgs e)
        {
            if (!this._isDataLoaded)
            {
                return;
            }

            if (this._truckInfoForm == null)
            {
                this._truckInfoForm = new FormTruckInformation(VDRecordCache.Trucks[cbTruck.SelectedIndex]);
            }

            if (this._truckInfoForm.Visible == true)
            {
                this._truckInfoForm.Focus();
                return;
            }

            this.moveChildForms();
            this._truckInfoForm.Show(this);
        }

        /// <summary>
        /// A null department hides the label; any other value, the empty string included, is shown.
        /// </summary>
        private void setDepartmentLabel(string department)
        {
            if (department == null)
            {
                lblDepartmentName.Hide();
            }
            else
            {
                lblDepartmentName.Text = department;
                lblDepartmentName.Show();
            }
        }

        /// <summary>
        /// Unboxes the selected truck entry; cbTruck must be filled and have a selection, because
        /// index -1 makes the Items indexer throw.
        /// </summary>
        private TruckInformation _selectedTruck { get { return ((KeyValuePair<TruckInformation, string>)this.cbTruck.Items[this.cbTruck.SelectedIndex]).Key; } }

        // moves all child forms to be centered in main window
        private void moveChildForms()
        {
            // Centres each existing child form on this window. With this window at X 100 and 800
            // wide and a child 300 wide, the child lands at x = 100 + 400 - 150 = 350; null
            // entries are skipped.
            System.Windows.Forms.Form[] o = { _truckInfoForm, _progressForm };

            foreach (var f in o)
            {
                if (f != null)
                {
                    int x = this.Location.X + this.Width / 2 - f.Width / 2;
                    int y = this.Location.Y + this.Height / 2 - f.Height / 2;
                    f.Location = new System.Drawing.Point(x, y);
                }
            }
        }

        private void cbTrip_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Once the user commits a trip choice, focus moves from the trip list to the
            // truck-info picture.
            this.picTruckInfoBtn.Focus();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form form = new com.peldenia.PC.Util.Application.AboutDialog();
            form.ShowDialog();
        }

        private void lblTruckSeatName_DoubleClick(object sender, EventArgs e)
        {
            // Starts editing the seat's name; the text box's Leave and KeyDown handlers finish it.
            SeatWidgetGroup widgetGroup = this._seatWidgets[(MsgID)((System.Windows.Forms.Label)sender).Tag];
            widgetGroup.IdentificationTextbox.Text = widgetGroup.IdentificationLabel.Text;
            widgetGroup.IdentificationLabel.Hide();
            widgetGroup.IdentificationTextbox.Show();
            widgetGroup.IdentificationTextbox.Focus();
        }

        /// <summary>
        /// Commits an edited seat name. Empty text restores the seat's default description in both
        /// the label and the box. The label is then recentred under its icon at its current width,
        /// and the label and box swap back.
        /// </summary>
        private void txtTruckSeatName_Leave(object sender, EventArgs e)
        {
            SeatWidgetGroup widgetGroup = this._seatWidgets[(MsgID)((System.Windows.Forms.TextBox)sender).Tag];
            if (widgetGroup.IdentificationTextbox.Text.Length > 0)
            {
                widgetGroup.IdentificationLabel.Text = widgetGroup.IdentificationTextbox.Text;
            }
            else
            {
                widgetGroup.IdentificationLabel.Text = MessageID.GetDescription(widgetGroup.SeatID);
                widgetGroup.IdentificationTextbox.Text = MessageID.GetDescription(widgetGroup.SeatID);
            }

            centerSeatLabel(widgetGroup);

            widgetGroup.IdentificationLabel.Show();
            widgetGroup.IdentificationTextbox.Hide();
        }

        /// <summary>
        /// Neither key shows the label again; that and the commit happen in txtTruckSeatName_Leave.
        /// On Escape the box text is first reset to the label text, so the name that gets committed
        /// is the old one.
        /// </summary>
        private void txtTruckSeatName_KeyDown(object sender, KeyEventArgs e)
        {
            SeatWidgetGroup widgetGroup = this._seatWidgets[(MsgID)((System.Windows.Forms.TextBox)sender).Tag];
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    widgetGroup.IdentificationTextbox.Text = widgetGroup.IdentificationLabel.Text;
                    widgetGroup.IdentificationTextbox.Hide();
                    break;
                case Keys.Enter:
                    widgetGroup.IdentificationTextbox.Hide();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only when English is not already selected. The static unit setting changes before
        /// ReinitializationPath, so the rebuilt labels and re-read values use the new units.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!englishToolStripMenuItem.Checked)
            {
                VDRecordBase.UnitConversion = VDRecordBase.UnitSystem.ENGLISH;
                metricToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
                ReinitializationPath();
            }
        }

        /// <summary>
        /// Metric counterpart of the English handler, with the same order of steps.
        /// </summary>
        private void metricToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!metricToolStripMenuItem.Checked)
            {
                VDRecordBase.UnitConversion = VDRecordBase.UnitSystem.METRIC;
                englishToolStripMenuItem.Checked = false;
                metricToolStripMenuItem.Checked = true;
                ReinitializationPath();
            }
        }

        /// <summary>
        /// Labels are rebuilt at once. The cache is cleared so values are converted again in the
        /// new units: at once, or, if a stats run is in progress, by its cancel callback once the
        /// run has stopped reading it, before that callback's refresh.
        /// </summary>
        private void ReinitializationPath()
        {           

            // Band labels are rebuilt even when nothing is loaded, because they depend only on the
            // unit setting.
            setSpeedRangeLabels();            

            if (!_isDataLoaded)
            {
                return;
            }

            // Clearing the cache now could pull it out from under the running worker, so the clear
            // is left to the cancel callback through the flag.
            if (_backgroundUIWorker.Worker.IsBusy)
            {                
                _clearCacheOnCancel = true;
                cancelRefresh();
                return;
            }

            VDRecordCache.ClearCache();
            refreshAllScreens();
        }

        /// <summary>
        /// Copies a valid StatsContainer into the summary labels. Speed and distance get unit
        /// suffixes. RPM uses the "N" format, which gives two decimals with group separators, and
        /// throttle uses "P", which multiplies by 100 (0.85 shows as 85.00 followed by a percent
        /// sign in the current culture).
        /// </summary>
        private void refreshStatsDisplay(StatsContainer statsResult)
        {
            this.lblStatsSpeedMovingAverage.Text = statsResult.speed.movingAvg.ToString();
            this.lblStatsSpeedMax.Text = statsResult.speed.speedMax.ToString();
            this.lblStatsSpeedDurationBand1.Text = statsResult.speed.speedDurationBand1.ToString();
            this.lblStatsSpeedDurationBand2.Text = statsResult.speed.speedDurationBand2.ToString();
            this.lblStatsSpeedDurationBand3.Text = statsResult.speed.speedDurationBand3.ToString();
            this.lblStatsSpeedDurationBand4.Text = statsResult.speed.speedDurationBand4.ToString();
            this.lblStatsSpeedDistance.Text = statsResult.speed.distance.ToString();
            this.lblStatsSpeedMovingAverage.Text += " " + VDRecordBase.UnitLabelSpeed;
            this.lblStatsSpeedMax.Text += " " + VDRecordBase.UnitLabelSpeed;
            this.lblStatsSpeedDistance.Text += " " + VDRecordBase.UnitLabelDistance;

            //
            // Stages
            //
            this.lblStatsStagesTotalTrips.Text = statsResult.stageCount.stageCtTotalTrips.ToString();
            this.lblStatsStagesDispatch.Text = statsResult.stageCount.stageCtDispatch.ToString();
            this.lblStatsStagesOnScene.Text = statsResult.stageCount.stageCtOnScene.ToString();
            this.lblStatsStagesParked.Text = statsResult.stageCount.stageCtParked.ToString();
            this.lblStatsStagesTravel.Text = statsResult.stageCount.stageCtNETravel.ToString();

            //
            // Excessive Driving
            //
            this.lblStatsHardAccelerations.Text = statsResult.excessiveDriving.hardAccel.ToString();
            this.lblStatsExtremeAccelerations.Text = statsResult.excessiveDriving.extremeAccel.ToString();
            this.lblStatsHardBraking.Text = statsResult.excessiveDriving.hardDecel.ToString();
            this.lblStatsExtremeBraking.Text = statsResult.excessiveDriving.extremeDecel.ToString();

            //
            // ABS
            //
            this.lblStatsABSEvents.Text = statsResult.excessiveDriving.ABS.ToString();

            //
            // Truck Performance
            //
            this.lblStatsTruckPerformanceAvgIdleRPM.Text = String.Format("{0:N}", statsResult.truckPerformance.performAvgIdleRPM);
            this.lblStatsTruckPerformanceMaxRPM.Text = string.Format("{0:N}", statsResult.truckPerformance.performMaxRPM);
            this.lblStatsTruckPerformanceMaxThrottlePos.Text = String.Format("{0:P}", statsResult.truckPerformance.performMaxThrottlePos);

            //
            // Elapsed Time
            //
            this.lblStatsElapsedTimeMoving.Text = statsResult.elapsedTime.moving.ToString();
            this.lblStatsElapsedTimeStopped.Text = statsResult.elapsedTime.stopped.ToString();
            this.lblStatsElapsedTimeParked.Text = statsResult.elapsedTime.parked.ToString();
            this.lblStatsElapsedTimeTotal.Text = statsResult.elapsedTime.total.ToString();
            this.lblStatsElapsedTimeDispatch.Text = statsResult.elapsedTime.response.ToString();
            this.lblStatsElapsedTimeOnScene.Text = statsResult.elapsedTime.onScene.ToString();
            this.lblStatsElapsedTimeNonEmergTravel.Text = statsResult.elapsedTime.NETravel.ToString();

            // update computed averages. Remember to set unit conversions if using time rather than ticks!
            bool displayAverages = (statsResult.stageCount.stageCtTotalTrips > 1) && (this.cbTrip.SelectedIndex == 0);

#region Average Trip Labels
            int numStops = statsResult.stageCount.stageCtTotalTrips;

            // Moving

            this.lblStatsElapsedTimeMovingAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.moving.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;
            
            // Stopped

            this.lblStatsElapsedTimeStoppedAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.stopped.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;

            // Total

            this.lblStatsElapsedTimeTotalAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.total.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;

            // Dispatch

            this.lblStatsElapsedTimeDispatchAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.response.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;

            // On Scene

            this.lblStatsElapsedTimeOnSceneAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.onScene.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;

            // Travel (Non-Emergency)

            this.lblStatsElapsedTimeNonEmergTravelAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.NETravel.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;

            // Parked (Stationary)
            this.lblStatsElapsedTimeParkedAvgTrip.Text = displayAverages ? new TimeSpan(0, 0, (int)Math.Round((statsResult.elapsedTime.parked.TotalSeconds / numStops), 0)).ToString() : Resources.Strings.DataNA;
#endregion

            // Done!
        }
        /// <summary>
        /// Resets to N/A only the labels named with the "lblStats" prefix inside these seven
        /// tables, plus the ABS label, which sits outside them. A new statistic label must either
        /// follow that naming in one of these tables or be added here by name.
        /// </summary>
        public void clearStatsDisplay()
        {
            foreach (Control c in this.tblStatsStages.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblStatsSpeed1.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblStatsSpeed2.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblStatsExcessiveDriving.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblStatsElapsedTime.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblTruckPerformance.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;
            foreach (Control c in this.tblElapsedTimeStages.Controls)
                if (c is System.Windows.Forms.Label && c.Name.StartsWith("lblStats"))
                    ((System.Windows.Forms.Label)c).Text = Resources.Strings.DataNA;

            this.lblStatsABSEvents.Text = Resources.Strings.DataNA;
        }

        /// <summary>
        /// The acceleration thresholds are fixed at 0.30 and 0.50, and the "F2" format follows the
        /// current culture. The text is appended to the existing titles, so this runs once, from
        /// the constructor.
        /// </summary>
        private void setExcessiveThresholdLabelText()
        {
            lblHardAccelerationsTitle.Text += " (" + string.Format("{0:F2}", 0.3f) + " - " + string.Format("{0:F2}", 0.5f) + ")";
            lblExtremeAccelerationsTitle.Text += " (" + Resources.Strings.GreaterThan + " " + string.Format("{0:F2}", 0.5f) + ")";
            lblHardBrakingTitle.Text += " (" + string.Format("{0:F2}", 0.3f) + " - " + string.Format("{0:F2}", 0.5f) + ")";
            lblExtremeBrakingTitle.Text += " (" + Resources.Strings.GreaterThan + " " + string.Format("{0:F2}", 0.5f) + ")";
        }

        /// <summary>
        /// Rebuilds the span list in the order minutes, hours, days, weeks, months; index 0 is
        /// therefore MINUTE, and populateNavDropDowns selects it as the default span.
        /// </summary>
        private void populateSpanCB()
        {
            this.cbSpan.Items.Clear();
            this.cbSpan.Items.Add(new KeyValuePair<SPAN_INTERVAL, string>(SPAN_INTERVAL.MINUTE, Resources.Strings.ItemMinutes));
            this.cbSpan.Items.Add(new KeyValuePair<SPAN_INTERVAL, string>(SPAN_INTERVAL.HOUR, Resources.Strings.ItemHours));
            this.cbSpan.Items.Add(new KeyValuePair<SPAN_INTERVAL, string>(SPAN_INTERVAL.DAY, Resources.Strings.ItemDays));
            this.cbSpan.Items.Add(new KeyValuePair<SPAN_INTERVAL, string>(SPAN_INTERVAL.WEEK, Resources.Strings.ItemWeeks));
            this.cbSpan.Items.Add(new KeyValuePair<SPAN_INTERVAL, string>(SPAN_INTERVAL.MONTH, Resources.Strings.ItemMonths));
            this.cbSpan.ValueMember = "Key";
            this.cbSpan.DisplayMember = "Value";
        }

        /// <summary>
        /// Unboxing throws when cbSpan has no selection, so it is read only after populateSpanCB
        /// and a selection have been made.
        /// </summary>
        private SPAN_INTERVAL _selectedSpan { get { return ((KeyValuePair<SPAN_INTERVAL, string>)this.cbSpan.SelectedItem).Key; } }

        /// <summary>
        /// Resets the navigation for the selected truck. The truck list is filled only on the first
        /// call and kept on truck changes. After registerEvents has run, setting cbSpan, nudSpan
        /// and the pickers here raises their handlers, which recompute the range along the way.
        /// </summary>
        private void populateNavDropDowns()
        {
            Console.WriteLine("populate nav");

            this.populateSpanCB();
            if (cbTruck.Items.Count == 0)
            {
                cbTruck.Items.Clear();
                cbTruck.ValueMember = "Key";
                cbTruck.DisplayMember = "Value";
                foreach (TruckInformation t in VDRecordCache.Trucks)
                    this.cbTruck.Items.Add(new KeyValuePair<TruckInformation, string>(t, t.Name));
                this.cbTruck.SelectedIndex = 0;
            }

            this.cbSpan.SelectedIndex = 0;
            this.nudSpan.Value = 1;
            this.dtpStartingDate.MinDate = DateTimePicker.MinimumDateTime;
            this.dtpStartingDate.MaxDate = DateTimePicker.MaximumDateTime;
            // The default start is the truck's last data time, snapped back to the start of its
            // span. It is kept apart from the pickers, whose handlers mix in the old time of day.
            DateTime tmpDate = DateTime.SpecifyKind(this.reduceBySpan(_selectedTruck.EndTime.ToLocalTime(), this._selectedSpan), DateTimeKind.Local);
            // With the default span of one minute and a last data time of 14:37:52 local,
            // reduceBySpan drops only the seconds, giving 14:37:00; sub-second ticks are kept.
            this.dtpStartingDate.Value = new DateTime(tmpDate.Ticks);

            // For day spans and longer, both pickers get midnight and the time picker is hidden;
            // cbSpan_SelectedIndexChanged shows it again for hours and minutes.
            if (_selectedSpan == FormVDRMain.SPAN_INTERVAL.HOUR || _selectedSpan == FormVDRMain.SPAN_INTERVAL.MINUTE)
            {
                this.dtpStartingTime.Value = tmpDate;
            }
            else
            {
                this.dtpStartingDate.Value = tmpDate.Date;
                this.dtpStartingTime.Value = tmpDate.Date;
                this.dtpStartingTime.Hide();
            }

            // Both branches end with the time picker holding the full snapped value.
            this.dtpStartingTime.Value = new DateTime(tmpDate.Ticks);

            // Now update
            this.setUserSelectedTimeRange();

            // update file details
            this.lblFileStartTime.Text = _selectedTruck.StartTime.ToLocalTime().ToShortDateString() + " " + _selectedTruck.StartTime.ToLocalTime().ToString("HH:mm");
            this.lblFileEndTime.Text = _selectedTruck.EndTime.ToLocalTime().ToShortDateString() + " " + _selectedTruck.EndTime.ToLocalTime().ToString("HH:mm");
            this.lblFileTotalTime.Text = _selectedTruck.TotalTime.ToString();
        }

        /// <summary>
        /// Returns the first post-break time, in UTC, at or after midnight of the date picker's
        /// day. It asks the first of the truck's readers whose end is not before that midnight, or
        /// the truck's first reader if none is, and the result is never earlier than that midnight.
        /// It falls back to the local current time when the truck has no reader.
        /// </summary>
        private DateTime getDefaultStartingTime()
        {
            DateTime startingTimeUTC = this.dtpStartingDate.Value.Date.ToUniversalTime();
            DateTime startingTimeGMT = startingTimeUTC;
            CacheableVDRecordReader firstReader = VDRecordCache.RecordReaders[this._selectedTruck.SerialNumber].FirstOrDefault(r => r.End >= startingTimeGMT);
            if (firstReader == null)
            {
                firstReader = VDRecordCache.RecordReaders[this._selectedTruck.SerialNumber].FirstOrDefault();
            }

            if (firstReader != null)
            {
                startingTimeGMT = firstReader.GetPostBreakTime(startingTimeGMT);
                if (startingTimeGMT < startingTimeUTC)
                {
                    startingTimeGMT = startingTimeUTC;
                }
                return startingTimeGMT;
            }
            return System.DateTime.Now;
        }

        /// <summary>
        /// After the trip list is rebuilt, its selection change (once events are wired) goes
        /// through cbTrip_SelectedIndexChanged, which starts the refresh, or cancels a busy run so
        /// the callback can refresh.
        /// </summary>
        private void recalculateCbPowerOn()
        {
            cancelRefresh();
            this.refreshCbPowerOn();
            this.indicateDataAvailable();
        }

        /// <summary>
        /// Adds nudSpan.Value units of the span, counting weeks as seven days. For example, HOUR
        /// with a count of 3 turns 10:00 into 13:00. The result is rebuilt from ticks, so its kind
        /// is Unspecified.
        /// </summary>
        private System.DateTime addSelectedSpan(DateTime targetTime, SPAN_INTERVAL selectedSpan)
        {
            DateTime result = new DateTime(targetTime.Ticks);
            switch (selectedSpan)
            {
                case SPAN_INTERVAL.MONTH:
                    result = targetTime.AddMonths((int)this.nudSpan.Value);
                    break;
                case SPAN_INTERVAL.WEEK:
                    result = targetTime.AddDays((int)this.nudSpan.Value * 7);
                    break;
                case SPAN_INTERVAL.DAY:
                    result = targetTime.AddDays((int)this.nudSpan.Value);
                    break;
                case SPAN_INTERVAL.HOUR:
                    result = targetTime.AddHours((int)this.nudSpan.Value);
                    break;
                case SPAN_INTERVAL.MINUTE:
                    result = targetTime.AddMinutes((int)this.nudSpan.Value);
                    break;
            }
            return new DateTime(result.Ticks);
        }

        /// <summary>
        /// Mirror of addSelectedSpan, with the count negated. Unlike addSelectedSpan, it returns
        /// the Add result directly, which keeps the input's kind.
        /// </summary>
        private System.DateTime subSelectedSpan(DateTime targetTime, SPAN_INTERVAL selectedSpan)
        {
            DateTime result = new DateTime(targetTime.Ticks);
            switch (selectedSpan)
            {
                case SPAN_INTERVAL.MONTH:
                    result = targetTime.AddMonths((int)this.nudSpan.Value * -1);
                    break;
                case SPAN_INTERVAL.WEEK:
                    result = targetTime.AddDays((int)this.nudSpan.Value * -7);
                    break;
                case SPAN_INTERVAL.DAY:
                    result = targetTime.AddDays((int)this.nudSpan.Value * -1);
                    break;
                case SPAN_INTERVAL.HOUR:
                    result = targetTime.AddHours((int)this.nudSpan.Value * -1);
                    break;
                case SPAN_INTERVAL.MINUTE:
                    result = targetTime.AddMinutes((int)this.nudSpan.Value * -1);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the trip list. Item 0 is All, keyed DateTime.MinValue. Then come the first
        /// snapshot time in the range and the post-break record time of each break that falls after
        /// the range start and no later than its end. Keys stay UTC and captions show local time.
        /// Clearing the items and setting index 0 raises the trip handler once events are wired.
        /// </summary>
        private void refreshCbPowerOn()
        {
            Console.WriteLine("Refreshing the cbPowerOn list");
            this.lblNoDataFound.Visible = false;
            this.cbTrip.Items.Clear();
            this.cbTrip.Items.Add(new KeyValuePair<DateTime, string>(DateTime.MinValue, "All"));
            this.cbTrip.ValueMember = "Key";
            this.cbTrip.DisplayMember = "Value";
            this.cbTrip.SelectedIndex = 0;

            if (!isDataAvailable(_selectedStartTime, _selectedEndTime)) return;

            var enumerator = VDRecordCache.CreateSnapshotEnumerator(_selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime);

            var firstRec = enumerator.FirstOrDefault();
            if (firstRec != null)
            {
                this.cbTrip.Items.Add(new KeyValuePair<DateTime, string>(firstRec.DateTime, formatCbTripItem(firstRec.DateTime.ToLocalTime())));
            }

            // A break whose post-break time equals the last key added is skipped, so the first
            // snapshot and a break at that same moment make only one entry. For example, a first
            // record at t0 and breaks at t1 and t2 give the items All, t0, t1, t2.
            var breakSpans = this._breakSpans.Where((span) => span.PostBreakRecordTime > this._selectedStartTime && span.PostBreakRecordTime <= this._selectedEndTime); ;
            foreach (var breakPoint in breakSpans)
            {
                var tt = breakPoint.PostBreakRecordTime.ToLocalTime();
                if (((KeyValuePair<DateTime, string>)this.cbTrip.Items[this.cbTrip.Items.Count - 1]).Key != breakPoint.PostBreakRecordTime)
                {
                    this.cbTrip.Items.Add(new KeyValuePair<DateTime, string>(breakPoint.PostBreakRecordTime, formatCbTripItem(tt)));
                }
            }
            this.cbTrip.ValueMember = "Value";
            this.cbTrip.SelectedIndex = 0;
        }

        /// <summary>
        /// Short date plus TimeSpan text, which prints hh:mm:ss and adds a fraction only when
        /// sub-second ticks are present.
        /// </summary>
        private string formatCbTripItem(System.DateTime targetDate)
        {
            return targetDate.ToShortDateString() + " " + targetDate.TimeOfDay;
        }

        /// <summary>
        /// A reversed range has no data. Otherwise the next post-break time from the start must
        /// fall inside the range; when a break span is found at the start instant itself, the first
        /// such span's post-break time must also be no later than the end.
        /// </summary>
        private bool isDataAvailable(DateTime startTime, DateTime endTime)
        {
            if (startTime > endTime) return false;
            DateTime nextBreak = VDRecordCache.GetPostBreakTime(_selectedTruck.SerialNumber, startTime);
            if (nextBreak <= endTime)
            {
                var span = VDRecordCache.GetRecordBreakSpans(_selectedTruck.SerialNumber, startTime, startTime);
                if (!span.Any()) return true;
                return span.First().PostBreakRecordTime <= endTime;
            }
            return false;
        }

        /// <summary>
        /// Shows or hides the no-data label and enables the report item to match. It does nothing
        /// before a truck is selected, because _selectedTruck would throw.
        /// </summary>
        private void indicateDataAvailable()
        {
            if (this.cbTruck.SelectedIndex == -1) return;
            bool dataAvailable = isDataAvailable(_selectedStartTime, _selectedEndTime);
            if (!dataAvailable)
            {
                this.lblNoDataFound.Show();
                this.reportStripMenuItem.Enabled = false;
            }
            else
            {
                this.lblNoDataFound.Hide();
                this.reportStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the stats and marks the table stale. Under _ignoreRefreshCommand it stops after
        /// resetting the status. Otherwise it recomputes the range and either shows the no-data
        /// state or starts a stats run.
        /// </summary>
        private void refreshAllScreens()
        {
            setStatusLabel(Resources.Strings.Working);
            lblDisplayedTimeRange.Hide();
            this.clearStatsDisplay();
            this._dataTabRefreshed = false;

            if (this._ignoreRefreshCommand)
            {
                Console.WriteLine("It seems my directive is to ignore refresh commands");
                resetStatus();
                return;
            }
            this.setUserSelectedTimeRange();
            Console.WriteLine("Refreshing all screens");

            this.indicateDataAvailable();

            if (!this.isDataAvailable(_selectedStartTime, _selectedEndTime))
            {
                // If the trip index was not already 0, this raises cbTrip_SelectedIndexChanged,
                // which runs refreshAllScreens again for the All range before this call continues.
                cbTrip.SelectedIndex = 0;
                clearStatsDisplay();
                clearSeatDisplay();
                resetStatus();
                populateTable(null);
                return;
            }

            var iter = VDRecordCache.CreateSnapshotEnumerator(this._selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime);

            // A busy worker is not restarted here. Callers cancel first, and the cancel callback's
            // refreshAllScreens starts the run for whatever range is current by then.
            if (!_backgroundUIWorker.Worker.IsBusy)
            {
                Console.WriteLine("Giving the government worker something to do");
                _backgroundUIWorker.Worker.RunWorkerAsync(iter);
            }

            // When the raw-data tab is visible, the table is filled now; otherwise the stats
            // completion callback fills it.
            if (this.tabGroupMainScreens.SelectedTab == this.tabGroupMainScreens.TabPages["tabRawData"])
            {
                // now update the data table (maybe)
                this.populateTable(VDRecordCache.CreateSnapshotEnumerator(this._selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime));
                this._dataTabRefreshed = true;
            }
        }

        // figure out which span/boundary we're working with and set the startTimeGMT and endTimeGMT accordingly
        private void setUserSelectedTimeRange()
        {
            // The date picker's value has Unspecified kind, so ToUniversalTime treats it as local.
            // For a 10:00 local start, a two-hour span and a zero offset, the range is 10:00:00 to
            // 11:59:59.
            DateTime startTimeLocal = new DateTime(this.dtpStartingDate.Value.Ticks);
            DateTime startTimeGMT = startTimeLocal.ToUniversalTime();
            DateTime endTimeGMT = new DateTime(0);

            // set the span end to the start plus the selected span, less a second
            endTimeGMT = this.addSelectedSpan(startTimeGMT, _selectedSpan).AddSeconds(-1);

            // if a starting boundary was specified, set the startGMT to the data points between the two breaks
            if (this.cbTrip.SelectedIndex > 0)
            {
                // A specific trip overrides the picker start with its UTC key. Every trip except
                // the last ends at the BreakTime of the first break after its start, and First
                // throws if no such break exists. The last trip keeps the span-based end.
                startTimeGMT = ((KeyValuePair<DateTime, string>)this.cbTrip.SelectedItem).Key;

                if (this.cbTrip.SelectedIndex < this.cbTrip.Items.Count - 1)
                {
                    endTimeGMT = this._breakSpans.First(span => span.BreakTime > startTimeGMT).BreakTime;
                }
            }

            // if they're the same time then kick the end time out a second
            if (startTimeGMT == endTimeGMT)
            {
                endTimeGMT = endTimeGMT.AddSeconds(1);
            }

            // if the end time is beyond the end of the file then set it to the file's end
            if (endTimeGMT > _selectedTruck.EndTime)
            {
                // The clamp can pull the end before the start; isDataAvailable then reports no
                // data for the range.
                endTimeGMT = _selectedTruck.EndTime;
            }

            this._selectedStartTime = DateTime.SpecifyKind(startTimeGMT, DateTimeKind.Utc);
            this._selectedEndTime = DateTime.SpecifyKind(endTimeGMT, DateTimeKind.Utc);

            // only if we're looking at the first file does it make sense to reset the breaks
            if (cbTrip.SelectedIndex <= 0)
            {
                this._breakSpans = VDRecordCache.GetRecordBreakSpans(_selectedTruck.SerialNumber, _selectedStartTime, _selectedEndTime);
            }
        }

        /// <summary>
        /// Only requests cancellation. The run stops later, and its completion callback with
        /// Cancelled set runs the follow-up refresh.
        /// </summary>
        private void cancelRefresh()
        {
            if (this._backgroundUIWorker.Worker.IsBusy)
            {
                Console.WriteLine("Firing government worker, this may take a while");
                setStatusLabel(Resources.Strings.Canceling);
                this._backgroundUIWorker.Worker.CancelAsync();
            }
        }

        /// <summary>
        /// Applies a new span unit. Lowering nudSpan.Maximum below its value pulls the value down,
        /// which raises nudSpan_ValueChanged. The time picker is shown, with an hour-only or
        /// hour:minute format, only for hour and minute spans.
        /// </summary>
        private void cbSpan_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dtpStartingTime.Hide();
            switch (_selectedSpan)
            {
                case SPAN_INTERVAL.MONTH:
                    this.nudSpan.Maximum = 1;
                    break;
                case SPAN_INTERVAL.WEEK:
                    this.nudSpan.Maximum = 4;
                    break;
                case SPAN_INTERVAL.DAY:
                    this.nudSpan.Maximum = 30;
                    break;
                case SPAN_INTERVAL.HOUR:
                case SPAN_INTERVAL.MINUTE:
                    if (_selectedSpan == SPAN_INTERVAL.HOUR)
                    {
                        this.nudSpan.Maximum = MAX_SPAN_HOURS;
                        this.dtpStartingTime.CustomFormat = "HH:00";
                    }
                    else
                    {
                        this.dtpStartingTime.CustomFormat = "HH:mm";
                        this.nudSpan.Maximum = MAX_SPAN_MINUTES;
                    }
                    this.dtpStartingTime.Show();
                    break;
            }
            // Calling the time handler directly snaps the current start to the new unit, for
            // example from 14:37 to 14:00 when switching to hours, before the range is recomputed.
            this.dtpStartingTime_ValueChanged(null, null);
            this.setUserSelectedTimeRange();
            this.recalculateCbPowerOn();

            // If the snapped range is empty, it moves forward as the Next button would, which may
            // jump to the next data after a break.
            if (!this.isDataAvailable(_selectedStartTime, _selectedEndTime))
            {
                btnNavNext_Click(null, null);
            }
        }
        /// <summary>
        /// A new count only changes the end of the range; the refresh goes through the rebuilt trip
        /// list.
        /// </summary>
        private void nudSpan_ValueChanged(object sender, EventArgs e)
        {
            if (!this._isDataLoaded)
            {
                return;
            }
            this.setUserSelectedTimeRange();
            this.recalculateCbPowerOn();
        }

        /// <summary>
        /// Switching trucks closes the truck-info form and rebuilds everything for the new truck.
        /// _ignoreRefreshCommand keeps the refresh inside initDisplay down to a status reset, so
        /// exactly one refresh follows, or the cancel callback supplies it if a run was still busy.
        /// </summary>
        private void cbTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
            cancelRefresh();

            if (this._backgroundUIWorker.Worker.IsBusy)
            {
                this._backgroundUIWorker.Worker.CancelAsync();
            }

            this.Cursor = Cursors.WaitCursor;

            if (_truckInfoForm != null)
            {
                _truckInfoForm.Dispose();
                _truckInfoForm = null;
            }

            this._ignoreRefreshCommand = true;
            this.initDisplay();
            this._ignoreRefreshCommand = false;

            this.refreshAllScreens();


        }



        /// <summary>
        /// The range is set first, so a cancel callback that fires later refreshes for this trip.
        /// </summary>
        private void cbTrip_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.setUserSelectedTimeRange();
            if (_backgroundUIWorker.Worker.IsBusy)
            {
                cancelRefresh();
                return;
            }
            this.refreshAllScreens();
        }

        /// <summary>
        /// Snap-then-re-enter: if the value is not on a span boundary, assigning the snapped value
        /// raises this handler again, and the second pass takes the else branch. That branch moves
        /// the date into the time picker, keeping its time of day, then rebuilds the trip list.
        /// </summary>
        private void dtpStartingDate_ValueChanged(object sender, EventArgs e)
        {
            if (!_isDataLoaded)
            {
                return;
            }
            var reduced = this.reduceBySpan(this.dtpStartingDate.Value, this._selectedSpan);
            if (this.dtpStartingDate.Value != reduced)
            {
                this.dtpStartingDate.Value = reduced;
            }
            else
            {
                this.dtpStartingTime.Value = this.dtpStartingDate.Value.Date + this.dtpStartingTime.Value.TimeOfDay;
                this.recalculateCbPowerOn();
            }
        }

        /// <summary>
        /// Same snap-then-re-enter pattern as the date handler. The snapped time is copied whole
        /// onto the date picker, which fires its handler in turn, so both pickers hold the start.
        /// </summary>
        private void dtpStartingTime_ValueChanged(object sender, EventArgs e)
        {
            if (!_isDataLoaded)
            {
                return;
            }
            var reduced = this.reduceBySpan(this.dtpStartingTime.Value, this._selectedSpan);
            if (this.dtpStartingTime.Value != reduced)
            {
                this.dtpStartingTime.Value = reduced;
            }
            else
            {
                // Copying the whole value, time included, raises the date handler, which finishes
                // with recalculateCbPowerOn.
                this.dtpStartingDate.Value = this.dtpStartingTime.Value;
            }
        }

        // snap the provided DateTime to the start of its span
        private System.DateTime reduceBySpan(DateTime targetTime, SPAN_INTERVAL selectedSpan)
        {
            DateTime result = new DateTime(targetTime.Ticks);
            switch (selectedSpan)
            {
                case SPAN_INTERVAL.MONTH:
                    result = result.Date;
                    while (result.Day != 1)
                    {
                        result = result.AddDays(-1);
                    }
                    break;
                case SPAN_INTERVAL.WEEK:
                    result = result.Date;
                    while (result.DayOfWeek != DayOfWeek.Monday)
                    {
                        result = result.AddDays(-1);
                    }
                    break;
                case SPAN_INTERVAL.DAY:
                    result = result.Date;
                    break;
                case SPAN_INTERVAL.HOUR:
                    result = result.AddMinutes(targetTime.Minute * -1);
                    break;
            }
            result = result.AddSeconds(result.Second * -1);
            Console.WriteLine("Reduced to span " + _selectedSpan.ToString() + " " + targetTime.ToString() + " => " + result.ToString());
            return result;
        }

        /// <summary>
        /// Steps back one span from the time picker's value. It stays put when that lands before
        /// the truck's first data and the stepped range has none. When a break lies before the new
        /// start, it snaps to the pre-break time if the following data begins at or after the
        /// current date picker start, and otherwise to the post-break time.
        /// </summary>
        private void btnNavPrev_Click(object sender, EventArgs e)
        {
            this.cancelRefresh();
            SPAN_INTERVAL selectedSpan = ((KeyValuePair<SPAN_INTERVAL, string>)this.cbSpan.SelectedItem).Key;
            DateTime prevSpanTime = this.subSelectedSpan(this.dtpStartingTime.Value, selectedSpan);

            // test to see if we need to look for the previous block of time that has data set in it; this will be if our prev time 
            // is before the start of the data. If the start of this time block has no data but the end of the block does, then give it a shot
            if ((prevSpanTime < _selectedTruck.StartTime.ToLocalTime()) && !isDataAvailable(prevSpanTime, this.dtpStartingTime.Value))
            {
                return;
            }


            DateTime preBreak = VDRecordCache.GetPreBreakTime(_selectedTruck.SerialNumber, prevSpanTime.ToUniversalTime());

            if (preBreak.ToLocalTime() < prevSpanTime)  // in order to access this branch, we must have at least one record.
            {
                DateTime postBreakTime = VDRecordCache.GetPostBreakTime(_selectedTruck.SerialNumber, prevSpanTime.ToUniversalTime());

                if (postBreakTime.ToLocalTime() >= this.dtpStartingDate.Value)
                {
                    prevSpanTime = this.reduceBySpan(preBreak.ToLocalTime(), selectedSpan);
                }
                else
                {
                    prevSpanTime = this.reduceBySpan(postBreakTime.ToLocalTime(), selectedSpan);
                }

            }

            // For hour and minute spans the time picker is set before the date picker, so the date
            // handler snaps and recalculates with both in step; for longer spans only the date is
            // set, and the date handler carries it into the time picker.
            if (selectedSpan == FormVDRMain.SPAN_INTERVAL.HOUR || selectedSpan == FormVDRMain.SPAN_INTERVAL.MINUTE)
            {
                this.dtpStartingTime.Value = new DateTime(prevSpanTime.Ticks);
                this.dtpStartingDate.Value = new DateTime(prevSpanTime.Ticks);
            }
            else
            {
                this.dtpStartingDate.Value = new DateTime(prevSpanTime.Ticks);
            }
        }

        /// <summary>
        /// Steps forward one span from the time picker's value and ignores the click past the
        /// truck's last data. If the new start falls inside a trip, the post-break time is taken
        /// from the break span found at that instant.
        /// </summary>
        private void btnNavNext_Click(object sender, EventArgs e)
        {
            this.cancelRefresh();
            DateTime nextSpanTime = this.addSelectedSpan(this.dtpStartingTime.Value, _selectedSpan);
            if (nextSpanTime.ToUniversalTime() > _selectedTruck.EndTime) return;

            DateTime postBreakTime = VDRecordCache.GetPostBreakTime(_selectedTruck.SerialNumber, nextSpanTime.ToUniversalTime());

            // if it looks like we're actually in the middle of a trip, we gotta handle that, too
            if (postBreakTime.ToLocalTime() < nextSpanTime)
            {
                var tmpBreakSpan = VDRecordCache.GetRecordBreakSpans(_selectedTruck.SerialNumber, nextSpanTime.ToUniversalTime(), nextSpanTime.ToUniversalTime());
                if (tmpBreakSpan.Any())
                {
                    postBreakTime = tmpBreakSpan.First().PostBreakRecordTime;
                }

            }

            // When the next data begins after the stepped start, it jumps ahead to the snapped
            // post-break time if a break precedes the start, and otherwise snaps to the pre-break
            // time.
            if (postBreakTime.ToLocalTime() > nextSpanTime)
            {
                DateTime preBreak = VDRecordCache.GetPreBreakTime(_selectedTruck.SerialNumber, nextSpanTime.ToUniversalTime());
                if (preBreak.ToLocalTime() < nextSpanTime)
                {
                    nextSpanTime = this.reduceBySpan(postBreakTime.ToLocalTime(), _selectedSpan);
                }
                else
                {
                    nextSpanTime = this.reduceBySpan(preBreak.ToLocalTime(), _selectedSpan);
                }
            }

            // Both branches set the time picker first and then the date picker; the date handler
            // snaps the value and rebuilds the trip list, which triggers the refresh.
            if (_selectedSpan == SPAN_INTERVAL.HOUR || _selectedSpan == SPAN_INTERVAL.MINUTE)
            {
                this.dtpStartingTime.Value = new DateTime(nextSpanTime.Ticks);
                this.dtpStartingDate.Value = new DateTime(nextSpanTime.Ticks);
            }
            else
            {
                this.dtpStartingTime.Value = new DateTime(nextSpanTime.Ticks);
                this.dtpStartingDate.Value = new DateTime(nextSpanTime.Ticks);
            }
        }
    }
}

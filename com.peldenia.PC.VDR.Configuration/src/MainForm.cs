/*
 * Runs the configuration program's main window: it creates the shared static services, builds the
 * configuration and device child windows on load, and passes File and Device menu commands to
 * them. The thread manager is started in the constructor, and on close it is stopped and the
 * communications flow is closed. Exceptions from the thread manager and warnings from AppWarn can
 * arrive on any thread; they are passed to the UI thread and shown as message boxes. Authenticate
 * watches device status changes to run an action after authentication succeeds.
 */
using System;
using System.Windows.Forms;

using com.peldenia.PC.Util.Application;
using com.peldenia.PC.VDR.Flow;

namespace com.peldenia.PC.VDR.Configuration
{
    /// <summary>
    /// The MDI parent: one device pane and one configuration document, and the shared services
    /// their code reaches through the static members.
    /// </summary>
    public partial class MainForm : Form
    {
        // Read by the children's constructors, so they are set before any child is built.
        public static bool EditConfig = true;
        public static bool RetrieveConfig = true;
        public static bool EndUserFunctionality = false;

        /// <summary>
        /// Static initializers run when the type is first used, so both services exist before any
        /// MainForm constructor starts.
        /// </summary>
        public static ApplicationThreadManager ApplicationThreadManager = new ApplicationThreadManager();
        public static CommunicationsFlow CommunicationsFlow = new CommunicationsFlow();

        private DeviceForm _deviceForm;
        private ConfigForm _configForm;

        public MainForm()
        {
            InitializeComponent();
            // Handlers are attached before Start, so an exception raised as soon as the manager
            // runs still reaches HandleException.
            ApplicationThreadManager.ExceptionThrown += HandleException;
            AppWarn.Warn += Warn;
            ApplicationThreadManager.Start();
        }

        /// <summary>
        /// The configuration document is shown first; the device pane's status reaches it before
        /// the pane loads and connects by itself.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _configForm = new ConfigForm();
            _configForm.MdiParent = this;
            _deviceForm = new DeviceForm();
            _deviceForm.MdiParent = this;
            _deviceForm.DeviceControlView.DeviceStatus.StatusChanged += _configForm.DeviceStatus_StatusChanged;
            _configForm.Show();
            _deviceForm.Show();
            _deviceForm.Location = new System.Drawing.Point(0, 0);
            // The configuration window sits to the right of the device pane: a pane 300 pixels
            // wide puts it at (300, 0).
            _configForm.Location = new System.Drawing.Point(_deviceForm.Width, 0);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Handlers are removed before Stop, so exceptions raised while the manager shuts down
            // no longer show boxes on a closing form.
            AppWarn.Warn -= Warn;
            ApplicationThreadManager.ExceptionThrown -= HandleException;
            ApplicationThreadManager.Stop();
            CommunicationsFlow.Close();
            base.OnFormClosed(e);
        }

        public bool SynchTime
        {
            // CheckOnClick flips this on each click; it starts unchecked.
            get { return _synchTimeMenuItem.Checked; }
        }

        public void SetFriendlyName()
        {
            // Works only after OnLoad has set _deviceForm; before that it is null.
            _deviceForm.DeviceControlView.SetFriendlyName();
        }

        /// <summary>
        /// Starts authentication and runs the action once it succeeds; a failure (back to
        /// CONNECTED) or a disconnection drops it.
        /// </summary>
        public void Authenticate(Action action)
        {
            DeviceControlView.Status status = _deviceForm.DeviceControlView.DeviceStatus;
            // Declared first as null so the anonymous method can name itself when it unsubscribes.
            Action<DeviceControlView.Status> handler = null;
            handler = delegate(DeviceControlView.Status s) {
                if (s.CurrentStatusOption == DeviceControlView.Status.Option.AUTHENTICATED) {
                    // Unsubscribing before action() means the action runs once, even if it causes
                    // further status changes.
                    status.StatusChanged -= handler;
                    action();
                }
                else if (s.CurrentStatusOption == DeviceControlView.Status.Option.CONNECTED
                    || s.CurrentStatusOption == DeviceControlView.Status.Option.DISCONNECTED) {
                    status.StatusChanged -= handler;
                }
            };
            // Subscribed before authentication starts, so a status change raised during the call
            // is not missed.
            status.StatusChanged += handler;
            _deviceForm.DeviceControlView.Authenticate();
        }

        public void HandleException(Exception e)
        {
            if (InvokeRequired) {
                // BeginInvoke queues the call on the UI thread and returns at once, so the worker
                // thread does not wait for the box to close.
                BeginInvoke(new Action<Exception>(HandleException), e);
                return;
            }
            MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Warn(string message)
        {
            if (InvokeRequired) {
                BeginInvoke(new Action<string>(Warn), message);
                return;
            }
            MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void _newMenuItem_Click(object sender, EventArgs e) { _configForm.New(); }

        private void _openMenuItem_Click(object sender, EventArgs e) { _configForm.Open(); }

        private void _saveMenuItem_Click(object sender, EventArgs e) { _configForm.Save(); }

        private void _saveAsMenuItem_Click(object sender, EventArgs e) { _configForm.SaveAs(); }

        private void _exitMenuItem_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// Starts authentication with no follow-up action, unlike Authenticate(Action).
        /// </summary>
        private void _authenticateMenuItem_Click(object sender, EventArgs e) { _deviceForm.DeviceControlView.Authenticate(); }

        private void _readMenuItem_Click(object sender, EventArgs e) { _configForm.Read(); }

        private void _copyToFileMenuItem_Click(object sender, EventArgs e) { _configForm.MergeDeviceToFile(); }
    }
}

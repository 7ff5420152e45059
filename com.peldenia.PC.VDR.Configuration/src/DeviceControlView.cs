/*
 * Connects to a recorder chosen in the device list, authenticates to it on request, and shows
 * progress in the status label and in the parent form's title and icon. The nested Status object
 * holds the connection state and device name, and its state changes raise StatusChanged, which
 * Status_StatusChanged turns into those display updates. Device work is queued as
 * ApplicationRequest items on MainForm.ApplicationThreadManager, and their Finish and Exception
 * hooks come back through Invoke. _currentDevice is the device whose unplugging is watched; it is
 * cleared on connect failure, unplugging or heartbeat failure, so that selecting the device again
 * retries.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Util.Application;
using com.peldenia.PC.VDR.Client;

namespace com.peldenia.PC.VDR.Configuration
{
    public partial class DeviceControlView : UserControl
    {
        /// <summary>
        /// Holds the state and the device name shown by the view. DISCONNECTED, CONNECTING and
        /// CONNECTION_FAILED clear the name, SetAuthenticating keeps it, and SetAuthenticated needs
        /// it. A new Status starts as DISCONNECTED, the enum's default value.
        /// </summary>
        public class Status
        {
            public enum Option
            {
                DISCONNECTED,
                CONNECTING,
                CONNECTION_FAILED,
                CONNECTED,
                AUTHENTICATING,
                AUTHENTICATED
            }

            private Option _currentStatusOption;
            private String _deviceName;

            public Option CurrentStatusOption
            {
                get { return _currentStatusOption; }
            }

            public String DeviceName
            {
                get { return _deviceName; }
            }

            public void SetDisconnected()
            {
                _currentStatusOption = Option.DISCONNECTED;
                _deviceName = null;
                if (StatusChanged != null) { StatusChanged(this); }
            }

            public void SetConnecting()
            {
                _currentStatusOption = Option.CONNECTING;
                _deviceName = null;
                if (StatusChanged != null) { StatusChanged(this); }
            }

            public void SetConnectionFailed()
            {
                _currentStatusOption = Option.CONNECTION_FAILED;
                _deviceName = null;
                if (StatusChanged != null) { StatusChanged(this); }
            }

            public void SetConnected(String deviceName)
            {
                _currentStatusOption = Option.CONNECTED;
                _deviceName = deviceName;
                if (StatusChanged != null) { StatusChanged(this); }
            }

            /// <summary>
            /// Keeping the name lets the label read "Authenticating to" plus the name, and lets a
            /// failed attempt return to CONNECTED with that same name.
            /// </summary>
            public void SetAuthenticating()
            {
                _currentStatusOption = Option.AUTHENTICATING;
                if (StatusChanged != null) { StatusChanged(this); }
            }

            /// <summary>
            /// Without a device name the call is ignored and raises no event, so the state stays as
            /// it was.
            /// </summary>
            public void SetAuthenticated()
            {
                if (_deviceName != null)
                {
                    _currentStatusOption = Option.AUTHENTICATED;
                    if (StatusChanged != null) { StatusChanged(this); }
                }
            }

            /// <summary>
            /// This raises no StatusChanged, so the caller must refresh the display itself, as the
            /// outer SetFriendlyName does.
            /// </summary>
            public void SetFriendlyName(String name)
            {
                _deviceName = name;
            }

            public event Action<Status> StatusChanged;
        }

        private IDeviceInterface _currentDevice;
        Status _status = new Status();

        public DeviceControlView()
        {
            this.Load += new EventHandler(DeviceControlView_Load);
            InitializeComponent();
            MainForm.CommunicationsFlow.HeartbeatFailed += new Action(CommunicationsFlow_HeartbeatFailed);
            // The friendly-name group, hidden by the designer, appears only when
            // MainForm.EndUserFunctionality is set.
            _friendlyNameBox.Visible = MainForm.EndUserFunctionality;
        }

        private void DeviceControlView_Load(object sender, EventArgs e)
        {
            // _status is still DISCONNECTED here, so the parent form gets the not-connected icon.
            SetIcon();
            _deviceView.SelectedDeviceChanged += new Action(DeviceView_SelectedDeviceChanged);
            _deviceView.DeviceAvailability += new Action<IDeviceInterface, DeviceAvailabilityEventArgs>(DeviceView_DeviceAvailability);
            // This is subscribed only at load, so the display does not follow status changes made
            // before then.
            _status.StatusChanged += new Action<Status>(Status_StatusChanged);
            // A factor of one keeps the control's size and location as laid out.
            Scale(new SizeF(1.0f, 1.0f));
            // A single device already active at load is selected at once, without waiting for the
            // user.
            AttemptAutomatedConnection();
        }

        public Status DeviceStatus
        {
            get { return _status; }
        }

        /// <summary>
        /// Raised off the UI thread, so the reset is marshalled with Invoke. Clearing
        /// _currentDevice first keeps the later SelectDevice(null) from reconnecting; its
        /// availability handler goes with it, so its unplugging cannot close a later connection.
        /// </summary>
        private void CommunicationsFlow_HeartbeatFailed()
        {
            Invoke(new Action(() =>
                {
                    if (_currentDevice != null)
                        _currentDevice.DeviceAvailability -= SelectedDevice_DeviceAvailability;
                    _currentDevice = null;
                    _deviceView.SelectDevice(null);
                    _status.SetDisconnected();
                }));
        }

        private void AttemptAutomatedConnection()
        {
            // A device arriving while connecting or connected does not switch away. With zero or
            // two or more active devices nothing is selected and the user must choose.
            if (_status.CurrentStatusOption == Status.Option.DISCONNECTED || _status.CurrentStatusOption == Status.Option.CONNECTION_FAILED)
            {
                if (_deviceView.ActiveDevices.Count() == 1)
                {
                    _deviceView.SelectDevice(_deviceView.ActiveDevices.ElementAt(0));
                }
            }
        }

        /// <summary>
        /// Shows a warning when no device name is known. From any state other than CONNECTED, such
        /// as AUTHENTICATING or AUTHENTICATED, it returns without prompting.
        /// </summary>
        public void Authenticate()
        {
            if (_status.DeviceName == null)
            {
                MessageBox.Show("No VDR device is currently selected.", "Select a Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_status.CurrentStatusOption == Status.Option.CONNECTED)
            {
                StringDialog dialog = new StringDialog();
                dialog.PasswordChar = '*';
                dialog.Text = "Enter VDR Password";
                dialog.ShowDialog(this);
                String pass = dialog.Result;

                // The password is carried as the request's Param into Work, which returns the
                // outcome that Finish passes on.
                ApplicationRequest<String, bool> authenticate = new ApplicationRequest<String, bool>();
                authenticate.Prepare = (string password) =>
                    {
                        _status.SetAuthenticating();
                    };
                authenticate.Work = (string password) =>
                    {
                        return MainForm.CommunicationsFlow.Authenticate(password, false);
                    };
                authenticate.Finish = (result) =>
                    {
                        // Invoke runs FinishAuthenticating on the control's thread, where it
                        // updates the status and may show a message box.
                        Invoke(new Action<bool>(FinishAuthenticating), result);
                    };
                // A recorder that does not answer fails the attempt like a wrong password.
                authenticate.Exception = (exception) =>
                    {
                        Invoke(new Action<bool>(FinishAuthenticating), false);
                        return true;
                    };
                authenticate.Param = pass;
                MainForm.ApplicationThreadManager.QueueItem(authenticate);
            }
        }

        /// <summary>
        /// Reads the name on the calling thread and stores it without an event, then calls the
        /// status handler directly so that the label, title and icon pick it up.
        /// </summary>
        public void SetFriendlyName()
        {
            _status.SetFriendlyName(MainForm.CommunicationsFlow.GetFriendlyName());
            Status_StatusChanged(_status);
            SetText();
        }

        /// <summary>
        /// A failure returns to CONNECTED with the same name, so Authenticate can be called again.
        /// </summary>
        private void FinishAuthenticating(bool result)
        {
            if (result)
            {
                _status.SetAuthenticated();
            }
            else
            {
                _status.SetConnected(_status.DeviceName);
                // A down Caps Lock key is a common cause of a wrong password, so the failure
                // message mentions it.
                String msg = Console.CapsLock ? "\r\nNote: Caps lock key is down." : String.Empty;
                MessageBox.Show("Unable to authenticate." + msg, "Authentication Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetIcon()
        {
            if (this.Parent is DeviceForm)
            {
                ((DeviceForm)this.Parent).SetIcon();
            }
        }

        /// <summary>
        /// CONNECTING and CONNECTION_FAILED leave the title as it was; only DISCONNECTED and the
        /// three states with a name change it.
        /// </summary>
        private void SetText()
        {
            if (this.Parent is DeviceForm)
            {
                if (_status.CurrentStatusOption == Status.Option.DISCONNECTED)
                {
                    this.Parent.Text = "<No Selection>";
                }
                else if (_status.CurrentStatusOption == Status.Option.CONNECTED || _status.CurrentStatusOption == Status.Option.AUTHENTICATING || _status.CurrentStatusOption == Status.Option.AUTHENTICATED)
                {
                    this.Parent.Text = _status.DeviceName;
                }
            }
        }

        private void DeviceView_DeviceAvailability(IDeviceInterface device, DeviceAvailabilityEventArgs e)
        {
            // Each device that becomes available retries the automatic connection, which acts only
            // when it is the single active device.
            if (e.Availablility == Availablility.AVAILABLE)
            {
                AttemptAutomatedConnection();
            }
        }

        private void Status_StatusChanged(Status status)
        {
            SetIcon();
            SetText();

            // The three states without a device name get fixed texts; the others name the device.
            if (_status.CurrentStatusOption == Status.Option.DISCONNECTED)
            {
                _statusLabel.Text = "Idle";
            }
            else if (_status.CurrentStatusOption == Status.Option.CONNECTING)
            {
                _statusLabel.Text = "Communicating...";
            }
            else if (_status.CurrentStatusOption == Status.Option.CONNECTION_FAILED)
            {
                _statusLabel.Text = "Failed to communicate.  Ensure device is properly connected and not in use.";
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                if (_status.CurrentStatusOption == Status.Option.CONNECTED)
                {
                    builder.Append("Communicating with ");
                }
                else if (_status.CurrentStatusOption == Status.Option.AUTHENTICATED)
                {
                    builder.Append("Authenticated to ");
                }
                else
                {
                    builder.Append("Authenticating to ");
                }
                builder.Append(_status.DeviceName);
                _statusLabel.Text = builder.ToString();

                // The name box is filled only while empty, so text the user has typed is not
                // overwritten.
                if (String.IsNullOrEmpty(FriendlyNameBox.Text))
                {
                    FriendlyNameBox.Text = _status.DeviceName;
                }
            }
        }

        private void DeviceView_SelectedDeviceChanged()
        {
            // Selecting the current device again, or clearing the selection, starts nothing, so a
            // connection is never restarted by the same choice.
            if (_deviceView.SelectedDevice != null && _deviceView.SelectedDevice != _currentDevice)
            {
                if (_currentDevice != null)
                {
                    // The availability handler moves from the old device to the new one, so only
                    // the device being used can close the session when unplugged.
                    _currentDevice.DeviceAvailability -= SelectedDevice_DeviceAvailability;
                }
                _currentDevice = _deviceView.SelectedDevice;
                _deviceView.SelectedDevice.DeviceAvailability += SelectedDevice_DeviceAvailability;

                ApplicationRequest<IDeviceInterface, String> request = new ApplicationRequest<IDeviceInterface, string>();
                request.Param = _deviceView.SelectedDevice;
                request.Prepare = (IDeviceInterface dev) =>
                    {
                        _status.SetConnecting();
                    };
                // Work closes the old session, opens the new device and returns its friendly name,
                // which becomes the device name in Status.
                request.Work = ConnectAndGetFriendlyName;
                request.Finish = (deviceName) =>
                    {
                        Invoke(new Action<string>(FinishConnecting), deviceName);
                    };
                // InitDevice and GetFriendlyName throw when the device does not answer; that is
                // the failure FinishConnecting(null) is written for.
                request.Exception = (exception) =>
                    {
                        Invoke(new Action<string>(FinishConnecting), (string)null);
                        return true;
                    };
                MainForm.ApplicationThreadManager.QueueItem(request);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The previous session is closed before the new device is
        /// initialised, so only one device is open at a time. A failure throws, and the request's
        /// exception hook finishes with null.
        /// </summary>
        private string ConnectAndGetFriendlyName(IDeviceInterface device)
        {
            MainForm.CommunicationsFlow.Close();
            MainForm.CommunicationsFlow.InitDevice(device);
            return MainForm.CommunicationsFlow.GetFriendlyName();
        }

        /// <summary>
        /// Clearing _currentDevice on failure, with its availability handler, lets reselecting the
        /// same device try again.
        /// </summary>
        private void FinishConnecting(String deviceName)
        {
            if (deviceName == null)
            {
                if (_currentDevice != null)
                    _currentDevice.DeviceAvailability -= SelectedDevice_DeviceAvailability;
                _currentDevice = null;
                _status.SetConnectionFailed();
            }
            else
            {
                _status.SetConnected(deviceName);
            }
        }

        /// <summary>
        /// Only unplugging matters here; arrivals are handled by DeviceView_DeviceAvailability. The
        /// handler detaches itself, so the device stops closing the session once it is gone.
        /// </summary>
        private void SelectedDevice_DeviceAvailability(Object sender, DeviceAvailabilityEventArgs e)
        {
            if (e.Availablility == Availablility.UNAVAILABLE)
            {
                _currentDevice = null;
                // The session is closed before DISCONNECTED is raised, so the display never shows
                // idle while the device is still open.
                MainForm.CommunicationsFlow.Close();
                ((IDeviceInterface)sender).DeviceAvailability -= SelectedDevice_DeviceAvailability;
                _status.SetDisconnected();
            }
        }
    }
}

/*
 * An MDI child window that hosts one DeviceControlView and exposes it. The view calls SetIcon on
 * its parent form to mirror its connection state in the window icon.
 */
using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Util;
using com.peldenia.PC.Util.Application;
using com.peldenia.PC.VDR.Client;
namespace com.peldenia.PC.VDR.Configuration
{
    public partial class DeviceForm : MDIChildForm
    {
        public DeviceForm()
        {
            InitializeComponent();
        }

        public DeviceControlView DeviceControlView
        {
            get { return _deviceControlView; }
        }

        public void SetIcon()
        {
            // Six states map to two shell icons: index 10 for the three states before a connection
            // succeeds, and index 9 for the three that have a device name.
            switch (DeviceControlView.DeviceStatus.CurrentStatusOption)
            {
                case DeviceControlView.Status.Option.DISCONNECTED:
                case DeviceControlView.Status.Option.CONNECTING:
                case DeviceControlView.Status.Option.CONNECTION_FAILED:
                    this.Icon = Shell32Icon.GetLargeIcon(10);
                    break;
                case DeviceControlView.Status.Option.CONNECTED:
                case DeviceControlView.Status.Option.AUTHENTICATING:
                case DeviceControlView.Status.Option.AUTHENTICATED:
                    this.Icon = Shell32Icon.GetLargeIcon(9);
                    break;
            }
        }
    }
}

/*
 * Shows the installed devices of four interface kinds in a tree with a root node and two group
 * nodes, one for available and one for unavailable devices, and tracks which available device is
 * selected. Initialize builds the groups and fills them from each kind's DeviceInterfaces
 * registry, subscribing to each device's availability event. When a device reports a change,
 * device_DeviceAvailability moves its node to the matching group and passes the event on through
 * DeviceAvailability. Selecting a node goes through SelectDevice, which keeps only available
 * devices as the selection and raises SelectedDeviceChanged. Window messages are also handed to
 * DeviceManager.
 */
using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.FTDI;
using com.peldenia.PC.SiLabs.VDR;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Util;
using com.peldenia.PC.Virtual;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Client
{
    public class DeviceView : TreeView
    {
        /// <summary>
        /// These names are the keys used by every Nodes[...] lookup; the two groups also show them
        /// as text, while the root shows a different text.
        /// </summary>
        private static readonly string ACTIVE_NODE_NAME = "Connected";
        private static readonly string INACTIVE_NODE_NAME = "Disconnected";
        private static readonly string ROOT_NODE_NAME = "Root";

        public DeviceView()
        {
            SuspendLayout();
            // In the designer no device discovery runs, so the tree stays empty. Reading Handle
            // forces the native window to be created, so DeviceManager gets a handle before
            // Initialize subscribes to devices.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                DeviceManager.WindowHandle = Handle;
                Initialize();
            }

            ResumeLayout(false);
        }

        protected override void WndProc(ref Message m)
        {
            // The tree handles each message first, then DeviceManager sees every message this
            // window receives.
            base.WndProc(ref m);
            DeviceManager.OnWndProc(ref m);
        }

        private IDeviceInterface _selectedDevice = null;

        public IDeviceInterface SelectedDevice
        {
            get { return _selectedDevice; }
        }

        public IEnumerable<IDeviceInterface> ActiveDevices
        {
            get
            {
                // This is a deferred query: the Connected group's children are read when the
                // result is enumerated, not when the property is read, and each node's Tag is cast
                // to the device it holds.
                return Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Cast<TreeNode>().
                    Select(node => (IDeviceInterface)node.Tag);
            }
        }

        public event Action SelectedDeviceChanged;

        private void Initialize()
        {
            TreeNode activeNode = new TreeNode(ACTIVE_NODE_NAME, -2, -2);
            TreeNode inactiveNode = new TreeNode(INACTIVE_NODE_NAME, -2, -2);
            TreeNode rootNode = new TreeNode("Installed VDR Devices", -2, -2, new TreeNode[] { activeNode, inactiveNode });
            activeNode.ImageIndex = -2;
            activeNode.Name = ACTIVE_NODE_NAME;
            activeNode.SelectedImageIndex = -2;
            activeNode.Text = ACTIVE_NODE_NAME;
            inactiveNode.ImageIndex = -2;
            inactiveNode.Name = INACTIVE_NODE_NAME;
            inactiveNode.SelectedImageIndex = -2;
            inactiveNode.Text = INACTIVE_NODE_NAME;

            rootNode.ImageIndex = -2;
            rootNode.Name = ROOT_NODE_NAME;
            rootNode.SelectedImageIndex = -2;
            rootNode.Text = "Installed VDR Devices";

            Nodes.AddRange(new TreeNode[] { rootNode });
            ExpandAll();

            // Images are added in order, so the root gets index 0, the Disconnected group 1, and
            // each device node created afterwards the next free index starting at 2; the Connected
            // group keeps the index it was given above.
            ImageList = new ImageList();

            ImageList.Images.Add(Shell32Icon.GetLargeIcon(15).ToBitmap());
            Nodes[ROOT_NODE_NAME].ImageIndex = 0;

            ImageList.Images.Add(Shell32Icon.GetLargeIcon(109).ToBitmap());
            Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].ImageIndex = 1;
            Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].SelectedImageIndex = 1;

            // The four loops differ only in the device kind; each device is subscribed before its
            // node is placed by its current IsAvailable value.
            foreach (SiLabs.VDR.SerialCommDevice device in DeviceInterfaceBase<SiLabs.VDR.SerialCommDevice>.DeviceInterfaces.Values)
            {
                device.DeviceAvailability += device_DeviceAvailability;
                if (device.IsAvailable)
                    Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
                else
                    Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
            }
            foreach (com.peldenia.PC.FTDI.SerialCommDevice device in DeviceInterfaceBase<com.peldenia.PC.FTDI.SerialCommDevice>.DeviceInterfaces.Values)
            {
                device.DeviceAvailability += device_DeviceAvailability;
                if (device.IsAvailable)
                    Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
                else
                    Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
            }
            foreach (USBExpressDevice device in DeviceInterfaceBase<USBExpressDevice>.DeviceInterfaces.Values)
            {
                device.DeviceAvailability += device_DeviceAvailability;
                if (device.IsAvailable)
                    Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
                else
                    Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
            }
            foreach (Virtual.SerialCommDevice device in DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Values)
            {
                device.DeviceAvailability += device_DeviceAvailability;
                if (device.IsAvailable)
                    Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
                else
                    Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes.Add(CreateTreeNode(device));
            }

            // Only the Connected group is expanded once the devices have been added.
            Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].ExpandAll();
        }

        private TreeNode CreateTreeNode(IDeviceInterface device)
        {
            TreeNode node = new TreeNode(device.Name);
            // The new image is appended, so its index equals the count before adding, e.g. 2 for
            // the first device; each call adds one more image, even for a device that already has
            // one.
            int imageIndex = ImageList.Images.Count;
            ImageList.Images.Add(device.Image);
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;
            node.Tag = device;

            return node;
        }

        private TreeNode PickNodeFromActiveList(IDeviceInterface device)
        {
            // Removes the node whose Tag is this same device object and returns it detached; it
            // returns right after Remove, so the enumeration does not go on over the changed
            // collection. Returns null if the device has no node in this group.
            foreach (TreeNode node in Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes)
            {
                if (node.Tag == device)
                {
                    TreeNode reAllocated = node;
                    reAllocated.Remove();
                    return reAllocated;
                }
            }
            return null;
        }

        private TreeNode PickNodeFromInactiveList(IDeviceInterface device)
        {
            // Same search as PickNodeFromActiveList, but over the Disconnected group.
            foreach (TreeNode node in Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes)
            {
                if (node.Tag == device)
                {
                    TreeNode reAllocated = node;
                    reAllocated.Remove();
                    return reAllocated;
                }
            }
            return null;
        }

        private void device_DeviceAvailability(object sender, DeviceAvailabilityEventArgs e)
        {
            IDeviceInterface device = (IDeviceInterface)sender;
            if (e.Availablility == Availablility.AVAILABLE)
            {
                // The opposite group is searched first; if the node is already in Connected, it is
                // taken out and re-added, so the device does not get a second node there. A node
                // is created only for a device not yet in the tree.
                TreeNode node = PickNodeFromInactiveList(device);
                if (node == null) node = PickNodeFromActiveList(device);
                if (node == null) node = CreateTreeNode(device);
                Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Add(node);
                Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].ExpandAll();
            }
            else
            {
                TreeNode node = PickNodeFromActiveList(device);
                if (node == null) node = PickNodeFromInactiveList(device);
                if (node == null) node = CreateTreeNode(device);
                Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].Nodes.Add(node);
                Nodes[ROOT_NODE_NAME].Nodes[INACTIVE_NODE_NAME].ExpandAll();
            }

            // Listeners are told after the tree has been updated, with the device as the first
            // argument.
            if (DeviceAvailability != null)
                DeviceAvailability(device, e);
        }
        public event Action<IDeviceInterface, DeviceAvailabilityEventArgs> DeviceAvailability = null;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // Group nodes have no Tag, so selecting them passes null and clears the selection;
            // this runs before base, so SelectedDeviceChanged fires before the AfterSelect
            // handlers.
            SelectDevice(e.Node.Tag as IDeviceInterface);
            base.OnAfterSelect(e);
        }

        private bool IsActive(IDeviceInterface device)
        {
            // Matches by reference against the Connected group's nodes only.
            return Nodes[ROOT_NODE_NAME].Nodes[ACTIVE_NODE_NAME].Nodes.Cast<TreeNode>().
                Any(node => node.Tag == device);
        }

        public void SelectDevice(IDeviceInterface device)
        {
            // Only a device currently in Connected can be selected; null, a disconnected device or
            // an unknown one leaves no selection.
            if (IsActive(device))
                _selectedDevice = device;
            else
                _selectedDevice = null;

            // Raised on every call, even when the selection did not change.
            if (SelectedDeviceChanged != null)
                SelectedDeviceChanged();
        }
    }
}

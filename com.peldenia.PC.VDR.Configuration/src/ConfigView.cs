/*
 * Edits one vehicle configuration made of an optional friendly name and a set of seat switches,
 * and passes each part to its own child view. Load resets both parts before subscribing to the
 * children's ValueChanged, and later edits come back out as FriendlyNameChanged and
 * VehicleSwitchChanged. Merge, LoadXml and GetXml move data in and out of the children, and a null
 * part counts as absent. The read-only mode reaches the children only when the control paints.
 */
using System;
using System.Windows.Forms;
using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.VDR.Client;
using com.peldenia.PC.VDR.Configuration.Properties;
using System.Xml;

namespace com.peldenia.PC.VDR.Configuration
{
    public partial class ConfigView : UserControl, IVehicleConfig, IXmlElement
    {
        public ConfigView()
        {
            InitializeComponent();
        }

        private void ConfigView_Load(object sender, EventArgs e)
        {
            this.FriendlyName = null;
            this.ClearSeatsView();

            // Subscribing after the resets means the initial clearing cannot raise
            // FriendlyNameChanged or VehicleSwitchChanged to listeners.
            _friendlyNameView.ValueChanged += new Action(FriendlyNameView_ValueChanged);
            _seatsView.ValueChanged += new Action(SeatsView_ValueChanged);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The IsReadOnly setter does not invalidate, so a new mode shows only after the next
            // repaint, such as the one Merge requests.
            _friendlyNameView.IsReadOnly = IsReadOnly;
            _seatsView.IsReadOnly = IsReadOnly;

            // In read-only mode a part whose value is null is hidden; in editable mode both stay
            // visible, so an absent name can still be added.
            _friendlyNameView.Visible = !IsReadOnly || _friendlyNameView.Value != null;
            _seatsView.Visible = !IsReadOnly || _seatsView.Value != null;

            base.OnPaint(e);
        }


        private bool _isReadOnly = false;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public String FriendlyName
        {
            get { return _friendlyNameView.Value; }
            set { _friendlyNameView.Value = value; }
        }

        private void FriendlyNameView_ValueChanged()
        {
            if (FriendlyNameChanged != null) { FriendlyNameChanged(); }
        }

        public event Action FriendlyNameChanged;

        private void AddFriendlyNameButton_Click(object sender, EventArgs e)
        {
            // An empty string, unlike null, marks the name as present, so GetXml will then write
            // an empty FriendlyName element.
            FriendlyName = String.Empty;
        }

        public IVehicleSwitches VehicleSwitches
        {
            get { return _seatsView.Value; }
        }

        public void ClearSeatsView()
        {
            _seatsView.Clear();
        }

        private void SeatsView_ValueChanged()
        {
            if (VehicleSwitchChanged != null) { VehicleSwitchChanged(); }
        }

        public event Action VehicleSwitchChanged;

        #region IMergeable Members

        /// <summary>
        /// Only non-null parts take effect: merging a config with name "Van" and null switches
        /// replaces the name and leaves the seats untouched.
        /// </summary>
        public void Merge(IVehicleConfig config)
        {
            if (config.FriendlyName != null)
            {
                FriendlyName = config.FriendlyName;
            }
            if (config.VehicleSwitches != null)
            {
                _seatsView.Merge(config.VehicleSwitches);
            }
            this.Invalidate();
        }

        #endregion

        #region IXmlElement Members

        public void LoadXml(XmlElement element)
        {
            // Unknown children are skipped, missing ones leave the current value, and a repeated
            // FriendlyName is applied again, so the last one wins.
            foreach (XmlNode node in element.ChildNodes)
            {
                switch (node.LocalName)
                {
                    case "FriendlyName":
                        FriendlyName = node.InnerText;
                        break;
                    case "VehicleSwitches":
                        _seatsView.LoadXml((XmlElement)node);
                        break;
                }
            }
        }

        public XmlElement GetXml(XmlDocument document)
        {
            // Null parts are left out, so loading this element back with LoadXml leaves those
            // parts unchanged.
            XmlElement element = document.CreateElement("VehicleConfig");
            if (FriendlyName != null)
            {
                XmlElement e = document.CreateElement("FriendlyName");
                e.InnerText = FriendlyName;
                element.AppendChild(e);
            }
            if (_seatsView.Value != null)
            {
                element.AppendChild(_seatsView.Value.GetXml(document));
            }
            return element;
        }

        #endregion
    }
}

/*
 * A small control that draws one seat switch, in one of two layouts chosen by its configuration
 * object. A SeatPinConfig gets a pin layout with normal-state labels and polarity icons for
 * occupied and belt. Any other config gets a source layout with the seat icon and the source name.
 * The view holds one replaceable config, passes that config's Changing and Changed events on as
 * its own, and repaints on change. Merge and LoadXml swap in the matching config kind before
 * handing over to it. Clicking any child control focuses the view, which marks it selected and
 * raises Selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace com.peldenia.PC.VDR.Configuration
{
	public class SeatView : UserControl, IXmlElement, SeatsView.ISwitchView
	{
		#region Fields

		/// <summary>
		/// These images are shared by every instance, and OnPaint and GetPolarityImage only pick
		/// among them.
		/// </summary>
		private static Image _BLACK = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.seatbelt_black;
		private static Image _GRAY = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.seatbelt_gray;
		private static Image _BATTERY = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.battery;
		private static Image _GROUND = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.ground;
		private static Image _GROUND_OR_BATTERY = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.ground_or_battery;

		private string _commandIdentifier = string.Empty;

		private System.ComponentModel.IContainer components = null;
		private PictureBox _seatBox;
		private Label _occupiedNormalLabel;
		private PictureBox _occupiedPolarityBox;
		private PictureBox _beltPolarityBox;
		private Label _beltNormalLabel;
		private Label _sourceLabel;
		/// <summary>
		/// This field is only replaced through TakeNewConfig, which keeps the event handlers
		/// attached to exactly one config at a time.
		/// </summary>
		private EncapsulatedSeatConfig _encapsulatedConfig;
		private bool _isSelected = false;

		#endregion

		#region Lifecycle

		public SeatView()
		{
			InitializeComponent();
			_encapsulatedConfig = new EncapsulatedSeatConfig(this);
			_encapsulatedConfig.ConfigChanged += EncapsulatedConfig_ConfigChanged;
			_encapsulatedConfig.ConfigChanging += EncapsulatedConfig_ConfigChanging;
			StyleChanged += SeatView_StyleChanged;
			GotFocus += SeatView_GotFocus;

			_occupiedPolarityBox.Image = _GROUND;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		private void InitializeComponent()
		{
			this._occupiedNormalLabel = new System.Windows.Forms.Label();
			this._occupiedPolarityBox = new System.Windows.Forms.PictureBox();
			this._seatBox = new System.Windows.Forms.PictureBox();
			this._beltPolarityBox = new System.Windows.Forms.PictureBox();
			this._beltNormalLabel = new System.Windows.Forms.Label();
			this._sourceLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._occupiedPolarityBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._seatBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._beltPolarityBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _occupiedNormalLabel
			// 
			this._occupiedNormalLabel.AutoSize = true;
			this._occupiedNormalLabel.Location = new System.Drawing.Point(26, 56);
			this._occupiedNormalLabel.Name = "_occupiedNormalLabel";
			this._occupiedNormalLabel.Size = new System.Drawing.Size(23, 13);
			this._occupiedNormalLabel.TabIndex = 1;
			this._occupiedNormalLabel.Text = "NO";
			this._occupiedNormalLabel.Click += new System.EventHandler(this._normalLabel_Click);
			// 
			// _occupiedPolarityBox
			// 
			this._occupiedPolarityBox.Image = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.ground;
			this._occupiedPolarityBox.Location = new System.Drawing.Point(3, 56);
			this._occupiedPolarityBox.Name = "_occupiedPolarityBox";
			this._occupiedPolarityBox.Size = new System.Drawing.Size(23, 13);
			this._occupiedPolarityBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._occupiedPolarityBox.TabIndex = 2;
			this._occupiedPolarityBox.TabStop = false;
			this._occupiedPolarityBox.Click += new System.EventHandler(this._closedByBox_Click);
			// 
			// _seatBox
			// 
			this._seatBox.Image = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.seatbelt_black;
			this._seatBox.Location = new System.Drawing.Point(12, 6);
			this._seatBox.Name = "_seatBox";
			this._seatBox.Size = new System.Drawing.Size(27, 32);
			this._seatBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._seatBox.TabIndex = 0;
			this._seatBox.TabStop = false;
			this._seatBox.Click += new System.EventHandler(this._seatBox_Click);
			// 
			// _beltPolarityBox
			// 
			this._beltPolarityBox.Image = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.ground;
			this._beltPolarityBox.Location = new System.Drawing.Point(3, 40);
			this._beltPolarityBox.Name = "_beltPolarityBox";
			this._beltPolarityBox.Size = new System.Drawing.Size(23, 13);
			this._beltPolarityBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._beltPolarityBox.TabIndex = 4;
			this._beltPolarityBox.TabStop = false;
			this._beltPolarityBox.Click += new System.EventHandler(this._beltPolarityBox_Click);
			// 
			// _beltNormalLabel
			// 
			this._beltNormalLabel.AutoSize = true;
			this._beltNormalLabel.Location = new System.Drawing.Point(26, 40);
			this._beltNormalLabel.Name = "_beltNormalLabel";
			this._beltNormalLabel.Size = new System.Drawing.Size(23, 13);
			this._beltNormalLabel.TabIndex = 3;
			this._beltNormalLabel.Text = "NO";
			this._beltNormalLabel.Click += new System.EventHandler(this._beltNormalLabel_Click);
			// 
			// _sourceLabel
			// 
			this._sourceLabel.AutoSize = true;
			this._sourceLabel.Location = new System.Drawing.Point(9, 40);
			this._sourceLabel.Name = "_sourceLabel";
			this._sourceLabel.Size = new System.Drawing.Size(33, 13);
			this._sourceLabel.TabIndex = 5;
			this._sourceLabel.Text = "None";
			this._sourceLabel.Click += new System.EventHandler(this._sourceLabel_Click);
			// 
			// SeatView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this._sourceLabel);
			this.Controls.Add(this._beltPolarityBox);
			this.Controls.Add(this._beltNormalLabel);
			this.Controls.Add(this._occupiedPolarityBox);
			this.Controls.Add(this._occupiedNormalLabel);
			this.Controls.Add(this._seatBox);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "SeatView";
			this.Size = new System.Drawing.Size(52, 74);
			this.Load += new System.EventHandler(this.SeatView_Load);
			((System.ComponentModel.ISupportInitialize)(this._occupiedPolarityBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._seatBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._beltPolarityBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public void SetUnavailableSources(IList<object> sources)
		{
			_encapsulatedConfig.SetUnavailableSources(sources);
		}

		#region ISwitchView Members

		public string CommandIdentifier
		{
			get
			{
				return _commandIdentifier;
			}
			set
			{
				_commandIdentifier = value;
			}
		}

		/// <summary>
		/// With no subscriber the change is allowed by returning true. Otherwise the subscriber's
		/// bool is handed back to the config.
		/// </summary>
		bool EncapsulatedConfig_ConfigChanging(EncapsulatedSeatConfig sender, string property, object value)
		{
			return (Changing != null ? Changing(this, property, value) : true);
		}

		/// <summary>
		/// Unhooking comes first so the old config can no longer raise events through this view.
		/// Changed then tells listeners that the whole config was swapped.
		/// </summary>
		public void TakeNewConfig(EncapsulatedSeatConfig config)
		{
			_encapsulatedConfig.ConfigChanged -= EncapsulatedConfig_ConfigChanged;
			_encapsulatedConfig.ConfigChanging -= EncapsulatedConfig_ConfigChanging;

			_encapsulatedConfig = config;

			_encapsulatedConfig.ConfigChanged += EncapsulatedConfig_ConfigChanged;
			_encapsulatedConfig.ConfigChanging += EncapsulatedConfig_ConfigChanging;

			if (Changed != null) {
				Changed(this);
			}
		}

		void EncapsulatedConfig_ConfigChanged(EncapsulatedSeatConfig obj)
		{
			if (Changed != null) {
				Changed(this);
			}
			Invalidate();
		}

		public EncapsulatedSeatConfig EncapsulatedSeatConfig
		{
			get
			{
				return _encapsulatedConfig;
			}
		}

		/// <summary>
		/// While the view is already selected, focus does nothing, so Selected is not raised twice.
		/// </summary>
		private void SeatView_GotFocus(object sender, EventArgs e)
		{
			if (!IsSelected) {
				Select();
				IsSelected = true;
			}
		}

		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// Setting true raises Selected every time, even if the view was already selected.
				// Setting false only repaints.
				_isSelected = value;
				if (value && Selected != null) {
					Selected(this);
				}
				Invalidate();
			}
		}

		public event Action<SeatsView.ISwitchView> Selected;

		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			// The layout is rebuilt on every paint from the config's type and Source. For example,
			// Source NONE in the source layout gives a size of 52x52, the seat at y=10, the gray
			// image and a hidden label, while any other source gives height 58 and a visible
			// label.
			if (_encapsulatedConfig is SeatPinConfig) {
				Size = new System.Drawing.Size(52, 74);
				_seatBox.Location = new System.Drawing.Point(12, 6);
				_sourceLabel.Visible = false;
				_occupiedNormalLabel.Visible = true;
				_occupiedPolarityBox.Visible = true;
				_beltNormalLabel.Visible = true;
				_beltPolarityBox.Visible = true;
				_seatBox.Image = _BLACK;

				_occupiedNormalLabel.Text = ((SeatPinConfig)_encapsulatedConfig).OccupiedNormal.ToString();
				_occupiedPolarityBox.Image = this.GetPolarityImage(((SeatPinConfig)_encapsulatedConfig).OccupiedPolarity);
				_beltNormalLabel.Text = ((SeatPinConfig)_encapsulatedConfig).BeltNormal.ToString();
				_beltPolarityBox.Image = this.GetPolarityImage(((SeatPinConfig)_encapsulatedConfig).BeltPolarity);
			} else {
				Size = new System.Drawing.Size(52, _encapsulatedConfig.Source == SeatSource.NONE ? 52 : 58);
				_seatBox.Location = new System.Drawing.Point(12, _encapsulatedConfig.Source == SeatSource.NONE ? 10 : 6);
				_sourceLabel.Visible = _encapsulatedConfig.Source != SeatSource.NONE;
				_occupiedNormalLabel.Visible = false;
				_occupiedPolarityBox.Visible = false;
				_beltNormalLabel.Visible = false;
				_beltPolarityBox.Visible = false;
				_seatBox.Image = _encapsulatedConfig.Source == SeatSource.NONE ? _GRAY : _BLACK;
				_sourceLabel.Text = _encapsulatedConfig.Source.ToString();
			}

			// A border drawn here replaces the designer's FixedSingle one. It is only drawn while
			// the view is selectable, so a read-only view has no border.
			BorderStyle = BorderStyle.None;

			if (GetStyle(ControlStyles.Selectable)) {
				if (IsSelected) {
					ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Blue, ButtonBorderStyle.Inset);
				} else {
					ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.LightGray, ButtonBorderStyle.Outset);
				}
			}

			base.OnPaint(e);
		}

		private Image GetPolarityImage(Polarity value)
		{
			// Any value other than BATTERY or GROUND gets the combined ground-or-battery icon.
			return value == Polarity.BATTERY ? _BATTERY : value == Polarity.GROUND ? _GROUND : _GROUND_OR_BATTERY;
		}

		private void SeatView_StyleChanged(object sender, EventArgs e)
		{
		}

		private void SeatView_Load(object sender, EventArgs e)
		{
			// Selectability is switched on at load, unless the view was made read-only before.
			SetStyle(ControlStyles.Selectable, !_isReadOnly);
		}

		private bool _isReadOnly = false;
		public bool IsReadOnly
		{
			get
			{
				// The getter reads the style, not _isReadOnly, so it reports whatever Load or the
				// setter last applied.
				return !GetStyle(ControlStyles.Selectable);
			}
			set
			{
				_isReadOnly = value;
				SetStyle(ControlStyles.Selectable, !value);
				Invalidate();
			}
		}

		#region ISwitchView Members


		public event Action<SeatsView.ISwitchView> Changed;

		public event Func<SeatsView.ISwitchView, string, object, bool> Changing;

		#endregion

		/// <summary>
		/// Every child click handler only focuses the view, which raises GotFocus and so selects
		/// it.
		/// </summary>
		private void _sourceLabel_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void _closedByBox_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void _normalLabel_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void _seatBox_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void _beltPolarityBox_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void _beltNormalLabel_Click(object sender, EventArgs e)
		{
			this.Focus();
		}

		/// <summary>
		/// A pin-config switch needs a SeatPinConfig, and any other switch needs a plain config. A
		/// swap happens only on a mismatch and raises Changed before the values are merged in.
		/// </summary>
		public void Merge(ISwitch<SeatSource> seatSwitch)
		{
			if (!(seatSwitch is ISeatPinConfig) && _encapsulatedConfig is ISeatPinConfig) {
				TakeNewConfig(new EncapsulatedSeatConfig(this));
			} else if (seatSwitch is ISeatPinConfig && !(_encapsulatedConfig is ISeatPinConfig)) {
				TakeNewConfig(new SeatPinConfig(this));
			}
			_encapsulatedConfig.Merge(seatSwitch);
		}

		public void LoadXml(XmlElement element)
		{
			// A SourceConfig or PinConfig element picks the config type. Any other element name
			// keeps the current config and passes the element to it.
			if (element.LocalName == "SourceConfig" && _encapsulatedConfig is ISeatPinConfig) {
				TakeNewConfig(new EncapsulatedSeatConfig(this));
			} else if (element.LocalName == "PinConfig" && !(_encapsulatedConfig is ISeatPinConfig)) {
				TakeNewConfig(new SeatPinConfig(this));
			}
			_encapsulatedConfig.LoadXml(element);
		}

		/// <summary>
		/// Resets to a fresh plain config with no source and hides the view. Changed fires for the
		/// swap before Source is set.
		/// </summary>
		public void Clear()
		{
			TakeNewConfig(new EncapsulatedSeatConfig(this));
			_encapsulatedConfig.Source = SeatSource.NONE;
			Visible = false;
		}

		public XmlElement GetXml(XmlDocument document)
		{
			return _encapsulatedConfig.GetXml(document);
		}

		#region ISwitch<SeatSource> Members

		public SeatSource Source
		{
			get { return _encapsulatedConfig.Source; }
		}

		#endregion
	}
}

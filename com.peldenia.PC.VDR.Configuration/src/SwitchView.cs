/*
 * Presents one switch config in a small control and keeps the view and the config in step. The
 * view holds one config object at a time and swaps it in TakeNewConfig, which moves the event
 * subscriptions to the new object. The config itself calls TakeNewConfig when a source needs the
 * other type. Config events come back out as Changed and Changing with the view as sender, and
 * OnPaint rebuilds the labels from whichever config is current.
 */
namespace com.peldenia.PC.VDR.Configuration
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml;
  using com.peldenia.PC.VDR.Configuration.Properties;

  /// <summary>
  /// This acts as the presenter for the underlying switch configuration object, 
  /// which does most of the interesting work.
  /// </summary>
  public partial class SwitchView : UserControl, IXmlElement, SeatsView.ISwitchView
  {
    /// <summary>
    /// Replaced only through TakeNewConfig, so the view's handlers stay attached to one object at a
    /// time.
    /// </summary>
    EncapsulatedSwitchConfig _encapsulatedConfig;
    bool _isSelected;
    private string _pinName = String.Empty;
    public SwitchView()
    {
      InitializeComponent();

      // Built while _encapsulatedConfig is still null, so its constructor has nothing to copy, and
      // its source starts at default(SwitchSource).
      _encapsulatedConfig = new EncapsulatedSwitchConfig(this);
      _encapsulatedConfig.ConfigChanged += EncapsulatedConfig_ConfigChanged;
      _encapsulatedConfig.ConfigChanging += EncapsulatedConfig_ConfigChanging;
      GotFocus += SwitchView_GotFocus;
      _detailPanel.Click += _detailPanel_Click;
      _tableLayoutPanel.Click += _tableLayoutPanel_Click;
    }

    public void SetUnavailableSources(IList<object> sources)
    {
      _encapsulatedConfig.SetUnavailableSources(sources);
    }

    public string SwitchName
    {
      get { return _switchLabel.Text; }
      set { _switchLabel.Text = value; }
    }
    public string PinName
    {
      get { return _pinName; }
      set { _pinName = value; }
    }

    /// <summary>
    /// Passes the question on with the view as sender, and with no subscriber the change is
    /// allowed.
    /// </summary>
    bool EncapsulatedConfig_ConfigChanging(EncapsulatedSwitchConfig sender, string property, object value)
    {
      return Changing == null || Changing(this, property, value);
    }

    public void TakeNewConfig(EncapsulatedSwitchConfig config)
    {
      // Unsubscribing first stops a replaced config from raising the view's events later. Changed
      // is raised here for the swap, without an Invalidate.
      _encapsulatedConfig.ConfigChanged -= EncapsulatedConfig_ConfigChanged;
      _encapsulatedConfig.ConfigChanging -= EncapsulatedConfig_ConfigChanging;


      _encapsulatedConfig = config;
      _encapsulatedConfig.ConfigChanged += EncapsulatedConfig_ConfigChanged;
      _encapsulatedConfig.ConfigChanging += EncapsulatedConfig_ConfigChanging;

      if (Changed != null) Changed(this);
    }

    void EncapsulatedConfig_ConfigChanged(EncapsulatedSwitchConfig obj)
    {
      if (Changed != null) Changed(this);
      Invalidate();
    }

    #region ISwitchConfig Members

    /// <summary>
    /// Returns the configuration of the underlying switch, which fulfils the
    /// ISwitch(SwitchSource) interface. 
    /// </summary>
    public EncapsulatedSwitchConfig EncapsulatedSwitchConfig
    {
      get
      {
        return _encapsulatedConfig;
      }
    }

    #endregion

    void SwitchView_GotFocus(object sender, EventArgs e)
    {
        // Acts only while the view is unselected, and setting IsSelected raises Selected and
        // repaints.
        if (!IsSelected)
        {
            Select();
            IsSelected = true;
        }
    }

    /// <summary>
    /// Indicates whether or not this view is selected. This controls whether
    /// a border is drawn around the view, which indicates it has the mouse focus
    /// or selection focus (e.g. last clicked). 
    /// </summary>
    public bool IsSelected
    {
      get
      {
        return _isSelected;
      }
      set
      {
        // Selected fires only when the value is set to true, while clearing it only repaints.
        _isSelected = value;
        if (value && Selected != null) Selected(this);
        Invalidate();
      }
    }

    /// <summary>
    /// Loaded once and shared by all views.
    /// </summary>
    static Image _BATTERY = Resources.battery;
    static Image _GROUND = Resources.ground;
    static Image _GROUND_OR_BATTERY = Resources.ground_or_battery;

    protected override void OnPaint(PaintEventArgs e)
    {
      // A pin config with a source other than NONE shows its normal mode text and polarity image,
      // and every other case shows only the source name.
      if (_encapsulatedConfig is SwitchPinConfig && Source != SwitchSource.NONE)
      {
        _sourceLabel.Visible = false;
        _normalLabel.Visible = true;
        _polarityBox.Visible = true;
        _normalLabel.Text = ((SwitchPinConfig)_encapsulatedConfig).Normal.ToString();
        _polarityBox.Image = GetPolarityImage(((SwitchPinConfig)_encapsulatedConfig).Polarity);
      }
      else
      {
        _sourceLabel.Visible = true;
        _normalLabel.Visible = false;
        _polarityBox.Visible = false;
        _sourceLabel.Text = _encapsulatedConfig.Source.ToString();
      }

      // The designer's fixed border is dropped. A border is drawn only while the Selectable style
      // is set, blue inset when selected and light gray outset otherwise.
      BorderStyle = BorderStyle.None;
      if (GetStyle(ControlStyles.Selectable))
      {
        if (IsSelected)
        {
          ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Blue, ButtonBorderStyle.Inset);
        }
        else
        {
          ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.LightGray, ButtonBorderStyle.Outset);
        }
      }
      base.OnPaint(e);
    }

    /// <summary>
    /// This event fires when this view is selected (such as by clicking on it). 
    /// </summary>
    public event Action<SeatsView.ISwitchView> Selected;

    private void SwitchView_Load(object sender, EventArgs e)
    {
      SetStyle(ControlStyles.Selectable, true);
    }

    /// <summary>
    /// Determines whether the view is able to gain focus (ie, you can't click it) or not. 
    /// </summary>
    public bool IsReadOnly
    {
      get
      {
        return !GetStyle(ControlStyles.Selectable);
      }
      set
      {
        SetStyle(ControlStyles.Selectable, !value);
        Invalidate();
      }
    }

    private Image GetPolarityImage(Polarity value)
    {
      // BATTERY and GROUND have their own images, while GROUND_OR_BATTERY and any other value use
      // the combined image.
      switch (value)
      {
        case Polarity.BATTERY:
          return _BATTERY;
        case Polarity.GROUND:
          return _GROUND;

      }
      return _GROUND_OR_BATTERY;
    }

    #region ISwitchConfig Members

    public event Action<SeatsView.ISwitchView> Changed;
    public event Func<SeatsView.ISwitchView, string, object, bool> Changing;

    #endregion

/// <summary>
/// Child controls receive the clicks, so each of these handlers moves focus to the view, which
/// leads to SwitchView_GotFocus.
/// </summary>
private void _sourceLabel_Click(object sender, EventArgs e)
{
  this.Focus();
}

private void _normalLabel_Click(object sender, EventArgs e)
{
  this.Focus();
}

private void _polarityBox_Click(object sender, EventArgs e)
{
  this.Focus();
}

private void _detailPanel_Click(object sender, EventArgs e)
{
  this.Focus();
}

private void _switchLabel_Click(object sender, EventArgs e)
{
  this.Focus();
}

private void _tableLayoutPanel_Click(object sender, EventArgs e)
{
  this.Focus();
}

    #region ISwitchConfig<SwitchSource> Members




    public void Merge(ISwitch<SwitchSource> seatSwitch)
    {
      // The config type is first matched to the incoming switch, and then the config copies its
      // values. For example, merging a plain config with source VMUX into a view that holds a
      // SwitchPinConfig swaps in a plain config and then sets VMUX. SetSource can still swap again
      // if the source does not fit the type.
      if (!(seatSwitch is ISwitchPinConfig) && _encapsulatedConfig is ISwitchPinConfig)
      {
        TakeNewConfig(new EncapsulatedSwitchConfig(this));     
      }
      else if (seatSwitch is ISwitchPinConfig && !(_encapsulatedConfig is ISwitchPinConfig))
      {
        TakeNewConfig(new SwitchPinConfig(this));
      }
      _encapsulatedConfig.Merge(seatSwitch);
    }

    #endregion

    #region IXmlElement Members

    public void LoadXml(XmlElement element)
    {
      // SourceConfig requires a plain config and PinConfig a pin config, while any other element
      // name loads into the current type.
      if (element.LocalName == "SourceConfig" && _encapsulatedConfig is ISwitchPinConfig)
      {
        TakeNewConfig(new EncapsulatedSwitchConfig(this));
      }
      else if (element.LocalName == "PinConfig" && !(_encapsulatedConfig is ISwitchPinConfig))
      {
        TakeNewConfig(new SwitchPinConfig(this));
      }
      _encapsulatedConfig.LoadXml(element);
    }

    public void Clear()
    {
      TakeNewConfig(new EncapsulatedSwitchConfig(this));     
      // The new config already holds default(SwitchSource), so the setter's equality check returns
      // at once and raises no events.
      _encapsulatedConfig.Source = default(SwitchSource);
      Visible = false;
    }
    public XmlElement GetXml(XmlDocument document)
    {
      return _encapsulatedConfig.GetXml(document);
    }

    #endregion






    #region ISwitch<SwitchSource> Members

    public SwitchSource Source
    {
      get { return _encapsulatedConfig.Source; }
    }

    #endregion
  }
}

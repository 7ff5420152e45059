/*
 * Holds the settings of one switch for a SwitchView, which shows them in a property grid and
 * stores them as XML. The base type keeps only the signal source, and the pin type adds polarity
 * and normal mode. A source change can make a config replace itself: SetSource builds the other
 * type, hands it to the parent view through TakeNewConfig and writes the source into it. After any
 * source change, callers must reread the parent's EncapsulatedSwitchConfig rather than keep the
 * old reference.
 */
namespace com.peldenia.PC.VDR.Configuration
{
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using System.ComponentModel;
    using com.peldenia.PC.Util.ComponentModel;


    public class EncapsulatedSwitchConfig : FormatableTypeDescriptor, ISwitch<SwitchSource>, IXmlElement
    {
        /// <summary>
        /// The owning view, which supplies names for FormatArgs and receives the replacement object
        /// when the source needs the other type.
        /// </summary>
        SwitchView _parent;
        public EncapsulatedSwitchConfig(SwitchView parent)
        {
            _parent = parent;
            // A replacement config takes over the disallowed values of the config it replaces.
            // When the view builds its very first config, this property is still null, so nothing
            // is copied.
            if (parent.EncapsulatedSwitchConfig != null) DisallowedPropertyValues = parent.EncapsulatedSwitchConfig.DisallowedPropertyValues;
        }

        public void SetUnavailableSources(IList<object> sources)
        {
            if (sources != null)
            {
                // Each item is unboxed to SwitchSource, so the list may hold only boxed
                // SwitchSource values. A listed current source is reset through the Source setter,
                // which can be vetoed and can swap the config.
                foreach (var item in sources)
                {
                    if (_source == (SwitchSource)item) 
                    {
                        Source = default(SwitchSource);                      
                    }
                }
            }
            
            // A null list is stored as the Source entry unchanged, on the parent's live config,
            // which the fallback above may have replaced.
            _parent.EncapsulatedSwitchConfig.DisallowedPropertyValues = new Dictionary<string, IList<object>>  { { "Source", sources } };
        }

        SwitchSource _source;
        /// <summary>
        /// Arguments are positional: indexes 0 and 2 both hold the switch name and index 1 the pin
        /// name, and the {2} text in SwitchPinConfig's attributes matches index 2.
        /// </summary>
        protected override object[] FormatArgs
        {
            get
            {
                return new object[] { _parent.SwitchName, _parent.PinName,_parent.SwitchName };
            }
        }
        [DisplayName("Signal Source")]
        [Category("Switch Configuration")]
        [Description("Set the method through which to recieve switch events.")]
        [TypeConverter(typeof(EnumValueConverter))]
        public virtual SwitchSource Source
        {
            get { return _source; }
            set
            {
                // An equal value returns early with no events, and a false from a ConfigChanging
                // handler leaves the source unchanged.
                if (value != _source)
                {
                    if (!OnConfigChanging(this, "Source", value)) return;
                    SetSource(value);

                }
            }
        }

        /// <summary>
        /// Skips both the equality check and the ConfigChanging veto, so sources applied by LoadXml
        /// and Merge are never vetoed.
        /// </summary>
        private void SetSource(SwitchSource value)
        {
            // NONE, VMUX and CAN carry no polarity or normal mode, so they
            // need a plain EncapsulatedSwitchConfig; every other source needs a SwitchPinConfig. A
            // mismatch swaps the config object in the parent instead of setting _source here.
            if (value == SwitchSource.NONE || value == SwitchSource.VMUX || value == SwitchSource.CAN)
            {
                // This source doesn't support polarity/normal, replace
                if (this is SwitchPinConfig)
                {
                    // The replacement is built before the swap, so it copies this object's
                    // disallowed values, and TakeNewConfig subscribes the view to it. Its _source
                    // is written directly, past its setter, and the ConfigChanged it raises
                    // reaches the view with this old object as caller. A SwitchPinConfig made on
                    // the other branch starts with GROUND_OR_BATTERY and the default NormalMode.
                    _parent.TakeNewConfig(new EncapsulatedSwitchConfig(_parent));
                    _parent.EncapsulatedSwitchConfig._source = value;
                    _parent.EncapsulatedSwitchConfig.OnConfigChanged(this);
                    return;
                }
                else
                {                   
                    _source = value;
                }
            }
            else
            {
                // This source DOES support polarity/normal, replace
                if (!(this is SwitchPinConfig))
                {
                    _parent.TakeNewConfig(new SwitchPinConfig(_parent));
                    _parent.EncapsulatedSwitchConfig._source = value;
                    _parent.EncapsulatedSwitchConfig.OnConfigChanged(this);
                    return;
                }
                else
                {
                    _source = value;
                }

            }
            OnConfigChanged(this);
        }

        /// <summary>
        /// Takes over the source of the given switch.
        /// </summary>      
        public virtual void Merge(ISwitch<SwitchSource> seatSwitch)
        {
            SetSource(seatSwitch.Source);
        }

        #region INotifyChanged Members

        public event Action<EncapsulatedSwitchConfig> ConfigChanged;


        protected void OnConfigChanged(EncapsulatedSwitchConfig caller)
        {
            if (ConfigChanged != null)
                ConfigChanged(caller);
        }

        #endregion

        #region INotifyChanging Members

        public event Func<EncapsulatedSwitchConfig, string, object, bool> ConfigChanging;

        /// <summary>
        /// With no subscriber the change is allowed. With several subscribers, the multicast Func
        /// returns only the last handler's result.
        /// </summary>
        protected bool OnConfigChanging(EncapsulatedSwitchConfig caller, string property, object value)
        {
            return ConfigChanging == null || ConfigChanging(caller, property, value);
        }

        #endregion

        #region IXmlElement Members

        public virtual void LoadXml(XmlElement element)
        {
            // Only Source children are read and all other children are ignored. Enum.Parse throws
            // ArgumentException for text that names no SwitchSource.
            foreach (XmlNode subNode in element.ChildNodes)
            {
                switch (subNode.LocalName)
                {
                    case "Source":
                        SetSource((SwitchSource)Enum.Parse(typeof(SwitchSource), subNode.InnerText));
                        break;
                }
            }
        }

        public virtual XmlElement GetXml(XmlDocument document)
        {
            // SwitchView.LoadXml uses the element name to choose the config type, for example
            // SourceConfig holding a single Source child with the text VMUX.
            var config = document.CreateElement("SourceConfig");
            GetXmlElements(config, document);
            return config;
        }

        public virtual void GetXmlElements(XmlElement element, XmlDocument document)
        {
            var node = document.CreateElement("Source");
            node.InnerText = Source.ToString();
            element.AppendChild(node);
        }

        #endregion
    }

    public class SwitchPinConfig : EncapsulatedSwitchConfig, ISwitchPinConfig
    {
    
        NormalMode _normal;
        public SwitchPinConfig(SwitchView parent) : base(parent)
        {
    
        }
        public override SwitchSource Source {
            get
            {
                return base.Source;
            }
            set
            {
                base.Source = value;
            }
        }

        Polarity _polarity = Polarity.GROUND_OR_BATTERY;

        [DisplayName("Polarity")]
        [Category("{2} Configuration")]
        [Description("Set the electrical condition that places the {2} switch in a closed state.")]
        [TypeConverter(typeof(EnumValueConverter))]
        public Polarity Polarity
        {
            get { return _polarity; }
            set
            {
                // Both pin setters skip equal values and let ConfigChanging veto the change before
                // they store it and raise ConfigChanged.
                if(_polarity != value)
                if (OnConfigChanging(this,"Polarity",value))
                {
                    _polarity = value;
                    OnConfigChanged(this);
                }
            }
        }


        /// <summary>
        /// This indicates whether a switch is in a opening circuit condition (NO) or closing circuit condition (NC)
        /// when it is in the "off" state (when no switch signal is applied to it)
        /// </summary>
        [Description("Set the type of the {2} switch.")]
        [TypeConverter(typeof(EnumValueConverter))]
        [DisplayName("Switch Type")]
        [Category("{2} Configuration")]
        public NormalMode Normal
        {
            get
            {
                    return _normal;
            }
            set
            {
                if (_normal != value)
                    if (OnConfigChanging(this, "Normal", value))
                    {
                        _normal = value;
                        OnConfigChanged(this);
                    }
            }
        }



        public override void Merge(ISwitch<SwitchSource> switchVal)
        {
            // The source is copied first and cannot be vetoed. Normal and Polarity then go through
            // their setters, so each one can be vetoed and each raises ConfigChanged. A plain
            // incoming switch contributes only its source.
            base.Merge(switchVal);
            if (switchVal is ISwitchPinConfig)
            {
                Normal = ((ISwitchPinConfig) switchVal).Normal;
                Polarity = ((ISwitchPinConfig) switchVal).Polarity;
            }
        }

        #region IXmlElement Members

        public override void LoadXml(XmlElement element)
        {
            // Polarity and Normal are applied before the base reads Source. If that source is
            // NONE, VMUX or CAN, the base swaps in a plain config, and the pin values just set are
            // not carried over.
            foreach (XmlNode subNode in element.ChildNodes)
            {
                switch (subNode.LocalName)
                {
                    case "Polarity":
                        Polarity = (Polarity)Enum.Parse(typeof(Polarity), subNode.InnerText);
                        break;
                    case "Normal":
                        Normal = (NormalMode)Enum.Parse(typeof(NormalMode), subNode.InnerText);
                        break;
                }
            }
            base.LoadXml(element);
        }

        public override XmlElement GetXml(XmlDocument document)
        {
            // The children are written in the order Source, Polarity, Normal, with the base
            // element first.
            var config = document.CreateElement("PinConfig");
            GetXmlElements(config, document);
            return config;
        }

        public override void GetXmlElements(XmlElement element, XmlDocument document)
        {
            base.GetXmlElements(element, document);
            var node = document.CreateElement("Polarity");
            node.InnerText = Polarity.ToString();
            element.AppendChild(node);

            node = document.CreateElement("Normal");
            node.InnerText = Normal.ToString();
            element.AppendChild(node);
        }

        #endregion
    }
}

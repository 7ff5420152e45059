using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

using com.peldenia.PC.Util.ComponentModel;

namespace com.peldenia.PC.VDR.Configuration
{
	/// <summary>
	/// Settings for a seat whose source needs no pin data. When the source changes to one that
	/// does, it hands the parent a SeatPinConfig to take its place.
	/// </summary>
	public class EncapsulatedSeatConfig : FormatableTypeDescriptor, ISwitch<SeatSource>, IXmlElement
	{
		private SeatView _parent;
		private SeatSource _source;

		public EncapsulatedSeatConfig( SeatView parent )
		{
			_parent = parent;

			// Copy parent data
			if( parent.EncapsulatedSeatConfig != null ) {
				// Keeps the disallowed sources of the config being replaced, so a swapped-in
				// config has the same restrictions.
				DisallowedPropertyValues = parent.EncapsulatedSeatConfig.DisallowedPropertyValues;
			}
		}

		public void SetUnavailableSources( IList<object> sources )
		{
			if( sources != null ) {
				foreach( object source in sources ) {
					// If the current source becomes unavailable, the seat falls back to NONE
					// before the new list is stored.
					if( _source == (SeatSource)source ) {
						Source = SeatSource.NONE;
					}
				}
			}

			// A null list is stored as given; SetSource checks for null before it uses the list. It
			// goes to the parent's live config, which the fallback above may have replaced.
			_parent.EncapsulatedSeatConfig.DisallowedPropertyValues = new Dictionary<string, IList<object>>() { { "Source", sources } };
		}

		protected override object[] FormatArgs
		{
			get { return new object[] { string.Format( "Seat {0}", _parent.CommandIdentifier ) }; }
		}

		[Category("Seat Configuration"), DisplayName("Signal Source"), TypeConverter( typeof( EnumValueConverter ) )]
		[Description("Set the method through which to recieve switch events.")]
		public virtual SeatSource Source
		{
			get { return _source; }
			set {
				if( value != _source ) {
					if( !OnConfigChanging( this, "Source", value ) ) {
						// Revert value
						return;
					}

					SetSource( value );				
				}
			}
		}

		private void SetSource( SeatSource value )
		{
			// A disallowed source is replaced by NONE, so the stored source can differ from the
			// one requested.
			if( DisallowedPropertyValues.Count > 0 && DisallowedPropertyValues[ "Source" ] != null && DisallowedPropertyValues[ "Source" ].Contains( value ) ) {
				value = SeatSource.NONE;
			}

			// NONE, VMUX and CAN need no pin settings; every other source needs a
			// SeatPinConfig.
			if( value == SeatSource.NONE || value == SeatSource.VMUX || value == SeatSource.CAN ) {
				if( this is SeatPinConfig ) {
					// If all configurations are of the type EncapsulatedSeatConfig, detach seat pin config and don't initialize with pin info.
					_parent.TakeNewConfig( new EncapsulatedSeatConfig( _parent ) );

					// Transfer Source property
					_parent.EncapsulatedSeatConfig._source = value;

					// Push button signal
					_parent.EncapsulatedSeatConfig.OnConfigChanged( this );
					// After TakeNewConfig the parent holds the new object. The source goes
					// straight into its field, so the veto and disallowed checks are not run a
					// second time. This replaced object raises no further event.
					return;
				} else {
					// Otherwise set source normally
					_source = value;
				}
			} else {
				// The same swap as above, in the opposite direction: a source that needs pin data.
				if( !( this is SeatPinConfig ) ) {
					// If new source dictates a seat pin configuration, send new configuration upstream and fetch the encapsulating configuration
					_parent.TakeNewConfig( new SeatPinConfig( _parent ) );

					// Transfer Source property
					_parent.EncapsulatedSeatConfig._source = value;

					// Push button signal
					_parent.EncapsulatedSeatConfig.OnConfigChanged( this );
					return;
				} else {
					// Otherwise set source normally
					_source = value;
				}
			}

			// Push config changed
			OnConfigChanged( this );
		}

		/// <summary>
		/// Merge skips the ConfigChanging veto. It still applies the disallowed list and can
		/// replace this config on the parent.
		/// </summary>
		public virtual void Merge( ISwitch<SeatSource> seatSwitch )
		{	
			// Set source using the same rules as above
			SetSource( seatSwitch.Source );
		}

		public event Action<EncapsulatedSeatConfig> ConfigChanged;
		protected void OnConfigChanged( EncapsulatedSeatConfig caller )
		{
			if( ConfigChanged != null ) { ConfigChanged( caller ); }
		}

		public event Func<EncapsulatedSeatConfig, string, object, bool> ConfigChanging;
		protected bool OnConfigChanging( EncapsulatedSeatConfig caller, string property, object value )
		{
			// With no subscriber, every change is allowed.
			return ConfigChanging == null || ConfigChanging( caller, property, value );
		}

		public virtual void LoadXml( XmlElement element )
		{
			foreach( XmlNode node in element.ChildNodes ) {
				switch( node.LocalName ) {
					case "Source":
						// Enum.Parse throws when the text is not a SeatSource name.
						SetSource( (SeatSource)Enum.Parse( typeof( SeatSource ), node.InnerText ) );
						break;
				}
			}
		}

		public virtual XmlElement GetXml( XmlDocument document )
		{
			XmlElement xRtn = document.CreateElement( "SourceConfig" );

			GetXmlElements( xRtn, document );

			return xRtn;
		}

		public virtual void GetXmlElements( XmlElement element, XmlDocument document )
		{
			XmlElement xSource = document.CreateElement( "Source" );
			xSource.InnerText = Source.ToString();
			element.AppendChild( xSource );
		}
	}
}

/*
 * Extends the seat source configuration with a polarity and a switch type for the seat belt switch
 * and for the seat occupied switch. Each of the four setters asks ConfigChanging first and raises
 * ConfigChanged after storing a new value. Merge and LoadXml pass the source through the base
 * class rules. Those rules can swap this object for a plain EncapsulatedSeatConfig on the parent
 * when the source needs no pins.
 */
using System;
using System.ComponentModel;
using System.Xml;

using com.peldenia.PC.Util.ComponentModel;

namespace com.peldenia.PC.VDR.Configuration
{
	public class SeatPinConfig : EncapsulatedSeatConfig, ISeatPinConfig
	{
		/// <summary>
		/// Both polarities start at NO_TRANSITION until they are loaded or set.
		/// </summary>
		private Polarity _beltPolarity = Polarity.NO_TRANSITION;
		private Polarity _occupiedPolarity = Polarity.NO_TRANSITION;

		/// <summary>
		/// The switch types have no initializer, so they start at NormalMode's default value.
		/// </summary>
		private NormalMode _beltNormal;
		private NormalMode _occupiedNormal;

		public SeatPinConfig( SeatView parent ) : base( parent ) { }

		public override SeatSource Source
		{
			get
			{
				return base.Source;
			}
			set
			{
				base.Source = value;
			}
		}

		[Category("Seat Belt Configuration"), DisplayName("Belted Polarity"), TypeConverter( typeof( EnumValueConverter ) )]
		[Description("Set the electrical condition that places the \"Seat Belt\" switch in a closed state.")]
		public Polarity BeltPolarity
		{
			get { return _beltPolarity; }
			set {
				// Setting the current value again does nothing; if ConfigChanging returns false,
				// the field keeps its old value and no change event is raised. The other three
				// setters follow the same steps.
				if( _beltPolarity != value ) {
					if( OnConfigChanging( this, "BeltPolarity", value ) ) {
						_beltPolarity = value;

						OnConfigChanged( this );
					}
				}
			}
		}

		[Category("Seat Belt Configuration"), DisplayName("Belted Switch Type"), TypeConverter( typeof( EnumValueConverter ) )]
		[Description("Set the type of the \"Beat Belt\" switch.")]
		public NormalMode BeltNormal
		{
			get { return _beltNormal; }
			set {
				if( _beltNormal != value ) {
					if( OnConfigChanging( this, "BeltNormal", value ) ) {
						_beltNormal = value;

						OnConfigChanged( this );
					}
				}
			}
		}

		[Category("Seat Occupied Configuration"), DisplayName("Occupied Polarity"), TypeConverter( typeof( EnumValueConverter ) )]
		[Description("Set the electrical condition that places the \"Seat Occupied\" switch in a closed state.")]
		public Polarity OccupiedPolarity
		{
			get { return _occupiedPolarity; }
			set {
				if( _occupiedPolarity != value ) {
					if( OnConfigChanging( this, "OccupiedPolarity", value ) ) {
						_occupiedPolarity = value;

						OnConfigChanged( this );
					}
				}
			}
		}

		[Category("Seat Occupied Configuration"), DisplayName("Occupied Switch Type"), TypeConverter( typeof( EnumValueConverter ) )]
		[Description("Set the type of the \"Seat Occupied\" switch.")]
		public NormalMode OccupiedNormal
		{
			get { return _occupiedNormal; }
			set {
				if( _occupiedNormal != value ) {
					if( OnConfigChanging( this, "OccupiedNormal", value ) ) {
						_occupiedNormal = value;

						OnConfigChanged( this );
					}
				}
			}
		}

		public override void Merge( ISwitch<SeatSource> seatSwitch )
		{
			// The base applies the other switch's source, turning a disallowed one into NONE. For
			// NONE, VMUX or CAN the parent receives a new EncapsulatedSeatConfig, and the pin
			// values below are still written to this instance.
			base.Merge( seatSwitch );

			// Pin settings are copied only from another pin configuration; each goes through its
			// setter, so each changed value raises its own ConfigChanged.
			if( seatSwitch is ISeatPinConfig ) {
				BeltNormal = ( (ISeatPinConfig)seatSwitch ).BeltNormal;
				BeltPolarity = ( (ISeatPinConfig)seatSwitch ).BeltPolarity;
				OccupiedNormal = ( (ISeatPinConfig)seatSwitch ).OccupiedNormal;
				OccupiedPolarity = ( (ISeatPinConfig)seatSwitch ).OccupiedPolarity;
			}
		}

		public override void LoadXml( XmlElement element )
		{
			// Names not listed here, including Source, are skipped in this loop; Enum.Parse throws
			// on text that is not a member name.
			foreach( XmlNode node in element.ChildNodes ) {
				switch( node.LocalName ) {
					case "BeltPolarity":
						BeltPolarity = (Polarity)Enum.Parse( typeof( Polarity ), node.InnerText );
						break;
					case "OccupiedPolarity":
						OccupiedPolarity = (Polarity)Enum.Parse( typeof( Polarity ), node.InnerText );
						break;
					case "BeltNormal":
						BeltNormal = (NormalMode)Enum.Parse( typeof( NormalMode ), node.InnerText );
						break;
					case "OccupiedNormal":
						OccupiedNormal = (NormalMode)Enum.Parse( typeof( NormalMode ), node.InnerText );
						break;
				}
			}

			// The source is read last, so the pin values are already stored on this instance when
			// a pinless source makes the parent take a new config.
			base.LoadXml( element );
		}

		public override XmlElement GetXml( XmlDocument document )
		{
			XmlElement xRtn = document.CreateElement( "PinConfig" );

			GetXmlElements( xRtn, document );

			return xRtn;
		}

		/// <summary>
		/// The base writes Source first, then the four pin values follow; LoadXml matches children
		/// by name, so their order does not matter when reading back.
		/// </summary>
		public override void GetXmlElements( XmlElement element, XmlDocument document )
		{
			base.GetXmlElements( element, document );

			XmlElement xBeltPolarity = document.CreateElement( "BeltPolarity" );
			xBeltPolarity.InnerText = BeltPolarity.ToString();
			element.AppendChild( xBeltPolarity );

			XmlElement xOccupiedPolarity = document.CreateElement( "OccupiedPolarity" );
			xOccupiedPolarity.InnerText = OccupiedPolarity.ToString();
			element.AppendChild( xOccupiedPolarity );

			XmlElement xBeltNormal = document.CreateElement( "BeltNormal" );
			xBeltNormal.InnerText = BeltNormal.ToString();
			element.AppendChild( xBeltNormal );

			XmlElement xOccupiedNormal = document.CreateElement( "OccupiedNormal" );
			xOccupiedNormal.InnerText = OccupiedNormal.ToString();
			element.AppendChild( xOccupiedNormal );
		}
	}
}

/*
 * Defines the vehicle configuration tree and the enums that describe how switches are wired. A
 * vehicle config holds a friendly name and a switch set, which splits switches into seats and
 * others. Each level declares a Merge that takes a peer of the same interface, so merging can go
 * from vehicle to switch set to single switch. Some Description texts hold format placeholders
 * such as {0} and {1}.
 */
using System.Collections.Generic;
using System.ComponentModel;
using com.peldenia.PC.VDR.Resources;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Configuration
{
    public interface IVehicleConfig
    {
        string FriendlyName
        {
            get;
        }

        IVehicleSwitches VehicleSwitches
        {
            get;
        }

        void Merge(IVehicleConfig config);
    }

    public interface IVehicleSwitches
    {
        IEnumerable<ISwitch<SwitchSource>> Other
        {
            get;
        }

		IEnumerable<ISwitch<SeatSource>> Seats
        {
            get;
        }

        void Merge(IVehicleSwitches switches);
    }

    /// <summary>
    /// This empty base interface lets switches of either source enum be held through one type.
    /// </summary>
    public interface ISwitch
    {
    }

    public interface ISwitch<S> : ISwitch
    {
        S Source
        {
            get;
        }

        void Merge(ISwitch<S> seatSwitch);
    }

	public enum SeatSource
	{
		[Description("None")]
		NONE = 0,
		[Description("V-MUX {0}")]
		VMUX = 1,
		/// <summary>
		/// CAN is the only SeatSource member with no Description attribute.
		/// </summary>
		CAN = 2,
		/// <summary>
		/// In each pin pair the two numbers add up to 13, for example B1 with B12 and B6 with B7.
		/// </summary>
		[Description("Pins B1 & B12")]
		B1_B12 = 3,
		[Description("Pins B2 & B11")]
		B2_B11 = 4,
		[Description("Pins B3 & B10")]
        B3_B10 = 5,
		[Description("Pins B4 & B9")]
		B4_B9 = 6,
		[Description("Pins B5 & B8")]
		B5_B8 = 7,
		[Description("Pins B6 & B7")]
		B6_B7 = 8
	}
	
	public enum SwitchSource
	{
		[Description("None")]
		NONE = 0,
		[Description("V-MUX {0}")]
		VMUX = 1,
		[Description("SAE J1939")]
		CAN = 2,
		[Description("Pin {1}")]
		PIN = 3,
		[Description("All")]
		ALL = 4
	}
	
    public enum NormalMode : byte
    {
        [Description("Normally Open")]
        NO = 0,
        [Description("Normally Closed")]
        NC = 1
    }
    
    public enum Polarity : byte
    {
		/// <summary>
		/// 0, the default(Polarity), is a pin whose polarity is not set yet.
		/// </summary>
		[Description("No Transition")]
        NO_TRANSITION = 0,
		[Description("Ground")]
        GROUND = 1,
		[Description("Battery")]
        BATTERY = 2,
		[Description("Ground or Battery")]
        GROUND_OR_BATTERY = 3
    }
}

/*
 * Declares read-only settings for switches wired to pins: a plain switch has one normal mode and
 * polarity, while a seat has separate ones for belt and occupancy.
 */
using com.peldenia.PC.Util;
using com.peldenia.PC.VDR.Resources;
namespace com.peldenia.PC.VDR.Configuration
{
	public interface ISwitchPinConfig : ISwitch<SwitchSource>
	{
		NormalMode Normal
		{
			get;
		}

		Polarity Polarity
		{
			get;
		}
	}

	public interface ISeatPinConfig : ISwitch<SeatSource>
	{
		NormalMode BeltNormal
		{
			get;
		}

		Polarity BeltPolarity
		{
			get;
		}

		NormalMode OccupiedNormal
		{
			get;
		}

		Polarity OccupiedPolarity
		{
			get;
		}
	}
}

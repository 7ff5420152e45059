/*
 * Supplies display text and chart colors for MsgID values through a shared singleton built on
 * LRDescription<MsgID>. GetDescription reads the singleton's text, and its full-name form puts a
 * seat prefix on seats and adds the speed unit label to VSPEED. GetColor looks up a color by
 * member name in the private colorMap. If the name is not found, it matches the string against
 * descriptions without regard to case and maps it back to a MsgID. It returns Color.Empty when
 * nothing matches.
 */
using System.Collections.Generic;
using System;
using com.peldenia.PC.VDR.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace com.peldenia.PC.VDR
{

	public class MessageID : LRDescription<MsgID>
	{
		public static MessageID Singleton = new MessageID();

		/// <summary>
		/// IsSeat tests a range, which works because the seat ids 48 through 61 are contiguous in
		/// MsgID.
		/// </summary>
		public const MsgID FIRST_SEAT = MsgID.SEAT_STATE_00;
		public const MsgID LAST_SEAT = MsgID.SEAT_STATE_13;
		public const float MAX_SPEED = 250.996f;
		public const float MAX_RPM = 8031.875f;

		

		public static string GetDescription(MsgID value)
		{
			return Singleton[value];
		}

		public static string GetDescription(MsgID value, bool fullName)
		{
			if (fullName)
			{
				if (IsSeat(value))
				{
					return Strings.Seat + " " + Singleton[value];
				}
				else if (value == MsgID.VSPEED)
				{
					return Strings.VSPEED + " (" + VDRecordBase.UnitLabelSpeed + ")";
				}
				else
				{
					return GetDescription(value);
				}
			}
			else
			{
				return GetDescription(value);
			}
		}

        public static string GetDescription(MsgID value, string truckSerialNum)
        {
            return GetDescription(value, true);
        }

		//Colors of MsgID
		enum colorMap : uint
		{
			ABS = 4283236352,
			ACCELERATION = 4283339807,
			DECELERATION = 4287897375,
			EMASTER = 4294921472,
			ENGINERPM = 4280244372,
			PARKBRAKE = 4290538657,
			SERVICEBRAKE = 4294901760,
			THROTTLE = 4284380300,
			VSPEED = 4294953984,
			SEAT_STATE_00 = 4278198169,
			SEAT_STATE_01 = 4281204889,
			SEAT_STATE_02 = 4286185625,
			SEAT_STATE_03 = 4288217195,
			SEAT_STATE_04 = 4278217625,
			SEAT_STATE_05 = 4278201302,
			SEAT_STATE_06 = 4279518207,
			SEAT_STATE_07 = 4288217119,
			SEAT_STATE_08 = 4278229370,
			SEAT_STATE_09 = 4294955028,
			SEAT_STATE_10 = 4292258560,
			SEAT_STATE_11 = 4288228864,
			SEAT_STATE_12 = 4278229294,
			SEAT_STATE_13 = 4280260864,
			SEAT_STATE_14 = 4285241600,
			SEAT_STATE_15 = 4288248320,

		}

		public static Color GetColor(MsgID msgID)
		{
			return GetColor(msgID.ToString());
		}

		public static Color GetColor(string msgIDname)
		{

			string[] names = System.Enum.GetNames(typeof(colorMap));
			List<String> nameList = new List<String>(names.Length);
			nameList.AddRange(names);

			// An exact member name such as "VSPEED" is tried first, and List.Contains compares it
			// case-sensitively.
			if (nameList.Contains(msgIDname))
			{
				// The cast to int keeps all 32 bits, which FromArgb reads as alpha, red, green and
				// blue.
				return Color.FromArgb((int)(colorMap)Enum.Parse(typeof(colorMap), msgIDname));
			}
			else
			{
				// RECORD_BREAK stands for "not found" here, and colorMap has no member with that
				// name.
				MsgID key = getMsgIDFromDescription(msgIDname);
				if (key != MsgID.RECORD_BREAK)
				{
					return Color.FromArgb((int)(colorMap)Enum.Parse(typeof(colorMap), key.ToString()));
				}
				else
					return Color.Empty;
			}
		}

		private static MsgID getMsgIDFromDescription(string LRDescription)
		{
			// Unboxing to ushort works because ushort is MsgID's underlying type; the first member
			// whose description matches wins.
			foreach (ushort i in Enum.GetValues(typeof(MsgID)))
			{
				MsgID msgID = (MsgID)i;
				if (GetDescription(msgID).ToUpper() == LRDescription.ToUpper())
				{
					return msgID;
				}
			}
			return MsgID.RECORD_BREAK;
		}

		public static bool IsSeat(MsgID value)
		{
			if (value >= FIRST_SEAT && value <= LAST_SEAT)
				return true;
			return false;
		}

	}

}

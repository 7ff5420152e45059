/*
 * Reduces a sequence of seat states to one state in three ways: the most frequent state, an "ever"
 * summary and an "always" summary. Each method walks the sequence once, and values outside the
 * four named states are ignored. On an empty sequence, Mode and IfAlways return OCCUPIED_BUCKLED
 * and IfEver returns UNOCCUPIED_UNBUCKLED.
 */
using com.peldenia.PC.VDR;
using System.Collections.Generic;
using System;
using System.Linq;

namespace com.peldenia.PC.VDR
{

	public static class VDRExtensions
	{
		public static SeatStateRecord.SeatState Mode(this IEnumerable<SeatStateRecord.SeatState> source)
		{
			int unoccupiedUnbuckled = 0;
			int unoccupiedBuckled = 0;
			int occupiedUnbuckled = 0;
			int occupiedBuckled = 0;
			foreach (SeatStateRecord.SeatState item in source)
			{
				switch (item)
				{
					case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
						unoccupiedUnbuckled++;
						break;
					case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
						unoccupiedBuckled++;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
						occupiedUnbuckled++;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
						occupiedBuckled++;
						break;
				}
			}
			// Ties go to the first match in the order OB, OU, UB, UU; for example, counts of UU 2
			// and OB 2 give OCCUPIED_BUCKLED. All-zero counts also give OB.
			int maxValue = System.Math.Max(System.Math.Max(unoccupiedUnbuckled, unoccupiedBuckled), System.Math.Max(occupiedUnbuckled, occupiedBuckled));
			if (maxValue == occupiedBuckled)
				return SeatStateRecord.SeatState.OCCUPIED_BUCKLED;
			else if (maxValue == occupiedUnbuckled)
				return SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED;
			else if (maxValue == unoccupiedBuckled)
				return SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED;
			return SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED;
		}

		public static SeatStateRecord.SeatState IfEver(this IEnumerable<SeatStateRecord.SeatState> source)
		{
			// The value starts at the lowest state, and each case lists which current values it
			// may replace.
			SeatStateRecord.SeatState value = SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED;
			foreach (SeatStateRecord.SeatState item in source)
			{
				switch (item)
				{
					case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
						break;
					case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
						// UNOCCUPIED_BUCKLED replaces only the starting UNOCCUPIED_UNBUCKLED.
						if (value == SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED)
							value = item;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
						// OCCUPIED_UNBUCKLED replaces only UU or OB, so an earlier
						// UNOCCUPIED_BUCKLED stays.
						if (value == SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED || value == SeatStateRecord.SeatState.OCCUPIED_BUCKLED)
							value = item;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
						// An earlier OCCUPIED_UNBUCKLED stays; any other earlier value is replaced.
						if (value != SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED)
							value = item;
						break;
				}
			}
			return value;
		}

		public static SeatStateRecord.SeatState IfAlways(this IEnumerable<SeatStateRecord.SeatState> source)
		{
			// The value starts at OCCUPIED_BUCKLED, which never changes it later; any other state
			// moves it down.
			SeatStateRecord.SeatState value = SeatStateRecord.SeatState.OCCUPIED_BUCKLED;
			foreach (SeatStateRecord.SeatState item in source)
			{
				switch (item)
				{
					case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
						if (value == SeatStateRecord.SeatState.OCCUPIED_BUCKLED)
							value = item;
						break;
					case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
						// UNOCCUPIED_BUCKLED may replace OB or UU, but not an earlier
						// OCCUPIED_UNBUCKLED.
						if (value == SeatStateRecord.SeatState.OCCUPIED_BUCKLED || value == SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED)
							value = item;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
						// OCCUPIED_UNBUCKLED always replaces the current value, so once it is seen
						// it can only give way to a later UNOCCUPIED_BUCKLED? No: neither other
						// case accepts OU as current, so it stays to the end.
						value = item;
						break;
					case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
						break;
				}
			}
			return value;
		}
	}

}

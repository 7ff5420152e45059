/*
 * Defines the result shape for snapshot statistics and helpers that map aggregate enum values to
 * and from display descriptions. StatsContainer groups results into nested structs for speed,
 * stage counts, truck performance, elapsed times and excessive driving. It also holds per-seat
 * violation counts and a validity flag, and getStats in BGUIWorker fills it. AggregateType reads
 * LRDescriptionAttribute from enum fields, so a description can be shown and later turned back
 * into its enum value by a linear search.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using com.peldenia.PC.VDR.PDF;
using com.peldenia.PC.VDR.FireRunAnalyzer;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.Properties;

namespace com.peldenia.PC.VDR.Viewer
{
    /// <summary>
    /// Holds stats extracted from a list of snapshots
    /// </summary>
    public class StatsContainer
    {
        public struct statsElapsedTime
        {
            public TimeSpan moving;
            public TimeSpan stopped;
            public TimeSpan total;
            public TimeSpan parked;
            public TimeSpan mustering;
            public TimeSpan response;
            public TimeSpan onScene;
            public TimeSpan NETravel;
        }

        public struct statsExcessiveDriving
        {
            public int hardAccel;
            public int extremeAccel;
            public int hardDecel;
            public int extremeDecel;
            public int ABS;
        }

        public struct statsSpeed
        {
            public float movingAvg;
            public float speedMax;
            public float distance;
            public TimeSpan speedDurationBand1;
            public TimeSpan speedDurationBand2;
            public TimeSpan speedDurationBand3;
            public TimeSpan speedDurationBand4;
        }

        public struct statsStageCount
        {
            public int stageCtTotalTrips;
            public int stageCtMustering;
            public int stageCtDispatch;
            public int stageCtOnScene;
            public int stageCtParked;
            public int stageCtNETravel;
        }

        public struct statsTruckPerformance
        {
            public float performAvgIdleRPM;
            public float performMaxRPM;
            public float performMaxThrottlePos;
        }

        /// <summary>
        /// When false, only seatViolations has been filled and the other groups hold default
        /// values.
        /// </summary>
        public bool areSummaryStatsValid;
        /// <summary>
        /// These are fields, not properties, so callers can assign members such as speed.movingAvg
        /// in place; through a property they would get a copy of the struct.
        /// </summary>
        public statsSpeed speed;
        public statsStageCount stageCount;
        public statsTruckPerformance truckPerformance;
        public statsElapsedTime elapsedTime;
        public statsExcessiveDriving excessiveDriving;
        /// <summary>
        /// Keyed by seat MsgID; filled from SeatViolations.Analyze.
        /// </summary>
        public Dictionary<MsgID, int> seatViolations;


    }

    /// <summary>
    /// Functions for obtaining string representation of the aggregate types.  These return the description of each type,
    /// not the name, which is used for getting only strings or only one type.
    /// </summary>
    public static class AggregateType
    {
        /// <summary>
        /// Uses reflection to find the enum field named by the value and returns its
        /// LRDescriptionAttribute text; with no attribute, or a null Description, it returns the
        /// value's name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());
            var attributes = (LRDescriptionAttribute[])fi.GetCustomAttributes(typeof(LRDescriptionAttribute), false);
            return ((attributes.Length <= 0 || attributes[0].Description == null) ? value.ToString() : attributes[0].Description);
        }

        /// <summary>
        /// Scans the names in Enum.GetNames order and returns the first whose description matches
        /// exactly, case-sensitive; if none matches, it throws InvalidOperationException.
        /// </summary>
        public static Aggregate.FloatTypes GetFloatTypeFromString(string typeString)
        {
            foreach (var value in Enum.GetNames(typeof (Aggregate.FloatTypes))) {
                Aggregate.FloatTypes enumValue = (Aggregate.FloatTypes)Enum.Parse(typeof(Aggregate.FloatTypes), value);
                if (GetDescription(enumValue) == typeString) {
                    return enumValue;
                }
            }

            throw new InvalidOperationException("Unknown aggregate float type " + typeString);
        }

        /// <summary>
        /// Same search as GetFloatTypeFromString, over BoolTypes.
        /// </summary>
        public static Aggregate.BoolTypes GetBoolTypeFromString(string typeString)
        {
            foreach (var value in Enum.GetNames(typeof(Aggregate.BoolTypes))) {
                Aggregate.BoolTypes enumValue = (Aggregate.BoolTypes)Enum.Parse(typeof(Aggregate.BoolTypes), value);
                if (GetDescription(enumValue) == typeString) {
                    return enumValue;
                }
            }

            throw new InvalidOperationException("Unknown aggregate bool type " + typeString);
        }

        /// <summary>
        /// Same search, over SeatTypes.
        /// </summary>
        public static Aggregate.SeatTypes GetSeatTypeFromString(string typeString)
        {
            foreach (var value in Enum.GetNames(typeof(Aggregate.SeatTypes))) {
                Aggregate.SeatTypes enumValue = (Aggregate.SeatTypes)Enum.Parse(typeof(Aggregate.SeatTypes), value);
                if (GetDescription(enumValue) == typeString) {
                    return enumValue;
                }
            }

            throw new InvalidOperationException("Unknown aggregate seat type " + typeString);
        }

        /// <summary>
        /// Accepts "float", "bool" or "seat" exactly; descriptions come in Enum.GetNames order, so
        /// index i matches the i-th name of that enum.
        /// </summary>
        public static List<string> GetDescriptionList(string enumType)
        {
            string[] enumsOfType = null;
            var descriptions = new List<string>();

            if (enumType == "float") {
                enumsOfType = Enum.GetNames(typeof(Aggregate.FloatTypes));
                foreach (var item in enumsOfType) {
                    Aggregate.FloatTypes value = (Aggregate.FloatTypes)Enum.Parse(typeof(Aggregate.FloatTypes), item);
                    descriptions.Add(GetDescription(value));
                }
                return descriptions;
            }
            else if (enumType == "bool") {
                enumsOfType = Enum.GetNames(typeof(Aggregate.BoolTypes));
                foreach (var item in enumsOfType) {
                    Aggregate.BoolTypes value = (Aggregate.BoolTypes)Enum.Parse(typeof(Aggregate.BoolTypes), item);
                    descriptions.Add(GetDescription(value));
                }
                return descriptions;
            }
            else if (enumType == "seat") {
                enumsOfType = Enum.GetNames(typeof(Aggregate.SeatTypes));
                foreach (var item in enumsOfType) {
                    Aggregate.SeatTypes value = (Aggregate.SeatTypes)Enum.Parse(typeof(Aggregate.SeatTypes), item);
                    descriptions.Add(GetDescription(value));
                }
                return descriptions;
            }

            // Any other selector, including a different case, ends here.
            throw new InvalidOperationException("Unknown type to get strings for: " + enumType.ToString());
        }
    }
}

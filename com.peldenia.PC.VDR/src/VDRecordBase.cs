/*
 * Root of the vehicle data record hierarchy. Each record has a time and a MsgID, compares by time,
 * and can be written to and rebuilt from one CSV text line. BuildVDRecord(string) splits a line
 * and hands the value text to BuildVDRecord(DateTime, MsgID, string), which creates the concrete
 * record for that MsgID, while CSVDataSerializeVDRecord(record) writes the matching line. A
 * process-wide unit setting, read lazily from the application configuration and saved back when
 * changed, controls both the speed scaling applied while parsing and the unit labels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq.Expressions;
using System.IO;
using com.peldenia.PC.VDR.Resources;
using System.Configuration;
using System.Reflection;

namespace com.peldenia.PC.VDR
{
    public abstract class VDRecordBase : IVDRecord
    {
        public enum UnitType
        {
            SPEED,
            DISTANCE
        }

        public enum UnitSystem
        {
            ENGLISH, METRIC
        }

        #region Static Members

        /// <summary>
        /// Key of the appSettings entry that holds a UnitSystem name. The getter reads it and the
        /// setter rewrites it.
        /// </summary>
        private const string UNIT_CONVERSION = "UnitConversion";
        private const float CONVERSION_FACTOR_MPKM = 0.6213712f;
        /// <summary>
        /// Cache for the setting. It is null until the first read or set; after that the
        /// configuration file is not read again.
        /// </summary>
        private static UnitSystem? _unitConversion = null;
        /// <summary>
        /// Sample line built from a maximal hex time, a maximal hex MsgID and the float.MinValue
        /// text. Its length is used only as the StringBuilder's starting capacity, which grows if a
        /// line is longer.
        /// </summary>
        private static readonly string WORST_CASE_CSV_DATA_ENTRY =
                DateTime.MaxValue.ToBinary().ToString("X") + "," +
                ((ushort)UInt16.MaxValue).ToString("X") + "," +
                float.MinValue.ToString();

        public static UnitSystem UnitConversion
        {
            get
            {
                // The first read parses the setting by enum name, such as METRIC. A missing or
                // misspelled value makes Enum.Parse throw, and since nothing was cached, the next
                // call tries again.
                if (_unitConversion == null)
                    _unitConversion = (UnitSystem)System.Enum.Parse(typeof(UnitSystem), ConfigurationManager.AppSettings[UNIT_CONVERSION]);

                return _unitConversion.Value;
            }
            set
            {
                // A null cache is unequal to any value, so the first set always writes the file,
                // even if the file already holds that value.
                if (value != _unitConversion)
                {
                    // Edits and saves the entry assembly's exe config, and removing the key before
                    // adding it leaves one entry with only the new value. The cache is updated
                    // after Save returns, so a failed save leaves the old setting in effect.
                    System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
                    config.AppSettings.Settings.Remove(UNIT_CONVERSION);
                    config.AppSettings.Settings.Add(UNIT_CONVERSION, value.ToString());
                    config.Save();

                    _unitConversion = value;
                }
            }
        }

        public static string UnitLabelDistance
        {
            // Labels come from the Strings resources and follow the current UnitConversion, so
            // they change as soon as the setter runs.
            get { return (UnitConversion == UnitSystem.ENGLISH ? Strings.unitLabelDistanceEnglish : Strings.unitLabelDistanceMetric); }
        }

        public static string UnitLabelSpeed
        {
            get { return (UnitConversion == UnitSystem.ENGLISH ? Strings.unitLabelSpeedEnglish : Strings.unitLabelSpeedMetric); }
        }

        /// <summary>
        /// Applied while parsing VSPEED, so stored speeds are already in the configured units. With
        /// ENGLISH, 100 becomes 62.13712; with METRIC the value is returned unchanged.
        /// </summary>
        private static float ConvertVehicleSpeed(float value)
        {
            if (UnitConversion == UnitSystem.ENGLISH)
                return value * CONVERSION_FACTOR_MPKM;

            return value;
        }

        /// <summary>
        /// Maps a MsgID and its value text to the concrete record. Floats parse with the invariant
        /// culture. Bools are decimal bytes where only 1 means true, so 2 gives false. Seat states
        /// are hex bytes turned into SeatState without checking that the value is defined.
        /// RecordBreak ignores the value, which may be null, while the parses for the other types
        /// throw on null text. Any unlisted MsgID throws NotImplementedException.
        /// </summary>
        public static VDRecordBase BuildVDRecord(DateTime recordTime, MsgID msgID, string value)
        {
            switch (msgID)
            {
                case MsgID.ACCELERATION:            return new AccelerationRecord(recordTime, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                case MsgID.DECELERATION:            return new DecelerationRecord(recordTime, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                case MsgID.EMASTER:                 return new EmergencyMasterRecord(recordTime, (byte.Parse(value) == 1));
                case MsgID.SEAT_STATE_00:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_01:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_02:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_03:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_04:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_05:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_06:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_07:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_08:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_09:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_10:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_11:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_12:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SEAT_STATE_13:           return new SeatStateRecord(recordTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), byte.Parse(value, System.Globalization.NumberStyles.HexNumber)), msgID);
                case MsgID.SERVICEBRAKE:            return new ServiceBrakeRecord(recordTime, (byte.Parse(value) == 1));
                case MsgID.ABS:                     return new ABSRecord(recordTime, (byte.Parse(value) == 1));
                case MsgID.ENGINERPM:               return new EngineRPMRecord(recordTime, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                case MsgID.PARKBRAKE:               return new ParkBrakeRecord(recordTime, (byte.Parse(value) == 1));
                case MsgID.THROTTLE:                return new EngineThrottleRecord(recordTime, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                case MsgID.VSPEED:                  return new VehicleSpeedRecord(recordTime, ConvertVehicleSpeed(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture)));
                case MsgID.RECORD_BREAK:            return new RecordBreak(recordTime);
                default:                            throw new NotImplementedException("BuildVDRecord has not yet been implemented for " + msgID);
            }
        }

        public static VDRecordBase BuildVDRecord(string value)
        {
            // Lines starting with # produce null instead of a record, so every caller of the CSV
            // readers gets null for them.
            if (value.StartsWith("#"))
                return null;

            // Field order matches the serializer: hex DateTime.ToBinary, hex UInt16 MsgID, then an
            // optional value. Only three fields are used, and a two-field line passes a null
            // value, which only RECORD_BREAK accepts.
            string[] fields = value.Split(new char[] { ',' });
            DateTime date = DateTime.FromBinary(long.Parse(fields[0], System.Globalization.NumberStyles.HexNumber));
            // Enum.ToObject accepts numbers that match no MsgID member. These reach the default
            // case of BuildVDRecord and throw NotImplementedException.
            MsgID id = (MsgID)Enum.ToObject(typeof(MsgID), UInt16.Parse(fields[1], System.Globalization.NumberStyles.HexNumber));

            return BuildVDRecord(date, id, (fields.Length > 2 ? fields[2] : null));
        }

        #endregion

        private DateTime _recordTime;

        protected VDRecordBase(DateTime recordTime)
        {
            _recordTime = recordTime;
        }

        protected virtual bool ValidateRecordValue()
        {
            // The default accepts every value. Some FloatRecord subclasses override it with an
            // inclusive range check.
            return true;
        }

        #region IVDRecord implementation

        public abstract MsgID MsgID { get; }

        public DateTime RecordTime
        {
            get { return _recordTime; }
        }

        public virtual int CompareTo(IVDRecord other)
        {
            // Any record sorts after null.
            if (other == null)
                return 1;

            // The same instance compares equal without reading its time.
            if (other == (IVDRecord)this)
                return 0;

            // Orders by RecordTime only, so distinct records at the same instant compare as 0
            // unless a subclass breaks the tie, as SeatStateRecord does.
            return _recordTime.CompareTo(other.RecordTime);
        }

        public abstract string ExportFormatValue { get; }

        #endregion

        #region Static IVDRecord helper methods.

        /// <summary>
        /// Returns a delegate that can be used to compare the MsgID of an IVDRecord against the specified MsgIds.
        /// </summary>
        public static Func<IVDRecord, bool> GetMessageTypeIsDelegate(MsgID type)
        {
            // The predicate keeps testing against the MsgID passed here, so it suits LINQ Where
            // over mixed records.
            return val => val.MsgID == type;
        }

        /// <summary>
        /// Returns a delegate that can be used to compare the RecordTime of an IVDRecord against the specified DateTime.
        /// </summary>
        public static Func<IVDRecord, bool> GetTimeComparisonDelegate(ExpressionType binaryType, DateTime rightOperand)
        {
            // The record's time is the left operand, so LessThan with t keeps records strictly
            // earlier than t. Any other ExpressionType, such as AndAlso, throws.
            switch (binaryType)
            {
                case ExpressionType.Equal:              return record => record.RecordTime.Equals(rightOperand);
                case ExpressionType.NotEqual:           return record => (!record.RecordTime.Equals(rightOperand));
                case ExpressionType.LessThan:           return record => (record.RecordTime < rightOperand);
                case ExpressionType.GreaterThan:        return record => (record.RecordTime > rightOperand);
                case ExpressionType.LessThanOrEqual:    return record => (record.RecordTime <= rightOperand);
                case ExpressionType.GreaterThanOrEqual: return record => (record.RecordTime >= rightOperand);
                default:                                throw new Exception(binaryType.ToString() + " is an invalid ExpressionType for GetTimeComparisonDelegate.");
            }
        }

        #region Basic CSV formatted serialization

        /// <summary>
        /// Convert an IVDRecord into CSV formatted data.
        /// </summary>
        public static string CSVDataSerializeVDRecord(IVDRecord record)
        {
            StringBuilder builder = new StringBuilder(WORST_CASE_CSV_DATA_ENTRY.Length); // Should be the largest possible data entry.

            // Produces time,MsgID,value with the first two in hex. For example, a true BoolRecord
            // writes 1 in the third field, which BuildVDRecord reads back as true.
            builder.AppendFormat("{0:X}", record.RecordTime.ToBinary());
            builder.Append(",");

            // Written as a UInt16 to match the UInt16.Parse used when reading.
            builder.AppendFormat("{0:X}", (UInt16)record.MsgID);
            builder.Append(",");

            // Doing things this way to save memory space (not a huge deal)
            // Floats are written in the invariant culture, as BuildVDRecord reads them: a comma
            // would split the field.
            if (record is FloatRecord)
                builder.Append(((FloatRecord)record).RecordValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            else if (record is BoolRecord)
                builder.Append((((BoolRecord)record).RecordValue) ? 1 : 0);
            else if (record is SeatStateRecord)
                builder.AppendFormat("{0:X}", (byte)((SeatStateRecord)record).RecordValue);
            else if (record is RecordBreak)
                ; // No implementation.
            else
                throw new NotImplementedException("CSVDataSerializeVDRecord not implemented for type " + record.GetType().ToString());

            // RecordBreak leaves the value empty, which gives a line ending in a comma. Split then
            // yields an empty third field that BuildVDRecord ignores. Lines end in CR LF, and the
            // Stream reader depends on this by stopping at CR and discarding one more byte.
            builder.Append("\r");
            builder.Append("\n");

            return builder.ToString();
        }

        public static IVDRecord CSVDataSerializeVDRecord(StreamReader reader)
        {
            // Reads exactly one line per call. ReadLine drops the line ending before parsing.
            return BuildVDRecord(reader.ReadLine());
        }

        /// <summary>
        /// Reads bytes up to '\r' and takes each byte as one character, so only single-byte text
        /// reads back correctly. At the end of the stream, with no '\r' read, there is no record:
        /// null.
        /// </summary>
        public static IVDRecord CSVDataSerializeVDRecord(Stream stream)
        {
            char c = ' ';
            StringBuilder builder = new StringBuilder();

            do
            {
                // The CR is kept in the text. The number parses accept it as trailing white space,
                // and RecordBreak never looks at its value field.
                int b = stream.ReadByte();
                if (b == -1)
                    return null;
                c = (char)b;
                builder.Append(c);
            }
            while (c != '\r');

            // Assumes a CR LF pair. The byte read here is discarded without being checked.
            stream.ReadByte(); // Throw away the \n.

            return BuildVDRecord(builder.ToString());
        }

        #endregion
        
        #endregion
    }

    /// <summary>
    /// A marker with a time and a MsgID but no value. It serializes with an empty value field, and
    /// its ExportFormatValue is null, so export text for this type can be null.
    /// </summary>
    public sealed class RecordBreak : VDRecordBase
    {
        public RecordBreak(DateTime recordTime) : base(recordTime)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.RECORD_BREAK; }
        }

        public override string ExportFormatValue
        {
            get { return null; }
        }
    }
}

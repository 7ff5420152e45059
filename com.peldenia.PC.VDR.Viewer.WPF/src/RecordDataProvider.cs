/*
 * Presents VDR snapshot data to WPF as a read-only, change-notifying list of rows, each row a time
 * key with a dictionary of per-row summary values, and derives graph lines, bars and record-break
 * positions from the same rows. Snapshots are grouped into windows as long as the selected
 * precision, and each window's records are reduced per row by the setting that SummaryController
 * keeps for that row. The controller's events feed changes back: a setting change or an unhidden
 * row calls AdjustRow, a newly hidden row calls RemoveRow, and a precision change marks the graphs
 * dirty and calls ResetAllCache. Counts, the first row, recently indexed rows and a forward-moving
 * enumerator are cached, and the paths that change the rows clear them and raise a collection
 * Reset. The graph getters rebuild lazily through InitGraphs while _dirty is set.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Collections;
using System.Collections.ObjectModel;
using com.peldenia.PC.Util.IEnumerable;

using com.peldenia.PC.Util;
namespace com.peldenia.PC.VDR.Viewer.WPF
{
    /// <summary>
    /// IList access is read-only: the indexer walks an enumerator over the summarized rows and
    /// caches recent results, while Count, Keys and the graph properties enumerate the whole data
    /// set whenever their cache is empty.
    /// </summary>
    public class RecordDataProvider :
        INotifyCollectionChanged,
        INotifyPropertyChanged,
        IList
    {        
        #region SummaryController
        //Maintains the current controls for summarizing
        //Currently only responsible for zero-to-one precisions
        public class SummaryController :
            INotifyPropertyChanged
        {
            #region Nested Controllers
            #region SummarySetting
            /// <summary>
            /// Common surface over the generic Setting classes, so the controller can keep settings
            /// of different enum types in one dictionary; Value is the display string of the
            /// current mode and Summarize reduces one window's records for a row to a single boxed
            /// value.
            /// </summary>
            public interface ISetting : INotifyPropertyChanged
            {
                string Value { get; set; } //Typical WPF shenanigans in casting the WPF-friendly string to a VDR MODE enum.
                IEnumerable<string> ValidValues { get; }

                /// <summary>
                /// Receives the records gathered for one row within one precision window; the lists
                /// built by SummaryListCollector are created on their first record, so they are
                /// never empty.
                /// </summary>
                object Summarize(IEnumerable<IVDRecord> records);
            }

            /// <summary>
            /// Modes for on/off rows; BoolSetting.GetValueString appends the record type's text for
            /// true to the two IF_ modes.
            /// </summary>
            public enum BOOL_MODE : byte
            {
                [LRDescription("MODE")]
                MODE = 0,
                [LRDescription("MEDIAN")]
                MEDIAN = 1,
                [LRDescription("IF_ALWAYS")]
                IF_ALWAYS = 2,
                [LRDescription("IF_EVER")]
                IF_EVER = 3
            }

            /// <summary>
            /// Reductions for numeric rows, chosen in FloatSetting.Summarize.
            /// </summary>
            public enum FLOAT_MODE : byte
            {
                [LRDescription("MEAN")]
                MEAN = 0,
                [LRDescription("MIN")]
                MIN = 1,
                [LRDescription("MAX")]
                MAX = 2
            }

            /// <summary>
            /// Modes for seat-state rows; SeatStateSetting maps COMPLIANT to IfEver and
            /// NOT_COMPLIANT to IfAlways over the seat states in the window.
            /// </summary>
            public enum SEAT_MODE : byte
            {
                [LRDescription("NOT_COMPLIANT")]
                NOT_COMPLIANT = 0,
                [LRDescription("COMPLIANT")]
                COMPLIANT = 1,
                [LRDescription("MODE")]
                MODE = 2,
                [LRDescription("MEDIAN")]
                MEDIAN = 3
            }
            
            /// <summary>
            /// Binds one enum of modes to the string-based ISetting surface: the base class
            /// supplies the string list and the conversions both ways, and the current mode lives
            /// in _internalValue, which each derived Summarize switches on.
            /// </summary>
            public abstract class Setting<EnumType> :
                LRDescription<EnumType>,
                ISetting where EnumType : struct //EnumType constrains us to only override this type
            {
                
                
                #region ISetting
                /// <summary>
                /// Setting a string outside Values throws before any state changes, and setting the
                /// current mode again raises nothing, so SummaryController.Setting_PropertyChanged
                /// only rebuilds a row on a real change.
                /// </summary>
                public string Value
                {
                    get { return this[_internalValue]; }
                    set
                    {
                        // Unlike SummaryPrecision.Value, a null value is not skipped here and goes
                        // through this same check.
                        if(!Values.Contains(value as string))
                            throw new InvalidOperationException("The Setting value " + value + " does not apply to the type: " + typeof(EnumType).ToString());

                        EnumType val = GetValue(value as string);
                        // Equals on the boxed enum compares by value, so re-selecting the same
                        // mode is a no-op.
                        if(!val.Equals(_internalValue))
                        {
                            _internalValue = val;
                            if(PropertyChanged != null)
                                PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                        }
                    }
                }
                /// <summary>
                /// default(EnumType) is the member with value zero: MODE for BOOL_MODE, MEAN for
                /// FLOAT_MODE and NOT_COMPLIANT for SEAT_MODE.
                /// </summary>
                protected EnumType _internalValue = default(EnumType); // Instantiate to default enum value to eliminate warning
                
                public IEnumerable<string> ValidValues
                {
                    get { return this.Values; }
                }
                #endregion

                public abstract object Summarize(IEnumerable<IVDRecord> records);

                #region INotifyPropertyChanged
                public event PropertyChangedEventHandler PropertyChanged;
                #endregion
            }
            #region FloatSetting
            /// <summary>
            /// Reduces numeric rows; Cast throws InvalidCastException if any record in the window
            /// is not a FloatRecord.
            /// </summary>
            public class FloatSetting : Setting<FLOAT_MODE>
            {
                public override object Summarize(IEnumerable<IVDRecord> records)
                {
                    switch(_internalValue)
                    {
                        case FLOAT_MODE.MAX:
                            return records.Cast<FloatRecord>().Select(rec => rec.RecordValue).Max();
                        case FLOAT_MODE.MEAN:
                            // Average gives the arithmetic mean of the window's values, e.g. 2, 4
                            // and 9 give 5, while MIN and MAX pick single values.
                            return records.Cast<FloatRecord>().Select(rec => rec.RecordValue).Average();
                        case FLOAT_MODE.MIN:
                            return records.Cast<FloatRecord>().Select(rec => rec.RecordValue).Min();
                        default:
                            throw new NotImplementedException("Float mode " + _internalValue.ToString() + " not implemented in FloatSetting.Summarize.");
                    }
                }
            }
            #endregion
            #region BoolSetting
            /// <summary>
            /// Shared reduction for on/off rows; each subclass only supplies the record type's text
            /// for true, which is shown next to the IF_ALWAYS and IF_EVER modes.
            /// </summary>
            public abstract class BoolSetting : Setting<BOOL_MODE>
            {
                protected abstract string GetTrueFormatted();
                /// <summary>
                /// MODE and MEDIAN keep the base text; the two IF_ modes become the base text, a
                /// space, then GetTrueFormatted(), so the displayed choice names the state being
                /// tested.
                /// </summary>
                protected override string GetValueString(BOOL_MODE value)
                {
                    if(value == BOOL_MODE.MODE || value == BOOL_MODE.MEDIAN)
                        return base.GetValueString(value);
                    else
                        return base.GetValueString(value) + " " + GetTrueFormatted();
                }

                public override object Summarize(IEnumerable<IVDRecord> records)
                {
                    switch(_internalValue)
                    {
                        case BOOL_MODE.IF_ALWAYS:
                            // All returns true for an empty sequence and Any returns false, though
                            // the windows passed in always hold at least one record.
                            return records.Cast<BoolRecord>().All(rec => rec.RecordValue);
                        case BOOL_MODE.IF_EVER:
                            return records.Cast<BoolRecord>().Any(rec => rec.RecordValue);
                        // Takes the record at position floor(n / 2) in arrival order, without
                        // sorting; 5 records give index 2, the third, and 4 records also give
                        // index 2. The element is cast directly rather than through Cast.
                        case BOOL_MODE.MEDIAN:
                            return ((BoolRecord)records.ElementAt(((int)Math.Floor(records.Count() / 2.0))))
                                .RecordValue;
                        case BOOL_MODE.MODE:
                            return records.Cast<BoolRecord>().Select(rec => rec.RecordValue).Mode();
                        default:
                            throw new NotImplementedException("Bool mode " + _internalValue.ToString() + " not implemented in BoolSetting.Summarize.");
                    }
                }
            }            
            /// <summary>
            /// Each of the four subclasses below differs only in which record type formats the true
            /// value for the mode text.
            /// </summary>
            public class ABSSetting : BoolSetting
            {
                protected override string GetTrueFormatted()
                {
                    return ABSRecord.GetExportFormatValue(true);
                }
            }
            public class EMasterSetting : BoolSetting
            {
                protected override string GetTrueFormatted()
                {
                    return EmergencyMasterRecord.GetExportFormatValue(true);
                }
            }
            public class ParkBrakeSetting : BoolSetting
            {
                protected override string GetTrueFormatted()
                {
                    return ParkBrakeRecord.GetExportFormatValue(true);
                }
            }
            public class ServiceBreakSetting : BoolSetting
            {
                protected override string GetTrueFormatted()
                {
                    return ServiceBrakeRecord.GetExportFormatValue(true);
                }
            }
            #endregion
            #region SeatStateSetting
            /// <summary>
            /// Reduces seat-state rows; COMPLIANT and NOT_COMPLIANT delegate to the IfEver and
            /// IfAlways extensions applied to the raw seat states.
            /// </summary>
            public class SeatStateSetting : Setting<SEAT_MODE>
            {
                public override object Summarize(IEnumerable<IVDRecord> records)
                {
                    switch(_internalValue)
                    {
                        case SEAT_MODE.COMPLIANT:
                            return records.Cast<SeatStateRecord>().Select(rec => rec.RecordValue).IfEver();
                        case SEAT_MODE.NOT_COMPLIANT:
                            return records.Cast<SeatStateRecord>().Select(rec => rec.RecordValue).IfAlways();
                        case SEAT_MODE.MEDIAN:
                            // Same positional median as BoolSetting: the record at floor(n / 2) in
                            // arrival order, cast directly to SeatStateRecord.
                            return ((SeatStateRecord)records.ElementAt(((int)Math.Floor(records.Count() / 2.0))))
                                .RecordValue;
                        case SEAT_MODE.MODE:
                            return records.Cast<SeatStateRecord>().Select(rec => rec.RecordValue).Mode();
                        default:
                            throw new NotImplementedException("Seat mode " + _internalValue.ToString() + " not implemented in SeatStateSetting.Summarize.");
                    }
                }
            }
            #endregion
            #endregion
            #endregion
            #region SummaryPrecision
            /// <summary>
            /// Holds the window length used to group snapshots; each Precision member's numeric
            /// value is its length in seconds, which NextSummaryPrecisionDivisible and the index
            /// projection divide by.
            /// </summary>
            public class SummaryPrecision : 
                LRDescription<SummaryPrecision.Precision>, INotifyPropertyChanged
            {
                public enum Precision
                {
                    [LRDescription("ONE_SECOND")]
                    ONE_SECOND = 1,
                    [LRDescription("FIVE_SECONDS")]
                    FIVE_SECONDS = 5,
                    [LRDescription("TEN_SECONDS")]
                    TEN_SECONDS = 10,
                    [LRDescription("THIRTY_SECONDS")]
                    THIRTY_SECONDS = 30,
                    [LRDescription("ONE_MINUTE")]
                    ONE_MINUTE = 60,
                    [LRDescription("FIVE_MINUTES")]
                    FIVE_MINUTES = 300,
                    [LRDescription("TEN_MINUTES")]
                    TEN_MINUTES = 600,
                    [LRDescription("THIRTY_MINUTES")]
                    THIRTY_MINUTES = 1800,
                    [LRDescription("ONE_HOUR")]
                    ONE_HOUR = 3600,
                    [LRDescription("EIGHT_HOURS")]
                    EIGHT_HOURS = 28800,
                    [LRDescription("TWELVE_HOURS")]
                    TWELVE_HOURS = 43200,
                    [LRDescription("ONE_DAY")]
                    ONE_DAY = 86400
                }
                /// <summary>
                /// Read directly by RecordDataProvider for its arithmetic; writing this field
                /// bypasses the change events that clear the provider's caches, so changes should
                /// go through Value.
                /// </summary>
                internal Precision InternalValue = Precision.ONE_SECOND;
                public string Value
                {
                    get
                    {
                        return this[InternalValue];
                    }
                    set
                    {
                        // A null assignment is ignored rather than rejected, leaving the precision
                        // and its events untouched.
                        if(value == null)
                            return;

                        if(!Values.Contains(value as string))
                            throw new InvalidOperationException("The Precision value " + value + " does not apply.");

                        Precision val = GetValue(value as string);
                        if(InternalValue != val)
                        {
                            InternalValue = val;
                            if(PropertyChanged != null)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                                // IsSummary depends only on the precision, so it is announced
                                // together with Value.
                                PropertyChanged(this, new PropertyChangedEventArgs("IsSummary"));
                            }
                        }
                    }
                }

                /// <summary>
                /// Moves one step toward the start of the Values sequence and stays on the first
                /// entry if already there; the step goes through the Value setter, so events fire
                /// only when the position actually moves.
                /// </summary>
                public void Increase()
                {
                    int idx = this.Values.ToList().IndexOf(Value);
                    if(idx != 0)
                        idx -= 1;
                    Value = this.Values.ToList()[idx];
                }

                /// <summary>
                /// Moves one step toward the end of the Values sequence, stopping on the last
                /// entry; like Increase, it raises events only on a real move.
                /// </summary>
                public void Decrease()
                {
                    int idx = this.Values.ToList().IndexOf(Value);
                    if(idx != this.Values.Count() - 1)
                        idx += 1;
                    Value = this.Values.ToList()[idx];
                }

                /// <summary>
                /// True for every precision except ONE_SECOND, so any coarser window counts as a
                /// summary.
                /// </summary>
                public bool IsSummary
                {
                    get { return InternalValue != Precision.ONE_SECOND; }
                }

                #region INotifyPropertyChanged
                public event PropertyChangedEventHandler PropertyChanged;
                #endregion
            }
            #endregion
                        
            /// <summary>
            /// Maps a row description to its MsgID through MessageID.Singleton and returns a fresh
            /// setting of the matching kind; the constructor calls this for every MsgID but
            /// RECORD_BREAK, so each of those needs a case here.
            /// </summary>
            public static ISetting BuildSetting(string rowName)
            {
                switch(MessageID.Singleton.GetValue(rowName))
                {
                    case MsgID.ACCELERATION:
                    case MsgID.DECELERATION:
                        return new FloatSetting();
                    case MsgID.THROTTLE:
                    case MsgID.ENGINERPM:
                    case MsgID.VSPEED:
                        return new FloatSetting();
                    case MsgID.ABS:
                        return new ABSSetting();
                    // All fourteen seat positions share one setting type but get separate
                    // instances, so each seat can be summarized with its own mode.
                    case MsgID.SEAT_STATE_00:
                    case MsgID.SEAT_STATE_01:
                    case MsgID.SEAT_STATE_02:
                    case MsgID.SEAT_STATE_03:
                    case MsgID.SEAT_STATE_04:
                    case MsgID.SEAT_STATE_05:
                    case MsgID.SEAT_STATE_06:
                    case MsgID.SEAT_STATE_07:
                    case MsgID.SEAT_STATE_08:
                    case MsgID.SEAT_STATE_09:
                    case MsgID.SEAT_STATE_10:
                    case MsgID.SEAT_STATE_11:
                    case MsgID.SEAT_STATE_12:
                    case MsgID.SEAT_STATE_13:
                        return new SeatStateSetting();
                    case MsgID.SERVICEBRAKE:
                        return new ServiceBreakSetting();
                    case MsgID.EMASTER:
                        return new EMasterSetting();
                    case MsgID.PARKBRAKE:
                        return new ParkBrakeSetting();
                    default:
                        throw new NotImplementedException("Unexpected MsgID " + MessageID.Singleton.GetValue(rowName) + " in BuildSetting.");
                }
            }
            #region Constructor
            /// <summary>
            /// Every setting's PropertyChanged is hooked as it is built, before it is stored, so
            /// each stored setting reports to Setting_PropertyChanged; a new controller hides no
            /// row.
            /// </summary>
            public SummaryController(RecordDataProvider provider)
            {
                _dataProvider = provider;
                _hideRows = new ObservableCollection<string>();
                _hideRows.CollectionChanged += new NotifyCollectionChangedEventHandler(HideRows_CollectionChanged);
                                
                _summarySettings = new Dictionary<string, ISetting>();

                // Starts at ONE_SECOND, the initial value of InternalValue.
                _precision = new SummaryPrecision();
                _precision.PropertyChanged += new PropertyChangedEventHandler(Precision_PropertyChanged);

                // Builds one setting for every MsgID except RECORD_BREAK. Adding an enum member
                // without a BuildSetting case makes this constructor throw.
                foreach(var msgId in Enum.GetValues(typeof(MsgID)))
                {
                    if(!((MsgID)msgId).Equals(MsgID.RECORD_BREAK))
                    {
                        // Keys are the MsgID descriptions, the same strings SummaryListCollector
                        // uses as row names and HideRows holds.
                        string desc = MessageID.GetDescription((MsgID)msgId);
                        var setting = BuildSetting(desc);
                        setting.PropertyChanged += new PropertyChangedEventHandler(Setting_PropertyChanged);
                        _summarySettings.Add(desc, setting);
                    }
                }
            }
            #endregion

            /// <summary>
            /// Keyed by row description; GenerateCacheValue looks up each window's rows here, so a
            /// row without an entry throws KeyNotFoundException.
            /// </summary>
            Dictionary<string, ISetting> _summarySettings;
            RecordDataProvider _dataProvider;
            SummaryPrecision _precision;
            
            public SummaryPrecision Precision
            {
                get { return _precision; }
            }
            
            /// <summary>
            /// Returns the live dictionary, so callers change the controller's own settings.
            /// </summary>
            public Dictionary<string, ISetting> Settings
            {
                get { return _summarySettings; } 
            }

            /// <summary>
            /// Descriptions that SummaryListCollector skips; edits take effect through
            /// HideRows_CollectionChanged.
            /// </summary>
            ObservableCollection<string> _hideRows;
            public ObservableCollection<string> HideRows
            {
                get { return _hideRows; }
            }

            #region EventHandlers
            /// <summary>
            /// Rows leaving the hidden set are restored through AdjustRow and rows entering it are
            /// dropped through RemoveRow; a Replace carries both lists and runs both loops, old
            /// items first.
            /// </summary>
            private void HideRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if(e.OldItems != null)
                    foreach(string desc in e.OldItems)
                    {
                        _dataProvider.AdjustRow(desc);
                    }
                if(e.NewItems != null)
                    foreach(string desc in e.NewItems)
                    {
                        _dataProvider.RemoveRow(desc);
                    }
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("HideRows"));
            }

            /// <summary>
            /// Finds the changed setting's row by reference; the constructor registered every
            /// setting under its description, so First finds a match. AdjustRow then rebuilds that
            /// row's values and graph.
            /// </summary>
            private void Setting_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                _dataProvider.AdjustRow(Settings.Where(kvp => kvp.Value == sender).First().Key);
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Settings"));
            }

            /// <summary>
            /// Only a change of Value reshapes the windows, so only it resets; the IsSummary
            /// notification that follows is forwarded as Precision without a second reset.
            /// </summary>
            private void Precision_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if(e.PropertyName == "Value")
                {
                    // The flag is set before ResetAllCache so that listeners reading LinePoints,
                    // Bars or RecordBreaks in response rebuild them from the new windows.
                    _dataProvider._dirty = true;
                    _dataProvider.ResetAllCache();
                }
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Precision"));
            }
            #endregion


            #region INotifyPropertyChanged
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion
        }
        #endregion

        #region LRData
        /// <summary>
        /// Largest forward gap the indexer will walk on its current enumerator; a request further
        /// ahead, or any request behind, starts a new enumerator.
        /// </summary>
        private const int NUM_CONSECUTIVE_INDICIES = 500;
        /// <summary>
        /// Graphs are built only when DataSize is at most this; above it LinePoints, Bars and
        /// RecordBreaks stay null.
        /// </summary>
        internal const int MAXIMUM_GRAPH_COUNT = 3600;

        /// <summary>
        /// Source snapshots; replaced through SetData, which resets everything derived from them.
        /// </summary>
        IEnumerable<VDRecordCache.Snapshot> _data;
        SummaryController _summaryController;
        /// <summary>
        /// Set when the windows or the graph area change; InitGraphs rebuilds only while it is set
        /// and clears it afterwards.
        /// </summary>
        bool _dirty;

        /// <summary>
        /// Replacing the data rebuilds the controller, which resets all settings, hidden rows and
        /// precision, and then clears every cache; the graphs are rebuilt for the new data.
        /// </summary>
        public void SetData(IEnumerable<VDRecordCache.Snapshot> data)
        {
            _data = data;
            // A fresh controller is created before the caches reset, so the counts recomputed
            // afterwards use its ONE_SECOND precision and empty hidden set.
            _summaryController = new SummaryController(this);
            _dirty = true;
            ResetAllCache();
        }
        
        /// <summary>
        /// Drops one row's graph entries and its first-row value without rebuilding anything else;
        /// later rows lack it because SummaryListCollector skips hidden descriptions. The graph
        /// dictionaries are only touched when _recordBreaks shows a graph has been built.
        /// </summary>
        public void RemoveRow(string row)
        {            
            if(_recordBreaks != null)
            {
                if(_linePoints.ContainsKey(row))
                    _linePoints.Remove(row);
                if(_bars.ContainsKey(row))
                    _bars.Remove(row);
            }
            _firstValue.Remove(row);
            // Cached rows still hold the removed key, so the indexed cache and enumerator are
            // discarded and the next indexer call re-enumerates.
            _lastIndex = Int32.MinValue;
            _lastIterator = null;
            _indexCache.Clear();
            if(CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Used when a row returns or its setting changes: clears the first row so FirstValue
        /// re-reads it with new values, rebuilds only that row's graph when graphs exist, then
        /// drops the indexed caches and raises a Reset.
        /// </summary>
        public void AdjustRow(string row)
        {
            if(_recordBreaks != null)
            {                
                // Cleared before AdjustGraphs because AdjustGraphs reads FirstValue[row] to choose
                // between a line and bars, and the stale first row may lack the row or hold an old
                // summary.
                _firstValue = null;
                AdjustGraphs(row);
            }
            else
            {
                // setting new value deletes row and adds new
                // thus causes issue on load time if the _dirty flag
                // has already been set and the _firstValue is not reset
                _firstValue = null;
            }

            _lastIndex = Int32.MinValue;
            _lastIterator = null;
            _indexCache.Clear();

            if(CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("FirstValue"));
        }

        /// <summary>
        /// Int32.MinValue marks these counters as not yet computed; ResetAllCache puts them back.
        /// </summary>
        int _dataSize = Int32.MinValue;
        /// <summary>
        /// Holds the last 20 rows fetched by index, oldest first; the indexer evicts from the front
        /// when full.
        /// </summary>
        List<IndexCacheItem> _indexCache = new List<IndexCacheItem>(20);
        class IndexCacheItem
        {
            public int Index;
            public KeyValuePair<DateTime, Dictionary<string, object>> Value;
        }
        /// <summary>
        /// Index of the row _lastIterator currently points at; MinValue together with a null
        /// iterator forces the next indexer call to create one.
        /// </summary>
        int _lastIndex = Int32.MinValue;
        IEnumerator<KeyValuePair<DateTime, Dictionary<string, object>>> _lastIterator;
        int _count = Int32.MinValue;
        /// <summary>
        /// Unlike RemoveRow and AdjustRow this leaves the graph fields in place; callers set _dirty
        /// first, so the graph getters rebuild when listeners react to the notifications raised
        /// here.
        /// </summary>
        private void ResetAllCache()
        {
            //clear record dateTime count cache
            _count = Int32.MinValue;
            _dataSize = Int32.MinValue;

            //clear first value cache
            _firstValue = null;

            //clear last iterator
            _lastIndex = Int32.MinValue;
            _lastIterator = null;
            _indexCache.Clear();

            //current collection data has changed
            if(CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            //a bunch of properties have changed too
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Count"));
                PropertyChanged(this, new PropertyChangedEventArgs("SummaryControl"));
                PropertyChanged(this, new PropertyChangedEventArgs("LinePoints"));
                PropertyChanged(this, new PropertyChangedEventArgs("Bars"));
                PropertyChanged(this, new PropertyChangedEventArgs("RecordBreaks"));
                PropertyChanged(this, new PropertyChangedEventArgs("FirstValue"));
            }
        }
        
        #region public members
        /// <summary>
        /// The controller for summarizing the represented timespan
        /// </summary>
        public SummaryController SummaryControl
        {
            get { return _summaryController; }
        }

        /// <summary>
        /// NOT THREAD SAFE
        /// Gets the keys in this dictionary-like structure
        /// </summary>
        public IEnumerable<DateTime> Keys
        {
            // Runs TimeCollector and TimeResultSelector over every snapshot from the start,
            // yielding one time per window plus a time for each break; Count counts this sequence,
            // so the list length follows the same windows as ListData.
            get
            {
                return _data.CreateSubsetStartingAt(0)
                    .SelectManyFromMany<VDRecordCache.Snapshot, Triplet<DateTime, DateTime, bool>, DateTime>(TimeCollector, TimeResultSelector);
            }
        }

        /// <summary>
        /// NOT THREAD SAFE
        /// Gets the values in this dictionary-like structure
        /// </summary>        
        public IEnumerable<Dictionary<string, object>> Values
        {
            get
            {
                // Each access re-enumerates and re-summarizes every snapshot.
                return ListData.Select(kvp => kvp.Value);
            }
        }

        /// <summary>
        /// The whole first row, kept so the indexer can project later window times from its key
        /// when the precision is coarser than one second.
        /// </summary>
        KeyValuePair<DateTime, Dictionary<string, object>> _first;
        ObservableDictionary<string, object> _firstValue;
        public ObservableDictionary<string, object> FirstValue
        {
            get
            {
                // Built on the first read after a reset from the first row of ListData, wrapped in
                // an ObservableDictionary that RemoveRow can drop a key from without
                // re-enumerating.
                if(_firstValue == null)
                {
                    _first = ListData.First();
                    _firstValue = new ObservableDictionary<string, object>(_first.Value);
                }
                return _firstValue;
            }
        }

        /// <summary>
        /// Turns one summarized value into export text with the formatter of its row's record type;
        /// value must be the type GetMSGDataType gives for the row, or the unboxing cast throws
        /// InvalidCastException.
        /// </summary>
        public static string FormatDataValue(string rowName, object value)
        {
            switch(MessageID.Singleton.GetValue(rowName))
            {
                case MsgID.ACCELERATION:
                    return FloatRecord.GetExportFormatValue((float)value);
                case MsgID.DECELERATION:
                    return FloatRecord.GetExportFormatValue((float)value);

                // THROTTLE is formatted by EngineThrottleRecord, while the other numeric rows use
                // the FloatRecord formatter.
                case MsgID.THROTTLE:
                    return EngineThrottleRecord.GetExportFormatValue((float)value);
                case MsgID.VSPEED:
                case MsgID.ENGINERPM:
                    return FloatRecord.GetExportFormatValue((float)value);

                case MsgID.ABS:
                    return ABSRecord.GetExportFormatValue((bool)value);
                case MsgID.SEAT_STATE_00:
                case MsgID.SEAT_STATE_01:
                case MsgID.SEAT_STATE_02:
                case MsgID.SEAT_STATE_03:
                case MsgID.SEAT_STATE_04:
                case MsgID.SEAT_STATE_05:
                case MsgID.SEAT_STATE_06:
                case MsgID.SEAT_STATE_07:
                case MsgID.SEAT_STATE_08:
                case MsgID.SEAT_STATE_09:
                case MsgID.SEAT_STATE_10:
                case MsgID.SEAT_STATE_11:
                case MsgID.SEAT_STATE_12:
                case MsgID.SEAT_STATE_13:
                    return SeatStateRecord.GetExportFormatValue((SeatStateRecord.SeatState)value);
                case MsgID.SERVICEBRAKE:
                    return ServiceBrakeRecord.GetExportFormatValue((bool)value);
                case MsgID.EMASTER:
                    return EmergencyMasterRecord.GetExportFormatValue((bool)value);
                case MsgID.PARKBRAKE:
                    return ParkBrakeRecord.GetExportFormatValue((bool)value);
                default:
                    throw new NotImplementedException("Unexpected MsgID " + MessageID.Singleton.GetValue(rowName) + " in FormatDataValue.");
            }
        }

        /// <summary>
        /// Gets the formatter type of the hard-coded row names
        /// </summary>
        private static Type GetRowDataType(string name)
        {
            return GetMSGDataType(MessageID.Singleton.GetValue(name));
        }

        /// <summary>
        /// The type each row's summary holds; GenerateCacheValue sorts rows by it, while InitGraphs
        /// and AdjustGraphs test values at runtime for bool or Enum to choose bars over lines.
        /// </summary>
        private static Type GetMSGDataType(MsgID msgID)
        {
            switch(msgID)
            {
                case MsgID.ACCELERATION:
                case MsgID.DECELERATION:
                case MsgID.THROTTLE:
                case MsgID.ENGINERPM:
                case MsgID.VSPEED:
                    return typeof(float);

                case MsgID.ABS:
                case MsgID.SERVICEBRAKE:
                case MsgID.EMASTER:
                case MsgID.PARKBRAKE:
                    return typeof(bool);

                case MsgID.SEAT_STATE_00:
                case MsgID.SEAT_STATE_01:
                case MsgID.SEAT_STATE_02:
                case MsgID.SEAT_STATE_03:
                case MsgID.SEAT_STATE_04:
                case MsgID.SEAT_STATE_05:
                case MsgID.SEAT_STATE_06:
                case MsgID.SEAT_STATE_07:
                case MsgID.SEAT_STATE_08:
                case MsgID.SEAT_STATE_09:
                case MsgID.SEAT_STATE_10:
                case MsgID.SEAT_STATE_11:
                case MsgID.SEAT_STATE_12:
                case MsgID.SEAT_STATE_13:
                    return typeof(SeatStateRecord.SeatState);

                default:
                    throw new NotImplementedException("Unexpected MsgID " + msgID + " in GetMSGDataType.");
            }
        }

        /// <summary>
        /// Picks the shared pattern by the runtime type of a summarized value; the checks are exact
        /// type tests, so a boxed double or int, or an enum other than SeatState, reaches the
        /// exception.
        /// </summary>
        public IValuePattern GetValuePattern(object value)
        {
            if(value is bool)
                return BoolPattern.Instance;
            if(value is float)
                return FloatPattern.Instance;
            if(value is SeatStateRecord.SeatState)
                return SeatStatePattern.Instance;

            throw new NotImplementedException("Unexpected type " + value + " in GetValuePattern.");
        }
        #endregion

        /// <summary>
        /// Rebuilds every graph from scratch only while _dirty is set: it materializes the rows
        /// once, splits each key's values into segments at break rows, and turns numeric segments
        /// into point lines and bool or enum segments into bars, adding each segment boundary to
        /// _recordBreaks.
        /// </summary>
        private void InitGraphs()
        {
            if(_dirty == true)
            {
                // Nulled first so that with too much data the getters return null rather than
                // graphs from earlier data.
                _recordBreaks = null;
                _linePoints = null;
                _bars = null;
                if(DataSize <= MAXIMUM_GRAPH_COUNT)
                {
                    _recordBreaks = new List<double>();
                    _linePoints = new ObservableDictionary<string, List<PointCollection>>();
                    _bars = new ObservableDictionary<string, List<MultibarGraph.BarInfo>>();
                    Dictionary<string, List<List<double>>> doubleLines = new Dictionary<string, List<List<double>>>();
                    Dictionary<string, List<List<object>>> objectLines = new Dictionary<string, List<List<object>>>();
                    Dictionary<string, double> max = new Dictionary<string, double>();
                    Dictionary<string, double> min = new Dictionary<string, double>();


                    // Materialized once because several passes walk the rows and each enumeration
                    // of ListData re-summarizes every snapshot.
                    var values = ListData.ToArray();

                    // Precalculate Min&Max for each subKey

                    object firstVal;

                    // Only keys present in the first row get a graph; keys that first appear later
                    // are skipped by the ContainsKey checks below.
                    foreach(string subKey in values.First().Value.Keys)
                    {
                        firstVal = values.First().Value[subKey];
                        if(firstVal is bool || firstVal is Enum)
                        {
                            List<List<object>> currKeyList = new List<List<object>>();
                            currKeyList.Add(new List<object>());
                            objectLines.Add(subKey, currKeyList);
                        }
                        else
                        {
                            var valuesWithKey = values.Where(kvp => kvp.Value.ContainsKey(subKey));
                            var doubleValues = valuesWithKey.Select(kvp => Convert.ToDouble(kvp.Value[subKey]));
                            // Seeding with MaxValue and MinValue lets the first value replace
                            // both; e.g. values 3, 8 and 5 give min 3 and max 8, which GetY maps
                            // to the bottom and the top of the graph.
                            var minMax = doubleValues.Aggregate(
                                new double[] { Double.MaxValue, Double.MinValue },
                                    (last, current) => new double[] {
                                            Math.Min(last[0], current),
                                            Math.Max(last[1], current)
                                    });
                            max.Add(subKey, minMax[1]);
                            min.Add(subKey, minMax[0]);

                            List<List<double>> currKeyList = new List<List<double>>();
                            currKeyList.Add(new List<double>());
                            doubleLines.Add(subKey, currKeyList);
                        }
                    }

                    foreach(var Kvp in values)
                    {
                        // An empty dictionary is the break row emitted by DataResultSelector; it
                        // opens a new segment for every graphed key so no line or bar crosses the
                        // break.
                        if(Kvp.Value.Count == 0)
                        {
                            // This is a record break
                            foreach(string subKey in doubleLines.Keys)
                            {
                                doubleLines[subKey].Add(new List<double>());
                            }
                            foreach(string subKey in objectLines.Keys)
                            {
                                objectLines[subKey].Add(new List<object>());
                            }
                        }

                        foreach(string subKey in Kvp.Value.Keys)
                        {
                            object val = Kvp.Value[subKey];
                            if(val is bool || val is Enum)
                            {
                                if(objectLines.ContainsKey(subKey))
                                {
                                    objectLines[subKey].Last().Add(val);
                                }
                            }
                            else
                            {
                                if(doubleLines.ContainsKey(subKey))
                                {
                                    // Y is computed here against this key's range over all rows,
                                    // so the later passes only add X.
                                    doubleLines[subKey].Last().Add(
                                        GetY(val, min[subKey], max[subKey]));
                                }
                            }
                        }
                    }


                    foreach(var kvp in doubleLines)
                    {
                        List<PointCollection> currKeyPointCollection = new List<PointCollection>();

                        _linePoints.Add(kvp.Key, currKeyPointCollection);

                        int recBreaksPassed = 0;
                        int pointsPassed = 0;
                        // One less than the number of segments, that is the number of breaks;
                        // every key gets a new segment at each break, so the first key's list
                        // serves for all, and GetX leaves that many BREAK_SIZE gaps.
                        int totalPoints = doubleLines.Values.First().Count - 1;
                        var lastList = kvp.Value.Last();
                        foreach(var list in kvp.Value)
                        {
                            // An empty segment stops the drawing of this key's remaining segments.
                            if(list.Count == 0)
                                break;
                            PointCollection points = new PointCollection();
                            currKeyPointCollection.Add(points);
                            foreach(var val in list)
                            {
                                double d = (double)val;
                                points.Add(new Point(GetX(pointsPassed, recBreaksPassed, totalPoints), d));
                                pointsPassed++;
                            }
                            // A closing point one unit further right holds the last Y, so the
                            // final value gets a width like the others; e.g. values at x 0, 10 and
                            // 20 end with a point at x 30.
                            points.Add(new Point(GetX(pointsPassed, recBreaksPassed, totalPoints), points.Last().Y));

                            // No break is recorded after the last segment.
                            if(list == lastList)
                                break;

                            // Every key produces the same break positions, so AddRecordBreak keeps
                            // each X once.
                            AddRecordBreak(GetX(pointsPassed, recBreaksPassed, totalPoints));

                            recBreaksPassed += 1;
                        }
                    }

                    foreach(var keyValuePair in objectLines)
                    {
                        List<MultibarGraph.BarInfo> barSetInfo = new List<MultibarGraph.BarInfo>();
                        _bars.Add(keyValuePair.Key, barSetInfo);

                        int recBreaksPassed = 0;
                        int timeScaleIndexesPassed = 0; // Each time scaling description index produces a BarInfo if the value changes
                        // Same role as totalPoints above: segments minus one.
                        int totalBreaks = objectLines.Values.First().Count - 1;
                        var lastList = keyValuePair.Value[keyValuePair.Value.Count - 1];
                        foreach(var list in keyValuePair.Value)  // There is a list for each user selected sample time span after each RB
                        {
                            // last resets per segment, so a bar never extends across a break.
                            object last = null;
                            foreach(var val in list)
                            {
                                // Equal neighbours widen the previous bar by one unit instead of
                                // adding a bar; e.g. true, true, false with unit width 10 and no
                                // breaks gives bars from 0 to 20 and from 20 to 30.
                                if(last != null && last.Equals(val))
                                {
                                    // then the bar to the left has the same value and we should extend that one's X2 value
                                    MultibarGraph.BarInfo tempInfo = barSetInfo.Last();
                                    tempInfo.X2 += GetUnitWidth(totalBreaks);
                                }
                                else
                                {
                                    // we need a new BarInfo
                                    MultibarGraph.BarInfo tempInfo = new MultibarGraph.BarInfo(this);

                                    tempInfo.X1 = GetX(timeScaleIndexesPassed, recBreaksPassed, totalBreaks);
                                    tempInfo.X2 = GetX(timeScaleIndexesPassed + 1, recBreaksPassed, totalBreaks);

                                    tempInfo.Value = val;

                                    barSetInfo.Add(tempInfo);
                                }

                                last = val;
                                timeScaleIndexesPassed++;
                            }

                            if(list == lastList)
                                break;

                            AddRecordBreak(GetX(timeScaleIndexesPassed, recBreaksPassed, totalBreaks));

                            recBreaksPassed += 1;
                        }
                    }
                }
            }

            // Cleared even when nothing was built, so oversized data is not rechecked until
            // something sets the flag again.
            _dirty = false;
        }

        /// <summary>
        /// Rebuilds the graph of one key after its setting or visibility changed, with the same
        /// steps as InitGraphs, replacing only that key's entry and leaving _recordBreaks and the
        /// other keys as they are.
        /// </summary>
        void AdjustGraphs(string key)
        {
            List<List<double>> doubleLines = null;
            List<List<object>> objectLines = null;

            double max = double.MinValue;
            double min = double.MaxValue;

            // FirstValue is read after AdjustRow cleared it, so the choice between bars and a line
            // uses the row's current summary.
            var firstVal = FirstValue[key];
            var values = ListData.ToArray();

            if(firstVal is bool || firstVal is Enum)
            {
                objectLines = new List<List<object>>();
                objectLines.Add(new List<object>());
            }
            else
            {
                var doubleValues = values.Where(kvp => kvp.Value.ContainsKey(key))
                                .Select(kvp => Convert.ToDouble(kvp.Value[key]));
                var minMax = doubleValues.Aggregate(
                                new double[] { Double.MaxValue, Double.MinValue },
                                    (last, current) => new double[] {
                                            Math.Min(last[0], current),
                                            Math.Max(last[1], current)
                                    });
                max = minMax[1];
                min = minMax[0];

                doubleLines = new List<List<double>>();
                doubleLines.Add(new List<double>());
            }

            foreach(var Kvp in values)
            {
                if(Kvp.Value.Count == 0)
                {
                    // This is a record break (NEVER adjust record breaks to save time)
                    if(doubleLines != null)
                        doubleLines.Add(new List<double>());
                    else if(objectLines != null)
                        objectLines.Add(new List<object>());
                }
                else
                {
                    object val = Kvp.Value[key];

                    if(val is bool || val is Enum)
                    {
                        objectLines.Last().Add(val);
                    }
                    else
                    {
                        doubleLines.Last().Add(GetY(val, min, max));
                    }
                }
            }


            if(objectLines != null)
            {
                List<MultibarGraph.BarInfo> barSetInfo = new List<MultibarGraph.BarInfo>();
                if(!_bars.ContainsKey(key))
                    _bars.Add(key, barSetInfo);
                else
                    _bars[key] = barSetInfo;

                int recBreaksPassed = 0;
                int timeScaleIndexesPassed = 0; // Each time scaling description index produces a BarInfo if the value changes
                // Segments minus one, the number of break rows, so the widths match the bars
                // InitGraphs drew for other keys.
                int totalBreaks = objectLines.Count - 1;
                var lastList = objectLines[objectLines.Count - 1];
                foreach(var list in objectLines)  // There is a list for each user selected sample time span after each RB
                {
                    object last = null;
                    foreach(var val in list)
                    {
                        if(last != null && last.Equals(val))
                        {
                            // then the bar to the left has the same value and we should extend that one's X2 value
                            MultibarGraph.BarInfo tempInfo = barSetInfo.Last();
                            tempInfo.X2 += GetUnitWidth(totalBreaks);
                        }
                        else
                        {
                            // we need a new BarInfo
                            MultibarGraph.BarInfo tempInfo = new MultibarGraph.BarInfo(this);

                            tempInfo.X1 = GetX(timeScaleIndexesPassed, recBreaksPassed, totalBreaks);
                            tempInfo.X2 = GetX(timeScaleIndexesPassed + 1, recBreaksPassed, totalBreaks);

                            tempInfo.Value = val;

                            barSetInfo.Add(tempInfo);
                        }

                        last = val;
                        timeScaleIndexesPassed++;
                    }

                    // Breaks are not added here; their positions come from the last full build.
                    if(list == lastList)
                        break;

                    recBreaksPassed += 1;
                }
            }
            else if(doubleLines != null)
            {
                List<PointCollection> linesInfo = new List<PointCollection>();
                if(!_linePoints.ContainsKey(key))
                    _linePoints.Add(key, linesInfo);
                else
                    _linePoints[key] = linesInfo;

                int recBreaksPassed = 0;
                int pointsPassed = 0;
                // Segments minus one, as in InitGraphs, so this line uses the same unit width and
                // break gaps as the others.
                int totalPoints = doubleLines.Count - 1;
                var lastList = doubleLines.Last();
                foreach(var list in doubleLines)
                {
                    if(list.Count == 0)
                        break;
                    PointCollection points = new PointCollection();
                    linesInfo.Add(points);
                    foreach(var val in list)
                    {
                        double d = (double)val;
                        points.Add(new Point(GetX(pointsPassed, recBreaksPassed, totalPoints), d));
                        pointsPassed++;
                    }
                    points.Add(new Point(GetX(pointsPassed, recBreaksPassed, totalPoints), points.Last().Y));

                    if(list == lastList)
                        break;

                    recBreaksPassed++;
                }
            }
        }

        /// <summary>
        /// Determines the x graphical value based upon the timespan value
        /// </summary>
        double GetX(int timeScaleIndex, int numBreaksPassed, int numBreaks)
        {
            // E.g. with unit width 10, index 5 after one break gives 5 * 10 + 1 * 10 = 60.
            return timeScaleIndex * GetUnitWidth(numBreaks) + numBreaksPassed * BREAK_SIZE;
        }

        /// <summary>
        /// Horizontal gap left for each break between segments; GetUnitWidth spreads the rest of
        /// the width over Count, e.g. width 1000, 2 breaks and Count 98 give (1000 - 20) / 98 = 10.
        /// </summary>
        private static double BREAK_SIZE = 10.0;
        /// <summary>
        /// Gets the graphical width of a single time scale index
        /// </summary>
        /// <param name="numBreaks">the total number of breaks in the timespan</param>
        double GetUnitWidth(int numBreaks)
        {
            // X axis is based on Date.Time index, not record breaks
            return (Graph.GraphBox.Width - numBreaks * BREAK_SIZE) / Count;
        }

        /// <summary>
        /// X positions of segment boundaries; non-null only after a build with DataSize within
        /// MAXIMUM_GRAPH_COUNT, which RemoveRow and AdjustRow use to tell whether graphs exist.
        /// </summary>
        List<double> _recordBreaks;
        public List<double> RecordBreaks
        {
            get
            {
                // Any read may rebuild all graphs if _dirty is set.
                InitGraphs();
                return _recordBreaks;
            }
        }
        /// <summary>
        /// The Contains check keeps positions unique, at a linear cost per add.
        /// </summary>
        private void AddRecordBreak(double recordBreak)
        {
            if(!_recordBreaks.Contains(recordBreak))
                _recordBreaks.Add(recordBreak);
        }

        Graph _graph;
        public Graph Graph
        {
            get { return _graph; }
            set
            {
            	// Subscribes only when a different graph arrives; the widths and heights used by
            	// the geometry come from its GraphBox, so listeners are told to re-read the three
            	// graph properties.
            	if(_graph == null || !_graph.Equals(value))
                {
                    _graph = value;
                    _graph.PropertyChanged += new PropertyChangedEventHandler(Graph_PropertyChanged);
                    if(PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("LinePoints"));
                        PropertyChanged(this, new PropertyChangedEventArgs("Bars"));
                        PropertyChanged(this, new PropertyChangedEventArgs("RecordBreaks"));
                    }
                }
            }
        }

        private void Graph_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds only when something listens and the container has a nonzero size, so no
            // build runs against an area with no width or height.
            if(PropertyChanged != null && this.Graph.ContainerHeight != 0 && this.Graph.ContainerWidth != 0)
            {
                _dirty = true;
                InitGraphs();
                PropertyChanged(this, new PropertyChangedEventArgs("LinePoints"));
                PropertyChanged(this, new PropertyChangedEventArgs("Bars"));
                PropertyChanged(this, new PropertyChangedEventArgs("RecordBreaks"));
            }
        }

        ObservableDictionary<string, List<MultibarGraph.BarInfo>> _bars;
        public ObservableDictionary<string, List<MultibarGraph.BarInfo>> Bars
        {
            get 
            {
                InitGraphs();
                return _bars;
            }
        }

        /// <summary>
        /// Bands stacked by index: with max 4 and index 1 on height 200, GetYBottom gives 50 and
        /// GetYTop gives 100.
        /// </summary>
        double GetYTop(object val, int max, int index)
        {
            return (double)(index + 1) / max * Graph.GraphBox.Height;
        }
        double GetYBottom(object val, int max, int index)
        {
            return (double)index / max * Graph.GraphBox.Height;
        }

        ObservableDictionary<string, List<PointCollection>> _linePoints;
        public ObservableDictionary<string, List<PointCollection>> LinePoints
        {
            get 
            {
                InitGraphs();
                return _linePoints; 
            }
        }
        /// <summary>
        /// Maps a value into the graph's height with larger values higher, since WPF y grows
        /// downward; e.g. min 0, max 50, value 10, height 200 give 200 - 0.2 * 200 = 160. A flat
        /// series avoids dividing by zero: all zeros sit at the bottom, any other constant at the
        /// top.
        /// </summary>
        double GetY(object val, double min, double max)
        {
            if(min.Equals(max))
            {
                if(min.Equals(0.0))
                    return Graph.GraphBox.Height;
                else
                    return 0.0;
            }

            double y = ((Convert.ToDouble(val) - min) / (max - min));
            return Graph.GraphBox.Height - y * Graph.GraphBox.Height;
        }

        /// <summary>
        /// Size checked against MAXIMUM_GRAPH_COUNT: the row count at ONE_SECOND, otherwise the
        /// number of snapshots in _data, so with a coarser precision the test still measures the
        /// raw snapshots.
        /// </summary>
        public int DataSize
        {
            get
            {
                if(_dataSize == Int32.MinValue)
                {
                    if(SummaryControl.Precision.InternalValue == SummaryController.SummaryPrecision.Precision.ONE_SECOND)
                        _dataSize = Count;
                    else
                        _dataSize = _data.Count();
                }

                return _dataSize;
            }
        }

        /// <summary>
        /// Rows from the start of the data: SummaryListCollector groups snapshots into windows and
        /// DataResultSelector turns each into a summarized row, plus a break row where needed;
        /// every enumeration redoes this work.
        /// </summary>
        private IEnumerable<KeyValuePair<DateTime, Dictionary<string, object>>> ListData
        {
            get
            {
                return _data.CreateSubsetStartingAt(0)
                    .SelectManyFromMany<VDRecordCache.Snapshot, Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>>, KeyValuePair<DateTime, Dictionary<string, object>>>(SummaryListCollector, DataResultSelector);
            }
        }
        /// <summary>
        /// Keys the row by the window's first snapshot time. A break row, an empty dictionary keyed
        /// one second later, follows when the window had records and snapshot lies at or past the
        /// boundary after the window's end; e.g. precision 5, window from 12:00:02 ending 12:00:05:
        /// a snapshot at 12:00:10 or later adds a break keyed 12:00:03.
        /// </summary>
        private IEnumerable<KeyValuePair<DateTime, Dictionary<string, object>>> DataResultSelector(VDRecordCache.Snapshot snapshot, Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>> intermediateObject)
        {
            var NewStruct = new KeyValuePair<DateTime, Dictionary<string, object>>(intermediateObject.Second, GenerateCacheValue(intermediateObject.Third));
            if(intermediateObject.Third.Count != 0 && snapshot.DateTime >= NextSummaryPrecisionDivisible(intermediateObject.First))
                return new KeyValuePair<DateTime, Dictionary<string, object>>[]
                {
                    NewStruct,
                    new KeyValuePair<DateTime, Dictionary<string, object>>(intermediateObject.Second.AddSeconds(1), new Dictionary<string, object>())// this is the Record Break
                };
            return new KeyValuePair<DateTime, Dictionary<string, object>>[] { NewStruct };
        }
        /// <summary>
        /// A default triplet opens a window: First is the next precision boundary after this
        /// snapshot, Second its time, and Third the per-row record lists, which this snapshot then
        /// joins. A snapshot at or past First returns a default triplet instead and is not added.
        /// Null records and hidden rows are skipped.
        /// </summary>
        private Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>> SummaryListCollector(VDRecordCache.Snapshot snapshot, Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>> intermediateObject)
        {
            if(intermediateObject.Equals(default(Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>>)))
                intermediateObject = new Triplet<DateTime,DateTime, Dictionary<string, List<IVDRecord>>>()
                {
                    First = NextSummaryPrecisionDivisible(snapshot.DateTime),
                    Second = snapshot.DateTime,
                    Third = new Dictionary<string, List<IVDRecord>>()
                };
            else if(snapshot.DateTime >= intermediateObject.First)
                return new Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>>(); //terminating struct
            
            foreach(var msgId in snapshot.Records.Keys)
            {
                if(snapshot.Records[msgId] != null)
                {
                    string rowDescription = MessageID.GetDescription(msgId);
                    if(!SummaryControl.HideRows.Contains(rowDescription))
                    {
                        if(!(intermediateObject.Third.ContainsKey(rowDescription)))
                            intermediateObject.Third.Add(rowDescription ,new List<IVDRecord>());
                        intermediateObject.Third[rowDescription].Add(snapshot.Records[msgId]);
                    }
                }
            }

            return intermediateObject;
        }
        /// <summary>
        /// Reduces every row of a window with that row's setting; e.g. a numeric row with records
        /// 40 and 50 under MEAN yields 45.
        /// </summary>
        private Dictionary<string, object> GenerateCacheValue(Dictionary<string, List<IVDRecord>> spanList)
        {
            var toReturn = new Dictionary<string, object>();
            
            //we need to order the list so all the boolean types get done BEFORE float types (required)
            //because the modes of the floats also need to be sorted to make the lines for the graph
            var OrderedList = spanList.OrderBy(kvp => GetMSGDataType(MessageID.Singleton.GetValue(kvp.Key)) != typeof(float))
                                      .ThenBy(kvp => GetMSGDataType(MessageID.Singleton.GetValue(kvp.Key)) == typeof(SeatStateRecord.SeatState))//yes, i am hard coding the seat record again...doesnt matter, this will always evaluate after things we expect
                                      .ThenBy(kvp => kvp.Key);//lowest priority, doesnt really matter

            foreach(var kvpRow in OrderedList)
            {
                toReturn.Add(kvpRow.Key, SummaryControl.Settings[kvpRow.Key].Summarize(kvpRow.Value));
            }

            return toReturn;
        }
        
        /// <summary>
        /// Mirrors DataResultSelector for Keys: one time per window, plus a break time when the
        /// window was not all empty snapshots and snapshot lies at or past the boundary after the
        /// window's end; here the break time is one second after that end, First, not after the
        /// window's start.
        /// </summary>
        private IEnumerable<DateTime> TimeResultSelector(VDRecordCache.Snapshot snapshot, Triplet<DateTime, DateTime, bool> intermediateObject)
        {
            var NewStruct = new DateTime[] { intermediateObject.Second };
            if(intermediateObject.Third != true && snapshot.DateTime >= NextSummaryPrecisionDivisible(intermediateObject.First))
                return new DateTime[]
                {
                    NewStruct.First(),
                    intermediateObject.First.AddSeconds(1)// this is the Record Break
                };
            else return NewStruct;
        }
        /// <summary>
        /// Same windowing as SummaryListCollector without collecting records; Third stays true only
        /// while every snapshot in the window has no records.
        /// </summary>
        private Triplet<DateTime, DateTime, bool> TimeCollector(VDRecordCache.Snapshot snapshot, Triplet<DateTime, DateTime, bool> intermediateObject)
        {
            if(intermediateObject.Equals(default(Triplet<DateTime, DateTime, bool>)))
                return new Triplet<DateTime, DateTime, bool>()
                {
                    First = NextSummaryPrecisionDivisible(snapshot.DateTime),
                    Second = snapshot.DateTime,
                    Third = snapshot.Records.Count == 0
                };
            else
            {
                intermediateObject.Third = intermediateObject.Third & (snapshot.Records.Count == 0);
                if(snapshot.DateTime >= intermediateObject.First)
                    return new Triplet<DateTime, DateTime, bool>(); //terminating struct
                else return intermediateObject;
            }
        }
        
        /// <summary>
        /// Returns the first whole multiple of the precision, in seconds from DateTime.MinValue,
        /// strictly after start; e.g. precision 5 and start at second 102 gives 105, and start at
        /// 105 gives 110. The loop runs at most precision - 1 times.
        /// </summary>
        private DateTime NextSummaryPrecisionDivisible(DateTime start)
        {
            // Convert.ToInt64 rounds the seconds to the nearest whole, halves to even, rather than
            // truncating.
            long totalSeconds = Convert.ToInt64((start - DateTime.MinValue).TotalSeconds);
            totalSeconds++;// incrementing is required step
            while(totalSeconds % (int)SummaryControl.Precision.InternalValue != 0)
            {
                totalSeconds++;
            }
            return DateTime.MinValue.AddSeconds(totalSeconds);
        }
        /// <summary>
        /// Boundary reached after increments windows: 0 returns start, 1 the next boundary, and n
        /// the next boundary plus n - 1 precisions; e.g. precision 60, start 10:00:30 and n 3 give
        /// 10:03:00.
        /// </summary>
        private DateTime IncrementTimeDivisible(DateTime start, int increments)
        {
            if(increments == 0)
                return start;

            start = NextSummaryPrecisionDivisible(start);
            
            if(increments == 1)
                return start;

            long totalSeconds = Convert.ToInt64((start - DateTime.MinValue).TotalSeconds);

            totalSeconds += (int)SummaryControl.Precision.InternalValue * (increments - 1);

            return DateTime.MinValue.AddSeconds(totalSeconds);
        }
        
        /// <summary>
        /// Counts the summary indexes from start up to the next record break or the end,
        /// and moves start to where the counting stopped.
        /// </summary>
        private int GetIndexOrNextBreak(ref DateTime start, DateTime end)
        {
            int toReturn = 0;
            var breakSpans = _data.GetRecordBreakSpans(start, end);
            DateTime nonRefStart = start;
            // A break whose post-break record time equals start is the one start already sits
            // behind, so it is skipped.
            var firstApplicableBreak = breakSpans.FirstOrDefault(span => span.PostBreakRecordTime != nonRefStart);
            // When a break lies ahead, the current window counts as one and start moves to the
            // next boundary; if that boundary already passes the break, start jumps to the later
            // of the boundary and the first record after the break.
            if(!firstApplicableBreak.Equals(default(CacheableVDRecordReader.RecordBreakSpan)))
            {
                toReturn++; //increment for start being new break
                start = NextSummaryPrecisionDivisible(start);

                //earliest break. start entirely at the break
                if(start > firstApplicableBreak.BreakTime)
                {
                    start = new DateTime(Math.Max(firstApplicableBreak.PostBreakRecordTime.Ticks, start.Ticks));
                    return toReturn;
                }

                //num incrememented for span
                int curSpanTime = (int)(firstApplicableBreak.BreakTime - start).TotalSeconds;
                // Whole windows up to the break plus one for a partial window; e.g. precision 10,
                // start 00:00:03, break at 00:00:47: start moves to 00:00:10, 37 seconds give 3
                // plus 1, so 5 with the first.
                toReturn += Convert.ToInt32(Math.Floor((double)curSpanTime / (int)SummaryControl.Precision.InternalValue));
                //if neccessary, increment remainder
                double remainder = (double)curSpanTime % (int)SummaryControl.Precision.InternalValue;
                if(remainder != 0.0)
                    toReturn++;
                
                start = firstApplicableBreak.BreakTime;
            }
            else
            {
                // Without a break the count is the ceiling of the span over the precision; e.g. 25
                // seconds at precision 10 give 2 plus 1, so 3, and start moves to end.
                int curSpanTime = (int)(end - start).TotalSeconds;
                toReturn += Convert.ToInt32(Math.Floor((double)curSpanTime / (int)SummaryControl.Precision.InternalValue));
                double remainder = (double)curSpanTime % (int)SummaryControl.Precision.InternalValue;
                if(remainder != 0.0)
                    toReturn++;

                start = end;
            }

            return toReturn;
        }

        /// <summary>
        /// Projects the time of the given number of summary indexes after start
        /// </summary>
        private DateTime GetIndexTimeProjection(DateTime start, int increments)
        {
            // Projects the end as if no break intervened, counts windows up to it or the first
            // break, and recurses from where counting stopped with the remaining increments until
            // the count reaches them; the recursion depth grows with the breaks crossed.
            DateTime projEnd = IncrementTimeDivisible(start, increments);
            int indexDifference = GetIndexOrNextBreak(ref start, projEnd);
            //If not reached the projected index, repeat
            if(indexDifference < increments)
            {
                return GetIndexTimeProjection(start, increments - indexDifference);
            }
            return start;
        }

        #region IList Members
        /// <summary>
        /// Enumerates ListData afresh, independent of the indexer's enumerator and cache.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ListData.GetEnumerator();
        }

        public int Add(object value)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public bool Contains(object value)
        {
            throw new NotImplementedException();
        }

        public int IndexOf(object value)
        {
            // Returns -1 for any value without searching the rows.
            return -1;
        }

        public void Insert(int index, object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fixed size and read-only; the mutating IList members throw NotImplementedException.
        /// </summary>
        public bool IsFixedSize
        {
            get { return true; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Remove(object value)
        {
            throw new NotImplementedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotImplementedException();
        }

        public object this[int index]
        {
            get
            {
                // Serves from the 20-entry cache first; otherwise reuses the current enumerator
                // when index is at or after its position and at most NUM_CONSECUTIVE_INDICIES
                // ahead, and creates a new one in any other case.
                IndexCacheItem cItem = _indexCache.FirstOrDefault(item => item.Index == index);
                if(cItem == null)
                {
                    if((_lastIterator == null || index < _lastIndex || index > _lastIndex + NUM_CONSECUTIVE_INDICIES))
                    {
                        // At ONE_SECOND the subset starts at index directly; coarser precisions
                        // first project index to a time from _first.Key, the first row key that
                        // FirstValue stores.
                        if(SummaryControl.Precision.InternalValue == SummaryController.SummaryPrecision.Precision.ONE_SECOND)
                            _lastIterator = _data.CreateSubsetStartingAt(index)
                                .SelectManyFromMany<VDRecordCache.Snapshot, Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>>, KeyValuePair<DateTime, Dictionary<string, object>>>(SummaryListCollector, DataResultSelector).GetEnumerator();
                        else
                            _lastIterator = _data.CreateSubsetStartingAt(GetIndexTimeProjection(_first.Key, index), 0)
                                .SelectManyFromMany<VDRecordCache.Snapshot, Triplet<DateTime, DateTime, Dictionary<string, List<IVDRecord>>>, KeyValuePair<DateTime, Dictionary<string, object>>>(SummaryListCollector, DataResultSelector).GetEnumerator();

                        // Steps onto the first row of the new subset, so Current is row index and
                        // _lastIndex matches.
                        _lastIterator.MoveNext();
                        _lastIndex = index;
                    }

                    // Walks forward one row at a time; the reuse test above limits this to
                    // NUM_CONSECUTIVE_INDICIES steps.
                    while(_lastIndex < index)
                    {
                        _lastIterator.MoveNext();
                        _lastIndex++;
                    }

                    // First-in, first-out: the oldest entry goes once 20 are held.
                    if(_indexCache.Count == 20)
                    {
                        _indexCache.RemoveAt(0);
                    }

                    cItem = new IndexCacheItem()
                    {
                        Index = index,
                        Value = _lastIterator.Current
                    };
                    _indexCache.Add(cItem);
                }


                return cItem.Value;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region ICollection Members
        public void CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts Keys once, enumerating every snapshot, and keeps it until ResetAllCache; break
        /// times are included, so GetUnitWidth leaves room for break rows.
        /// </summary>
        public int Count
        {
            get
            {
                if(_count == Int32.MinValue)
                    _count = Keys.Count();
                return _count;
            }
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        object _synchRoot = new object();
        public object SyncRoot
        {
            get { return _synchRoot; }
        }
        #endregion
        #endregion

        #region INotifyCollectionChanged
        /// <summary>
        /// Every raise in this class uses Reset, so listeners re-read the whole list.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

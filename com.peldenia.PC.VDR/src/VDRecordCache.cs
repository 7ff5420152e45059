/*
 * Keeps one in-memory index of recording files per serial number and joins each file's timed
 * snapshots into continuous sequences. RecordReaders scans the directory from
 * NorvirixProperPathName.GetProperPathName once, groups readers by SerialNumber and registers each
 * in _priorityList. Readers and writers report cache growth, shrinkage and use through three
 * events, and when the shared _count passes MaxRecordCacheSize the front of that list is
 * invalidated first. CreateSnapshotEnumerator chains the overlapping readers of one serial into a
 * SnapshotEnumerator that inserts a break snapshot at each gap between readers.
 * CreateSubsetStartingAt, GetRecordBreakSpans and the break-time lookups take such a sequence and
 * go back to the same reader map. ClearCache, which CreateWriter also runs, drops every reader so
 * the next access rescans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.peldenia.PC.Util;
using System.IO;
using System.Configuration;

namespace com.peldenia.PC.VDR
{
    public static class VDRecordCache
    {
        public static readonly string DATA_SUBDIR = @"\Weldon\VDR\record data\";
        public static readonly char SEPARATOR = '_';
        public static readonly string DATE_FORMAT = @"MM.dd.yyyy.HH.mm.ss";
        public static readonly string EXTENSION = ".vdr";
        public static readonly string POST_BREAK_FOOTER = "#PostBreakPositions:";
        public static readonly string FRIENDLY_NAME_FOOTER = "#FriendlyName: ";

        /// <summary>
        /// Eviction order: the collection at index 0 has gone longest without ElevatePriority and
        /// is invalidated first by NewItemsCached; new readers and writers join at the end.
        /// </summary>
        private static List<ICacheableVDRecordCollection> _priorityList = new List<ICacheableVDRecordCollection>();


        /// <summary>
        /// Running total of cached items across all collections, raised by NewItemsCached and
        /// lowered only by ContainedObjectsRemoved.
        /// </summary>
        private static int _count = 0;
        /// <summary>
        /// int.MinValue marks the setting as not yet read.
        /// </summary>
        private static int _maxRecordCacheSize = int.MinValue;
        private static int MaxRecordCacheSize
        {
            get
            {
                if (_maxRecordCacheSize == int.MinValue)
                {
                    // int.Parse throws on a missing or non-numeric setting; the field then stays
                    // at the sentinel and the next access tries again.
                    _maxRecordCacheSize = int.Parse(ConfigurationManager.AppSettings["MaxRecordCacheSize"]);
                }
                return _maxRecordCacheSize;
            }
        }

        private static string norvirixProperPathName;
        public static string NorvirixProperPathName
        {
            get { return norvirixProperPathName; }
            set { VDRecordCache.norvirixProperPathName = value; }
        }

        /// <summary>
        /// Serial number to that serial's readers; null means not yet scanned or cleared, which
        /// makes RecordReaders rescan.
        /// </summary>
        static Dictionary<string, SortedCollection<CacheableVDRecordReader>> _recordReaders = null;
        public static Dictionary<string, SortedCollection<CacheableVDRecordReader>> RecordReaders
        {
            get
            {
                if (_recordReaders == null)
                {
                    _recordReaders = new Dictionary<string, SortedCollection<CacheableVDRecordReader>>();

                    string dirToLookIn = com.peldenia.PC.Util.NorvirixProperPathName.GetProperPathName();
                    // A missing directory leaves the map empty, so a later lookup by serial throws
                    // KeyNotFoundException.
                    if (Directory.Exists(dirToLookIn))
                    {
                        string[] filenames = Directory.GetFiles(dirToLookIn);
                        foreach (string fileName in filenames)
                        {
                            CacheableVDRecordReader reader = CacheableVDRecordReader.CreateCacheableVDRecordReader(fileName);
                            // A null result means the file was not accepted; it is skipped and
                            // never registered for eviction.
                            if (reader != null)
                            {
                                // Each reader joins the eviction list and subscribes so the
                                // handlers below see its cache growth, shrinkage and use.
                                _priorityList.Add(reader);
                                reader.NewItemsCached += NewItemsCached;
                                reader.ContainedObjectsRemoved += ContainedObjectsRemoved;
                                reader.ElevatePriority += ElevatePriority;
                                // Readers sharing a serial share one collection, created by the
                                // first reader of that serial.
                                if (!_recordReaders.ContainsKey(reader.SerialNumber))
                                {
                                    _recordReaders.Add(reader.SerialNumber, new SortedCollection<CacheableVDRecordReader>());
                                }
                                _recordReaders[reader.SerialNumber].Add(reader);
                            }
                        }
                    }
                }
                return _recordReaders;
            }
        }
        public static void ClearCache()
        {
            // With nothing loaded there is nothing to clear and the map stays null.
            if (_recordReaders != null)
            {
                foreach (SortedCollection<CacheableVDRecordReader> coll in _recordReaders.Values)
                {
                    foreach (CacheableVDRecordReader reader in coll)
                    {
                        reader.Clear();
                        // The dropped reader leaves the eviction list and its counts, so a rescan
                        // adds each file once.
                        lock (_SYNCH_PRIORITY)
                            _priorityList.Remove(reader);
                        // Unsubscribing keeps a dropped reader from changing _count or the
                        // eviction order afterwards.
                        reader.NewItemsCached -= NewItemsCached;
                        reader.ContainedObjectsRemoved -= ContainedObjectsRemoved;
                        reader.ElevatePriority -= ElevatePriority;
                    }
                    coll.Clear();
                }
                _recordReaders.Clear();
                // Null rather than empty, so the next RecordReaders access rescans the directory.
                _recordReaders = null;
            }
        }

        static List<TruckInformation> _trucks = null;
        public static List<TruckInformation> Trucks
        {
            get
            {
                if (_trucks == null)
                {
                    // While _trucks is null the list is rebuilt on every access, one
                    // TruckInformation per serial, and is not stored; this also triggers the scan
                    // if needed.
                    return RecordReaders.Keys.Select(serial => new TruckInformation(serial)).ToList();
                }
                else
                    return _trucks;
            }
        }
        public static CacheableVDRecordWriter CreateWriter(DateTime begin, DateTime end, string serialNumber, string friendlyName)
        {
            // Dropping both maps, and the readers with them, makes the file this writer produces
            // show up on the next RecordReaders access.
            ClearCache();
            _trucks = null;
            CacheableVDRecordWriter ret = new CacheableVDRecordWriter(begin, end, serialNumber, friendlyName);
            // The writer is not placed in _recordReaders; it only joins the eviction list at its
            // most-recent end and reports through the same handlers as readers.
            _priorityList.Add(ret);
            ret.NewItemsCached += NewItemsCached;
            ret.ContainedObjectsRemoved += ContainedObjectsRemoved;
            ret.ElevatePriority += ElevatePriority;
            return ret;
        }

        static object _SYNCH_PRIORITY = new object();
        /// <summary>
        /// Marks sender as just used by moving it to the end; removing first keeps one entry per
        /// collection. NewItemsCached calls this while already holding the lock, which works
        /// because C# locks are reentrant.
        /// </summary>
        static void ElevatePriority(ICacheableVDRecordCollection sender)
        {
            lock (_SYNCH_PRIORITY)
            {
                _priorityList.Remove(sender);
                _priorityList.Add(sender);
            }
        }
        /// <summary>
        /// Adds numItems to the total and, while it exceeds the limit, invalidates the first
        /// non-empty collection in eviction order and moves it to the end. The loop ends only once
        /// _count drops, which happens only in ContainedObjectsRemoved. Example: limit 1000, _count
        /// 990, numItems 20 gives 1010, so the oldest non-empty collection is invalidated,
        /// repeating until reported removals bring _count to 1000 or less.
        /// </summary>
        static void NewItemsCached(int numItems)
        {
            _count += numItems;
            while (_count > MaxRecordCacheSize)
            {
                lock (_SYNCH_PRIORITY)
                {
                    for (int i = 0; i < _priorityList.Count; i++)
                    {
                        ICacheableVDRecordCollection c = _priorityList[i];
                        // Empty collections are passed over, since invalidating them would free
                        // nothing.
                        if (c.CacheCount > 0)
                        {
                            c.InvalidateContainedObjects();
                            ElevatePriority(c);
                            // One invalidation per pass, so the while test rechecks the count
                            // before evicting more.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart to NewItemsCached: a collection reports how many items it dropped.
        /// </summary>
        static void ContainedObjectsRemoved(int count)
        {
            _count -= count;
        }

        /// <summary>
        /// Contract for every cached collection: CacheCount tells eviction whether it holds items,
        /// InvalidateContainedObjects drops them, and the three events feed the handlers above.
        /// </summary>
        public interface ICacheableVDRecordCollection
        {
            int CacheCount { get; }
            event Action<ICacheableVDRecordCollection> ElevatePriority;
            event Action<int> NewItemsCached;
            event Action<int> ContainedObjectsRemoved;
            void InvalidateContainedObjects();
        }

        #region Public APIs

        /// <summary>
        /// The latest record per MsgID as of DateTime; a snapshot with no records stands for a
        /// record break, as SnapshotEnumerator.IsBreak tests.
        /// </summary>
        public class Snapshot
        {
            DateTime _dateTime = DateTime.MinValue;
            public DateTime DateTime
            {
                get { return _dateTime; }
                internal set { _dateTime = value; }
            }

            Dictionary<MsgID, IVDRecord> _records = new Dictionary<MsgID, IVDRecord>();
            public Dictionary<MsgID, IVDRecord> Records
            {
                get { return _records; }
                protected set { _records = value; }
            }

            /// <summary>
            /// Copies the time and builds a new dictionary, so later Merge calls on either snapshot
            /// leave the other alone, while both refer to the same record objects.
            /// </summary>
            public Snapshot Clone()
            {
                Snapshot ret = new Snapshot();
                ret._dateTime = this.DateTime;
                ret._records = this._records.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                return ret;
            }

            /// <summary>
            /// Advances the time to the record's time and either replaces that MsgID's entry or,
            /// for a RecordBreak, empties the snapshot so it reads as a break. Example: a record at
            /// 10:00:01 then a RecordBreak at 10:00:05 leaves time 10:00:05 and no records.
            /// </summary>
            public void Merge(IVDRecord record)
            {
                this._dateTime = record.RecordTime;
                if (record is RecordBreak)
                {
                    this.Records.Clear();
                }
                else
                    this._records[record.MsgID] = record;
            }


            /// <summary>
            /// Column order shared by all exports, cached for the last delegate used.
            /// </summary>
            private static IEnumerable<MsgID> _lastOrder = null;
            private static Func<KeyValuePair<MsgID, IVDRecord>, object> _lastDelegate = null;
            /// <summary>
            /// Rebuilds the column order only when a different delegate is passed; delegates
            /// compare by method and target, so reusing one keeps the columns of the snapshot first
            /// seen. The query is deferred and re-reads that snapshot's Records each time it is
            /// enumerated.
            /// </summary>
            private static void CheckLastOrder(Snapshot snapshot, Func<KeyValuePair<MsgID, IVDRecord>, object> orderColumnsBy)
            {
                if (_lastDelegate != orderColumnsBy)
                {
                    _lastDelegate = orderColumnsBy;
                    _lastOrder = snapshot.Records.OrderBy(_lastDelegate).Select(kvp => kvp.Key);
                }
            }

            /// <summary>
            /// Writes Date/Time followed by one comma-separated description per column, with no
            /// line ending; First throws on an empty sequence. Example: columns ordered A, B give
            /// Date/Time, A's description, B's description.
            /// </summary>
            public static string CSVExportHeader(IEnumerable<Snapshot> snapshots, Func<KeyValuePair<MsgID, IVDRecord>, object> orderColumnsBy)
            {
                StringBuilder builder = new StringBuilder();

                builder.Append("Date/Time");
                Snapshot snapshot = snapshots.First();

                CheckLastOrder(snapshot, orderColumnsBy);

                foreach (MsgID msgID in _lastOrder)
                {
                    builder.Append(',');
                    builder.Append(MessageID.GetDescription(msgID, true));
                }

                return builder.ToString();
            }

            /// <summary>
            /// One CSV row: the quoted local time, then one comma per column carrying the value if
            /// the snapshot has that MsgID and nothing otherwise, ended by CRLF. Example: columns
            /// A, B and a snapshot holding only B give the time, an empty field and B's value, so
            /// rows stay aligned with the header.
            /// </summary>
            public static string CSVExportSerializeSnapshot(Snapshot snapshot, Func<KeyValuePair<MsgID, IVDRecord>, object> orderColumnsBy)
            {
                StringBuilder builder = new StringBuilder();

                builder.Append('"');
                // ToLocalTime treats an Unspecified time as UTC and leaves a Local one unchanged.
                builder.Append(snapshot.DateTime.ToLocalTime());
                builder.Append('"');

                // Passing the same delegate as for the header keeps header and rows on one column
                // order.
                CheckLastOrder(snapshot, orderColumnsBy);

                foreach (MsgID msgID in _lastOrder)
                {
                    builder.Append(',');
                    if (snapshot.Records.ContainsKey(msgID))
                        builder.Append(snapshot.Records[msgID].ExportFormatValue);
                }
                builder.Append('\r');
                builder.Append('\n');

                return builder.ToString();
            }
        }

        /// <summary>
        /// Serves as both enumerable and enumerator: GetEnumerator resets and returns this same
        /// object, so two loops over one instance share one position.
        /// </summary>
        class SnapshotEnumerator : IEnumerable<Snapshot>, IEnumerator<Snapshot>
        {
            IEnumerator<Snapshot>[] _enumerators;
            DateTime _start;
            /// <summary>
            /// The snapshot last handed out; MoveNext compares it with Before by reference and
            /// reads its time for the End check.
            /// </summary>
            Snapshot _currentSnapshot = new Snapshot();
            int _currentEnumeratorIndex = 0;
            // True while Current is the break given at a hand-off; the next reader's first
            // snapshot is then held back for the following MoveNext.
            bool _atHandOff;
            /// <summary>
            /// Taken as the snapshot given before the first one: a break, unless a subset starts
            /// at the break of a hand-off, where it is the last snapshot before the gap.
            /// </summary>
            internal Snapshot Before = new Snapshot();
            public SnapshotEnumerator(DateTime start, params IEnumerator<Snapshot>[] enumerators)
            {
                _start = start;
                _enumerators = enumerators;
            }
            public DateTime Start { get { return _start; } }
            public IEnumerator<Snapshot>[] Enumerators { get { return _enumerators; } }


            public Snapshot Current
            {
                get { return _currentSnapshot; }
            }

            public void Dispose() { }

            /// <summary>
            /// Example: reader A ends with a snapshot at 10:00:00 and reader B starts at 10:05:00;
            /// the call that moves onto B returns a break at 10:00:01, and the next call skips the
            /// End check and returns B's first snapshot.
            /// </summary>
            public bool MoveNext()
            {
                // Saved before advancing, so a change shows MoveNextInternal crossed into another
                // reader. The End test stops iteration without advancing once the current snapshot
                // is within a second of the last reader's TrueEnd.
                int enumeratorIndex = _currentEnumeratorIndex;
                if (_atHandOff)
                    _atHandOff = false;

                else if (_currentSnapshot.DateTime.AddSeconds(1) > End)
                    return false;

                else if (!MoveNextInternal())
                    return false;

                // The gap between two readers is a record break, as GetRecordBreakSpans reports
                // it: at the hand-off one break snapshot, a second after the last one, marks it
                // unless the last one was already a break.
                else if ((enumeratorIndex != _currentEnumeratorIndex || _currentSnapshot == Before) && !IsBreak(_currentSnapshot))
                {
                    _atHandOff = true;
                    // A fresh empty snapshot, so IsBreak holds for it; the snapshot just read
                    // stays current in the inner enumerator and CurrentInternal returns it on the
                    // next call.
                    _currentSnapshot = new Snapshot() { DateTime = _currentSnapshot.DateTime.AddSeconds(1) };
                    return true;
                }

                // Normal step, and the step after a hand-off: the inner enumerator's current
                // snapshot is handed out as is.
                _currentSnapshot = CurrentInternal;
                return true;
            }

            /// <summary>
            /// Each enumerator must be a TimeSpanList, or the cast throws InvalidCastException.
            /// </summary>
            DateTime End
            {
                // With no enumerators, as for a subset past the last snapshot, nothing is left.
                get { return _enumerators.Length == 0 ? DateTime.MinValue : ((TimeSpanList)_enumerators[_enumerators.Count() - 1]).TrueEnd; }
            }

            Snapshot CurrentInternal
            {
                get { return _enumerators[_currentEnumeratorIndex].Current; }
            }

            /// <summary>
            /// When the current inner enumerator is exhausted it moves to the next and retries, so
            /// empty readers are skipped; false only after the last one is exhausted.
            /// </summary>
            bool MoveNextInternal()
            {
                if (_enumerators.Length == 0)
                    return false;

                bool hasNext = _enumerators[_currentEnumeratorIndex].MoveNext();
                if (!hasNext)
                {
                    if (_currentEnumeratorIndex == _enumerators.Count() - 1)
                        return false;
                    else
                    {
                        _currentEnumeratorIndex++;
                        return MoveNextInternal();
                    }
                }
                else
                    return true;
            }

            /// <summary>
            /// Null also counts as a break.
            /// </summary>
            internal static bool IsBreak(Snapshot snapshot)
            {
                return snapshot == null || snapshot.Records.Count == 0;
            }
            /// <summary>
            /// Before becomes current again, which the first MoveNext compares against to decide on
            /// a leading break; every inner enumerator is reset too.
            /// </summary>
            public void Reset()
            {
                _currentSnapshot = Before;
                _currentEnumeratorIndex = 0;
                _atHandOff = false;
                foreach (IEnumerator<Snapshot> snapEnum in _enumerators)
                    snapEnum.Reset();
            }

            public IEnumerator<Snapshot> GetEnumerator()
            {
                this.Reset();
                return this;
            }

            /// <summary>
            /// The non-generic Current hands out a copy with its own dictionary, while the generic
            /// Current returns the live object.
            /// </summary>
            object System.Collections.IEnumerator.Current
            {
                get { return _currentSnapshot.Clone(); }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                this.Reset();
                return this;
            }
        }

        /// <summary>
        /// RecordReaders[serialNumber] throws KeyNotFoundException for an unknown serial. SkipWhile
        /// and TakeWhile keep only the first contiguous run of readers, in collection order, that
        /// overlap the range.
        /// </summary>
        public static IEnumerable<Snapshot> CreateSnapshotEnumerator(string serialNumber, DateTime start, DateTime end)
        {
            IEnumerable<CacheableVDRecordReader> readers = RecordReaders[serialNumber]
                .SkipWhile(reader => !SpansOverlap(reader.Start, reader.End, start, end))
                .TakeWhile(reader => SpansOverlap(reader.Start, reader.End, start, end));

            // A range without any recording has no snapshots.
            if (!readers.Any())
                return Enumerable.Empty<Snapshot>();

            // If start falls exactly on a break, it steps one second past it. If that passes the
            // first reader's last record and more readers follow, start moves to the next
            // reader's Start instead.
            if (readers.ElementAt(0).BreakAt(start))
            {
                start = start.AddSeconds(1);
                if (start > readers.ElementAt(0).LastRecord.RecordTime && readers.Count() > 1)
                    start = readers.ElementAt(1).Start;
            }

            // Every reader lists from the possibly adjusted start to end; the result is not reset
            // here, but a foreach calls GetEnumerator, which resets it.
            IEnumerator<Snapshot>[] enumerators = readers.Select(reader => reader.ListDataOverTime(start, end).GetEnumerator()).ToArray();
            return new SnapshotEnumerator(start, enumerators);
        }

        /// <summary>
        /// Overlap of closed intervals, where shared endpoints count. Example: [1,5] and [5,9]
        /// overlap through the first test, [1,5] and [3,4] through the second, [1,5] and [6,9] not
        /// at all.
        /// </summary>
        static bool SpansOverlap(DateTime span1Start, DateTime span1End, DateTime span2Start, DateTime span2End)
        {
            if (span1Start == span2Start || span1Start == span2End || span1End == span2Start || span1End == span2End)
                return true;
            else if (span1Start < span2Start && span1End > span2Start)
                return true;
            else if (span2Start < span1Start && span2End > span1Start)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Counts from the sequence's own Start; source must be a SnapshotEnumerator, as
        /// CreateSnapshotEnumerator returns, or the cast throws.
        /// </summary>
        public static IEnumerable<Snapshot> CreateSubsetStartingAt(this IEnumerable<Snapshot> source, int index)
        {
            SnapshotEnumerator snapshotEnumerator = (SnapshotEnumerator)source;
            return CreateSubsetStartingAt(snapshotEnumerator, snapshotEnumerator.Start, index);
        }

        /// <summary>
        /// Returns the snapshots beginning at the index-th one counted from start, as the chained
        /// enumerator gives them. Example: readers yielding 10 and 5 snapshots are indexes 0-9, the
        /// break at the hand-off (10) and 11-15, so index 12 starts at the second reader's [1].
        /// </summary>
        public static IEnumerable<Snapshot> CreateSubsetStartingAt(this IEnumerable<Snapshot> source, DateTime start, int index)
        {
            SnapshotEnumerator snapshotEnumerator = (SnapshotEnumerator)source;
            List<IEnumerator<Snapshot>> subset = new List<IEnumerator<Snapshot>>();
            // The last snapshot of the readers counted so far; a break before any is counted.
            Snapshot before = new Snapshot();

            int count = 0;
            // A start earlier than the sequence's own start is raised to it.
            start = new DateTime(Math.Max(start.Ticks, snapshotEnumerator.Start.Ticks));
            foreach (IEnumerator<Snapshot> enumerator in snapshotEnumerator.Enumerators)
            {
                TimeSpanList t = (TimeSpanList)enumerator;
                // Once the starting point is found, count is set to int.MaxValue and every later
                // reader is added over its full listed range.
                if (count == int.MaxValue)
                {
                    subset.Add(t.Reader.ListDataOverTime(t.Start, t.End).GetEnumerator());
                }
                else
                {
                    // A reader ending before start holds nothing to count.
                    if (t.Reader.TrueEnd < start)
                        continue;

                    // Relisted from start, so Count and indexing cover only snapshots from start
                    // on.
                    t = (TimeSpanList)t.Reader.ListDataOverTime(start, t.End);
                    // The break given at the hand-off from the reader counted before is one more;
                    // an index on it starts the subset there.
                    if (!SnapshotEnumerator.IsBreak(before) && count++ == index)
                    {
                        // count++ runs only when before is not a break. With the summary's
                        // readers, index 10 hits the hand-off break: the second reader is added
                        // from start and before keeps the first reader's last snapshot, so the new
                        // enumerator yields that break first.
                        subset.Add(t.GetEnumerator());
                        count = int.MaxValue;
                    }
                    else if (t.Count + count <= index)
                    {
                        // The whole reader lies before index; its last snapshot becomes before for
                        // the next hand-off test.
                        count += t.Count;
                        before = t[t.Count - 1];
                    }
                    else
                    {
                        // index - count is the position inside this reader; start moves to that
                        // snapshot's time, and before becomes a break so no leading break is
                        // given.
                        start = t[index - count].DateTime;
                        subset.Add(t.Reader.ListDataOverTime(start, t.End).GetEnumerator());
                        count = int.MaxValue;
                        before = new Snapshot();
                    }
                }
            }
            // If index is past the last snapshot, subset is empty and the result yields nothing;
            // Before carries the hand-off case to MoveNext.
            return new SnapshotEnumerator(start, subset.ToArray()) { Before = before };
        }

        /// <summary>
        /// Needs at least one chained enumerator, since First throws on an empty array.
        /// </summary>
        static string GetSerialNumber(SnapshotEnumerator source)
        {

            TimeSpanList tsl = (TimeSpanList)source.Enumerators.First();
            return tsl.Reader.SerialNumber;
        }

        public static IEnumerable<CacheableVDRecordReader.RecordBreakSpan> GetRecordBreakSpans(this IEnumerable<Snapshot> source, DateTime start, DateTime end)
        {
            SnapshotEnumerator temp = (SnapshotEnumerator)source;
            return GetRecordBreakSpans(GetSerialNumber(temp), start, end);
        }
        /// <summary>
        /// Gaps between consecutive readers are added as spans from one reader's TrueEnd to the
        /// next one's TrueStart. Example: readers 8:00-9:00 and 9:30-10:30 with range 8:30-10:00
        /// give the first reader's in-range breaks, then 9:00 to 9:30, then the second reader's
        /// breaks up to 10:00, stopping there since 10:30 reaches end.
        /// </summary>
        public static IEnumerable<CacheableVDRecordReader.RecordBreakSpan> GetRecordBreakSpans(string serialNumber, DateTime start, DateTime end)
        {
            List<CacheableVDRecordReader.RecordBreakSpan> ret = new List<CacheableVDRecordReader.RecordBreakSpan>();

            // MinValue means no earlier reader has been seen, so there is no gap before the first.
            DateTime lastBreak = DateTime.MinValue;
            foreach (CacheableVDRecordReader reader in RecordReaders[serialNumber].SkipWhile(r => r.TrueEnd < start))
            {
                #region Add break
                if (lastBreak != DateTime.MinValue)
                {
                    CacheableVDRecordReader.RecordBreakSpan spanToAdd = default(CacheableVDRecordReader.RecordBreakSpan);
                    spanToAdd.BreakTime = lastBreak;
                    spanToAdd.PostBreakRecordTime = reader.TrueStart;
                    ret.Add(spanToAdd);
                }
                #endregion
                // The gap leading into a reader that starts after end is still added before
                // stopping.
                if (reader.TrueStart > end)
                {
                    break;
                }
                else
                {
                    // Keeps breaks whose post-break time is at or after start, up to the first
                    // whose BreakTime passes end.
                    ret.AddRange(reader.RecordBreakSpans.SkipWhile(span => span.PostBreakRecordTime < start).TakeWhile(span => span.BreakTime <= end).ToList());
                    if (reader.TrueEnd >= end)
                        break;
                    else
                        lastBreak = reader.TrueEnd;
                }
            }

            return ret;
        }

        public static DateTime GetPostBreakTime(IEnumerable<Snapshot> source, DateTime time)
        {
            SnapshotEnumerator temp = (SnapshotEnumerator)source;
            return GetPostBreakTime(GetSerialNumber(temp), time);
        }
        public static DateTime GetPostBreakTime(string serialNumber, DateTime time)
        {
            // The first reader still running after time, or the last reader when time lies past
            // them all.
            CacheableVDRecordReader reader = RecordReaders[serialNumber].FirstOrDefault(r => r.TrueEnd > time);
            if (reader == null)
                reader = RecordReaders[serialNumber].Last();

            return reader.GetPostBreakTime(time);
        }

        public static DateTime GetPreBreakTime(IEnumerable<Snapshot> source, DateTime time)
        {
            SnapshotEnumerator temp = (SnapshotEnumerator)source;
            return GetPreBreakTime(GetSerialNumber(temp), time);
        }
        public static DateTime GetPreBreakTime(string serialNumber, DateTime time)
        {
            // Uses the last reader starting at or before time. If time is before every reader, it
            // falls back to the first one.
            CacheableVDRecordReader reader = RecordReaders[serialNumber].LastOrDefault(r => r.TrueStart <= time);
            if (reader == null)
                reader = RecordReaders[serialNumber].First();

            return reader.GetPreBreakTime(time);
        }

        #endregion
    }

}

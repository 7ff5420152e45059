using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Linq;

using com.peldenia.PC.Util;


namespace com.peldenia.PC.VDR
{
    /// <summary>
    /// This class will be responsible for reading parts of or the entire cacheable
    /// data stored for a VD
    /// </summary>
    public class CacheableVDRecordReader : VDRecordCache.ICacheableVDRecordCollection, IComparable<CacheableVDRecordReader>
    {
        private string _serialNumber;

        private string _friendlyName;

        private DateTime _start;

        private DateTime _end;

        private SortedCollection<CachedSnapshot> _dynamicCache = new SortedCollection<CachedSnapshot>();

        private SortedCollection<CachedSnapshot> _persistentCache = null;

        private FileStream _stream = null;

        private object _streamSynch = new object();

        private List<long> _postBreakPositions = new List<long>();

        private List<RecordBreakSpan> _recordBreakSpans = new List<RecordBreakSpan>();

        private CachedSnapshot _lastStored = null;

        private DateTime _trueStart = DateTime.MinValue;

        private DateTime _trueEnd = DateTime.MinValue;

        private IVDRecord _lastRecord = null;

        private object _synchCache = new object();

        /// <summary>
        /// for SearchCache
        /// </summary>
        private static DateTimeComparer _dateTimeComparer = new DateTimeComparer();

        public struct RecordBreakSpan
        {
            public DateTime BreakTime, PostBreakRecordTime;
        }

        private static Random _RAND = new Random();

        /// <summary>
        /// Private constructor.
        /// </summary>
        private CacheableVDRecordReader()
        {
        }

        /// <summary>
        /// Fabricate a new CacheableVDRecordReader, with the file name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static CacheableVDRecordReader CreateCacheableVDRecordReader(string fileName)
        {
            // The name must split into exactly three parts on the separator (serial, start, end),
            // so a serial number or directory containing the separator makes the file unreadable
            // here.
            string[] operands = fileName.Split(new char[] { VDRecordCache.SEPARATOR });
            if (!fileName.EndsWith(VDRecordCache.EXTENSION) || operands.Length != 3)
                return null;

            // Create an object.
            CacheableVDRecordReader reader = new CacheableVDRecordReader();
            reader._serialNumber = operands[0].Substring(operands[0].LastIndexOf(Path.DirectorySeparatorChar) + 1);
            // The extension is located case-insensitively here, although the check above requires
            // its exact case.
            operands[2] = operands[2].Substring(0, operands[2].ToLower().IndexOf(VDRecordCache.EXTENSION));
            try
            {
                reader._start = DateTime.ParseExact(operands[1], VDRecordCache.DATE_FORMAT, CultureInfo.GetCultureInfo("en-US"));
                reader._end = DateTime.ParseExact(operands[2], VDRecordCache.DATE_FORMAT, CultureInfo.GetCultureInfo("en-US"));
            }
            catch
            {
                return null;
            }
            reader._stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            // Read the footers.
            reader.ReadFooters();

            reader.BuildPersistentCache();

            return reader;
        }

        private void BuildPersistentCache()
        {
            _persistentCache = new SortedCollection<CachedSnapshot>();
            // Offset 0 and every post-break offset seed permanent snapshots, so any lookup has a
            // starting point at or before its time, even across a gap.
            _persistentCache.Add(CachedSnapshot.ReadCacheItem(0, this));
            foreach (long pos in _postBreakPositions)
                _persistentCache.Add(CachedSnapshot.ReadCacheItem(pos, this));
        }

        /// <summary>
        /// Reads this object's footers, located at the end of the file
        /// </summary>
        private void ReadFooters()
        {
            StringBuilder footer = new StringBuilder();
            // Scanning starts a few bytes before the end to skip the final line terminator; footer
            // lines are read bottom-up until the terminator ending the last data line is reached.
            int position = -3;
            while (true)
            {
                lock (_streamSynch)
                {
                    _stream.Seek(position, SeekOrigin.End);
                    char c = (char)(_stream.ReadByte());
                    if (c == '#')
                    {
                        StringBuilder sb = new StringBuilder();
                        while (c != '\r')
                        {
                            // Null characters are dropped while collecting footer text.
                            if (c != '\0')
                                sb.Append(c);
                            c = (char)(_stream.ReadByte());
                        }
                        InterpretFooter(sb.ToString());
                        // The extra step back skips the line terminator preceding this footer so
                        // the next pass lands inside the previous line.
                        position -= 2;
                    }
                    else if (c == '\r')
                        return;
                }
                position--;
            }
        }

        /// <summary>
        /// Find all the record breaks and then bundle-up their time spans.
        /// </summary>
        /// <param name="footer"></param>
        private void InterpretFooter(string footer)
        {
            if (footer.StartsWith(VDRecordCache.POST_BREAK_FOOTER))
            {
                // If this is a post-break position, interpret.
                string[] split = footer.Split(new char[] { ' ' });
                for (int i = 1; i < split.Length; i++)
                {
                    _postBreakPositions.Add(long.Parse(split[i]));
                }

                // Determine the exact time spans of the record breaks.
                foreach (long postBreakPosition in _postBreakPositions)
                {
                    StringBuilder sb = new StringBuilder();
                    // Starting three bytes before the offset steps back over the break record's
                    // own line terminator; bytes are then collected backwards until the previous
                    // newline, giving the break record's line.
                    long position = postBreakPosition - 3;
                    while (true)
                    {
                        char c;
                        lock (_streamSynch)
                        {
                            _stream.Position = position;
                            c = (char)(_stream.ReadByte());
                        }
                        if (c == '\n')
                        {
                            break;
                        }
                        sb.Insert(0, c);
                        position--;
                    }
                    // Spans are appended in offset order, so index i here matches index i in the
                    // offset list, which the lookup methods rely on.
                    _recordBreakSpans.Add(new RecordBreakSpan()
                    {
                        BreakTime = VDRecordBase.BuildVDRecord(sb.ToString()).RecordTime,
                        PostBreakRecordTime = GetRecordAt(postBreakPosition).RecordTime,
                    });
                }
            }
            // If there is a friendly name, get it.
            else if (footer.StartsWith(VDRecordCache.FRIENDLY_NAME_FOOTER))
            {
                _friendlyName = footer.Substring(VDRecordCache.FRIENDLY_NAME_FOOTER.Length);
            }

        }

        /// <summary>
        /// Get a record at the stream position.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private IVDRecord GetRecordAt(long position)
        {
            lock (_streamSynch)
            {
                _stream.Position = position;
                return VDRecordBase.CSVDataSerializeVDRecord(_stream);
            }
        }

        public DateTime Start
        {
            get
            {
                return _start;
            }
        }

        internal DateTime TrueStart
        {
            get
            {
                if (_trueStart == DateTime.MinValue)
                {
                    // Record breaks are not allowed on the first index.
                    IVDRecord firstRecord = GetRecordAt(0);
                    _trueStart = firstRecord.RecordTime;
                }
                return _trueStart;
            }
        }

        internal DateTime TrueEnd
        {
            get
            {
                if (_trueEnd == DateTime.MinValue)
                    _trueEnd = LastRecord.RecordTime;
                return _trueEnd;
            }
        }

        public DateTime End
        {
            get
            {
                return _end;
            }
        }

        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
        }

        public IEnumerable<RecordBreakSpan> RecordBreakSpans
        {
            get
            {
                return _recordBreakSpans;
            }
        }

        public void Clear()
        {
            _persistentCache.Clear();
            _persistentCache = null;
            BuildPersistentCache();
            int count = _dynamicCache.Count();
            _dynamicCache.Clear();
            // Raised without a null check, so the owning cache must subscribe before calling
            // Clear.
            ContainedObjectsRemoved(count);
        }

        private long GetPostBreakPosition(DateTime time)
        {
            long pos = 0;
            for (int i = 0; i < _recordBreakSpans.Count; i++)
            {
                // Returns the offset of the last gap whose first post-gap record is at or before
                // the time; 0 means before every gap.
                if (time >= _recordBreakSpans[i].PostBreakRecordTime)
                    pos = _postBreakPositions[i];
                else
                    break;
            }
            return pos;
        }

        public DateTime GetPostBreakTime(DateTime time)
        {
            DateTime pos = TrueStart;
            for (int i = 0; i < _recordBreakSpans.Count; i++)
            {
                if (time > _recordBreakSpans[i].BreakTime)
                    pos = _recordBreakSpans[i].PostBreakRecordTime;
                else
                    break;
            }
            return pos;
        }

        public DateTime GetPreBreakTime(DateTime time)
        {
            DateTime pos = TrueEnd;
            // If the final record is itself a break, the previous second is taken as the last
            // recorded time.
            if (BreakAt(pos))
                pos = pos.AddSeconds(-1);
            for (int i = _recordBreakSpans.Count - 1; i >= 0; i--)
            {
                if (time < _recordBreakSpans[i].PostBreakRecordTime)
                {
                    pos = _recordBreakSpans[i].BreakTime;
                    if (BreakAt(pos))   // Just in case it falls on another Break,
                        pos = pos.AddSeconds(-1);
                }
                else
                    break;
            }
            return pos;
        }

        public bool BreakAt(DateTime time)
        {
            if (_recordBreakSpans.Count == 0)
                return false;
            // This will decompose into a crazy loop of the StartRecord(time, offset)
            if (_recordBreakSpans.Any(span => span.BreakTime == time))
                return true;

            // If the last break is before the requested time, check to see if the complete breaks time found the requested break
            if (_recordBreakSpans[_recordBreakSpans.Count - 1].BreakTime < time)
            {
                // The last break may be missing from the spans because the writer records no
                // offset for a trailing break, so the final record is checked directly.
                if (LastRecord.RecordTime == time && LastRecord.MsgID == MsgID.RECORD_BREAK)
                    return true;
            }

            return false;
        }

        public IVDRecord LastRecord
        {
            get
            {
                if (_lastRecord == null)
                {
                    IVDRecord last = null;
                    int position = -3;
                    while (true)
                    {
                        lock (_streamSynch)
                        {
                            _stream.Seek(position, SeekOrigin.End);
                            char c = (char)(_stream.ReadByte());
                            if (c == '#')
                            {
                                // Footer lines begin with '#'; jumping back skips over their start
                                // while searching for the last data line.
                                position -= 3;
                                continue;
                            }
                            if (c == '\r')
                            {
                                // Two bytes past the terminator is the start of the last data
                                // line.
                                _stream.Seek(position + 2, SeekOrigin.End);
                                last = VDRecordBase.CSVDataSerializeVDRecord(_stream);
                                break;
                            }
                        }
                        position--;
                    }
                    _lastRecord = last;
                }
                return _lastRecord;
            }
        }

        /// <summary>
        /// Gets all the records at the position provided.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        ///
        private IVDRecord[] GetRecordsAt(ref long position)
        {
            List<IVDRecord> records;
            lock (_streamSynch)
            {
                _stream.Position = position;
                records = new List<IVDRecord>();
                DateTime oldTime = DateTime.MaxValue;
                while (true)
                {
                    IVDRecord newRecord = VDRecordBase.CSVDataSerializeVDRecord(_stream);
                    if (newRecord == null)
                        break;
                    // Collects the run of consecutive records sharing the first record's
                    // timestamp; the position is advanced only past accepted records, so it ends
                    // at the first record of the next timestamp.
                    if (oldTime == newRecord.RecordTime || oldTime == DateTime.MaxValue)
                    {
                        records.Add(newRecord);
                        oldTime = newRecord.RecordTime;
                        position = _stream.Position;
                    }
                    else
                        break;
                }
                return records.ToArray();
            }
        }

        /// <summary>
        /// This function quickly generates a time-specific snapshot from the cache.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public VDRecordCache.Snapshot GetSnapshotAt(DateTime time)
        {
            // Check to see if the time is beyond the last record, or before the first
            if (time > TrueEnd || time < TrueStart)
                return null;

            lock (_synchCache)
            {
                // Search for a start within the two caches
                CachedSnapshot dynamicStart = SearchCache(_dynamicCache, time);
                CachedSnapshot persistStart = SearchCache(_persistentCache, time);

                // Pick the one that starts closest to the requested time
                CachedSnapshot cache = null;
                // The persistent cache always holds the offset-0 snapshot, so persistStart is not
                // null for a time from the first record on.
                if (dynamicStart == null || dynamicStart.DateTime < persistStart.DateTime)
                    cache = persistStart;
                else
                    cache = dynamicStart;

                while (true)
                {
                    VDRecordCache.Snapshot returnValue = cache.GenerateValidSnapshotAt(time);

                    if (returnValue == null)
                    {
                        // Load the new cache item, add it to the collection of cache elements
                        // Use that one.
                        cache = cache.ReadNextCacheItem(this);
                        // Each snapshot read forward is kept, so a later request at a similar time
                        // can resume from it instead of reading from a gap boundary again.
                        _dynamicCache.Add(cache);
                        _lastStored = cache;
                        NewItemsCached(1);
                    }
                    else
                        return returnValue;
                }
            }
        }

        /// <summary>
        /// Bi-Directional search for the newest snapshot thats time is on or before the compare time.
        /// </summary>
        /// <param name="cacheCollection"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        private static CachedSnapshot SearchCache(SortedCollection<CachedSnapshot> cacheCollection, DateTime compare)
        {
            int index;
            lock (_dateTimeComparer)
            {
                _dateTimeComparer.SetDateTime(compare);
                index = cacheCollection.BinarySearch(null, _dateTimeComparer);
            }

            // With a standard binary search that always matches a date time
            // We get the exact value or the bit complement of the index of the
            // closest greatest value in the collection.
            if (index >= 0)
                return cacheCollection[index];
            // There should be no case where the input is Less than the smallest cache item
            // No bit operation can be performed on the value 0
            if (~index == 0)
                return null;
            // In the case where the greatest value is less than the value, it should default to the closest available value.
            if (~index < cacheCollection.Count)
                return cacheCollection[~index - 1];
            if (cacheCollection.Count > 0 && cacheCollection[cacheCollection.Count - 1].DateTime < compare)
                return cacheCollection[cacheCollection.Count - 1];
            return null;
        }

        /// <summary>
        /// This function sets the start parameter equal to the end of span of time
        /// that must be skipped due to RecordBreaks.
        /// 
        /// The return value of this function is the number of indexs needed to reach
        /// the end parameter from the start time.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private int GetIndexOrNextBreak(ref DateTime start, DateTime end)
        {
            int left = 0;
            DateTime startNonRef = start;
            var breakSpans = RecordBreakSpans
                .SkipWhile(span => span.PostBreakRecordTime <= startNonRef)
                .TakeWhile(span => span.BreakTime < end);
            var firstSpan = breakSpans.FirstOrDefault();
            // The default span (both times at MinValue) serves as "no gap in range".
            if (!firstSpan.Equals(default(RecordBreakSpan)))
            {
                // Example: start 10:00:00, gap begins 10:00:05: five counted steps plus one for
                // the jump to the post-gap record gives 6.
                int diff = (int)(firstSpan.BreakTime - start).TotalSeconds;
                // Set the new start time
                start = firstSpan.PostBreakRecordTime;
                if (diff >= 0)
                {
                    // Add it
                    left += diff;
                    // Add one more for the intermission between actual time indexes
                    left++;
                }
            }
            else
            {
                int diff = (int)(end - start).TotalSeconds;
                left += diff;

                // Set the start to the end
                start = end;
            }
            return left;
        }

        public DateTime GetTime(DateTime start, int count)
        {
            DateTime realEnd = start.AddSeconds(count);
            int skipped = GetIndexOrNextBreak(ref start, realEnd);
            // Each pass consumes the steps up to the next gap and recurses with the rest; a gap
            // lying entirely in the past returns diff below zero and contributes nothing.
            if (skipped < count)
                return GetTime(start, count - skipped);
            return start;
        }

        public int CountSpan(DateTime start, DateTime end)
        {
            if (start < TrueStart || start > end || end > TrueEnd)
                return -1;
            int count = (int)(end - start).TotalSeconds;
            if (count < 0)
                count = 0;
            for (int i = 0; i < _recordBreakSpans.Count; i++)
            {
                if (start < _recordBreakSpans[i].PostBreakRecordTime)
                {
                    if (end <= _recordBreakSpans[i].BreakTime)
                        break;
                    
                    // A start or end inside a gap is first widened to the gap edge so the
                    // subtraction below removes only the part of the gap already included.
                    if (_recordBreakSpans[i].BreakTime < start)
                        count += (int)(start - _recordBreakSpans[i].BreakTime).TotalSeconds;
                    if (_recordBreakSpans[i].PostBreakRecordTime > end)
                        count += (int)(_recordBreakSpans[i].PostBreakRecordTime - end).TotalSeconds;
                    // Each gap is counted as a single step. Example: break at 10:00:05, next
                    // record at 10:01:05: 60 seconds minus 1, so 10:00:00 to 10:02:00 counts 120 -
                    // 59 = 61.
                    count -= (int)(_recordBreakSpans[i].PostBreakRecordTime - _recordBreakSpans[i].BreakTime).TotalSeconds - 1;
                }
            }
            return count;
        }

        public IList<VDRecordCache.Snapshot> ListDataOverTime(DateTime startTime, DateTime endTime)
        {
            return new TimeSpanList(this, startTime, endTime);
        }

        #region ICacheableVDRecordCollection Members

        public int CacheCount
        {
            get { return _dynamicCache.Count; }
        }

        public event Action<int> NewItemsCached;

        public event Action<int> ContainedObjectsRemoved;

        public event Action<VDRecordCache.ICacheableVDRecordCollection> ElevatePriority;

        public void InvalidateContainedObjects()
        {
            if (_dynamicCache.Count <= 1)
                return;

            // About a tenth of the dynamic snapshots, at least one, are dropped at random; the
            // most recently stored one is skipped so a forward scan keeps its resume point.
            int toRemove = (int)Math.Ceiling(_dynamicCache.Count * 0.1);
            int count = toRemove;
            while (count > 0)
            {
                lock (_synchCache)
                {
                    int i = _RAND.Next(0, _dynamicCache.Count);
                    CachedSnapshot current = _dynamicCache[i];
                    if (current == _lastStored)
                    {
                        // Next!
                        i++;
                        if (i == _dynamicCache.Count)
                            i = 0;
                        current = _dynamicCache[i];
                    }
                    _dynamicCache.Remove(current);
                    count--;
                }
            }
            // Notify the managing cache that this object invalidated
            // some # of contained items
            ContainedObjectsRemoved(toRemove);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            InvalidateContainedObjects();
            // The file opened by CreateCacheableVDRecordReader is closed with the reader.
            _stream.Close();
        }

        #endregion

        #region IComparable<CacheableVDRecordReader> Members

        public int CompareTo(CacheableVDRecordReader other)
        {
            // Since all CacheableVDRecordReaders have a start time. We can use that field to compare
            return TrueStart.CompareTo(other.TrueStart);
        }

        #endregion

        /// <summary>
        /// This is the cache itself, that will save snapshots along the
        /// way to save frequent resorting of VDRecords
        /// </summary>
        private class CachedSnapshot : VDRecordCache.Snapshot, IComparable<CachedSnapshot>
        {
            /// <summary>
            /// This contains the records that came after the cache item
            /// It will be initalized with the generation of the cache item.
            /// </summary>

            private IVDRecord[] _nextRecords = null;

            /// <summary>
            /// This number contains the position in the file that will allow a fast
            /// load of the snapshot everytime.
            /// </summary>
            private long _position = -1;

            /// <summary>
            /// Private constructor.
            /// </summary>
            private CachedSnapshot()
                : base()
            {
            }

            /// <summary>
            /// Reads a cacheitem at a position specified in the vdrreader.
            /// </summary>
            /// <param name="position"></param>
            /// <param name="reader"></param>
            /// <returns></returns>
            public static CachedSnapshot ReadCacheItem(long position, CacheableVDRecordReader reader)
            {
                CachedSnapshot toReturn = new CachedSnapshot();

                IVDRecord[] initial = reader.GetRecordsAt(ref position);
                // A snapshot at the final timestamp has no following records; a null next-record
                // list makes GenerateValidSnapshotAt treat it as valid up to any later time.
                if (initial[0].RecordTime != reader.TrueEnd)
                    toReturn._nextRecords = reader.GetRecordsAt(ref position);

                // The position is kept only when further records follow, so a snapshot at the last
                // timestamp or just before it stores -1.
                if (toReturn._nextRecords != null && toReturn._nextRecords[0].RecordTime != reader.TrueEnd)
                    toReturn._position = position;
                foreach (IVDRecord record in initial)
                    toReturn.Merge(record);

                return toReturn;
            }

            public CachedSnapshot ReadNextCacheItem(CacheableVDRecordReader reader)
            {
                CachedSnapshot toReturn = new CachedSnapshot();
                // The record dictionary is copied so merging the next records does not alter this
                // snapshot.
                toReturn.Records = new Dictionary<MsgID, IVDRecord>(Records);

                long position = Position;
                if (NextRecords[0].RecordTime != reader.TrueEnd)
                    toReturn._nextRecords = reader.GetRecordsAt(ref position);
                if (toReturn._nextRecords != null && toReturn._nextRecords[0].RecordTime != reader.TrueEnd)
                    toReturn._position = position;

                foreach (IVDRecord record in NextRecords)
                    toReturn.Merge(record);

                return toReturn;
            }

            public IVDRecord[] NextRecords
            {
                get
                {
                    return _nextRecords;
                }
            }

            public long Position
            {
                get
                {
                    return _position;
                }
            }

            #region IComparable<CachedSnapshot> Members

            public int CompareTo(CachedSnapshot other)
            {
                return DateTime.CompareTo(other.DateTime);
            }

            #endregion

            #region Snapshot Members

            /// <summary>
            /// Public method that allows the consumer of Snapshots to request
            /// One at a specific time.
            /// 
            /// If your request does not hit either an event, or a valid update to
            /// the record this current one may supply you, this function returns null.
            /// </summary>
            /// <param name="time"></param>
            /// <returns></returns>
            public VDRecordCache.Snapshot GenerateValidSnapshotAt(DateTime time)
            {
                // If the incoming time is equal or less the time of the snapshot
                // Then this snapshot no need return a newer snapshot
                if (time <= DateTime)
                    return this;

                if (Records.Count == 0)
                    return null;

                // Find the maximum time we can provide a valid snapshot.
                DateTime maxTime = DateTime.MaxValue;
                if (NextRecords != null)
                    maxTime = NextRecords[0].RecordTime;

                // If the time is greater than this one, but its not beyond an event time
                // We can create a new snapshot and return it.
                if (DateTime < time && time < maxTime)
                {
                    VDRecordCache.Snapshot newSnap = Clone();
                    newSnap.DateTime = time;
                    return newSnap;
                }

                // If we can't do either one of the above.
                // Return null and let the caller try the next cache.
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Provides the IComparer<CachedSnapshot> method compatible with meta data.
        /// </summary>
        private class DateTimeComparer : IComparer<CachedSnapshot>
        {
            public void SetDateTime(DateTime compare)
            {
                _compare = compare;
            }

            private DateTime _compare = DateTime.MinValue;

            #region IComparer<CachedSnapshot> Members

            public int Compare(CachedSnapshot x, CachedSnapshot y)
            {
                // Only x is compared, against the stored time, so BinarySearch is called with a
                // null target; the static comparer's state is guarded by the lock at the call
                // site.
                return x.DateTime.CompareTo(_compare);
            }

            #endregion
        }
    }
}

/*
 * Presents the snapshots a CacheableVDRecordReader has between two times as a read-only list
 * without storing them: positions are turned into times through the reader and each snapshot is
 * fetched on demand. The requested range is narrowed to the reader's bounds. The class is also its
 * own enumerator, stepping one second at a time from TrueStart, so every enumeration shares
 * _current and continues from where the last stopped until Reset is called.
 */
using System;
using System.Collections.Generic;
using Snapshot = com.peldenia.PC.VDR.VDRecordCache.Snapshot;

namespace com.peldenia.PC.VDR
{
    class TimeSpanList : IList<Snapshot>, IEnumerator<Snapshot>
    {
        DateTime _start;
        DateTime _end;
        Snapshot _current = null;

        CacheableVDRecordReader _reader;

        public TimeSpanList(CacheableVDRecordReader reader, DateTime start, DateTime end)
        {
            _reader = reader;
            // A start earlier than the reader's Start is replaced by the reader's TrueStart;
            // likewise an end past the reader's End is pulled in to TrueEnd.
            _start = reader.Start > start ? reader.TrueStart : start;
            _end = reader.End < end ? reader.TrueEnd : end;
        }

        #region IList<Snapshot> Members

        public DateTime Start { get { return _start; } }
        public DateTime End { get { return _end; } }

        public CacheableVDRecordReader Reader { get { return _reader; } }
        /// <summary>
        /// Clipped again on each read against the reader's current bounds.
        /// </summary>
        public DateTime TrueStart { get { return _start < _reader.TrueStart ? _reader.TrueStart : _start; } }
        public DateTime TrueEnd { get { return _end > _reader.TrueEnd ? _reader.TrueEnd : _end; } }

        public void Dispose()
        {
        }

        public int IndexOf(Snapshot item)
        {
            // The position is the reader's count from TrueStart to the item's time; Contains
            // treats any non-negative result as membership.
            return _reader.CountSpan(TrueStart, item.DateTime);
        }

        public void Insert(int index, Snapshot item)
        {
            throw new NotImplementedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotImplementedException();
        }

        public Snapshot this[int index]
        {
            get
            {
                // The index is turned into a time from TrueStart, and the snapshot at that time is
                // fetched anew on each access.
                return _reader.GetSnapshotAt(_reader.GetTime(TrueStart, index));
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Add(Snapshot item)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public bool Contains(Snapshot item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(Snapshot[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            // One is added so both ends count; if CountSpan gives 0 when TrueStart equals TrueEnd,
            // Count is 1.
            get { return _reader.CountSpan(TrueStart, TrueEnd) + 1; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(Snapshot item)
        {
            throw new NotImplementedException();
        }

        public IEnumerator<Snapshot> GetEnumerator()
        {
            // Returns this same instance, not a new enumerator.
            return this;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this;
        }

        #endregion

        #region IEnumerator<Snapshot> Members

        public Snapshot Current
        {
            get { return _current; }
        }


        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            DateTime d;
            // A null _current marks the position before the first element.
            if (_current == null)
                d = TrueStart;
            else
            {
                // Stops before asking the reader for a time past the range; with TrueEnd 12:00:05
                // and current at 12:00:05, the next second 12:00:06 ends the walk.
                if (_current.DateTime.AddSeconds(1) > TrueEnd)
                    return false;
                d = _current.DateTime.AddSeconds(1);
            }
            _current = _reader.GetSnapshotAt(d);
            // A null snapshot, or one timed after TrueEnd, also ends the walk.
            if (_current == null || _current.DateTime > TrueEnd)
                return false;
            return true;
        }

        public void Reset()
        {
            // Needed before enumerating again, since GetEnumerator hands out this same instance.
            _current = null;
        }

        #endregion
    }

}

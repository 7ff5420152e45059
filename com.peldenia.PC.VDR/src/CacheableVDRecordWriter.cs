using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

using com.peldenia.PC.Util;

namespace com.peldenia.PC.VDR
{
    /// <summary>
    /// This class will be used to write cacheable records.
    /// Only one of these guys should be active at a time.
    /// </summary>
    public class CacheableVDRecordWriter : VDRecordCache.ICacheableVDRecordCollection
    {
        private string _fileName;
        private SortedCollection<IVDRecord> _cache = new SortedCollection<IVDRecord>();
        private DateTime _start;
        private DateTime _end;
        private StreamWriter _writer = null;
        private List<long> _postBreakPositions = new List<long>();
        private long _positionCounter = 0;
        private string _friendlyName;

        /// <summary>
        /// Construct CacheableVDRecordWriter for use when recording data.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="serialNumber"></param>
        public CacheableVDRecordWriter(DateTime start, DateTime end, string serialNumber, string friendlyName)
        {
            _start = start;
            _end = end;
            _friendlyName = friendlyName;
            StringBuilder sb = new StringBuilder();
            sb.Append(NorvirixProperPathName.GetProperPathName());
            sb.Append(serialNumber);
            sb.Append(VDRecordCache.SEPARATOR);
            // The en-US culture pins the date text so the reader can parse the name back with the
            // same format.
            sb.Append(start.ToString(VDRecordCache.DATE_FORMAT, CultureInfo.GetCultureInfo("en-US")));
            sb.Append(VDRecordCache.SEPARATOR);
            sb.Append(end.ToString(VDRecordCache.DATE_FORMAT, CultureInfo.GetCultureInfo("en-US")));
            sb.Append(VDRecordCache.EXTENSION);
            _fileName = sb.ToString();
        }

        /// <summary>
        /// Cache and eventually written.
        /// </summary>
        /// <param name="item"></param>
        public void Add(IVDRecord item)
        {
            _cache.Add(item);
            if (NewItemsCached != null)
                NewItemsCached(1);
        }

        public DateTime Start
        {
            get
            {
                return _start;
            }
        }

        public DateTime End
        {
            get
            {
                return _end;
            }
        }

        public int CacheCount
        {
            get { return _cache.Count; }
        }

        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
        }

        public void Delete()
        {
            // The file is closed before deletion; an open writer would keep it locked.
            Dispose();
            if (File.Exists(_fileName))
                File.Delete(_fileName);
        }

        public event Action<int> NewItemsCached;

        public event Action<int> ContainedObjectsRemoved;

        public event Action<VDRecordCache.ICacheableVDRecordCollection> ElevatePriority;

        public void InvalidateContainedObjects()
        {
            if (CacheCount == 0)
                return;

            if (_writer == null)
            {
                // The writer is opened lazily on the first flush and kept open, so later flushes
                // append to the same file instead of overwriting it. Its footer lines end in \r\n,
                // as the reader expects, whatever the platform's own line end.
                _writer = new StreamWriter(_fileName);
                _writer.NewLine = "\r\n";
            }

            foreach (IVDRecord record in _cache)
            {
                string output = VDRecordBase.CSVDataSerializeVDRecord(record);
                // The counter sums string lengths, so the stored offsets equal byte offsets only
                // while every serialized character encodes to one byte in the writer's encoding.
                _positionCounter += output.Length;
                // A break that is the last cached record gets no offset, since no record follows
                // it in this batch; each recorded offset points just past the break record, at the
                // first record after the gap.
                if (record is RecordBreak && _cache[_cache.Count - 1] != record)
                    _postBreakPositions.Add(_positionCounter);
                _writer.Write(output);
            }

            // Remove the items that were written to the file
            int count = _cache.Count;
            _cache.Clear();

            // This raises the event without a null check, so a handler must be attached before the
            // first flush with cached records.
            ContainedObjectsRemoved(count);
        }

        public void Dispose()
        {
            // Records still cached are flushed first; footers follow whenever records were
            // written, even if every one was flushed earlier.
            if (CacheCount != 0)
                InvalidateContainedObjects();
            if (_writer != null)
            {
                StringBuilder footer = new StringBuilder();
                // Footer line format is the marker followed by space-separated offsets; the reader
                // splits on single spaces and parses each token as a long.
                footer.Append(VDRecordCache.POST_BREAK_FOOTER);

                foreach (long position in _postBreakPositions)
                {
                    footer.Append(' ');
                    footer.Append(position);
                }
                _writer.WriteLine(footer.ToString());
                _writer.WriteLine(VDRecordCache.FRIENDLY_NAME_FOOTER + _friendlyName);
                _writer.Flush();
            }

            if (_writer != null)
            {
                _writer.Close();
                _writer = null;
            }
        }
    }
}

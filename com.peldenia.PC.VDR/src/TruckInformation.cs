/*
 * Read-only summary of one truck, keyed by serial number. Each property is computed on every read
 * from the downloads that VDRecordCache.RecordReaders holds for that serial. Nothing is cached, so
 * values follow the cache's current contents and each read enumerates them again. First and Last
 * depend on the order in which that collection yields its readers.
 */
using System;
using System.Linq;

namespace com.peldenia.PC.VDR
{
    public class TruckInformation
    {
        private string _serial = null;

        public TruckInformation(string serialNumber)
        {
            _serial = serialNumber;
        }

        public string FriendlyName
        {
            get
            {
                // The name comes from the last reader in sequence and may be null, which Name
                // handles.
                return VDRecordCache.RecordReaders[_serial].Last().FriendlyName;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return VDRecordCache.RecordReaders[_serial].First().TrueStart;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return VDRecordCache.RecordReaders[_serial].Last().TrueEnd;
            }
        }

        public TimeSpan TotalTime
        {
            get
            {
                TimeSpan total = new TimeSpan();

                // Sums End minus Start for each download, so gaps between downloads are not
                // counted: two one-hour downloads a day apart total two hours. StartTime and
                // EndTime use TrueStart and TrueEnd instead.
                foreach (CacheableVDRecordReader reader in VDRecordCache.RecordReaders[_serial])
                    total += reader.End - reader.Start;

                return total;
            }
        }

        public string Name
        {
            get
            {
                // Reads FriendlyName twice, and each read is a fresh cache lookup. A null name
                // falls back to the serial number.
                if (FriendlyName == null)
                    return _serial;
                else
                    return FriendlyName;
            }
        }

        public string SerialNumber
        {
            get { return _serial; }
        }

        public int NumOfDownloads
        {
            get
            {
                return VDRecordCache.RecordReaders[_serial].Count();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// Writes a small .vdr recording in the recorder's file format, and points the cache at its folder.
    /// </summary>
    class VdrFile
    {
        readonly StringBuilder _lines = new StringBuilder();
        readonly List<long> _postBreak = new List<long>();
        bool _afterBreak;

        public VdrFile Add(DateTime time, MsgID id, string value)
        {
            if (_afterBreak)
                _postBreak.Add(_lines.Length);
            _afterBreak = id == MsgID.RECORD_BREAK;
            _lines.AppendFormat("{0:X},{1:X},{2}\r\n", time.ToBinary(), (ushort)id, value);
            return this;
        }

        public VdrFile Break(DateTime time)
        {
            return Add(time, MsgID.RECORD_BREAK, "");
        }

        public void Write(string folder, string serial, string name, DateTime start, DateTime end)
        {
            string file = Path.Combine(folder, serial + "_" + start.ToString("MM.dd.yyyy.HH.mm.ss", CultureInfo.InvariantCulture)
                + "_" + end.ToString("MM.dd.yyyy.HH.mm.ss", CultureInfo.InvariantCulture) + ".vdr");
            File.WriteAllText(file, _lines + "#PostBreakPositions:" + string.Concat(_postBreak.Select(p => " " + p)) + "\r\n#FriendlyName: " + name + "\r\n", Encoding.ASCII);
        }

        /// <summary>
        /// A new empty folder (its path holds no underscore) that the cache reads recordings from.
        /// </summary>
        public static string UseNewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vdrtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            VDRecordCache.ClearCache();
            VDRecordCache.NorvirixProperPathName = folder;
            return folder;
        }
    }
}

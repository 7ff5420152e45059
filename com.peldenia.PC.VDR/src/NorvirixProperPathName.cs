using System;
using System.IO;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.Util
{
    /// <summary>
    /// The folder of the .vdr recordings: VDRecordCache.NorvirixProperPathName when it is set,
    /// else the machine's common application data folder plus VDRecordCache.DATA_SUBDIR.
    /// </summary>
    public static class NorvirixProperPathName
    {
        /// <summary>
        /// The folder always ends with a directory separator.
        /// </summary>
        public static string GetProperPathName()
        {
            string path = VDRecordCache.NorvirixProperPathName;
            if (String.IsNullOrEmpty(path))
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                    + VDRecordCache.DATA_SUBDIR.Replace('\\', Path.DirectorySeparatorChar);
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            return path;
        }
    }
}

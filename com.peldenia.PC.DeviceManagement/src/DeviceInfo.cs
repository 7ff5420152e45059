/*
 * Describes one enumerated device interface by its path, devnode handle and display name; Empty
 * has a blank path, a zero node and a null name.
 */
using System;

namespace com.peldenia.PC.DeviceManagement
{
    public class DeviceInfo
    {
        public string Path;
        public IntPtr Node;
        public string Name;
        public static DeviceInfo Empty = new DeviceInfo();
        public DeviceInfo()
        {
            Path = string.Empty;
            Node = IntPtr.Zero;
        }
	}
}

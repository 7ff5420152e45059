/*
 * Carries one device-change notice from DeviceManager.OnWndProc: the device interface path, and
 * whether the device arrived or was removed.
 */
using System;

namespace com.peldenia.PC.DeviceManagement
{
    public class DeviceAvailabilityEventArgs : EventArgs
    {
        public String DevicePath;
        public Availablility Availablility;
        internal DeviceAvailabilityEventArgs(String devicePath, Availablility avail)
        {
            DevicePath = devicePath;
            Availablility = avail;
        }
    }
}

/*
 * Wraps SetupAPI and Windows device-change messages for the device layer. DeviceEnumerator walks
 * the interfaces of one class GUID and builds a DeviceInfo holding the path, devnode and name for
 * each. The lookup helpers return the first match, filtered by a VID/PID parsed from the path
 * where one is given. The static DeviceAvailability event registers WindowHandle for every
 * interface class when its first subscriber arrives and unregisters when the last one leaves. The
 * host window has to set WindowHandle before that first subscription and pass its messages to
 * OnWndProc, which turns arrival and removal broadcasts into events that carry the interface path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.peldenia.PC.DeviceManagement
{
    public class DeviceManager
    {
        /// <summary>
        /// This window receives WM_DEVICECHANGE. It is read when the first handler subscribes to
        /// DeviceAvailability, so it has to be set before then.
        /// </summary>
        public static IntPtr WindowHandle = IntPtr.Zero;

        #region PInvoke Declarations

        #region Gleaned From http://www.pinvoke.net/pinvokess.aspx

        //Methods

        //CM_Open_DevNode_Key
        //http://www.pinvoke.net/default.aspx/cfgmgr32.CM_Open_DevNode_Key

        [DllImport("cfgmgr32.dll", SetLastError = false)]
        internal static extern uint CM_Open_DevNode_Key(
            IntPtr dnDevNode, uint samDesired, uint ulHardwareProfile,
            uint Disposition, out IntPtr phkDevice, uint ulFlags);

        internal static readonly uint KEY_QUERY_VALUE = 0x0001;

        internal static readonly uint RegDisposition_OpenExisting = 0x00000001;

        internal static readonly uint CM_REGISTRY_HARDWARE = 0x00000000;


        //SetupDiOpenDevRegKey
        [DllImport("Setupapi", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr SetupDiOpenDevRegKey(
            IntPtr hDeviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData,
            int scope, int hwProfile, int parameterRegistryValueKind, int samDesired);

        internal static readonly int REGSAM_KEY_READ = 131097; // KEY_READ = (READ_CONTROL | KEY_QUERY_VALUE | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY) & (~SYNCHRONIZE) = 0x20019 = 131097

        internal static readonly int DICS_FLAG_GLOBAL = 0x00000001;

        internal static readonly int DIREG_DEV = 0x00000001;

        internal static readonly int DIREG_DRV = 0x00000002;

        internal static readonly int DIREG_BOTH = 0x00000004;


        //RegQueryValueEx
        //http://www.pinvoke.net/default.aspx/advapi32.regqueryvalueex

        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int RegQueryValueEx(
            IntPtr hKey, string lpValueName, IntPtr lpReserved, IntPtr lpType,
            StringBuilder lpData, ref uint lpcbData);

        //Enums

        internal enum RegPropertyTypes
        {
            REG_BINARY = 3,
            REG_DWORD = 4,
            REG_DWORD_BIG_ENDIAN = 5,
            REG_DWORD_LITTLE_ENDIAN = 4,
            REG_EXPAND_SZ = 2,
            REG_MULTI_SZ = 7,
            REG_SZ = 1
        }

        #endregion

        /// <summary>
        /// Filter header passed to RegisterDeviceNotification. Its marshaled size is 12 bytes of
        /// ints, 16 of GUID and 2 of name, padded to 32; FormsMessageToPath subtracts that same 32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class DEV_BROADCAST_DEVICEINTERFACE
        {
            internal int dbcc_size;
            internal int dbcc_devicetype;
            internal int dbcc_reserved;
            internal Guid dbcc_classguid;
            /// <summary>
            /// A single char is enough here, because the registration filter never sends a name.
            /// </summary>
            internal short dbcc_name;
        }

        /// <summary>
        /// Layout used to read an incoming interface broadcast: the class GUID as 16 raw bytes,
        /// then the name as a fixed 255-char array starting at byte offset 28.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal class DEV_BROADCAST_DEVICEINTERFACE_1
        {
            internal Int32 dbcc_size;
            internal Int32 dbcc_devicetype;
            internal Int32 dbcc_reserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
            byte[] dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal char[] dbcc_name;
        }

        /// <summary>
        /// Fields shared by every broadcast kind; it is read first so dbch_devicetype can be
        /// checked before the interface layout is applied.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class DEV_BROADCAST_HDR
        {
            internal Int32 dbch_size;
            internal Int32 dbch_devicetype;
            internal Int32 dbch_reserved;
        }

        internal static readonly Int32 DBT_DEVICEARRIVAL = 0x8000;
        internal static readonly Int32 DBT_DEVICEREMOVECOMPLETE = 0x8004;
        internal static readonly Int32 DBT_DEVTYP_DEVICEINTERFACE = 5;
        internal static readonly Int32 DBT_DEVTYP_HANDLE = 6;
        /// <summary>
        /// Together with DEVICE_NOTIFY_WINDOW_HANDLE (0) this gives flags 4, which delivers notices
        /// for every interface class regardless of the class GUID in the filter.
        /// </summary>
        internal static readonly Int32 DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;
        internal static readonly Int32 DEVICE_NOTIFY_SERVICE_HANDLE = 1;
        internal static readonly Int32 DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        internal static readonly Int32 WM_DEVICECHANGE = 0x219;


        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr RegisterDeviceNotification(
            IntPtr hRecipient, IntPtr NotificationFilter, Int32 Flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern Int32 SetupDiCreateDeviceInfoList(ref Guid ClassGuid, Int32 hwndParent);

        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern Int32 SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern Boolean SetupDiEnumDeviceInterfaces(
            IntPtr DeviceInfoSet, Int32 DeviceInfoData, ref Guid InterfaceClassGuid,
            Int32 MemberIndex, ref SP_DEVICE_INTERFACE_DATA DeviceInterfaceData);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(
           ref Guid ClassGuid,
           string Enumerator,
           Int32 hwndParent,
           Int32 Flags);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern Boolean SetupDiGetDeviceRegistryProperty(
           IntPtr deviceInfoSet,
           ref SP_DEVINFO_DATA deviceInfoData,
           UInt32 property,
           out UInt32 propertyRegDataType,
           StringBuilder buffer,
           UInt32 propertyBufferSize,
           out UInt32 requiredSize);

        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern Boolean SetupDiGetDeviceInterfaceDetail(
           IntPtr hDevInfo,
           ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData,
           IntPtr deviceInterfaceDetailData,
           UInt32 deviceInterfaceDetailDataSize,
           out UInt32 requiredSize,
           ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnregisterDeviceNotification(IntPtr Handle);

        internal static readonly short DIGCF_ALLCLASSES = 0x04;
        internal static readonly short DIGCF_PRESENT = 0x02;
        internal static readonly short DIGCF_DEVICEINTERFACE = 0x10;
        internal static readonly uint SPDRP_FRIENDLYNAME = 12;
        internal static readonly uint SPDRP_DEVICEDESC = 0;

        /// <summary>
        /// Pack 4 gives a marshaled size of 28 bytes in a 32-bit process and 32 in a 64-bit one,
        /// and MoveNext copies that size into cbSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct SP_DEVICE_INTERFACE_DATA
        {
            internal Int32 cbSize;
            internal System.Guid InterfaceClassGuid;
            internal Int32 Flags;
            internal IntPtr Reserved;
        }

        internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            internal Int32 cbSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string DevicePath;
        }

        internal struct SP_DEVINFO_DATA
        {
            internal Int32 cbSize;
            internal Guid ClassGuid;
            internal IntPtr DevInst;
            internal Int32 Reserved;
        }
        #endregion // PInvoke Declarations

        /// <summary>
        /// Opens one SetupAPI device set per instance and walks its interfaces by member index 0,
        /// 1, 2 and so on. foreach disposes it at the end, which destroys the set, so each instance
        /// supports a single pass.
        /// </summary>
        public class DeviceEnumerator : System.Collections.Generic.IEnumerator<DeviceInfo>, IDisposable
        {
            public DeviceEnumerator(Guid classInterfaceGuid, bool presentOnly)
            {
                _current = null;
                _memberIndex = 0;
                _deviceInfoSet = new IntPtr();
                _classInterfaceGuid = classInterfaceGuid;

                // DIGCF_DEVICEINTERFACE is 0x10, and adding DIGCF_PRESENT gives 0x12, which limits
                // the set to devices that are connected now.
                short flags = DIGCF_DEVICEINTERFACE;
                if (presentOnly)
                    flags |= DIGCF_PRESENT;

                _deviceInfoSet = SetupDiGetClassDevs(ref _classInterfaceGuid, null, 0, flags);
            }

            #region IEnumerator<DeviceInfo> Members

            public DeviceInfo Current
            {
                get
                {
                    return _current;
                }
            }

            /// <summary>
            /// foreach calls this automatically, including when a caller returns early from inside
            /// the loop.
            /// </summary>
            public void Dispose()
            {
                SetupDiDestroyDeviceInfoList(_deviceInfoSet);
            }

            #endregion

            #region IEnumerator Members

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public bool MoveNext()
            {
                SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new SP_DEVICE_INTERFACE_DATA();
                // SetupAPI checks cbSize against the marshaled struct size before it fills the
                // struct.
                deviceInterfaceData.cbSize = Marshal.SizeOf(deviceInterfaceData);
                // A DeviceInfoData of 0 applies no per-device filter; a false result ends the
                // enumeration.
                Boolean moreInterfaces = SetupDiEnumDeviceInterfaces(_deviceInfoSet, 0, ref _classInterfaceGuid, _memberIndex, ref deviceInterfaceData);
                if (!moreInterfaces)
                    return false;

                //Parse device information
                SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
                deviceInfoData.cbSize = Marshal.SizeOf(deviceInfoData);

                SP_DEVICE_INTERFACE_DETAIL_DATA deviceInterfaceDetailData = new SP_DEVICE_INTERFACE_DETAIL_DATA();
                // Detail cbSize counts the fixed header only: the 4-byte cbSize plus one char, so
                // 6 with Unicode, padded to 8 in a 64-bit process. It is never the full buffer
                // length.
                int headerSize = IntPtr.Size == 8 ? 8 : 4 + Marshal.SystemDefaultCharSize;
                deviceInterfaceDetailData.cbSize = headerSize;

                uint bufferSize;

                // This first call passes no buffer and only obtains the required byte count in
                // bufferSize; its result is then overwritten.
                Boolean success = SetupDiGetDeviceInterfaceDetail(_deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, 0, out bufferSize, ref deviceInfoData);

                IntPtr detailDataBuffer = Marshal.AllocHGlobal((int)bufferSize);
                // The first four bytes of the buffer act as the detail struct's cbSize, which the
                // API validates.
                Marshal.WriteInt32(detailDataBuffer, headerSize);

                success = SetupDiGetDeviceInterfaceDetail(_deviceInfoSet, ref deviceInterfaceData, detailDataBuffer, bufferSize, out bufferSize, ref deviceInfoData);

                // The path follows directly after the 4-byte cbSize: for a buffer at address X it
                // starts at X + 4 and runs to the null terminator.
                IntPtr pDevicePathName = new IntPtr(detailDataBuffer.ToInt64() + 4);
                _current = new DeviceInfo();
                _current.Path = Marshal.PtrToStringAuto(pDevicePathName);
                // The devnode from the second call is what GetDeviceRegInfo later opens.
                _current.Node = deviceInfoData.DevInst;
                UInt32 requiredSize;
                // The size is passed in bytes while the builder holds 1000 chars, so the API is
                // given no more room than the builder has.
                uint nBytes = 1000;
                uint regType;

                StringBuilder nameBuilder = new StringBuilder((int)nBytes);
                success = SetupDiGetDeviceRegistryProperty(_deviceInfoSet, ref deviceInfoData, SPDRP_FRIENDLYNAME, out regType, nameBuilder, nBytes, out requiredSize);

                // Falls back to the device description when the device has no friendly name.
                if (!success)
                {
                    success = SetupDiGetDeviceRegistryProperty(_deviceInfoSet, ref deviceInfoData, SPDRP_DEVICEDESC, out regType, nameBuilder, nBytes, out requiredSize);
                }
                _current.Name = nameBuilder.ToString();

                // The path has already been copied into a managed string, so the buffer can be
                // freed here.
                Marshal.FreeHGlobal(detailDataBuffer);
                // The index moves on only after an item has been produced.
                _memberIndex++;

                return (true);
            }

            public void Reset()
            {
                // Only the position is cleared; the same device set handle is reused.
                _memberIndex = 0;
                _current = null;
            }

            #endregion

            #region IEnumerable<DeviceInfo> Members

            /// <summary>
            /// foreach only needs a public GetEnumerator, so returning this lets an enumerator be
            /// looped over directly.
            /// </summary>
            public System.Collections.Generic.IEnumerator<DeviceInfo> GetEnumerator()
            {
                return (this);
            }

            #endregion

            
            
            private DeviceInfo _current;
            private Int32 _memberIndex;
            private IntPtr _deviceInfoSet;
            private System.Guid _classInterfaceGuid;
        }

        /// <summary>
        /// Returns the path of the first present interface of the class, or null when there is
        /// none.
        /// </summary>
        public static string GetDevicePath(System.Guid interfaceGuid)
        {
            DeviceManager.DeviceEnumerator devEnum = new DeviceManager.DeviceEnumerator(interfaceGuid, true);
            foreach (DeviceInfo d in devEnum)
            {
                return d.Path;               
            }
            return null;
        }

        /// <summary>
        /// Returns the first present interface whose path carries the given VID and PID, or null.
        /// </summary>
        public static string GetDevicePath(System.Guid classGuid, int vid, int pid)
        {
            DeviceManager.DeviceEnumerator devEnum = new DeviceManager.DeviceEnumerator(classGuid, true);
            foreach (DeviceInfo d in devEnum)
            {
                if (PathContainsVidPid(d.Path, vid, pid)) return d.Path;
            }
            return null;
        }
        
        /// <summary>
        /// Returns the devnode of the first present interface, or IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr GetDeviceNode(System.Guid interfaceGuid)
        {
            DeviceManager.DeviceEnumerator devEnum = new DeviceManager.DeviceEnumerator(interfaceGuid, true);
            foreach (DeviceInfo d in devEnum)
            {
                return d.Node;

            }
            return IntPtr.Zero;
        }

        public static IntPtr GetDeviceNode(System.Guid classGuid, int vid, int pid)
        {
            DeviceManager.DeviceEnumerator devEnum = new DeviceManager.DeviceEnumerator(classGuid, true);
            foreach (DeviceInfo d in devEnum)
            {
                if (PathContainsVidPid(d.Path, vid, pid)) return d.Node;
            }
            return IntPtr.Zero;
        }


        /// <summary>
        /// Upper-cases the path, finds the first "VID_" and "PID_", and parses the four characters
        /// after each as hex. For example, "…VID_1234&amp;PID_ABCD…" gives 0x1234 = 4660 and 0xABCD
        /// = 43981, which match only vid 4660 and pid 43981. A path without both markers returns
        /// false; a null path, fewer than four characters after a marker, or characters that are
        /// not hex throw.
        /// </summary>
        public static bool PathContainsVidPid(string path, int vid, int pid)
        {
            string upperPath = path.ToUpper();
            int vidIndex = upperPath.IndexOf("VID_");
            int pidIndex = upperPath.IndexOf("PID_");
            if (vidIndex == -1 || pidIndex == -1)
                return false;
            int aVid = int.Parse(upperPath.Substring(vidIndex + 4, 4), System.Globalization.NumberStyles.HexNumber);
            int aPid = int.Parse(upperPath.Substring(pidIndex + 4, 4), System.Globalization.NumberStyles.HexNumber);
            return (aVid == vid && aPid == pid);
        }
        

        #region Link To Windows Events
        /// <summary>
        /// Reads a string value from the devnode's hardware registry key. The 16-char builder holds
        /// short values only; the size passed is its size in bytes.
        /// </summary>
        public static string GetDeviceRegInfo(IntPtr node, string valueName)
        {
            IntPtr hardwareKey;
            // Opens the devnode's hardware key for reading only, and only if the key already
            // exists.
            CM_Open_DevNode_Key(node, KEY_QUERY_VALUE, 0, RegDisposition_OpenExisting, out hardwareKey, CM_REGISTRY_HARDWARE);
            StringBuilder sb = new StringBuilder(16);
            // The capacity is 16 chars × 2 = 32 bytes, and RegQueryValueEx writes the byte count
            // it used or needs back into it.
            uint capacity = (uint)(sb.Capacity * sizeof(char));

            RegQueryValueEx
            (
                hardwareKey,
                valueName,
                IntPtr.Zero,
                IntPtr.Zero,
                sb,
                ref capacity
            );
            return (sb.ToString());
        }
        /// <summary>
        /// The handle returned by RegisterDeviceNotification, kept for
        /// StopReceivingDeviceNotifications.
        /// </summary>
        private static IntPtr _deviceNotificationHandle;


        
        private static void RegisterForDeviceNotifications()
        {
            DEV_BROADCAST_DEVICEINTERFACE devBroadcastDeviceInterface = new DEV_BROADCAST_DEVICEINTERFACE();
            IntPtr devBroadcastDeviceInterfaceBuffer = new IntPtr();
            //Get the required buffer (DEV_BROADCAST_DEVICEINTERFACE structure) size.
            Int32 size = Marshal.SizeOf(devBroadcastDeviceInterface);

            devBroadcastDeviceInterface.dbcc_size = size;
            devBroadcastDeviceInterface.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            devBroadcastDeviceInterface.dbcc_reserved = 0;

            // The API takes a pointer, so the filter is copied into unmanaged memory for the
            // duration of the call.
            devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(size);

            //Copy the filter structure to the unmanaged buffer
            Marshal.StructureToPtr(devBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);

            //Register the window for device interface notifications
            _deviceNotificationHandle = RegisterDeviceNotification(WindowHandle,
                devBroadcastDeviceInterfaceBuffer, DEVICE_NOTIFY_WINDOW_HANDLE | DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);

            Marshal.PtrToStructure(devBroadcastDeviceInterfaceBuffer, devBroadcastDeviceInterface);
            // The filter is needed only during the registration call, so it is freed right after.
            Marshal.FreeHGlobal(devBroadcastDeviceInterfaceBuffer);
        }

        static void StopReceivingDeviceNotifications()
        {
            UnregisterDeviceNotification(_deviceNotificationHandle);
        }

        /// <summary>
        /// Backing delegate for DeviceAvailability; it is null exactly when no handler is attached.
        /// </summary>
        private static event EventHandler<DeviceAvailabilityEventArgs> _internalAvailability;
        public static event EventHandler<DeviceAvailabilityEventArgs> DeviceAvailability
        {
            add
            {
                // Registration happens only for the first handler. For example, two device
                // instances subscribing cause one registration, and the last of them unsubscribing
                // causes one unregistration.
                if(_internalAvailability == null)
                    RegisterForDeviceNotifications();
                _internalAvailability += value;
            }
            remove
            {
                _internalAvailability -= value;
                // After the last handler is removed the delegate becomes null, so the notification
                // handle is released.
                if(_internalAvailability == null)
                    StopReceivingDeviceNotifications();                
            }
        }

        /// <summary>
        /// Handles only WM_DEVICECHANGE (0x219) with wParam 0x8000 (arrival) or 0x8004 (removal
        /// complete) and ignores every other wParam. The boxed Message is the event's sender, and
        /// the path is null for broadcasts that are not device interfaces.
        /// </summary>
        public static void OnWndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                if (m.WParam.ToInt32() == DBT_DEVICEARRIVAL
                    && _internalAvailability != null)
                {
                    _internalAvailability(m, new DeviceAvailabilityEventArgs( FormsMessageToPath(m), Availablility.AVAILABLE));
                }
                else
                if (m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE
                    && _internalAvailability != null)
                {
                    _internalAvailability(m, new DeviceAvailabilityEventArgs(FormsMessageToPath(m), Availablility.UNAVAILABLE));
                }
            }
        }
        private static string FormsMessageToPath(Message m)
        {
            Int32 stringSize;
            DEV_BROADCAST_DEVICEINTERFACE_1 devBroadcastDeviceInterface = new DEV_BROADCAST_DEVICEINTERFACE_1();
            DEV_BROADCAST_HDR devBroadcastHeader = new DEV_BROADCAST_HDR();

            // Reads the common header first so that only device-interface broadcasts are read with
            // the interface layout.
            Marshal.PtrToStructure(m.LParam, devBroadcastHeader);
            if (devBroadcastHeader.dbch_devicetype == DBT_DEVTYP_DEVICEINTERFACE)
            {
                // The name length is derived from dbch_size minus the 32-byte header, halved for
                // two-byte chars; for example, a dbch_size of 112 gives (112 − 32) / 2 = 40
                // characters.
                stringSize = (devBroadcastHeader.dbch_size - 32) / 2;
                devBroadcastDeviceInterface.dbcc_name = new char[stringSize + 1];
                Marshal.PtrToStructure(m.LParam, devBroadcastDeviceInterface);
                // Only the first stringSize chars are kept, so the terminator and anything after
                // it are left out.
                String deviceNameString = new String(devBroadcastDeviceInterface.dbcc_name, 0, stringSize);
                return deviceNameString;
            }
            // Any other broadcast kind yields null.
            return null;
        }
        private static bool DeviceMatch(Message m, string devicePathName)
        {
            String deviceNameString = FormsMessageToPath(m);
           // The comparison ignores case, and two null strings compare equal.
           if (String.Compare(deviceNameString, devicePathName, true) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool DeviceMatch(Message m, Guid classGuid, int vid, int pid)
        {
            string devicePathName = FormsMessageToPath(m);
            // Matches on the VID and PID parsed from the broadcast path.
            return PathContainsVidPid(devicePathName, vid, pid);                 
        }
        #endregion //Link To Windows Events

    }
}

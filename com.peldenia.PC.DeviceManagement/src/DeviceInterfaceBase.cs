/*
 * Gives each concrete device type T a shared table of its device instances, built on first use and
 * keyed by upper-cased interface path, and tracks whether each device is available. The table
 * comes from T's own GetDeviceInterfaces override through the DeviceInterfaces property, or from
 * an earlier EnumerateInterfaces call that scans a class GUID for one VID/PID. Every instance set
 * up by InitDeviceInterfaceBase subscribes to DeviceManager.DeviceAvailability, and the first
 * subscriber makes DeviceManager register its window for Windows device notifications. When a
 * notice names an instance's path, that instance updates IsAvailable and re-raises the notice
 * through its own DeviceAvailability event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using com.peldenia.PC.Transports;
using System.Drawing;

namespace com.peldenia.PC.DeviceManagement
{
    public enum Availablility
    {
        AVAILABLE,
        UNAVAILABLE
    }

    public interface IDeviceInterface
    {
        Boolean IsAvailable { get; }
        event EventHandler<DeviceAvailabilityEventArgs> DeviceAvailability;
        MessageDispatcher BuildMessageDispatcher();
        System.Drawing.Image Image { get; }
        string Name { get; }
    }

    #region DeviceInterfaceBase class
    /// <summary>
    /// The constraint makes T the concrete subclass itself, so the static table and factory calls
    /// produce that subclass; InitDeviceInterfaceBase also checks this at run time.
    /// </summary>
    public abstract class DeviceInterfaceBase<T> : IDeviceInterface where T:DeviceInterfaceBase<T>,new()  
    {
        
        /// <summary>
        /// Kept so Dispose can remove the exact delegate that was added to
        /// DeviceManager.DeviceAvailability.
        /// </summary>
        EventHandler<DeviceAvailabilityEventArgs> _availabilityHandler = null;
        DeviceInfo _deviceInfo = null;
        Boolean _isAvailable = false;
        /// <summary>
        /// Static fields of a generic class are separate for each closed T, so this outer
        /// dictionary only ever holds the key typeof(T); the inner one maps an upper-cased path to
        /// its instance.
        /// </summary>
        static Dictionary<Type, Dictionary<String, T>> _deviceInterfaces = new Dictionary<Type, Dictionary<String, T>>();
        MessageDispatcher _messageDispatcher = null;

        #region IDeviceInterface Members
        public virtual bool IsAvailable
        {
            get { return _isAvailable;  }
        }
        public event EventHandler<DeviceAvailabilityEventArgs> DeviceAvailability;
        #endregion

        /// <summary>
        /// Needed by the new() constraint; an instance built this way has no DeviceInfo and no
        /// subscription until InitDeviceInterfaceBase runs, so Name cannot be read before then.
        /// </summary>
        protected DeviceInterfaceBase() { }
        protected DeviceInterfaceBase(DeviceInfo info, bool initialAvailability)
        {
            InitDeviceInterfaceBase(this, info, initialAvailability);
        }
        
        ~DeviceInterfaceBase()
        {
            // Removes the availability handler and disposes any message dispatcher.
            Dispose(false);
        }

        public static Dictionary<String, T> DeviceInterfaces
        {
            get
            {
                // A new T is built on every read, even when the table is already cached.
                T t = new T();
                Type theType = typeof(T);
                if (!_deviceInterfaces.ContainsKey(theType))
                {
                    // The base GetDeviceInterfaces throws NotSupportedException, so T must
                    // override it unless EnumerateInterfaces has already filled the table.
                    _deviceInterfaces.Add(theType, t.GetDeviceInterfaces());
                } 
                return _deviceInterfaces[theType];
            }
        }

        public DeviceInfo DeviceInfo
        {
            get { return _deviceInfo; }
        }

        public virtual string Name
        {
            get
            {
                return _deviceInfo.Name;
            }
        }

        /// <summary>
        /// Does nothing once the table for T exists, so the first caller's GUID, VID and PID win
        /// and later arguments are ignored.
        /// </summary>
        protected static void EnumerateInterfaces(Guid classGuid, int vid, int pid)
        {
            Type theType = typeof(T);

            if (!_deviceInterfaces.ContainsKey(theType))
            {
                _deviceInterfaces.Add(theType, GetDeviceInterfaces(classGuid, vid, pid));
            } 
        }
        protected virtual Dictionary<String, T> GetDeviceInterfaces()
        {
            throw new NotSupportedException();
        }

        static void InitDeviceInterfaceBase(DeviceInterfaceBase<T> device, DeviceInfo deviceInfo, Boolean initialAvailability)
        {
            // GetType must equal typeof(T) exactly, so an instance of a subclass of T is rejected.
            if (!typeof(T).Equals(device.GetType())) throw new InvalidOperationException("T and Class type must be one and the same.");
            device._deviceInfo = deviceInfo;
            device._isAvailable = initialAvailability;
            device._availabilityHandler = new EventHandler<DeviceAvailabilityEventArgs>(device.DeviceManagement_DeviceAvailability);
            // If no one else is subscribed yet, this is the point where DeviceManager registers
            // its window for notifications.
            DeviceManager.DeviceAvailability += device._availabilityHandler;
        }
        
 	    /// <summary>
 	    /// Makes two passes: present interfaces first, stored as available, then all known
 	    /// interfaces, adding only paths not yet seen as unavailable. For example, a plugged-in
 	    /// device shows up in both passes and is stored once as available, while one that is known
 	    /// but unplugged shows up only in the second pass and is stored as unavailable.
 	    /// </summary>
 	    protected static Dictionary<string, T> GetDeviceInterfaces(Guid classGuid, int vid, int pid)
        {
            
            Dictionary<string, T>  deviceInterfaces = new Dictionary<string,T>();
            DeviceManager.DeviceEnumerator enumerator = new DeviceManager.DeviceEnumerator(classGuid, true);
            foreach (DeviceInfo i in enumerator)
            {
                if(DeviceManager.PathContainsVidPid(i.Path, vid, pid))
                {
                    T deviceInterface = new T();
                    InitDeviceInterfaceBase(deviceInterface, i, true);
                    // Upper-casing the key lets the second pass's duplicate check and later
                    // lookups ignore case.
                    deviceInterfaces.Add(i.Path.ToUpper(), deviceInterface);
                }
            }
            // A new enumerator is needed because foreach disposed the first one, which destroyed
            // its device set.
            enumerator = new DeviceManager.DeviceEnumerator(classGuid, false);
            foreach (DeviceInfo i in enumerator)
            {
                if (DeviceManager.PathContainsVidPid(i.Path, vid, pid) && !deviceInterfaces.ContainsKey(i.Path.ToUpper()))
                {
                    T deviceInterface = new T();
                    InitDeviceInterfaceBase(deviceInterface, i, false);
                    deviceInterfaces.Add(i.Path.ToUpper(), deviceInterface);
                }
            }
            return deviceInterfaces;
        }

        void DeviceManagement_DeviceAvailability(object sender, DeviceAvailabilityEventArgs e)
        {
            // Every instance receives every notice and keeps only those whose path matches its
            // own, ignoring case; notices that are not for device interfaces carry a null path and
            // are skipped.
            if ((e.DevicePath != null) && e.DevicePath.ToUpper().Equals(_deviceInfo.Path.ToUpper()))
            {
                _isAvailable = (e.Availablility == Availablility.AVAILABLE);
                if(DeviceAvailability != null)
                    DeviceAvailability(this, e);
            }
        }

        #region IDeviceInterface Members

        public abstract Image Image
        {
            get;
        }
        public abstract MessageDispatcher BuildMessageDispatcher();


        #endregion

        private void Dispose(Boolean managed)
        {
            // If this was the last subscriber, DeviceManager also unregisters from Windows
            // notifications.
            DeviceManager.DeviceAvailability -= _availabilityHandler;
            if (_messageDispatcher != null)
            {
                _messageDispatcher.Dispose();
                _messageDispatcher = null;
            }
        }
    }
    #endregion
}

/*
 * Reads and writes a USB device through the SiUSBXp native library. Open finds the device whose
 * link name matches the path, opens it, sets the baud rate and 8 data bits, and starts a
 * background read thread. That thread reads into a fresh buffer on each pass and raises
 * DataReadEvent with DATA for each read. It raises TRANSMISSION_ENDED when nothing arrives within
 * ReadIntervalTimeout after data. _handleLock serialises Open, Close and the thread's use of the
 * handle, and the thread drops it while blocked on a pending read. Close sets a halt flag that the
 * thread checks on its next pass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.SiLabs
{
    #region USBExpressTranceiver
    public class USBExpressTranceiver : ITranceiver
    {
        /// <summary>
        /// Wait limit in milliseconds while idle. The thread drops to ReadIntervalTimeout after any
        /// read and returns to this value after a timeout at the shorter limit.
        /// </summary>
        private static readonly uint MAX_TIMEOUT = 5000;
        private static readonly uint DEFAULT_READ_INTERVAL = 250;
        private string _devicePath;
        private IntPtr _handle = IntPtr.Zero;

        /// <summary>
        /// Applied only inside Open, so a change takes effect at the next Open.
        /// </summary>
        public uint BaudRate = 9600;

        private Thread _readThread = null;
        /// <summary>
        /// Set by Close or by a handle error and cleared by Open; the thread reads it under
        /// _handleLock at the top of each pass.
        /// </summary>
        private volatile bool _haltReadThread = false;
        /// <summary>
        /// Auto-reset event used as a lock: it starts signalled, WaitOne takes it and Set releases
        /// it. Because it has no owning thread, the read thread can release it before blocking on a
        /// pending read.
        /// </summary>
        private AutoResetEvent _handleLock = new AutoResetEvent(true);

        internal USBExpressTranceiver(string devicePath)
        {
            this._devicePath = devicePath;
        }

        public bool IsOpen
        {
            get { return _handle != IntPtr.Zero; }
        }

        /// <summary>
        /// If set equal to MAX_TIMEOUT, every idle timeout also raises TRANSMISSION_ENDED, since
        /// the comparison below cannot tell the two limits apart.
        /// </summary>
        private uint _readIntervalTimeout = DEFAULT_READ_INTERVAL;
        public uint ReadIntervalTimeout
        {
            get { return _readIntervalTimeout; }
            set { _readIntervalTimeout = value; }
        }

        public void Close()
        {
            // Reset here so that the next Open waits on a newly started thread's first read, not
            // on an old signal.
            _readThreadReadyEvent.Reset();
            _handleLock.WaitOne();
            if (_handle != IntPtr.Zero)
            {
                // The thread is not joined; it exits when it next takes _handleLock and sees this
                // flag.
                _haltReadThread = true;
                SI_STATUS status = USBExpressAPI.SI_FlushBuffers(_handle, 1, 1);
                status = USBExpressAPI.SI_Close(_handle);
                _handle = IntPtr.Zero;
            }
            _handleLock.Set();
        }

        private DataReadHandler d_DataRead;
        public event DataReadHandler DataReadEvent
        {
            // Lock-free subscribe: combine onto the current list, then publish with
            // CompareExchange, retrying if another thread changed the field in between, so
            // concurrent adds are not lost.
            add
            {
                DataReadHandler prev;
                DataReadHandler temp = d_DataRead;
                do
                {
                    prev = temp;
                    DataReadHandler x = (DataReadHandler)Delegate.Combine(prev, value);
                    temp = System.Threading.Interlocked.CompareExchange<DataReadHandler>(ref d_DataRead, x, prev);
                } while (temp != prev);
            }
            // Same retry loop as add, using Delegate.Remove.
            remove
            {
                DataReadHandler prev;
                DataReadHandler temp = d_DataRead;
                do
                {
                    prev = temp;
                    DataReadHandler x = (DataReadHandler)Delegate.Remove(prev, value);
                    temp = System.Threading.Interlocked.CompareExchange<DataReadHandler>(ref d_DataRead, x, prev);
                } while (temp != prev);


            }
        }

        public void Open()
        {
            // Closing first releases any earlier handle and flags an old thread to stop before the
            // index is looked up.
            Close();
            _handleLock.WaitOne();
            _haltReadThread = false;
            // -1 when no attached device's link name equals the path, ignoring case; the object
            // then stays closed and no thread starts.
            int index = USBExpressAPI.GetActiveDeviceIndex(_devicePath);
            if (index != -1)
            {
                SI_STATUS status = USBExpressAPI.SI_Open((uint)index, out _handle);
                status = USBExpressAPI.SI_SetBaudRate(_handle, this.BaudRate);
                status = USBExpressAPI.SI_SetLineControl(_handle, SI_LINE_CONTROL_VALUES.SI_DATA_BITS_8);
                _handleLock.Set();

                // A thread still alive from before is kept, not replaced, and Open does not wait
                // on it. Since the halt flag was cleared above, it carries on with the new handle.
                if (_readThread == null || !_readThread.IsAlive)
                {
                    _readThread = new Thread(ReadThreadStart);
                    _readThread.Start();
                    // Blocks until the new thread has issued its first read, so Open returns with
                    // a read in flight.
                    _readThreadReadyEvent.WaitOne();
                }
            }
            else
                _handleLock.Set();
        }

        private volatile ManualResetEvent _readThreadReadyEvent = new ManualResetEvent(false);
        public void ReadThreadStart()
        {
            // Runs before the loop without taking _handleLock; Open has already released it.
            SI_STATUS status = USBExpressAPI.SI_FlushBuffers(_handle, 1, 1);

            uint timeout = MAX_TIMEOUT;

            while (true)
            {
                _handleLock.WaitOne();
                if (_haltReadThread)
                {
                    _handleLock.Set(); return;
                }

                NativeOverlapped overlapped = new NativeOverlapped();
                uint bytesReady;
                SI_QUEUE_STATUS queueStatus = SI_QUEUE_STATUS.SI_SUCCESS;
                status = USBExpressAPI.SI_CheckRXQueue(_handle, out bytesReady, out queueStatus);
                // At least one byte is always requested, so an empty queue still issues a read
                // that can pend until data arrives. Example: 0 queued gives a one-byte buffer; 12
                // queued gives a twelve-byte one.
                if (bytesReady == 0)
                    bytesReady++;

                // A new array on each pass, because the array handed to subscribers is not written
                // by later reads.
                byte[] readBuffer = new byte[bytesReady];
                uint bytesReadCount;
                status = USBExpressAPI.SI_Read(_handle, readBuffer, (uint)readBuffer.Length, out bytesReadCount, ref overlapped);

                // The first call releases Open; later calls change nothing until Close resets the
                // event.
                _readThreadReadyEvent.Set();
                if (status == SI_STATUS.SI_IO_PENDING)
                {
                    // Released before the wait so that Close can take the lock while the thread
                    // blocks.
                    _handleLock.Set();
                    // Waits on the device handle itself, for up to 5000 ms while idle or
                    // ReadIntervalTimeout once data is flowing.
                    WAIT_RESULT result = USBExpressAPI.WaitForSingleObject(_handle, (int)timeout);

                    if (result == WAIT_RESULT.WAIT_TIMEOUT)
                    {
                        // The pending read is cancelled, and its end collected, before the next
                        // pass issues a new one into a new buffer.
                        USBExpressAPI.CancelIo(_handle);
                        USBExpressAPI.GetOverlappedResult(_handle, ref overlapped, out bytesReady, true);
                        // Only a timeout at the short limit, meaning silence right after data,
                        // ends a transmission; an idle timeout just loops. Example with a 500 ms
                        // interval: bytes arrive, the limit drops to 500, 500 ms pass with
                        // nothing, the event fires and the limit returns to 5000.
                        if (timeout == ReadIntervalTimeout)
                        {
                            timeout = MAX_TIMEOUT;
                            if (d_DataRead != null)
                            {
                                d_DataRead(new DataReadEventArgs() { Event = DataReadEventArgs.EventType.TRANSMISSION_ENDED });
                            }
                        }
                    }

                    else
                    {
                        // Every wait result other than WAIT_TIMEOUT takes this path.
                        timeout = ReadIntervalTimeout;

                        // bWait is false because the wait above has already ended; this only
                        // collects the result.
                        bool success = USBExpressAPI.GetOverlappedResult(_handle, ref overlapped, out bytesReady, false);
                        if (d_DataRead != null)
                        {
                            d_DataRead(new DataReadEventArgs()
                            {
                                Event = DataReadEventArgs.EventType.DATA,
                                Data = readBuffer
                            });
                        }
                        
                    }
                }
                else if (status == SI_STATUS.SI_SUCCESS)
                {
                    // The read finished without pending, so the data is raised at once and the
                    // short interval applies.
                    _handleLock.Set();
                    timeout = ReadIntervalTimeout;

                    if (d_DataRead != null)
                    {
                        d_DataRead(new DataReadEventArgs()
                        {
                            Event = DataReadEventArgs.EventType.DATA,
                            Data = readBuffer
                        });
                    }
                }
                else if (status == SI_STATUS.SI_SYSTEM_ERROR_CODE ||
                    status == SI_STATUS.SI_INVALID_HANDLE)
                {
                    // These statuses stop the loop: the next pass sees the flag and returns.
                    _handleLock.Set();
                    _haltReadThread = true;
                }
                else
                    // Any other failed read releases the handle lock too, and the next pass reads
                    // again.
                    _handleLock.Set();
            }
        }

        /// <summary>
        /// Writes synchronously, with no overlapped structure, directly on _handle and without
        /// taking _handleLock.
        /// </summary>
        public void WriteData(IList<byte> data)
        {
            uint bytesWritten;
            byte[] buffer = data.ToArray();
            SI_STATUS status = USBExpressAPI.SI_Write(_handle, buffer, (uint)buffer.Length, out bytesWritten, IntPtr.Zero);
        }
    }
    #endregion

    #region USBExpressDevice
    /// <summary>
    /// Follows the serial family's pattern under a different class GUID, but instances talk through
    /// a USBExpressTranceiver located by the device path.
    /// </summary>
    public abstract class USBExpressDevice<T> : DeviceManagement.DeviceInterfaceBase<T> where T : USBExpressDevice<T>, new()
    {
        private static readonly Guid CLASS_GUID = new Guid("3c5e1462-5695-4e18-876b-f3f3d08aaf18");
        private static readonly int VID = 0x137a;
        /// <summary>
        /// Milliseconds of silence after data that end a transmission for these devices; it
        /// replaces the transceiver's 250 ms default.
        /// </summary>
        private static readonly uint READ_INTERVAL = 500;

        protected abstract int Pid { get; }

        public USBExpressDevice() { }

        private USBExpressDevice(DeviceManagement.DeviceInfo info, bool initialAvailability)
            : base(info, initialAvailability){}

        /// <summary>
        /// Runs once for each closed T, enumerating with that subclass's Pid.
        /// </summary>
        static USBExpressDevice()
        {
            EnumerateInterfaces(CLASS_GUID, VID, new T().Pid);
        }

        public override System.Drawing.Image Image
        {
            get { return Util.Shell32Icon.GetSmallIcon(13, "setupapi.dll").ToBitmap(); }
        }

        #region OVERRIDES
        public override MessageDispatcher BuildMessageDispatcher()
        {
            USBExpressTranceiver trans = new USBExpressTranceiver(this.DeviceInfo.Path);
            trans.ReadIntervalTimeout = READ_INTERVAL;
            return new MessageDispatcher(null, trans, TimeSpan.FromSeconds(2));
        }
        #endregion

        /// <summary>
        /// Looked up again on every read, since the index follows the current device list; -1 when
        /// the device is absent.
        /// </summary>
        private int DeviceIndex
        {
            get { return USBExpressAPI.GetActiveDeviceIndex(this.DeviceInfo.Path); }
        }
    }
    #endregion
}

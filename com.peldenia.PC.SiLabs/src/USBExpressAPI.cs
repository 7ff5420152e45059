using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

namespace com.peldenia.PC.SiLabs
{
    #region USBEXPRESS
    using HANDLE = IntPtr;
    using WORD = UInt32;
    using DWORD = UInt32;
    using UCHAR = Byte;
    
    #region CALLBACK
    /// <summary>
    /// Callback signature for driver events. The reason is passed by reference.
    /// </summary>
    public delegate void SI_CALLBACK(HANDLE cyHandle, ref SI_CALLBACK_REASON pReason, UInt32 ulMask);
    public enum SI_CALLBACK_REASON { RX_CHAR, RX_FLAG, MODEM_STS, LSR_STS, CTS_STS, ERR_STS };
    #endregion

    #region ENUMS
    #region
    public enum SI_PRODUCT_STRING_OPTIONS
    {
        SI_RETURN_SERIAL_NUMBER = 0x00,
        SI_RETURN_DESCRIPTION = 0x01,
        SI_RETURN_LINK_NAME = 0x02
    };
    #endregion
    #region LINE CONTROL
    /// <summary>
    /// Data bits, parity and stop bits occupy separate bit fields, so values from each group are
    /// ORed into one line control word.
    /// </summary>
    public enum SI_LINE_CONTROL_VALUES
    {
        SI_DATA_BITS_7 = 0x02,
        SI_DATA_BITS_8 = 0x03,
        SI_PARITY_NONE = 0x00,
        SI_PARITY_ODD = 0x10,
        SI_PARITY_EVEN = 0x20,
        SI_PARITY_MARK = 0x30,
        SI_PARITY_SPACE = 0x40,
        SI_STOP_BITS_1 = 0x0000,
        SI_STOP_BITS_1_5 = 0x0400, // Only valid if wDataBits=0 (5 data bits) 
        /// <summary>
        /// Has the same value as SI_STOP_BITS_1_5, so both names compare equal.
        /// </summary>
        SI_STOP_BITS_1_5_D = 0x0400, // If you really don't like "_1_5" 
        SI_STOP_BITS_2 = 0x0800
    };
    #endregion
    #region FLOW STATUS CONTROLS
    public enum SI_CTS_MASK_CODE // CTS is an INPUT
    {
        SI_CTS_CTRL_NONE = 0x00,
        SI_CTS_CTRL_TX_AND_RX_IGNORE = 0x01,
        SI_CTS_CTRL_RX_IGNORE = 0x02,
        SI_CTS_CTRL_TX_AND_RX_SENSITIVE = 0x03 // Default (TX and RX are sensitive to nCTS) 
    };
    public enum SI_RTS_MASK_CODE // RTS is an OUTPUT
    {
        SI_RTS_CTRL_NONE = 0x00,
        SI_RTS_CTRL_ALWAYS = 0x10, // Default (Logic 0 after open) 
        SI_RTS_CTRL_RX_THRESHOLD = 0x20, // RTS is logic 0 when RX buffer < Threshold 
        SI_RTS_CTRL_TX_ACTIVE = 0x30,
        SI_RTS_CTRL_RX_THRESHOLD_TX_ACTIVE = 0x40,
        SI_RTS_CTRL_TOGGLE = 0x50 // RTS will toggle after transmitting all bytes in the TX buffer 
    };
    public enum SI_DTR_MASK_CODE // DTR is an OUTPUT
    {
        SI_DTR_CTRL_NONE = 0x00,
        SI_DTR_CTRL_ALWAYS = 0x40, // Default (Logic 0 after open) 
        SI_DTR_CTRL_RX_THRESHOLD = 0x80, // DTR is logic 0 when RX buffer < Threshold 
        SI_DTR_CTRL_TX_ACTIVE = 0xC0
    };
    public enum SI_DSR_MASK_CODE // DSR is an INPUT
    {
        SI_DSR_CTRL_NONE = 0x00,
        SI_DSR_CTRL_TX_AND_RX_IGNORE = 0x01,
        SI_DSR_CTRL_RX_IGNORE = 0x02,
        SI_DSR_CTRL_TX_AND_RX_SENSITIVE = 0x03 // Default (TX and RX are sensitive to nDSR) 
    };
    public enum SI_DCD_MASK_CODE // DCD is an INPUT
    {
        SI_DCD_CTRL_NONE = 0x00,
        SI_DCD_CTRL_TX_AND_RX_IGNORE = 0x01,
        SI_DCD_CTRL_RX_IGNORE = 0x02,
        SI_DCD_CTRL_TX_AND_RX_SENSITIVE = 0x03 // Default (TX and RX are sensitive to nDSR) 
    };
    #endregion
    #region QUEUE STATUS BITS
    /// <summary>
    /// Bit flags in a single value. SI_SUCCESS equals zero, so it cannot be tested with a bitwise
    /// AND.
    /// </summary>
    public enum SI_QUEUE_STATUS : uint
    { // Transmit Queue bits 
        SI_SUCCESS = 0, // Transmit Queue Empty (Zero bytes remaining) 
        SI_TX_QUEUE_NOT_READY = 0x8000, // Transmit Queue not ready (bytes pending)
        SI_X_OFF = 0x40000, // Last X_OFF is received 
        SI_X_ON = 0x80000, // Last X_ON is received 
        SI_TX_HOLD = 0x100000, // Transmission on hold
        // Receive Queue bits 
        SI_RX_OVERRUN_ERROR = 0x01000000, // Last Overrun condition 
        SI_RX_PARITY_ERR = 0x02000000, // Last Parity condition 
        SI_RX_FRAMING_ERR = 0x04000000, // Last Framing condition
        SI_RX_BREAK_DETECT = 0x08000000, // Last Break condition
        SI_RX_HOLD = 0x10000000,  // Receive on hold
        SI_RX_QUEUE_NOT_READY = 0x80000000  // Receive Queue does not have any data pending
    };
    #endregion
    #region PORT STATUS FLAGS
    // The following flags are valid callback masks for SI_SetCallbackMask(): 
    [Flags]
    public enum SI_MODEM_STATUS : uint
    {
        SI_RX_CHAR = 0x01,  // RX character received
        SI_RX_FLAG = 0x02, // RX flag character in occurred (if EventChar=0) 
        SI_CTS_CHANGE = 0x04, // State change detected in the CTS line 
        // The following flags are valid anytime: 
        SI_MODEM_DSR = 0x10, // Current state of the DSR line 
        SI_MODEM_CTS = 0x08, // Current state of the CTS line 
        SI_MODEM_RI = 0x20, // Current state of the RI line 
        SI_MODEM_RLSD = 0x80 // Current state of the RLSD (carrier detect) line
    };
    // The following flags are valid after a call to SI_GetCommStatus():
    // and only one of these is returned at any time.
    public enum SI_PORT_STATUS : uint
    {
        SI_RX_NO_OVERRUN = 0x00, // Last Overrun condition cleared 
        SI_RX_PARITY_ERROR = 0x01, // Last Parity condition was reported 
        SI_RX_ALL_ERRORS = 0xFF // Last Break, Overrun, or Parity condition was reported 
    };
    #endregion
    #region GPIO
    public enum SI_WRITE_LATCH : uint { SI_GPIO_0 = 1, SI_GPIO_1 = 2, SI_GPIO_2 = 4, SI_GPIO_3 = 8 };
    public enum SI_GPIO : uint { SI_GPIO_0_INDEX = 0, SI_GPIO_1_INDEX = 1, SI_GPIO_2_INDEX = 2, SI_GPIO_3_INDEX = 3 };
    [Flags]
    public enum SI_READ_LATCH : uint { SI_GPIO_0 = 1, SI_GPIO_1 = 2, SI_GPIO_2 = 4, SI_GPIO_3 = 8 };
    #endregion
    #endregion

    #region VALUES
    #region STATUS
    /// <summary>
    /// Status codes returned by every SiUSBXp call. SI_IO_PENDING marks an overlapped read that is
    /// still running.
    /// </summary>
    enum SI_STATUS
    {
        SI_SUCCESS = 0x00,
        SI_DEVICE_NOT_FOUND = 0xFF,
        SI_INVALID_HANDLE = 0x01,
        SI_READ_ERROR = 0x02,
        SI_RX_QUEUE_NOT_READY = 0x03,
        SI_WRITE_ERROR = 0x04,
        SI_RESET_ERROR = 0x05,
        SI_INVALID_PARAMETER = 0x06,
        SI_INVALID_REQUEST_LENGTH = 0x07,
        SI_DEVICE_IO_FAILED = 0x08,
        SI_INVALID_BAUDRATE = 0x09,
        SI_FUNCTION_NOT_SUPPORTED = 0x0A,
        SI_GLOBAL_DATA_ERROR = 0x0B,
        SI_SYSTEM_ERROR_CODE = 0x0C,
        SI_READ_TIMED_OUT = 0x0D,
        SI_WRITE_TIMED_OUT = 0x0E,
        SI_IO_PENDING = 0x0F
    };
    #endregion
    #endregion
    #endregion

    #region WIN32
    /// <summary>
    /// Return values of WaitForSingleObject. WAIT_FAILED is the all-ones DWORD.
    /// </summary>
    public enum WAIT_RESULT : uint
    {
        WAIT_ABANDONED = 0x00000080,
        WAIT_OBJECT_0 = 0x00000000,
        WAIT_TIMEOUT = 0x00000102,
        WAIT_FAILED = 0xFFFFFFFF
    };
    #endregion

    class USBExpressAPI
    {
        #region API
        #region USBEXPRESS API
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetNumDevices([Out] out UInt32 lpdwNumDevices);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetProductString(UInt32 dwDeviceNum, StringBuilder lpvDeviceString, SI_PRODUCT_STRING_OPTIONS dwFlags);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_Open(UInt32 dwDevice, [Out] out IntPtr cyHandle);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_Close(IntPtr cyHandle);

        /// <summary>
        /// The buffer is pinned only for the duration of the call. The overlapped structure is
        /// passed by reference from a local, so an overlapped result must be collected before that
        /// local leaves scope.
        /// </summary>
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_Read(IntPtr cyHandle, byte[] lpBuffer, DWORD dwBytesToRead, [Out] out DWORD lpdwBytesReturned, ref NativeOverlapped overlapped);

        /// <summary>
        /// The byte array is pinned for the call, so the native side receives a pointer to the
        /// array data.
        /// </summary>
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_Write(IntPtr cyHandle, byte[] lpBuffer, UInt32 dwBytesToWrite, [Out] out DWORD lpdwBytesWritten, IntPtr overlapped);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_DeviceIOControl(IntPtr cyHandle, DWORD dwIoControlCode, byte[] lpInBuffer, DWORD dwBytesToRead, [Out] byte[] lpOutBuffer, DWORD dwBytesToWrite, [Out] out DWORD lpdwBytesSucceeded);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_FlushBuffers(IntPtr cyHandle, UCHAR FlushTransmit, UCHAR FlushReceive);
        /// <summary>
        /// Timeouts are global to the library and take no handle.
        /// </summary>
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetTimeouts(UInt32 dwReadTimeout, UInt32 dwWriteTimeout);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetTimeouts([Out] out UInt32 lpdwReadTimeout, [Out] out UInt32 lpdwWriteTimeout);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_CheckRXQueue(HANDLE cyHandle, [Out] out UInt32 lpdwNumBytesInQueue, [Out] out SI_QUEUE_STATUS lpdwQueueStatus);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetBaudRate(HANDLE cyHandle, UInt32 dwBaudRate);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetBaudDivisor(HANDLE cyHandle, Int16 wBaudDivisor);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetLineControl(HANDLE cyHandle, SI_LINE_CONTROL_VALUES wLineControl);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetFlowControl(HANDLE cyHandle, SI_CTS_MASK_CODE bCTS_MaskCode, SI_RTS_MASK_CODE bRTS_MaskCode, SI_DTR_MASK_CODE bDTR_MaskCode, SI_DSR_MASK_CODE bDSR_MaskCode, SI_DCD_MASK_CODE bDCD_MaskCode, [MarshalAs(UnmanagedType.Bool)] bool bFlowXonXoff);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetModemStatus(HANDLE cyHandle, [Out] out byte ModemStatus);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_SetBreak(IntPtr cyHandle, Int16 wBreakState);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_ReadLatch(HANDLE cyHandle, [Out] out SI_READ_LATCH lpbLatch);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_WriteLatch(IntPtr cyHandle, SI_WRITE_LATCH bMask, SI_WRITE_LATCH bLatch);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetPartNumber(IntPtr cyHandle, [Out] out byte lpbPartNum);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetDLLVersion([Out] out UInt32 HighVersion, [Out] out UInt32 LowVersion);
        [DllImport("SiUSBXp.dll", SetLastError = true)]
        public static extern SI_STATUS SI_GetDriverVersion([Out] out UInt32 HighVersion, [Out] out UInt32 LowVersion);
        /// <summary>
        /// The timeout is a signed int, so a value above int.MaxValue such as INFINITE must be cast
        /// to fit.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        public static extern WAIT_RESULT WaitForSingleObject(HANDLE handle,
       int milliseconds);


        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CancelIo(IntPtr hFile);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetOverlappedResult(IntPtr hFile, [System.Runtime.InteropServices.In] ref NativeOverlapped lpOverlapped, out DWORD lpNumberOfBytesTransferred, bool bWait);

        /// <summary>
        /// A shared 256-character buffer. Concurrent users would overwrite each other's contents.
        /// </summary>
        public static readonly StringBuilder SI_DEVICE_STRING = new StringBuilder(256);
        public const UInt32 INFINITE = 0xFFFFFFFF; 

        #endregion

        #endregion

        #region METHODS
        /// <summary>
        /// Maps a device path to its current index by comparing link names without regard to case.
        /// Indexes can shift as units are attached or removed, so the lookup runs fresh on each
        /// call. Returns -1 if no device matches.
        /// </summary>
        public static int GetActiveDeviceIndex(string path)
        {
            uint deviceCount;
            SI_STATUS status = SI_GetNumDevices(out deviceCount);
            // Capacity 256 matches the shared device-string buffer size.
            StringBuilder sb = new StringBuilder(256);

            for (uint i = 0; i < deviceCount; i++)
            {
                // The status is ignored. If the call fails, the builder keeps the previous
                // device's string.
                status = USBExpressAPI.SI_GetProductString(i, sb, SI_PRODUCT_STRING_OPTIONS.SI_RETURN_LINK_NAME);
                if (path.ToUpper().Equals(sb.ToString().ToUpper()))
                    return (int)i;
            }
            return -1;
        }
        #endregion
    }
}

/*
 * Wraps CP210xManufacturing.dll so callers can count attached CP210x devices, read their strings
 * by index, and open one to read or program its USB identity and power settings. Index-based
 * static queries need no handle. OpenDevice builds an instance whose constructor opens a native
 * handle, and each property forwards that handle to a private static getter or setter. Every
 * native call returns an int status that ThrowResult turns into a shared exception instance.
 * Instances must be disposed to close the handle, and properties hit the device on every access
 * without caching.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using com.peldenia.PC.DeviceManagement;

namespace com.peldenia.PC.SiLabs
{
	public class CP210x : IDisposable
	{
		private static readonly ApplicationException _DEVICE_NOT_FOUND_EXCEPTION =
			new ApplicationException("CP210x device not found.");
		private static readonly ApplicationException _INVALID_HANDLE_EXCEPTION =
			new ApplicationException("Invalid CP210x device handle.");
		private static readonly ArgumentException _INVALID_PARAMETER_EXCEPTION =
			new ArgumentException("Invalid aparameter to CP210x function.");
		private static readonly IOException _IO_EXCEPTION =
			new IOException("CP210x device IO failed.");
		private static readonly ArgumentException _MAX_EXCEPTION =
			new ArgumentException("CP210x function argument exceeds maximum value.");

		/// <summary>
		/// Maps a native status to an exception: the four known failure codes throw their matching
		/// shared instance, while any other value, CP210x_SUCCESS included, returns normally so the
		/// caller carries on.
		/// </summary>
		private static void ThrowResult(int result)
		{
			switch(result)
			{
				case NativeConstants.CP210x_DEVICE_NOT_FOUND:
					throw _DEVICE_NOT_FOUND_EXCEPTION;
				case NativeConstants.CP210x_INVALID_HANDLE:
					throw _INVALID_HANDLE_EXCEPTION;
				case NativeConstants.CP210x_INVALID_PARAMETER:
					throw _INVALID_PARAMETER_EXCEPTION;
				case NativeConstants.CP210x_DEVICE_IO_FAILED:
					throw _IO_EXCEPTION;
			}
		}
		
		public static uint GetNumDevices()
		{
			uint deviceCount = 0;

			int result = NativeMethods.CP210x_GetNumDevices(ref deviceCount);

			// With no device attached the native side reports DEVICE_NOT_FOUND, so that code
			// becomes a count of zero here instead of reaching ThrowResult, which would throw.
			if(result == NativeConstants.CP210x_DEVICE_NOT_FOUND)
				return 0;
			
			ThrowResult(result);

			return deviceCount;
		}
		
		/// <summary>
		/// Reads the description by enumeration index without opening the device; the builder's
		/// 256-character capacity is the buffer the native side fills, and the RETURN_DESCRIPTION
		/// flag picks which string comes back.
		/// </summary>
		public static string GetProductDescription(uint deviceIndex)
		{
			StringBuilder description = new StringBuilder(NativeConstants.CP210x_MAX_DEVICE_STRLEN);

			ThrowResult(NativeMethods.CP210x_GetProductString(deviceIndex, description, NativeConstants.CP210x_RETURN_DESCRIPTION));
			
			return description.ToString();
		}

		private static readonly UnicodeEncoding UNICODE_ENCODING = new UnicodeEncoding();

		/// <summary>
		/// Handle-based form used by the ProductDescription getter; unlike the index overload it
		/// gets the written length back so the result can be trimmed.
		/// </summary>
		private static string GetProductDescription(IntPtr deviceHandle)
		{
			StringBuilder descriptionBuilder = new StringBuilder((int) NativeConstants.CP210x_MAX_PRODUCT_STRLEN);

			// In-out length: it goes in as the 126-character limit and the native call overwrites
			// it with the length it actually wrote.
			byte maxLength = (byte) NativeConstants.CP210x_MAX_PRODUCT_STRLEN;

			ThrowResult(NativeMethods.CP210x_GetDeviceProductString(deviceHandle, descriptionBuilder, ref maxLength, true));

			// Trims to the reported length, so a reported 10 keeps only the first 10 characters
			// even if the buffer holds more.
			descriptionBuilder.Length = maxLength;
			
			return descriptionBuilder.ToString();
		}

		/// <summary>
		/// Same index-based query as GetProductDescription but with the RETURN_SERIAL_NUMBER flag,
		/// so it works on a device that has not been opened.
		/// </summary>
		public static string GetSerialNumber(uint deviceIndex)
		{
			StringBuilder serialNumber = new StringBuilder(NativeConstants.CP210x_MAX_DEVICE_STRLEN);

			ThrowResult(NativeMethods.CP210x_GetProductString(deviceIndex, serialNumber, NativeConstants.CP210x_RETURN_SERIAL_NUMBER));
			
			return serialNumber.ToString();
		}

		private static string GetSerialNumber(IntPtr deviceHandle)
		{
			StringBuilder serialNumberBuilder = new StringBuilder((int) NativeConstants.CP210x_MAX_SERIAL_STRLEN);

			byte maxLength = (byte) NativeConstants.CP210x_MAX_PRODUCT_STRLEN;

			// The native side writes the actual serial length back into maxLength, which then sets
			// the builder's length below.
			ThrowResult(NativeMethods.CP210x_GetDeviceSerialNumber(deviceHandle, serialNumberBuilder, ref maxLength, true));

			serialNumberBuilder.Length = maxLength;
			
			return serialNumberBuilder.ToString();
		}

		/// <summary>
		/// Returns the device path for the given index through the RETURN_FULL_PATH flag, using the
		/// same 256-character buffer.
		/// </summary>
		public static string GetFullPath(uint deviceIndex)
		{
			StringBuilder fullPath = new StringBuilder(NativeConstants.CP210x_MAX_DEVICE_STRLEN);

			ThrowResult(NativeMethods.CP210x_GetProductString(deviceIndex, fullPath, NativeConstants.CP210x_RETURN_FULL_PATH));
			
			return fullPath.ToString();
		}

		/// <summary>
		/// Opens the device at the enumeration index and returns the native handle every
		/// handle-based helper needs; the caller owns it and must pass it to Close.
		/// </summary>
		private static IntPtr Open(uint deviceIndex)
		{
			IntPtr deviceHandle = IntPtr.Zero;

			// On a failure status ThrowResult throws, and the catch closes whatever handle the
			// native call left before rethrowing, so a partly opened device is not left behind.
			try
			{
				ThrowResult(NativeMethods.CP210x_Open(deviceIndex, ref deviceHandle));
			}
			catch(Exception ex)
			{
				//Clean up by "closing" the device.
				NativeMethods.CP210x_Close(deviceHandle);

				throw ex;
			}

			return deviceHandle;
		}

		/// <summary>
		/// A failure status from the native close is thrown, so callers such as Dispose can throw
		/// here.
		/// </summary>
		private static void Close(IntPtr deviceHandle)
		{
			ThrowResult(NativeMethods.CP210x_Close(deviceHandle));
		}

		private static void SetVID(IntPtr deviceHandle, UInt16 vid)
		{
			ThrowResult(NativeMethods.CP210x_SetVid(deviceHandle, vid));
		}

		private static void SetPID(IntPtr deviceHandle, UInt16 pid)
		{
			ThrowResult(NativeMethods.CP210x_SetPid(deviceHandle, pid));
		}

		/// <summary>
		/// Checks the length before any native call because it is sent as a byte: 126 characters
		/// are written, 127 throw _MAX_EXCEPTION and the device is untouched; a null description
		/// throws on the Length access.
		/// </summary>
		private static void SetProductDescription(IntPtr deviceHandle, string description)
		{
			if(description.Length > (int) NativeConstants.CP210x_MAX_PRODUCT_STRLEN)
				throw _MAX_EXCEPTION;

			ThrowResult(NativeMethods.CP210x_SetProductString(deviceHandle, description, (byte) description.Length, true));
		}

		/// <summary>
		/// Same check against the 63-character serial limit: 63 characters are written, 64 throw
		/// before any native call.
		/// </summary>
		private static void SetSerialNumber(IntPtr deviceHandle, string serialNumber)
		{
			if(serialNumber.Length > (int) NativeConstants.CP210x_MAX_SERIAL_STRLEN)
				throw _MAX_EXCEPTION;

			ThrowResult(NativeMethods.CP210x_SetSerialNumber(deviceHandle, serialNumber, (byte) serialNumber.Length, true));
		}
		
		/// <summary>
		/// maxPower is a byte, so only 251 to 255 exceed the 250 limit and are rejected here.
		/// </summary>
		private static void SetMaxPower(IntPtr deviceHandle, byte maxPower)
		{
			if(maxPower > (int) NativeConstants.CP210x_MAX_MAXPOWER)
				throw _MAX_EXCEPTION;

			ThrowResult(NativeMethods.CP210x_SetMaxPower(deviceHandle, maxPower));
		}

		private static void SetVersion(IntPtr deviceHandle, UInt16 version)
		{
			ThrowResult(NativeMethods.CP210x_SetDeviceVersion(deviceHandle, version));
		}

		private static void SetSelfPower(IntPtr deviceHandle, bool selfPower)
		{
			ThrowResult(NativeMethods.CP210x_SetSelfPower(deviceHandle, selfPower));
		}

		/// <summary>
		/// Each getter seeds its out value with zero or false and returns it only when ThrowResult
		/// did not throw.
		/// </summary>
		private static UInt16 GetVID(IntPtr deviceHandle)
		{
			UInt16 vid = 0;

			ThrowResult(NativeMethods.CP210x_GetDeviceVid(deviceHandle, ref vid));

			return vid;
		}

		private static UInt16 GetPID(IntPtr deviceHandle)
		{
			UInt16 pid = 0;

			ThrowResult(NativeMethods.CP210x_GetDevicePid(deviceHandle, ref pid));

			return pid;
		}

		private static bool GetSelfPower(IntPtr deviceHandle)
		{
			bool selfPower = false;

			ThrowResult(NativeMethods.CP210x_GetSelfPower(deviceHandle, ref selfPower));

			return selfPower;
		}

		private static byte GetMaxPower(IntPtr deviceHandle)
		{
			byte maxPower = 0;

			ThrowResult(NativeMethods.CP210x_GetMaxPower(deviceHandle, ref maxPower));

			return maxPower;
		}

		private static UInt16 GetVersion(IntPtr deviceHandle)
		{
			UInt16 version = 0;

			ThrowResult(NativeMethods.CP210x_GetDeviceVersion(deviceHandle, ref version));

			return version;
		}

		private static void Reset(IntPtr deviceHandle)
		{
			ThrowResult(NativeMethods.CP210x_Reset(deviceHandle));
		}
		
		/// <summary>
		/// The only public way to get an instance; the private constructor opens the handle, so the
		/// returned object already holds a live device handle and must be disposed.
		/// </summary>
		public static CP210x OpenDevice(uint deviceIndex)
		{
			return new CP210x(deviceIndex);
		}
	
		private CP210x(uint index)
		{
			_handle = Open(index);
		}

		/// <summary>
		/// Native handle from Open, set once in the constructor and shared by every property and
		/// Reset.
		/// </summary>
		private IntPtr _handle;

		/// <summary>
		/// Each get or set below is a separate native round trip on _handle with nothing cached, so
		/// every read asks the device again.
		/// </summary>
		public string ProductDescription
		{
			get { return GetProductDescription(_handle); }
			set { SetProductDescription(_handle, value); }
		}

		public UInt16 VID
		{
			get { return GetVID(_handle); }
			set { SetVID(_handle, value); }
		}

		public UInt16 PID
		{
			get { return GetPID(_handle); }
			set { SetPID(_handle, value); }
		}

		public string SerialNumber
		{
			get { return GetSerialNumber(_handle); }
			set { SetSerialNumber(_handle, value); }
		}

		public byte MaxPower
		{
			get { return GetMaxPower(_handle); }
			set { SetMaxPower(_handle, value); }
		}

		public UInt16 Version
		{
			get { return GetVersion(_handle); }
			set { SetVersion(_handle, value); }
		}

		public bool SelfPower
		{
			get { return GetSelfPower(_handle); }
			set { SetSelfPower(_handle, value); }
		}

		/// <summary>
		/// Instance form of the static Reset, sending the reset command over this object's handle.
		/// </summary>
		public void Reset()
		{
			Reset(_handle);
		}

		#region IDisposable Methods

		/// <summary>
		/// Closes the handle only when it is non-zero; Close throws on a failure status, so
		/// disposal can throw.
		/// </summary>
		public void Dispose()
		{
			if(_handle != IntPtr.Zero)
			{
				CP210x.Close(_handle);
			}
		}

		#endregion
	
		#region Native Constants Private Class

		/// <summary>
		/// Values shared with the native library: selector flags for CP210x_GetProductString,
		/// status codes returned by the calls, and the length and power limits the setters enforce.
		/// </summary>
		private class NativeConstants
		{
			public const string CP210xDLL_API = "__declspec(dllimport)";

			public const int CP210x_RETURN_SERIAL_NUMBER = 0x00;
			public const int CP210x_RETURN_DESCRIPTION = 0x01;
			public const int CP210x_RETURN_FULL_PATH = 0x02;

			public const int CP210x_SUCCESS = 0x00;
			/// <summary>
			/// Kept apart from the other failures because GetNumDevices treats it as zero devices
			/// rather than an error.
			/// </summary>
			public const int CP210x_DEVICE_NOT_FOUND = 0xFF;
			public const int CP210x_INVALID_HANDLE = 0x01;
			public const int CP210x_INVALID_PARAMETER = 0x02;
			public const int CP210x_DEVICE_IO_FAILED = 0x03;
			
			public const int CP210x_MAX_DEVICE_STRLEN = 256;
			public const int CP210x_MAX_PRODUCT_STRLEN = 126;
			public const int CP210x_MAX_SERIAL_STRLEN = 63;
			public const int CP210x_MAX_MAXPOWER = 250;
		}

		#endregion
		
		#region Native Methods Private Class
		/// <summary>
		/// P/Invoke declarations for CP210xManufacturing.dll; each returns the native status code
		/// that the wrapper methods hand to ThrowResult.
		/// </summary>
		private class NativeMethods
		{
			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetNumDevices 
			(
				ref uint	lpdwNumDevices
			);

			/// <summary>
			/// The string is marshalled as ANSI into the caller's sized buffer, which the native
			/// side fills.
			/// </summary>
			[DllImport(
				@"CP210xManufacturing.dll",
				CharSet=CharSet.Ansi,
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetProductString
			(
				uint		dwDeviceNum,
				StringBuilder	lpvDeviceString,
				uint		dwFlags
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_Open
			(
				uint		dwDevice,
				ref IntPtr		cyHandle
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_Close
			(
				IntPtr	cyHandle
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetVid
			(
				IntPtr	cyHandle,
				ushort	wVid
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetPid
			(
				IntPtr	cyHandle,
				ushort	wPid
			);

			/// <summary>
			/// With no MarshalAs attribute, the trailing bool is marshalled as a 4-byte Win32 BOOL,
			/// the P/Invoke default.
			/// </summary>
			[DllImport(
				@"CP210xManufacturing.dll",
				CharSet=CharSet.Ansi,
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetProductString
			(
				IntPtr	cyHandle,
				string	lpvProduct,
				byte	length,
				bool	convertToUnicode
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CharSet=CharSet.Ansi,
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetSerialNumber
			(
				IntPtr	cyHandle,
				string	lpvSerialNumber,
				byte	length,
				bool	convertToUnicode
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetMaxPower
			(
				IntPtr	cyHandle,
				byte	bMaxPower
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetDeviceVersion
			(
				IntPtr		cyHandle,
				ushort		wVersion
			);

			/// <summary>
			/// MarshalAs Bool sends the flag as a 4-byte Win32 BOOL.
			/// </summary>
			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_SetSelfPower
			(
				IntPtr	cyHandle,
				[MarshalAs(UnmanagedType.Bool)]
				bool	bSelfPower
			);
			
			/// <summary>
			/// length is in-out: the caller passes the buffer limit and the native side replaces it
			/// with the number of characters written.
			/// </summary>
			[DllImport(
				@"CP210xManufacturing.dll",
				CharSet=CharSet.Ansi,
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetDeviceProductString
			(
				IntPtr			cyHandle,
				StringBuilder	lpvProduct,
				ref byte		length,
				bool			convertToASCII
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CharSet=CharSet.Ansi,
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetDeviceSerialNumber
			(
				IntPtr			cyHandle,
				StringBuilder	lpvProduct,
				ref byte		length,
				bool			convertToASCII
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetDeviceVid
			(
				IntPtr		cyHandle,
				ref ushort	lpwVid
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetDevicePid
			(
				IntPtr	cyHandle,
				ref ushort	lpwPid
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetSelfPower
			(
				IntPtr			cyHandle,
				[MarshalAs(UnmanagedType.Bool)]
				ref bool		lpbSelfPower
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetMaxPower
			(
				IntPtr		cyHandle,
				ref byte	lpbPower
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_GetDeviceVersion
			(
				IntPtr		cyHandle,
				ref ushort	lpwVersion
			);

			[DllImport(
				@"CP210xManufacturing.dll",
				CallingConvention=CallingConvention.Winapi)]
			public static extern int CP210x_Reset
			(
				IntPtr	cyHandle
			);
		}
		#endregion
	}
}

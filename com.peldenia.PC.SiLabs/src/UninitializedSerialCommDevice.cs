/*
 * Represents a serial-port device found through device management under one setup class, matching
 * either of two VID/PID pairs, one of them marked as the uninitialized CP210x defaults.
 * Enumeration merges both sets of matches into one dictionary. PortName is read from the device's
 * registry info on first use and cached. BuildMessageDispatcher opens that port and wraps it in a
 * waiting dispatcher.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO.Ports;

using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Util;

namespace com.peldenia.PC.SiLabs
{

	public class UninitializedSerialCommDevice : DeviceInterfaceBase<UninitializedSerialCommDevice>
	{
		private static readonly Guid SETUP_CLASS_GUID = new Guid("86e0d1e0808911d09ce408003e301f73");

		private const int VID = 0x137A;
		private const int PID = 0x10B;
		//Uninitialized values for CP210x.
		private const int UN_VID = 0x10C4; //SiLabs VID
		private const int UN_PID = 0xEA60;  //Default CP210x PID

		public UninitializedSerialCommDevice()
		{
		}
		
		#region Overriden DeviceInterfaceBase Properties

		public override Image Image			
		{
			get 
			{
				return Shell32Icon.GetSmallIcon(13, "setupapi.dll").ToBitmap();
			}
		}

		#endregion

		#region COM Specific Operations

		private string _portName = null;
		public string PortName
		{
			get
			{
				if(_portName == null)
					_portName = DeviceManager.GetDeviceRegInfo(DeviceInfo.Node, "PortName");

				return _portName;
			}
		}
		#endregion

		#region Overriden DeviceInterfaceBase Methods

		protected override Dictionary<string, UninitializedSerialCommDevice> GetDeviceInterfaces()
		{
			Dictionary<string, UninitializedSerialCommDevice> result =
				GetDeviceInterfaces(SETUP_CLASS_GUID, VID, PID);

			// Adds the default-ID matches to the first set; Dictionary.Add throws if a key from
			// the second lookup is already present.
			foreach(KeyValuePair<string, UninitializedSerialCommDevice> kvp in GetDeviceInterfaces(SETUP_CLASS_GUID, UN_VID, UN_PID))
				result.Add(kvp.Key, kvp.Value);

			return result;
		}


		public override MessageDispatcher BuildMessageDispatcher()
		{
			// Fixed line settings, 8N1 at 9600 baud with no handshake; reading PortName here
			// triggers the registry lookup if it is not yet cached.
			SerialCommTransceiver transceiver = new SerialCommTransceiver(
				PortName, 9600, Parity.None, 8, StopBits.One, Handshake.None);

			return new WaitingMessageDispatcher(null, transceiver, TimeSpan.FromSeconds(2));
		}

		#endregion
	}
}

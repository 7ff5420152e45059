/*
 * Vista serial device that reuses the generic SerialCommDevice base and supplies only its product
 * ID.
 */
using System.IO.Ports;

using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Util;

namespace com.peldenia.PC.SiLabs.Vista
{
	public class SerialCommDevice : SerialCommDevice<SerialCommDevice>
	{
		private const int PID = 0x107;

		protected override int Pid
		{
			get { return PID; }
		}
	}
}

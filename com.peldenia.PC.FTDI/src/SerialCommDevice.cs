/*
 * Represents a serial-port device matched by setup class GUID and vendor/product IDs, and builds a
 * message dispatcher that talks to it. The static constructor runs interface enumeration once,
 * before the type is first used. The port name is read lazily from the device's registry entry and
 * opened as a 9600-baud, 8N1, no-handshake transceiver.
 */
using System;


using System.Drawing;
using System.Runtime.InteropServices;



using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Util;

namespace com.peldenia.PC.FTDI
{
    public class SerialCommDevice : DeviceInterfaceBase<SerialCommDevice>
    {
        private static readonly Guid SETUP_CLASS_GUID;
        private static readonly int VID;
        private static readonly int PID;

        private string _portName;

        public SerialCommDevice()
        {
            _portName = null;

        }

        static SerialCommDevice()
        {
            SETUP_CLASS_GUID = new Guid("86e0d1e0808911d09ce408003e301f73");
            VID = 0x0403;
            PID = 0x6001;

            // Must come after the assignments above, since it is passed the identifiers they set.
            EnumerateInterfaces(SETUP_CLASS_GUID, VID, PID);
        }

        public override Image Image
        {
            get
            {
                return Shell32Icon.GetSmallIcon(16, "setupapi.dll").ToBitmap();
            }
        }

        public string PortName
        {
            get
            {
                // Null marks a name not yet read, so a null registry result is fetched again on
                // the next access.
                if (_portName == null)
                    _portName = DeviceManager.GetDeviceRegInfo(DeviceInfo.Node, "PortName");
                return _portName;
            }
        }

        public override MessageDispatcher BuildMessageDispatcher()
        {
            SerialCommTransceiver t = new SerialCommTransceiver(PortName, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, System.IO.Ports.Handshake.None);
            return new WaitingMessageDispatcher(null, t, TimeSpan.FromSeconds(2));
        }
    }
}

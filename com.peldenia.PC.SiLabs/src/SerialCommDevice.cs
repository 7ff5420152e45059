/*
 * Defines a family of serial-port devices. Each closed type T is constructed once so that its Pid
 * can be read, and devices matching SETUP_CLASS_GUID, VID and that Pid are enumerated. An instance
 * looks up its port name in the device registry the first time it is asked. It then wraps that
 * port in a waiting dispatcher with a two-second span, using 9600 baud, 8 data bits, no parity and
 * one stop bit.
 */
using System;
using System.IO.Ports;
using com.peldenia.PC.Transports;
namespace com.peldenia.PC.SiLabs
{
    public abstract class SerialCommDevice<T> : DeviceManagement.DeviceInterfaceBase<T> where T : SerialCommDevice<T>, new()
    {
        private static readonly Guid SETUP_CLASS_GUID = new Guid("86e0d1e0808911d09ce408003e301f73");
        private static readonly int VID = 0x137a;

        private string _portName = null;

        protected abstract int Pid { get; }
        public SerialCommDevice() { }

        /// <summary>
        /// Runs once for each closed T, so each subclass enumerates under its own Pid. The new()
        /// constraint guarantees the parameterless instance used here.
        /// </summary>
        static SerialCommDevice() {
            EnumerateInterfaces(SETUP_CLASS_GUID, VID, new T().Pid); 
        }

        public override System.Drawing.Image Image
        {
            get { return Util.Shell32Icon.GetSmallIcon(13, "setupapi.dll").ToBitmap(); }
        }

        public string PortName
        {
            get
            {
                // A result is kept only when it is not null; a null lookup is repeated on the next
                // read.
                if (_portName == null)
                    _portName = DeviceManagement.DeviceManager.GetDeviceRegInfo(DeviceInfo.Node, "PortName");
                return _portName;
            }
        }

        public override MessageDispatcher BuildMessageDispatcher()
        {
            SerialCommTransceiver t = new SerialCommTransceiver(PortName,9600,Parity.None,8,StopBits.One,Handshake.None);
            return new WaitingMessageDispatcher(null,t,TimeSpan.FromSeconds(2));
        }

    }
}

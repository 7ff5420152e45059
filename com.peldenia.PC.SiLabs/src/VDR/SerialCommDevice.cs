/*
 * Binds PID 0x10b to both base families. The serial variant builds its own dispatcher at 115200
 * baud. The USBExpress variant takes the base dispatcher and raises its transceiver's baud rate to
 * 115200 before returning it.
 */
using System;
using System.IO.Ports;
using com.peldenia.PC.Transports;

namespace com.peldenia.PC.SiLabs.VDR
{
    #region SERIAL COMM
    /// <summary>
    /// Passing itself as T makes the base static constructor enumerate with this class's PID.
    /// </summary>
    public class SerialCommDevice : SiLabs.SerialCommDevice<SerialCommDevice>
    {
        private const int PID = 0x10b;
        protected override int Pid
        {
            get { return PID; }
        }

        public override MessageDispatcher BuildMessageDispatcher()
        {
            SerialCommTransceiver t = new SerialCommTransceiver(PortName, 115200, Parity.None, 8, StopBits.One, Handshake.None);
            return new WaitingMessageDispatcher(null, t, TimeSpan.FromSeconds(2));
        }
    }
    #endregion

    public class USBExpressDevice : SiLabs.USBExpressDevice<USBExpressDevice>
    {
        private const int PID = 0x10b;
        protected override int Pid
        {
            get { return PID; }
        }

        public override MessageDispatcher BuildMessageDispatcher()
        {
            // Changing BaudRate after construction works because the transceiver applies it only
            // when it is opened.
            MessageDispatcher dispatcher = base.BuildMessageDispatcher();
            ((USBExpressTranceiver)dispatcher.Tranceiver).BaudRate = 115200;
            return dispatcher;
        }
    }
}

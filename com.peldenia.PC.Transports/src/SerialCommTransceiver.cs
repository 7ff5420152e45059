/*
 * Puts a SerialPort behind ITranceiver. Settings are kept in fields and a fresh port is built on
 * every Open, so Close throws the port away, and BaudRate or Configure also update a live port.
 * Data arriving on the port's event thread is read whole and raised through DataReadEvent. It is
 * tagged DATA_TRAP when any adjacent byte pair is 0xAB then 0xBA, and DATA otherwise. WriteData
 * reopens a port it finds closed before writing.
 */
namespace com.peldenia.PC.Transports {
    public class SerialCommTransceiver : ITranceiver {
        private string _portName;
        private int _baudRate;
        private System.IO.Ports.Parity _parity;
        private int _dataBits;
        private System.IO.Ports.StopBits _stopBits;
        private System.IO.Ports.Handshake _handShake;

        private System.IO.Ports.SerialPort _port = null;
        private System.IO.Stream _baseStream;

        public SerialCommTransceiver(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits, 
                                     System.IO.Ports.StopBits stopBits, System.IO.Ports.Handshake handShake) {
            _portName = portName;
            _baudRate = baudRate;
            _parity = parity;
            _dataBits = dataBits;
            _stopBits = stopBits;
            _handShake = handShake;
        }

        public int BaudRate {
            get { return _baudRate; }

            set {
                _baudRate = value;
                // Without a port the value only takes effect at the next Open.
                if (_port != null) _port.BaudRate = value;
            }
        }

        public void Open() {
            _port = new System.IO.Ports.SerialPort(_portName, _baudRate, _parity, _dataBits, _stopBits);
            _port.Handshake = _handShake;
            _port.DataReceived += Port_DataReceived;

            try {
                _port.Open();
                // Bytes buffered before this open are dropped, so the first event carries only new
                // data.
                _port.DiscardInBuffer();
                _port.DtrEnable = true;
            }
            catch (System.IO.IOException e) {
                // On an IOException the half-set-up port is released before the error is rethrown
                // wrapped in PortOpenException.
                Close();

                throw new PortOpenException(e);
            }
            _baseStream = _port.BaseStream;
        }

        public void Close() {
            if (_port != null) {
                
                _port.DataReceived -= Port_DataReceived;

                // Any error while closing is swallowed, so the fields below are always reset and
                // Open can build a new port.
                try {
                    if (_port.IsOpen) _port.Close();
                    else {
                        _baseStream.Dispose();
                    }
                }
                catch {
                    
                }

                if (_port != null) _port.Dispose();
                _port = null;
                _baseStream = null;

            }
        }

        protected void Configure(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits, System.IO.Ports.StopBits stopBits,
                    System.IO.Ports.Handshake handShake) {
            _portName = portName;
            _baudRate = baudRate;
            _parity = parity;
            _dataBits = dataBits;
            _stopBits = stopBits;
            _handShake = handShake;

            if (_port != null) {
                _port.PortName = portName;
                _port.BaudRate = baudRate;
                _port.Parity = parity;
                _port.DataBits = dataBits;
                _port.StopBits = stopBits;
                _port.Handshake = handShake;
            }
        }

        private void Port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {
            // Only character data is handled, and only while the port is still open.
            if (e.EventType == System.IO.Ports.SerialData.Chars && IsOpen) {
                byte[] data = new byte[_port.BytesToRead];
                // A read may return fewer bytes than were counted; only those are passed on.
                System.Array.Resize(ref data, _port.Read(data, 0, data.Length));
      
                System.Diagnostics.Trace.WriteLine("port rcv " + System.DateTime.Now.ToString("o") + ">>" + _port.PortName + "<< >>Len:" + data.Length + "<< >");

                bool trap = false;

                // With no subscriber the bytes are still read, and so are dropped.
                if (DataReadEvent != null) {
                    if (data.Length > 1) {
                        // Each adjacent pair in this chunk is checked, e.g. bytes 01 AB BA give
                        // DATA_TRAP; a pair split across two reads is not seen.
                        for (int i = 0; i < data.Length-1; i++) {
                            if (data[i] == 0xAB && data[i+1]== 0xBA) {
                                trap = true;
                            }
                        }
                            
                        
                    }

                    if (trap) { 
                        DataReadEvent(new DataReadEventArgs() { Event = DataReadEventArgs.EventType.DATA_TRAP, Data = data });
                    }
                    else {
                        DataReadEvent(new DataReadEventArgs() { Event = DataReadEventArgs.EventType.DATA, Data = data });
                    }
                }
            }
        }

        public void WriteData(System.Collections.Generic.IList<byte> data) {
            // A transceiver that was never opened ignores writes; one whose port has closed is
            // rebuilt first.
            if (_port == null) return;

            if (!_port.IsOpen) {
                Close();
                Open();
            }

            _port.Write(com.peldenia.PC.Util.IEnumerable.EnumerableExtension.ToArray(data), 0, data.Count);
        }

        public event DataReadHandler DataReadEvent;

        public bool IsOpen {
            get { return _port != null && _port.IsOpen; }
        }

        /// <summary>
        /// Raised by Open when the port cannot be opened, with the IOException as inner exception.
        /// </summary>
        public class PortOpenException : System.ApplicationException {
            private const string _MESSAGE = "Unable to open the COM port.";

            public PortOpenException() : base(_MESSAGE) { }

            public PortOpenException(System.Exception innerException) : base(_MESSAGE, innerException) { }
        }
    }
}

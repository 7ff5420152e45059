/*
 * Wraps a MessageDispatcher over a VDRMessageBuilder, forwarding calls to it and re-raising its
 * events as its own between Start and Stop. HotSwapDispatcher sets a new serial baud rate and
 * swaps the inner dispatcher for a plain MessageDispatcher that reuses the same builder,
 * transceiver and timeout, so buffered bytes carry over.
 */
using com.peldenia.PC.Transports.VMUX;
namespace com.peldenia.PC.Transports.VDR {
    public sealed class VDRMessageDispatcher : IMessageDispatcher, System.IDisposable  {
        private MessageDispatcher _innerDispatcher = null;

        public VDRMessageDispatcher(ITranceiver tranceiver, System.TimeSpan defaultTimeout) {
            // The first inner dispatcher is a WaitingMessageDispatcher; after any hot swap it is a
            // plain MessageDispatcher.
            _innerDispatcher = new WaitingMessageDispatcher(new VDRMessageBuilder(), tranceiver, defaultTimeout);

        }

        /// <summary>
        /// Stop first so no data arrives while the rate and dispatcher change.
        /// </summary>
        public void HotSwapDispatcher(BaudRate baud) {
            Stop();
            // The cast needs a SerialCommTransceiver or throws InvalidCastException; a BaudRate
            // value not listed leaves the rate as it was.
            switch (baud) {
                case BaudRate.BAUD_9600_BPS:
                    ((SerialCommTransceiver)_innerDispatcher.Tranceiver).BaudRate = 9600;
                    break;
                case BaudRate.BAUD_57600_BPS:
                    ((SerialCommTransceiver)_innerDispatcher.Tranceiver).BaudRate = 57600;
                    break;
                case BaudRate.BAUD_115200_BPS:
                    ((SerialCommTransceiver)_innerDispatcher.Tranceiver).BaudRate = 115200;
                    break;
            }       
            // Built from the old dispatcher before that one is disposed; disposing stops it again,
            // closing the transceiver that Stop already closed.
            MessageDispatcher replacement = new MessageDispatcher(_innerDispatcher.MessageBuilder, _innerDispatcher.Tranceiver, _innerDispatcher.DefaultTimeout);
            _innerDispatcher.Dispose();
            _innerDispatcher = replacement;            
            // Start reopens the transceiver, which builds its port with the new rate, and hooks
            // the events on the new inner dispatcher.
            Start();
        }

        public System.TimeSpan DefaultTimeout {
            get { return _innerDispatcher.DefaultTimeout; }

            set { _innerDispatcher.DefaultTimeout = value; }
        }

        public IMessageBuilder MessageBuilder {
            get { return _innerDispatcher.MessageBuilder; }

            set { _innerDispatcher.MessageBuilder = value; }
        }

        public ITranceiver Tranceiver {
            get { return _innerDispatcher.Tranceiver; }
        }

        public IMessage InitiateDialog(IDialog dialog, System.TimeSpan timeout) {
            return _innerDispatcher.InitiateDialog(dialog, timeout);
        }

        public IMessage InitiateDialog(IDialog dialog) {
            return _innerDispatcher.InitiateDialog(dialog);
        }

        public void SendMessage(IMessage message) {
            _innerDispatcher.SendMessage(message);
        }

        public void Start() {
            _innerDispatcher.Start();
            // Handlers are added on every call, so Start and Stop must alternate or each event is
            // raised more than once.
            _innerDispatcher.AsynchronousMessageReceived += InnerDispatcher_AsynchronousMessageReceived;
            _innerDispatcher.MessageSent += InnerDispatcher_MessageSent;            
        }

        public void Stop() {
            _innerDispatcher.Stop();
            _innerDispatcher.AsynchronousMessageReceived -= InnerDispatcher_AsynchronousMessageReceived;
            _innerDispatcher.MessageSent -= InnerDispatcher_MessageSent;
        }

        public event System.Action<IMessage> AsynchronousMessageReceived;

        private void InnerDispatcher_AsynchronousMessageReceived(IMessage obj) {
            if (AsynchronousMessageReceived != null) AsynchronousMessageReceived(obj);
        }

        public event System.Action<IMessage> MessageSent;

        private void InnerDispatcher_MessageSent(IMessage message) {
            if (MessageSent != null) MessageSent(message);
        }

        public void Dispose()  {
            // Stops the inner dispatcher, which closes its transceiver.
            _innerDispatcher.Dispose();
        }
    }
}

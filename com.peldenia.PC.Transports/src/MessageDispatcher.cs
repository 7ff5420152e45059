/*
 * Connects a transceiver to a message builder and matches received messages against one pending
 * dialog at a time. Start subscribes to the transceiver's read event and opens it; each chunk read
 * goes through the builder under _synchBuilders, and every finished message passes to
 * OnMessageReceived. InitiateDialog writes the dialog's bytes, then blocks on _replyEvent until
 * the read thread sees the dialog accept a message or the timeout passes, and returns whatever the
 * dialog's Reply then holds. Messages that no dialog claims are raised through
 * AsynchronousMessageReceived, and writes from dialogs and SendMessage are serialised by
 * _dialogSynch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
namespace com.peldenia.PC.Transports {
    public class MessageDispatcher : IMessageDispatcher, System.IDisposable {

        private IMessageBuilder _messageBuilder = null;
        private ITranceiver _tranceiver = null;
        private System.TimeSpan _defaultTimeout = System.TimeSpan.Zero;

        /// <summary>
        /// _synchBuilders keeps the read thread's AddBytes from overlapping the context hand-over
        /// in the MessageBuilder setter; _dialogSynch keeps writes and dialog waits one at a time.
        /// </summary>
        private object _synchBuilders = new object(),
            _dialogSynch = new object(), _waitingSynch = new object();

        private volatile IDialog _currentDialog = null;
        /// <summary>
        /// Signalled from the read thread when the current dialog accepts a message; it is
        /// auto-reset, so one Set releases one wait.
        /// </summary>
        private volatile System.Threading.AutoResetEvent _replyEvent = new System.Threading.AutoResetEvent(false);

        public MessageDispatcher(IMessageBuilder messageBuilder, ITranceiver tranceiver, System.TimeSpan defaultTimeout) {
            _messageBuilder = messageBuilder;
            _tranceiver = tranceiver;
            _defaultTimeout = defaultTimeout;
        }

        ~MessageDispatcher() {
            Dispose(false);
        }

        public System.TimeSpan DefaultTimeout {
            get { return _defaultTimeout; }

            set { _defaultTimeout = value; }
        }

        public IMessageBuilder MessageBuilder {
            get { return _messageBuilder; }

            set {
                // While the port is open, bytes the old builder still holds unparsed are fed to
                // the new one, so a frame split across the swap is not lost.
                if (_messageBuilder != null && _tranceiver.IsOpen) {
                    lock (_synchBuilders)
                        value.AddBytes(_messageBuilder.ExportContext());
                }
                _messageBuilder = value;
            }
        }

        public ITranceiver Tranceiver {
            get { return _tranceiver; }
        }

        protected IDialog CurrentDialog {
            get { return _currentDialog; }
        }

        public virtual IMessage InitiateDialog(IDialog dialog, System.TimeSpan timeout) {
            lock (_dialogSynch) {
                _currentDialog = dialog;
                // Reset before writing so a signal left over from an earlier reply cannot end this
                // wait at once.
                _replyEvent.Reset();
                _tranceiver.WriteData(_currentDialog.GetBytes());
                FireMessageSent(dialog);
                // On timeout WaitOne returns false and Reply is still read, so the caller gets
                // whatever the dialog holds at that point.
                _replyEvent.WaitOne(timeout, false);

                IMessage reply = _currentDialog.Reply;
                // Cleared so messages arriving after the dialog ends go to
                // AsynchronousMessageReceived.
                _currentDialog = null;
                return reply;
            }
        }

        public virtual IMessage InitiateDialog(IDialog dialog) {
            return InitiateDialog(dialog, _defaultTimeout);
        }

        private void Tranceiver_DataReadEvent(DataReadEventArgs args) {
            if (args.Event == DataReadEventArgs.EventType.DATA) {
                Queue<IMessage> messageQueue = null;
                lock (_synchBuilders)
                    messageQueue = _messageBuilder.AddBytes(args.Data);

                // AddBytes may return null when nothing was built, hence the null check.
                while (messageQueue != null && messageQueue.Count > 0) {
                    IMessage message = messageQueue.Dequeue();
                    OnMessageReceived(message);

                }
            }
            else if (args.Event == DataReadEventArgs.EventType.DATA_TRAP) {
                Queue<IMessage> messageQueue = null;
                lock (_synchBuilders)
                    messageQueue = _messageBuilder.AddBytes(args.Data);

                while (messageQueue != null && messageQueue.Count > 0) {
                    IMessage message = messageQueue.Dequeue();
                    OnMessageReceived(message);

                }
            }
            else {
                // Any other event flushes what the builder still holds as an InvalidMessage; the
                // bytes are copied because a builder may hand back its live buffer.
                IList<byte> context = _messageBuilder.ExportContext();
                if (context != null && context.Count > 0) {
                    byte[] bytes = new byte[context.Count];
                    context.CopyTo(bytes, 0);

                    OnMessageReceived(new InvalidMessage(bytes));
                }
            }
        }

        protected virtual void OnMessageReceived(IMessage msg) {
            // A message the pending dialog rejects is still delivered as an asynchronous event, so
            // nothing received is dropped; one that belongs to it (WAIT) is not. The dialog is read
            // once, as a timing-out dialog clears the field.
            IDialog dialog = _currentDialog;
            if (dialog != null) {
                IsReplyResult result = dialog.IsReply(msg);

                if (result == IsReplyResult.YES) _replyEvent.Set();
                else if (result == IsReplyResult.NO) FireAsynchronousMessageReceived(msg);
            }
            else FireAsynchronousMessageReceived(msg);
        }

        public virtual void SendMessage(IMessage message) {
            // Shares the dialog lock, so a send waits until any pending dialog has its reply or
            // times out.
            lock (_dialogSynch) {
                _tranceiver.WriteData(message.GetBytes());
                FireMessageSent(message);
            }
            
        }

        public virtual void Start() {
            // Subscribing only when closed keeps repeated Start calls from attaching the handler
            // twice.
            if (!_tranceiver.IsOpen) {
                _tranceiver.DataReadEvent += Tranceiver_DataReadEvent;
                _tranceiver.Open();
                
            }
        }

        public virtual void Stop() {
            _tranceiver.DataReadEvent -= Tranceiver_DataReadEvent;
            _tranceiver.Close();
        }

        public event System.Action<IMessage> AsynchronousMessageReceived;

        protected void FireAsynchronousMessageReceived(IMessage message) {
            if (AsynchronousMessageReceived != null) AsynchronousMessageReceived(message);
        }

        public event System.Action<IMessage> MessageSent;

        protected void FireMessageSent(IMessage message) {
            if (MessageSent != null) MessageSent(message);
        }

        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both Dispose and the finalizer just stop the dispatcher, which detaches from and closes
        /// the transceiver.
        /// </summary>
        private void Dispose(bool managed) {
            Stop();
        }
    }
}

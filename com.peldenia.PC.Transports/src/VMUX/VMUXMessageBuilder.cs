/*
 * Splits an incoming stream three ways. While CAN messages are expected, bytes collect into
 * 15-byte CAN records; while a comm payload is expected, any bytes left queued plus new ones
 * collect toward a 256-byte payload; otherwise bytes join a queue scanned for 6-byte VMUX
 * messages. ExpectCanMessages and ExpectCommPayload each cancel the other's expectation. AddBytes
 * runs all three builders after each chunk and returns null if none had enough bytes to try.
 */
using System.Collections.Generic;
using System.Linq;
namespace com.peldenia.PC.Transports.VMUX {
    public class VMUXMessageBuilder : IMessageBuilder {
        private Queue<byte> _byteQueue = new Queue<byte>(6);
        private volatile List<byte> _canMessage = new List<byte>(15);
        private volatile List<byte> _commPayload = new List<byte>(256);
        private byte[] _lastVMUXMessage = null;

        private volatile int _expectCanMessages = 0;
        private volatile bool _expectCommPayload = false;

        public System.Collections.Generic.Queue<IMessage> AddBytes(System.Collections.Generic.IList<byte> bytes) {
            Queue<IMessage> messageQueue = null;

            for (int i = 0; i < bytes.Count; i++) {
                if (_expectCanMessages > 0) _canMessage.Add(bytes[i]);
                else if (_expectCommPayload) {
                    while (_byteQueue.Count > 0) _commPayload.Add(_byteQueue.Dequeue());
                    _commPayload.Add(bytes[i]);
                }
                else _byteQueue.Enqueue(bytes[i]);
            }

            BuildCanMessageQueue(ref messageQueue);
            BuildMessageQueue(ref messageQueue);
            BuildCommPayload(ref messageQueue);

            return messageQueue;
        }

        private void BuildMessageQueue(ref Queue<IMessage> messageQueue) {
            // Tries a build at the front whenever 6 or more bytes are queued, then moves one byte
            // into _commPayload and recurses; with 8 unmatched bytes, three positions are tried
            // and 5 bytes stay queued.
            if (_byteQueue.Count >= 6) {
                VMUXMessageBase vmux = VMUXMessageBase.BuildVMUXMessage(_byteQueue);
                if (messageQueue == null) messageQueue = new Queue<IMessage>();

                if (vmux != null) {
                    // The 6 bytes are remembered so BuildCommPayload can strip them if they lead
                    // the payload.
                    _lastVMUXMessage = _byteQueue.Take(6).ToArray();
                    messageQueue.Enqueue(vmux);
                    _commPayload.Clear();
                }

                _commPayload.Add(_byteQueue.Dequeue());

                BuildMessageQueue(ref messageQueue);
            }

        }

        private void BuildCanMessageQueue(ref Queue<IMessage> messageQueue) {
            // One record is built per 15 bytes while any are expected; expecting 2 and holding 30
            // bytes yields two records and ends the expectation.
            if (_canMessage.Count >= 15 && _expectCanMessages > 0) {
                PCNodeTest.CanMessage cm = PCNodeTest.CanMessage.BuildCanMessage(_canMessage);
                if (messageQueue == null) messageQueue = new Queue<IMessage>();

                if (cm != null) messageQueue.Enqueue(cm);
                _canMessage.RemoveRange(0, 15);

                _expectCanMessages--;
                BuildCanMessageQueue(ref messageQueue);

            }
        }

        private void BuildCommPayload(ref Queue<IMessage> messageQueue) {
            if (_commPayload.Count >= 256 && _expectCommPayload) {

                // Leading bytes equal to the last VMUX message are dropped; 260 such bytes leave
                // 254, so the payload waits for 2 more.
                if (_lastVMUXMessage != null && _commPayload.Take(6).SequenceEqual(_lastVMUXMessage)) {
                    _commPayload.RemoveRange(0, 6);
                    _lastVMUXMessage = null;

                    if (_commPayload.Count < 256) return;
                }

                // Only the first 256 bytes form the payload; the expectation then ends and the
                // rest is cleared.
                PCNodeTest.CommPayload cp = new PCNodeTest.CommPayload(_commPayload.Take(256).ToArray());
                if (messageQueue == null) messageQueue = new Queue<IMessage>();
                messageQueue.Enqueue(cp);

                AbortCommExpectation();
            }
        }

        public System.Collections.Generic.IList<byte> ExportContext() {
            // Only the VMUX queue is exported, not CAN or payload bytes.
            return _byteQueue.ToArray();
        }

        public void ExpectCanMessages(int count) {
            // Counts add up across calls, and a pending payload is dropped.
            _expectCanMessages += count;
            
            AbortCommExpectation();
        }

        public void AbortCanExpectation() {
            _expectCanMessages = 0;
            _canMessage.Clear();
        }

        public void ExpectCommPayload() {
            _expectCommPayload = true;

            AbortCanExpectation();
        }

        public void AbortCommExpectation() {
            _expectCommPayload = false;
            _commPayload.Clear();
            _lastVMUXMessage = null;
        }
    }
}

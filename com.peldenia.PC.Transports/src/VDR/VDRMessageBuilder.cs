/*
 * Reassembles VDR frames from an escaped byte stream. After ESCAPE the next byte is kept
 * literally, except HEADER, which drops the partial frame and restarts the buffer with ESCAPE and
 * HEADER. A frame is complete once the buffer holds 8 bytes more than the length in bytes 4 and 5;
 * it is then built, queued if non-null, and the buffer cleared. Every call returns the same queue,
 * so messages the caller has not dequeued stay for the next call.
 */
namespace com.peldenia.PC.Transports.VDR {
    public class VDRMessageBuilder : IMessageBuilder {
        private System.Collections.Generic.List<byte> _byteBuffer = new System.Collections.Generic.List<byte>();
        private bool _escapeNext = false;
        private System.Collections.Generic.Queue<IMessage> messageQueue = new System.Collections.Generic.Queue<IMessage>();


        public System.Collections.Generic.Queue<IMessage> AddBytes(System.Collections.Generic.IList<byte> bytes) {

            for (int i = 0; i < bytes.Count; i++) {
                if (_escapeNext) {
                    if (bytes[i] == VDRMessageBase.HEADER) {
                        _byteBuffer.Clear();
                        _byteBuffer.Add(VDRMessageBase.ESCAPE);
                        _byteBuffer.Add(VDRMessageBase.HEADER);
                    }
                    else _byteBuffer.Add(bytes[i]);
                    
                    _escapeNext = false;
                }
                else if (bytes[i] == VDRMessageBase.ESCAPE) _escapeNext = true;
                else _byteBuffer.Add(bytes[i]);

                // GetBufferMessageSize gives int.MinValue below 8 bytes, so no frame completes
                // early; with a length of 10 read from bytes 4 and 5, the frame completes at 18
                // bytes.
                if (_byteBuffer.Count - 8 == GetBufferMessageSize()) {

                    VDRMessageBase msg = VDRMessageBase.BuildVDRMessage(_byteBuffer);
                    
                    if (msg != null) messageQueue.Enqueue(msg);
                    _byteBuffer.Clear();
                    
                }
            }
            
            
                        
            return messageQueue;
        }

        public System.Collections.Generic.IList<byte> ExportContext() {
            return _byteBuffer;
        }

        private int GetBufferMessageSize() {
            if (_byteBuffer.Count >= 8) {
                return VDRMessageBase.JoinShort(_byteBuffer[4], _byteBuffer[5]);
            }
            else return int.MinValue;
        }
    }

    
}

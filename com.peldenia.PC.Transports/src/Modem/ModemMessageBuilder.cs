/*
 * Splits incoming bytes into modem responses, keeping partial bytes between calls; each CR LF pair
 * turns the buffered bytes into one ModemResponse.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.Modem
{
    /// <summary>
    /// Assembles modem responses from received bytes. Each response is terminated by a CR LF pair.
    /// </summary>
    public class ModemMessageBuilder : IMessageBuilder
    {
        Queue<byte> _byteQueue = new Queue<byte>();
        /// <summary>
        /// 0xFF is neither CR nor LF, so the first byte received can never complete a terminator.
        /// </summary>
        byte _lastByte = 0xFF;

        public ModemMessageBuilder() { }

        public Queue<IMessage> AddBytes(IList<byte> bytes)
        {
            Queue<IMessage> messages = null;

            foreach (var value in bytes)
            {
                if (value == 0x0A && _lastByte == 0x0D)
                {
                    var response = ModemResponse.GenerateResponse(_byteQueue.ToArray());
                    _byteQueue.Clear();

                    if (messages == null) messages = new Queue<IMessage>(1);
                    messages.Enqueue(response);
                }

                // CR and LF are never buffered, so "OK\r\n" yields a response built from just
                // "OK".
                if (value != 0x0A && value != 0x0D)
                    _byteQueue.Enqueue(value);

                _lastByte = value;
            }

            // Null, not an empty queue, when these bytes held no CR LF.
            return messages;
        }

        public IList<byte> ExportContext()
        {
            return _byteQueue.ToArray();
        }
    }
}

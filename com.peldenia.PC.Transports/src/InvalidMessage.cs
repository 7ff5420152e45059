/*
 * Carries a byte array as an IMessage; the dispatcher uses it for buffered bytes left unparsed,
 * and GetBytes returns that array.
 */
namespace com.peldenia.PC.Transports 
{
    public class InvalidMessage : IMessage
    {
        private byte[] _bytes;

        public InvalidMessage(byte[] bytes)
        {
            _bytes = bytes;
        }
        
        public System.Collections.Generic.IList<byte> GetBytes()
        {
            return _bytes;
        }
    }
}

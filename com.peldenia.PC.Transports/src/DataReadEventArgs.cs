namespace com.peldenia.PC.Transports
{
    /// <summary>
    /// Describes data or events raised by a <see cref="ITranceiver"/>.
    /// </summary>
    public struct DataReadEventArgs
    {
        /// <summary>
        /// DATA carries received bytes; the other two values mark events, and Data may not be set
        /// for them.
        /// </summary>
        public enum EventType
        {
            DATA = 0,
            DATA_TRAP = 1,
            TRANSMISSION_ENDED = 2
        }

        public EventType Event;
        public byte[] Data;
    }

    public delegate void DataReadHandler(DataReadEventArgs args);
}

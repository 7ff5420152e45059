using System.Collections.Generic;
using System.Text;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// Identified payload types for the command value field in VDR messages.
    /// </summary>
    public enum CommandValue : byte
    {
        /// <summary>
        /// Values 0x00 to 0x04 are link control, 0x0A to 0x0C are memory access, and 0x40 and up
        /// are recorder queries and settings.
        /// </summary>
        ACK = 0x00,
        NACK = 0x01,
        TRANSPORT = 0x02,
        ERROR = 0x03,
        END_SEQUENCE = 0x04,
        NON_VOLATILE_WRITE = 0x0A,
        NON_VOLATILE_READ = 0x0B,
        NON_VOLATILE_ERASE = 0x0C,
        DATA_TRANSFER = 0x20,
        PING = 0x40,
        GET_FRIENDLY_NAME = 0x41,
        GET_SERIAL_NUMBER = 0x42,
        GET_SIGNATURE = 0x43,
        AUTH_REQUEST = 0x44,
        RESET_PASSWORD = 0x45,
        GET_VERSION = 0x46,
        GET_DATE_TIME = 0x47,
        GET_SEAT_CONFIG = 0x48,
        GET_SOURCE_SUPPORT = 0x49,
        GET_SOURCE_CONFIG = 0x4A,
        /// <summary>
        /// The 0x6n setters mirror the 0x4n getters, so 0x67 sets what 0x47 reads.
        /// </summary>
        CHANGE_PASSWORD = 0x60,
        SET_FRIENDLY_NAME = 0x61,
        GET_DATA_RANGE = 0x62,
        BEGIN_DATA_TRANSFER = 0x63,
        GET_RECORD_SUPPORT = 0x64,
        SET_DATE_TIME = 0x67,
        SET_SEAT_CONFIG = 0x68,
        SET_SOURCE_CONFIG = 0x6A,
        SET_SERIAL_SIGNATURE = 0x7F
    }

    /// <summary>
    /// Encoding tag ids for values returned by a VDR message
    /// </summary>
    public enum Encoding : byte
    {
        /// <summary>
        /// Only ASCII is defined for this tag, and it takes the value zero.
        /// </summary>
        ASCII = 0x00
    }

    /// <summary>
    /// A VDR message marking the end of a message sequence.
    /// </summary>
    public class EndSequenceMessage : VDRMessageBase
    {
        /// <summary>
        /// Carries no payload of its own and only marks that a sequence has ended.
        /// </summary>
        internal EndSequenceMessage(IList<byte> bytes) : base(bytes) { }
    }
}

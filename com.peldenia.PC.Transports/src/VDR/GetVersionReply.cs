/*
 * Wraps a reply's payload and reads it as a Version: byte 0 major, byte 1 minor, build 0, byte 2
 * revision.
 */
using System;

namespace com.peldenia.PC.Transports.VDR
{
    public class GetVersionReply : TransportMessage
    {
        #region Fields

        #endregion

        #region Public Methods

        /// <summary>
        /// Implicitly runs TransportMessage(), which draws a new sequence number, then shares the
        /// received payload list without copying it.
        /// </summary>
        internal GetVersionReply(VDRMessageBase message)
        {
            Data = message.Data;
        }

        #region Properties
        public Version Version
        {
            get
            {
                return new Version(Data[0], Data[1], 0, Data[2]);
            }
        }
        #endregion
        #endregion

    }
}

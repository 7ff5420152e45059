/*
 * Reads a bootloader version from either PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY or
 * PC_GET_BOOTLOADER_VERSION frames, and Major and Minor decode the data bytes differently
 * depending on which command the frame carries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCBootloaderVersionReply : PCNonDistinctReply
    {
        /// <summary>
        /// Reuses the reply's byte list rather than copying it, and only the combined
        /// node-type-or-version command is accepted.
        /// </summary>
        internal PCBootloaderVersionReply(PCNonDistinctReply reply)
            : base(reply.GetBytes())
        {
            if (this.Command != CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY)
            {
                throw new InvalidOperationException("Attempted to construct a PCBootloaderVersionReply without a PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY command.");
            }
        }

        internal PCBootloaderVersionReply(IList<byte> bytes)
            : base(bytes)
        {

        }

        public ushort Major
        {
            get
            {
                // Example: data 0x03 0x95 joins to 0x395, giving Major 3 and Minor 0.
                if(this.Command == CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY)
                    return (ushort)(JoinShort(DataHigh, DataLow) - 0x392);
                else return DataLow;
            }
        }

        public byte Minor
        {
            get 
            {
                if (this.Command == CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY)
                    return 0;
                else return DataHigh;
            }
        }
    }
}

/*
 * Holds a received frame whose command is one of four sharing one reply shape, throwing
 * InvalidOperationException otherwise; PCGetNodeType and PCGetBootloaderVersion rewrap it as a
 * node-type or bootloader-version reply, depending on what they asked.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCNonDistinctReply : VMUXMessageBase
    {
        internal PCNonDistinctReply(IList<byte> bytes)
            : base(bytes)
        {
            if (this.Command != CommandValue.PC_NODE_TYPE_OR_CLEAR_MESSAGE
                && this.Command != CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY
                && this.Command != CommandValue.PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES
                && this.Command != CommandValue.PC_GET_BOOTLOADER_VERSION)
            {
                throw new InvalidOperationException("Attempted to construct a PCNonDistinctReply without a PC_NODE_TYPE_OR_CLEAR_MESSAGE, PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY, PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES or PC_GET_BOOTLOADER_VERSION command.");
            }
        }
    }
}

/*
 * Narrows a node-type reply to the PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY command; the base
 * accepts three commands, so the other two throw InvalidOperationException here.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCBootloaderNodeType : PCNodeTypeReply
    {
        internal PCBootloaderNodeType(PCNonDistinctReply reply)
            : base(reply)
        {
            if (this.Command != CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY)
            {
                throw new InvalidOperationException("Attempted to construct a PCBootloaderNodeType without a PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY command.");
            }
        }
    }
}

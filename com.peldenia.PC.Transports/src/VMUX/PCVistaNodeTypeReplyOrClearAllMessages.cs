/*
 * Narrows a node-type reply to the PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES command; the
 * base accepts three commands, so the other two throw InvalidOperationException here.
 */
using System;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCVistaNodeTypeReplyOrClearAllMessages : PCNodeTypeReply
    {
        internal PCVistaNodeTypeReplyOrClearAllMessages(PCNonDistinctReply reply)
            : base(reply)
        {
            if (this.Command != CommandValue.PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES)
            {
                throw new InvalidOperationException("Attempted to construct a PCVistaNodeTypeReplyOrClearMessage without a PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES command.");
            }
        }
    }
}

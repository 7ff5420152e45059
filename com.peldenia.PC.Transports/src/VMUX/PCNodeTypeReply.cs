/*
 * Reads a node type from any of three node-type reply commands, sharing the reply's byte list and
 * throwing InvalidOperationException for any other command.
 */
using System;
using System.Text;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCNodeTypeReply : PCNonDistinctReply
    {
        internal PCNodeTypeReply(PCNonDistinctReply reply)
            : base(reply.GetBytes())
        {
            if (this.Command != CommandValue.PC_NODE_TYPE_OR_CLEAR_MESSAGE
                && this.Command != CommandValue.PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY
                && this.Command != CommandValue.PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES)
            {
                throw new InvalidOperationException("Attempted to construct a PCNodeTypeReply without a PC_NODE_TYPE_OR_CLEAR_MESSAGE, PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY or PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES command.");
            }
        }

        public NodeType NodeType 
        {
            get { 
                // Four joined values map to specific types; for example 0x03 0xD0 joins to 0x3D0,
                // giving HERCULES. Any other value casts DataLow alone and ignores DataHigh, so
                // 0x01 0x05 yields (NodeType)5 without checking that it is defined.
                switch( VMUXMessageBase.JoinShort(DataHigh, DataLow) )
                {
                    case 0x3D0:
                        return NodeType.HERCULES;
                    case 0x3CE:
                        return NodeType.NODE_MINI_4X12;
                    case 0x3CF:
                        return NodeType.GATEWAY_CAN;
                    case 0x3D4:
                        return NodeType.NODE_MINI_16X0;
                    default:
                        return (NodeType)DataLow; 
                }
            }
        }
        
    }
}

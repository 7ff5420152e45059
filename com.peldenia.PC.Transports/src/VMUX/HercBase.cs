/*
 * Declares the code sets used by VMUX messages: link speed codes, 16-bit command codes and node
 * type codes. They are plain enums with no logic.
 */
using System;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VMUX
{
    /// <summary>
    /// Specifies the BaudRate to be assigned to hercules.
    /// </summary>
    public enum BaudRate : byte
    {
        /// <summary>
        /// Codes start at 0x01 and no member is 0, so default(BaudRate) names no speed.
        /// </summary>
        BAUD_9600_BPS = 0x01,
        BAUD_57600_BPS = 0x02,
        BAUD_115200_BPS = 0x03
    }

    /// <summary>
    /// Backed by UInt16 so that codes above 0xFF, such as 0x0385, fit.
    /// </summary>
    public enum CommandValue : UInt16
    {
        PC_PING = 0x0385,
        PC_PING_REPLY = 0x0386,
        PC_ACK = 0x0387,
        PC_PING_NODE_TYPE = 0x0388,
        PC_MOUNT = 0x0389,
        PC_INVALIDATE = 0x038F,
        PC_DLCODE = 0x0390,
        PC_ULDATA = 0x0391,
        PC_GET_BOOTLOADER_VERSION = 0x0392,
        PC_NODE_TEST = 0x0393,
        PC_GET_HARDWARE_INFO = 0x0397,
        PC_GET_CARRAY = 0x0398,
        PC_GET_ISTATUS = 0x0399,
        PC_GET_OSTATUS = 0x039A,
        PC_GET_FLASH_DATA = 0x039B,
        PC_GET_OUTPUT_DIAG = 0x039C,
        PC_GET_COLLISIONS = 0x039E,
        PC_GET_BUFFER_HIGH = 0x039F,
        PC_GET_BUFFER_OVERFLOWS = 0x03A0,
        PC_SET_LOAD_LEVEL = 0x03A3,
        PC_GET_ANALOG_CHANNEL = 0x03A4,
        PC_GET_VOLTAGE = 0x03A5,
        PC_GET_LOAD_LEVEL = 0x03A6,
        PC_GET_EMBEDDED_VERSION = 0x03A9,
        PC_GET_DESIGN_DATA = 0x03AC,
        PC_GET_MODULE_VERSION = 0x03AD,
        PC_TRANSPORT = 0x03B6,
        PC_NODE_TYPE_OR_CLEAR_MESSAGE = 0x03D3,
        PC_VISTA_NODE_TYPE_REPLY_OR_CLEAR_ALL_MESSAGES = 0x03D2,
        /// <summary>
        /// 0x0000 is also default(CommandValue), so an unset CommandValue reads as this member.
        /// </summary>
        PC_BOOTLOADER_NODE_TYPE_OR_VERSION_REPLY = 0x0000,
        /// <summary>
        /// The SBI codes sit in the same 0x03xx range as the PC codes.
        /// </summary>
        SBI_LED_DIM = 0x03CA,
        SBI_GREEN_LEDS = 0x03CB,
        SBI_RED_LEDS = 0x03CC,
        SBI_BEEP = 0x03CE
    }

    /// <summary>
    /// Represents identifier values for various node types availible in VMUX
    /// </summary>
    public enum NodeType : byte
    {
        /// <summary>
        /// HERCULES is 0, the default for an unset NodeType.
        /// </summary>
        HERCULES = 0x00,
        VISTA_MONOCHROME = 0x01,
        NODE_MINI_4X12 = 0x02,
        GATEWAY_CAN = 0x03,
        GRAPHICS_VISTA_MONOCHROME = 0x04,
        NODE_MINI_16X0 = 0x05,
        CLIMATE_CONTROL_MODULE = 0x06,
        VISTA_III = 0x07,
        PODS_CONTROLLER = 0x08,
        HERCULES_04 = 0x09,
        NODE_8X16 = 0x0A,
        VDR = 0x0B,
        VISTA_II_TOUCHSCREEN = 0x0C,
        /// <summary>
        /// 0x0D and 0x0E have no member, so casting either gives an unnamed NodeType.
        /// </summary>
        VISTA_IV = 0x0F
    }
}

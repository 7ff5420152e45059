namespace com.peldenia.PC.SiLabs
{
	/// <summary>
	/// Status codes of the serial-port library; they differ from the manufacturing-library codes
	/// above except success and 0xFF.
	/// </summary>
	internal enum SI_STATUS :int 
	{
	  SI_SUCCESS  = 0x00,
	  SI_DEVICE_NOT_FOUND = 0xFF,
	  SI_INVALID_HANDLE = 0x01,
	  SI_READ_ERROR = 0x02,
	  SI_RX_QUEUE_NOT_READY = 0x03,
	  SI_WRITE_ERROR = 0x04,
	  SI_RESET_ERROR = 0x05,
	  SI_INVALID_PARAMETER = 0x06,
	  SI_INVALID_REQUEST_LENGTH = 0x07,
	  SI_DEVICE_IO_FAILED = 0x08,
	  SI_INVALID_BAUDRATE = 0x09,
	  SI_FUNCTION_NOT_SUPPORTED = 0x0A,
	  SI_GLOBAL_DATA_ERROR = 0x0B,
	  SI_SYSTEM_ERROR_CODE = 0x0C,
	  SI_READ_TIMED_OUT = 0x0D,
	  SI_WRITE_TIMED_OUT = 0x0E,
	  SI_IO_PENDING = 0x0F
	}


	/// <summary>
	/// Overrun and empty share value 0, so the two can't be told apart by equality alone.
	/// </summary>
	internal enum SI_QUEUE_STATUS :int 
	{
	  SI_RX_NO_OVERRUN  = 0x00,
	  SI_RX_EMPTY = 0x00,
	  SI_RX_OVERRUN = 0x01,
	  SI_RX_READY = 0x02
	}

	/// <summary>
	/// Single-bit masks, so pins can be combined with bitwise OR.
	/// </summary>
	internal enum SI_GPIO : byte
	{
	  SI_GPIO_0 = 0x01,
	  SI_GPIO_1 = 0x02,
	  SI_GPIO_2 = 0x04,
	  SI_GPIO_3 = 0x08
	}


	/// <summary>
	/// Stop bits, parity and data bits occupy separate nibbles and are OR-ed into one word, e.g. 8
	/// data bits, even parity, 1 stop bit gives 0x0820.
	/// </summary>
	internal enum SI_LINE_CONTROL_VALUES :short
	{
	  SI_STOP_BITS_1  = 0x0000,
	  SI_STOP_BITS_1_5 = 0x0001,
	  SI_STOP_BITS_2 = 0x0002,

	  SI_PARITY_NONE = 0x0000,
	  SI_PARITY_ODD = 0x0010,
	  SI_PARITY_EVEN = 0x0020,
	  SI_PARITY_MARK = 0x0030,
	  SI_PARITY_SPACE = 0x0040,

	  SI_DATA_BITS_5 = 0x0500,
	  SI_DATA_BITS_6 = 0x0600,
	  SI_DATA_BITS_7 = 0x0700,
	  SI_DATA_BITS_8 = 0x0800
	}


	internal enum SI_BUFFER_SIZE :int 
	{
	  SI_MAX_DEVICE_STRLEN  = 256,
	  SI_MAX_READ_SIZE = 64*1024,
	  SI_MAX_WRITE_SIZE = 4*1024
	}


	internal enum SI_DEVICE_VERSION :int 
	{
	  SI_CP2101_VERSION = 0x01,
	  SI_CP2102_VERSION = 0x02,
	  SI_CP2103_VERSION = 0x03
	}


	internal enum SI_PRODUCT_STRING_OPTIONS :int 
	{
	  SI_RETURN_SERIAL_NUMBER  = 0x00,
	  SI_RETURN_DESCRIPTION = 0x01,
	  SI_RETURN_LINK_NAME = 0x02,
	  SI_RETURN_VID = 0x03,
	  SI_RETURN_PID = 0x04
	}


	internal enum SI_CTS_MASK_CODE :int 
	{
	  SI_STATUS_INPUT  = 0x0,
	  SI_HANDSHAKE_LINE = 0x1
	}

	internal enum SI_DSR_MASK_CODE :int 
	{
	  SI_STATUS_INPUT  = 0x0,
	  SI_HANDSHAKE_LINE = 0x1
	}

	internal enum SI_DCD_MASK_CODE :int 
	{
	  SI_STATUS_INPUT  = 0x0,
	  SI_HANDSHAKE_LINE = 0x1
	}

	internal enum SI_RTS_MASK_CODE :int 
	{
	  SI_HELD_INACTIVE  = 0x0,
	  SI_HELD_ACTIVE = 0x1,
	  SI_FIRMWARE_CONTROLLED = 0x2,
	  SI_TRANSMIT_ACTIVE_SIGNAL = 0x3
	}


	internal enum SI_DTR_MASK_CODE :int 
	{
	  SI_HELD_INACTIVE  = 0x0,
	  SI_HELD_ACTIVE = 0x1,
	  SI_FIRMWARE_CONTROLLED = 0x2
	}

	internal enum WAIT_RESULT : uint
	{
		WAIT_ABANDONED  = 0x00000080,
		WAIT_OBJECT_0 = 0x00000000,
		WAIT_TIMEOUT = 0x00000102
	}
}

/*
 * Internal enums giving CP210x buffer size limits and device version codes as named values.
 */
namespace com.peldenia.PC.SiLabs
{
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
}

namespace com.peldenia.PC.Util
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Joins bytes into integers and splits integers into bytes; index 0 is the least significant
	/// byte.
	/// </summary>
	public static class Marshal
	{
		public static UInt16 JoinShort(Byte low, Byte high)
		{
			return (UInt16)(low | (high << 8));
		}

		/// <summary>
		/// Joins the first two bytes of the list.
		/// </summary>
		public static UInt16 JoinShort(IList<Byte> bytes)
		{
			return JoinShort(bytes[0], bytes[1]);
		}

		public static UInt32 JoinInt(Byte b0, Byte b1, Byte b2, Byte b3)
		{
			return (UInt32)(b0 | (b1 << 8) | (b2 << 16)) | ((UInt32)b3 << 24);
		}

		/// <summary>
		/// Joins the first four bytes of the list.
		/// </summary>
		public static UInt32 JoinInt(IList<Byte> bytes)
		{
			return JoinInt(bytes[0], bytes[1], bytes[2], bytes[3]);
		}

		public static Byte[] SplitBytes(UInt16 value)
		{
			return new Byte[] { (Byte)value, (Byte)(value >> 8) };
		}

		public static Byte[] SplitBytes(UInt32 value)
		{
			return new Byte[] { (Byte)value, (Byte)(value >> 8), (Byte)(value >> 16), (Byte)(value >> 24) };
		}
	}
}

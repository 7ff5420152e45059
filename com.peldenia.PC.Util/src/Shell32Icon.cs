/*
 * Loads one icon from a Windows resource library, shell32.dll by default, through ExtractIconEx.
 * Each call extracts both sizes at the given index and returns a managed copy of the size asked
 * for. The caller owns that copy and should dispose it.
 */
namespace com.peldenia.PC.Util {
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;

	public class Shell32Icon {
		[DllImport("Shell32.dll")]
		private static extern int ExtractIconEx(string libName, int iconIndex, IntPtr[] largeIcon,
											   IntPtr[] smallIcon, int nIcons);
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);
		public static Icon GetSmallIcon(int index) {
			return GetSmallIcon(index, "shell32.dll");
		}
		public static Icon GetSmallIcon(int index, string libName) {
			Icon largeIcon, smallIcon;
			GetIcons(index, libName, out smallIcon, out largeIcon);
			return smallIcon;
		}

		public static Icon GetLargeIcon(int index) {
			return GetLargeIcon(index, "shell32.dll");
		}
		public static Icon GetLargeIcon(int index, string libName) {
			Icon largeIcon, smallIcon;
			GetIcons(index, libName, out smallIcon, out largeIcon);
			return largeIcon;
		}

		/// <summary>
		/// Each array holds one handle because only one icon is requested, at the given index.
		/// </summary>
		private static void GetIcons(int index, string libName, out Icon smallIcon, out Icon largeIcon) {
			IntPtr[] large = new IntPtr[1];
			IntPtr[] small = new IntPtr[1];

			ExtractIconEx(libName, index, large, small, 1);
			// FromHandle does not take ownership, so the icons are copied and both native handles
			// destroyed.
			largeIcon = (Icon)Icon.FromHandle(large[0]).Clone();
			smallIcon = (Icon)Icon.FromHandle(small[0]).Clone();
			DestroyIcon(large[0]);
			DestroyIcon(small[0]);
		}
	}
}

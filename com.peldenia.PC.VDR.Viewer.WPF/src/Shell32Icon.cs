using System;
using System.Linq;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace com.peldenia.PC.VDR.Viewer.WPF
{
    public class Shell32Icon
    {
        [DllImport("Shell32.dll", EntryPoint = "ExtractIconEx")]
        static extern int ExtractIconEx(string libName, int iconIndex,
        IntPtr[] largeIcon, IntPtr[] smallIcon, int nIcons);
        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Retrieves the small icon at the specified index from the
        /// current Shell32.dll library
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static System.Drawing.Icon GetSmallIcon(int index)
        {
            return GetSmallIcon(index, "shell32.dll");
        }

        /// <summary>
        /// Retrieves the small icon at the specified index in the specified DLL library.
        /// </summary>
        /// <param name="index">Index value from number of items in the DLL.</param>
        /// <param name="libName">The library name.</param>
        /// <returns>The requested icon from the specified index.</returns>
        public static System.Drawing.Icon GetSmallIcon(int index, string libName)
        {
            System.Drawing.Icon smallIcon, largeIcon;
            GetIcons(index, libName, out smallIcon, out largeIcon);
            return smallIcon;
        }

        /// <summary>
        /// Retrieves the large icon at the specified index from the
        /// current Shell32.dll library
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static System.Drawing.Icon GetLargeIcon(int index)
        {
            return GetLargeIcon(index, "shell32.dll");
        }

        /// <summary>
        /// Retrieves the large icon at the specified index in the specified DLL library.
        /// </summary>
        /// <param name="index">Index value from number of items in the DLL.</param>
        /// <param name="libName">The library name.</param>
        /// <returns>The requested icon from the specified index.</returns>
        public static System.Drawing.Icon GetLargeIcon(int index, string libName)
        {
            System.Drawing.Icon smallIcon, largeIcon;
            GetIcons(index, libName, out smallIcon, out largeIcon);
            return largeIcon;
        }

        /// <summary>
        /// Both sizes come from one native call, so the public getters each extract both and return
        /// just one.
        /// </summary>
        private static void GetIcons(int index, string libName,
            out System.Drawing.Icon smallIcon, out System.Drawing.Icon largeIcon)
        {
            // One-element arrays because exactly one icon is requested; the native call fills
            // element zero.
            IntPtr[] large = new IntPtr[1];
            IntPtr[] small = new IntPtr[1];

            // The return count is ignored; if nothing is extracted, the handles stay zero and
            // FromHandle gets a zero handle.
            ExtractIconEx(libName, index, large, small, 1);

            // The icons are copies of the native ones, so both native handles are destroyed.
            largeIcon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(large[0]).Clone();
            smallIcon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(small[0]).Clone();
            DestroyIcon(large[0]);
            DestroyIcon(small[0]);
        }
    }
}

namespace com.peldenia.PC.Util
{
	using System;
	using System.IO;

	public static class PinvokeHelper
	{
		/// <summary>
		/// Lets the program's own native libraries load from the program's folder by putting that
		/// folder on the search path. Where the runtime finds them already, nothing changes.
		/// </summary>
		public static void InitLocalPinvoke()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			string path = Environment.GetEnvironmentVariable("PATH") ?? String.Empty;
			if (Array.IndexOf(path.Split(Path.PathSeparator), folder) < 0)
				Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
		}
	}
}

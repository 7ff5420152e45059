using System;
using System.Windows.Forms;
using com.peldenia.PC.VDR.Viewer;

namespace com.peldenia.PC.VDR
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormVDRMain());
		}
	}
}

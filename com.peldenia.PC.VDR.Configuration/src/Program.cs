/*
 * Starts the Windows Forms application with visual styles on, sends unhandled exceptions from the
 * UI thread to the main form's HandleException, and runs that form's message loop until it closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace com.peldenia.PC.VDR.Configuration
{
	static class Program
	{
		static MainForm _main;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// CatchException makes UI-thread exceptions raise ThreadException instead of ending
			// the process, and it has to be set before any window is created.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += Application_ThreadException;

			_main = new MainForm();
			Application.Run(_main);

			Application.ThreadException -= Application_ThreadException;
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			_main.HandleException(e.Exception);
		}

	}
}

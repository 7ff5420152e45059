namespace com.peldenia.PC.Util.Application {
	using System;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Help > About: the product's picture, name and version, and an OK button. The name and
	/// version are those of the program that shows it.
	/// </summary>
	public partial class AboutDialog : Form {
		public AboutDialog() {
			InitializeComponent();
			Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			_productLabel.Text = System.Windows.Forms.Application.ProductName;
			_versionLabel.Text = "Version " + program.GetName().Version;
		}
	}
}

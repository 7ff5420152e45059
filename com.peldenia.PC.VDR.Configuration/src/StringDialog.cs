using System;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Configuration
{
    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public partial class StringDialog : Form
    {
        public StringDialog()
        {
            InitializeComponent();
        }

        public char PasswordChar
        {
            get { return _textBox.PasswordChar; }
            set { _textBox.PasswordChar = value; }
        }

        /// <summary>
        /// The text typed, never null; it is kept after Cancel too.
        /// </summary>
        public String Result
        {
            get { return _textBox.Text; }
        }
    }
}

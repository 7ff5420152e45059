using System;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Configuration
{
    /// <summary>
    /// Shows and edits a configuration's friendly name. A null value means the configuration has
    /// no friendly name: the box is hidden and, when editable, the add button is offered instead.
    /// </summary>
    public partial class FriendlyNameView : UserControl
    {
        private String _value = null;
        private bool _isReadOnly = false;

        public FriendlyNameView()
        {
            InitializeComponent();
            UpdateControls();
        }

        /// <summary>
        /// Null when there is no friendly name; empty when there is one and it is empty.
        /// </summary>
        public String Value
        {
            get { return _value; }
            set
            {
                bool changed = value != _value;
                _value = value;
                _valueBox.Text = value ?? String.Empty;
                UpdateControls();
                if (changed && ValueChanged != null) { ValueChanged(); }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                UpdateControls();
            }
        }

        public event Action ValueChanged;

        /// <summary>
        /// Raised by the add button; the owner decides what adding means.
        /// </summary>
        public event EventHandler AddClick;

        private void UpdateControls()
        {
            _valueBox.ReadOnly = _isReadOnly;
            _valueBox.Visible = _value != null;
            _addButton.Visible = _value == null && !_isReadOnly;
        }

        private void _valueBox_TextChanged(object sender, EventArgs e)
        {
            if (_value != null && _valueBox.Text != _value)
            {
                Value = _valueBox.Text;
            }
        }

        private void _addButton_Click(object sender, EventArgs e)
        {
            if (AddClick != null) { AddClick(this, e); }
        }
    }
}

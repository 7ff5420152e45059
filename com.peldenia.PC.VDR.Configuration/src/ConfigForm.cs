/*
 * Three Windows Forms classes. MDIChildForm removes the Close entry from its window's system menu,
 * both on load and on every paint. ConfigForm places two ConfigView panes side by side. The left
 * pane is editable and is saved to and loaded from an XML file. The right pane is read-only and
 * mirrors the connected device, and device status changes show or hide it and start a read. Device
 * reads and writes are queued on MainForm.ApplicationThreadManager as staged items (Prepare, Work,
 * Exception, Finish), and each Finish returns to the UI thread through Invoke. The window title is
 * rebuilt from the file name, the dirty flag and the device name whenever any of them changes, and
 * TransparentControl is a user control that paints no background of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using com.peldenia.PC.VDR.Configuration.Properties;
using com.peldenia.PC.Util;
using com.peldenia.PC.Util.Application;

namespace com.peldenia.PC.VDR.Configuration {
	public class MDIChildForm : System.Windows.Forms.Form {
		private const int MF_BYPOSITION = 0x0400;
		private const int MF_BYCOMMAND = 0x00;
		private const int MF_REMOVE = 0x1000;
		private const int SC_CLOSE = 0XF060;
		private const int MF_DELETE = 0x200;
		
		/// <summary>
		/// Win32 menu functions from user32.dll, used to edit this window's system menu.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
		
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern int GetMenuItemCount(IntPtr hMenu);
		
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool DrawMenuBar(IntPtr hWnd);
		
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool RemoveMenu(IntPtr hMenu,  uint uPosition,  uint uFlags);
		
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

		public MDIChildForm() : base() {
			InitializeComponent();
		}
		
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			RemoveCloseButton(this);
		}
		
		/// <summary>
		/// Removal runs on every paint as well as on load; once the item is gone, RemoveMenu finds
		/// nothing and returns false, so repeating it is harmless.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			RemoveCloseButton(this);
        }

		private static void RemoveCloseButton(Form frm) {
			IntPtr hMenu;
			// With bRevert false, GetSystemMenu returns the window's own copy of the menu rather
			// than resetting it to the default.
			hMenu = GetSystemMenu(frm.Handle, false);
			if (hMenu != IntPtr.Zero) {
				// MF_BYCOMMAND (0) makes SC_CLOSE an item identifier, not a position; removing the
				// Close command also disables the title-bar close button.
				RemoveMenu(hMenu, SC_CLOSE, (MF_REMOVE | MF_DELETE | MF_BYCOMMAND));
			}
		}
		
		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {components.Dispose();}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "MDIChildForm";
		}
	}

	public class ConfigForm : MDIChildForm {
		private const string _FILE_FILTER = "VDR Configuration files (*.vdrconfig)|*.vdrconfig|All Files (*.*)|*.*";

		private System.ComponentModel.IContainer components;

		private TableLayoutPanel tableLayoutPanel1;
		private ConfigView _fileConfigView;
		private Panel _transferPanel;
		private Button _writeButton;
		private Button _readButton;
		private ConfigView _deviceConfigView;

		/// <summary>
		/// "Untitled" is the value Save compares against to decide whether it must ask for a path.
		/// </summary>
		private string _fileName = "Untitled";
		private bool _isDirty;

		/// <summary>
		/// Last status passed to DeviceStatus_StatusChanged; it stays null until then, which
		/// SetWindowName checks.
		/// </summary>
		private DeviceControlView.Status _deviceStatus;

		public ConfigForm() {
			InitializeComponent();

			// Edits to the friendly name or the vehicle switch in the file pane mark the form
			// dirty.
			_fileConfigView.FriendlyNameChanged += new Action(FileConfigView_ValueChanged);
			_fileConfigView.VehicleSwitchChanged += new Action(FileConfigView_ValueChanged);

			SetWindowName();

			// Without EditConfig the file pane cannot be edited; without RetrieveConfig the Read
			// button is hidden.
			if (!MainForm.EditConfig) {
				_fileConfigView.Enabled = false;
			}

			if (!MainForm.RetrieveConfig) {
				_readButton.Visible = false;
			}
		}

		/// <summary>
		/// CONNECTED shows the device pane and the transfer buttons and starts Read; DISCONNECTED
		/// hides them and gives SeatsView one empty list for each of 24 slots; any other option
		/// only refreshes the title.
		/// </summary>
		public void DeviceStatus_StatusChanged(DeviceControlView.Status status) {
			_deviceStatus = status;
			if (status.CurrentStatusOption == DeviceControlView.Status.Option.CONNECTED) {
				_transferPanel.Visible = true;
				_deviceConfigView.Visible = true;
				Read();
			}
			else if (status.CurrentStatusOption == DeviceControlView.Status.Option.DISCONNECTED) {
				_transferPanel.Visible = false;
				_deviceConfigView.Visible = false;
				IList<object>[] emptySources = new IList<object>[24];
				for (int i = 0; i < emptySources.Length; i++) {
					emptySources[i] = new object[0];
				}
				SeatsView.UnavailableSources = emptySources;
			}

			SetWindowName();
		}

		private void FileConfigView_ValueChanged() {
			IsDirty = true;
		}

		private void SetWindowName() {
			// For example, "C:\cfg\bus.vdrconfig" while dirty gives "bus*", followed by " / " and
			// the device name when the device is connected, authenticating or authenticated.
			Text = System.IO.Path.GetFileNameWithoutExtension(_fileName) + (IsDirty ? "*" : string.Empty);
			if (_deviceStatus!=null&&(_deviceStatus.CurrentStatusOption == DeviceControlView.Status.Option.AUTHENTICATED || _deviceStatus.CurrentStatusOption == DeviceControlView.Status.Option.AUTHENTICATING||_deviceStatus.CurrentStatusOption==DeviceControlView.Status.Option.CONNECTED))
			{
				Text += " / " + _deviceStatus.DeviceName;
			}
		}

		public bool IsDirty {
			get { return _isDirty; }
			private set {
				_isDirty = value;
				SetWindowName();
			}
		}

		public string FileName {
			get { return _fileName; }
			private set {
				_fileName = value;
				SetWindowName();
			}
		}

		public void New() {
			FileName = "Untitled";
			_fileConfigView.FriendlyName = null;
			_fileConfigView.ClearSeatsView();
			// IsDirty is cleared last, so the final title refresh has no asterisk.
			IsDirty = false;
		}

		public void Open() {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = _FILE_FILTER;
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.FileName = _fileName;

			if (dlg.ShowDialog() == DialogResult.OK) {
				if (dlg.FileName.Equals(string.Empty)) { return; }
				try {
					XmlReader reader = XmlReader.Create(dlg.FileName);
					XmlDocument doc = new XmlDocument();
					// The document is parsed before the pane is cleared, so an XML error leaves
					// the previous contents and file name unchanged.
					doc.Load(reader);
					_fileConfigView.FriendlyName = null;
					_fileConfigView.ClearSeatsView();
					_fileConfigView.LoadXml(doc.DocumentElement);
					reader.Close();

					FileName = dlg.FileName;
					IsDirty = false;
				} catch (Exception) {
					MessageBox.Show("Error occured while opening file.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		public void Save() {
			// A clean form is not saved at all, and an unnamed one goes through SaveAs.
			if (IsDirty) {
				if (FileName == "Untitled") SaveAs();
				else SaveXml();
			}
		}

		public void SaveAs() {
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = _FILE_FILTER;
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.FileName = _fileName;

			if (dlg.ShowDialog() == DialogResult.OK) {
				if (dlg.FileName.Equals(string.Empty)) { return; }
				// FileName is set before writing, so a failed save still keeps the new name and
				// the dirty flag.
				FileName = dlg.FileName;
				SaveXml();
			}
		}

		private void SaveXml() {
			XmlDocument xDoc = new XmlDocument();
			// The element returned by GetXml becomes the document root.
			xDoc.AppendChild(_fileConfigView.GetXml(xDoc));

			try {
				XmlWriterSettings setting = new XmlWriterSettings();
				setting.Indent = true;
				XmlWriter xWriter = XmlWriter.Create(FileName, setting);
				xDoc.Save(xWriter);
				xWriter.Flush();
				xWriter.Close();

				IsDirty = false;
			} catch (Exception) {
				MessageBox.Show("Error occured while saving file.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		public void Write() {
			// When not authenticated, Write is handed to MainForm.Authenticate as the callback, so
			// it runs again once that succeeds.
			if (_deviceStatus.CurrentStatusOption == DeviceControlView.Status.Option.AUTHENTICATED) {
				// The file pane is merged into the device pane first, and that merged pane is what
				// SetVehicleConfig receives.
				_deviceConfigView.Merge(_fileConfigView);
				MainForm.ApplicationThreadManager.QueueItem(new ApplicationAction<IVehicleConfig> {
					Param = _deviceConfigView,
					Prepare = delegate(IVehicleConfig config) {
						Cursor = Cursors.WaitCursor;
					},
					Work = MainForm.CommunicationsFlow.SetVehicleConfig,
					Exception = ResetCursor,
					Finish = new Action(delegate {
						Invoke(new Action(delegate {
							// Rereading after the write refreshes the device pane with what the
							// device now holds.
							Read();
							((MainForm)ParentForm).SetFriendlyName();
							SetWindowName();
						}));
					})
				});
				// With SynchTime set, a time sync is queued after the config write; its Finish
				// restores the cursor.
				if (((MainForm)ParentForm).SynchTime) {
					MainForm.ApplicationThreadManager.QueueItem(new ApplicationAction {
						Prepare = delegate {
							Cursor = Cursors.WaitCursor;
						},
						Work = MainForm.CommunicationsFlow.SynchTime,
						Exception = ResetCursor,
						Finish = delegate {
							Invoke(new Action(delegate {
								Cursor = Cursors.Default;
							}));
						}
					});
				}
			}
			else {
				((MainForm)ParentForm).Authenticate(Write);
			}
		}
		/// <summary>
		/// A read runs in two steps: unavailable sources first, then the vehicle config. The second
		/// is queued only from the first step's Finish, so SeatsView has its sources before the
		/// config is merged.
		/// </summary>
		public void Read() {
			MainForm.ApplicationThreadManager.QueueItem(new ApplicationRequest<IList<IList<object>>> {
				Prepare = delegate {
					Cursor = Cursors.WaitCursor;
				},
				Work = MainForm.CommunicationsFlow.GetUnavailableSources,
				Exception = ResetCursor,
				Finish = delegate(IList<IList<object>> unavailable) {
					Invoke(new Action<IList<IList<object>>>(FinishUnavailableSources), unavailable);
				}
			});
		}
		private void FinishUnavailableSources(IList<IList<object>> unavailable) {
			SeatsView.UnavailableSources = unavailable;

			MainForm.ApplicationThreadManager.QueueItem(new ApplicationRequest<IVehicleConfig> {
				Prepare = delegate {
					Cursor = Cursors.WaitCursor;
				},
				Work = MainForm.CommunicationsFlow.GetVehicleConfig,
				Exception = ResetCursor,
				Finish = delegate(IVehicleConfig config) {
					Invoke(new Action<IVehicleConfig>(FinishRead), config);
				}
			});
		}
		/// <summary>
		/// A failed read or write puts the cursor back; the error is still reported.
		/// </summary>
		private bool ResetCursor(Exception e) {
			Invoke(new Action(delegate {
				Cursor = Cursors.Default;
			}));
			return false;
		}

		/// <summary>
		/// The cursor is restored here; a null config leaves the device pane as it was.
		/// </summary>
		private void FinishRead(IVehicleConfig config) {
			Cursor = Cursors.Default;
			if (config != null) {
				_deviceConfigView.Merge(config);
			}
		}

		private void _writeButton_Click(object sender, EventArgs e) {
			Write();
		}

		/// <summary>
		/// Copies the device pane's current contents into the file pane; no device call is made.
		/// </summary>
		private void _readButton_Click(object sender, EventArgs e) {
			_fileConfigView.Merge(_deviceConfigView);
		}

		/// <summary>
		/// Same copy as the Read button, guarded for a null file pane.
		/// </summary>
		public void MergeDeviceToFile() {
			if (_fileConfigView != null)
			{
				_fileConfigView.Merge(_deviceConfigView);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {components.Dispose();}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Three columns: file pane, transfer buttons, device pane. The device pane is read-only,
		/// and both it and the buttons stay hidden until a connection.
		/// </summary>
		private void InitializeComponent() {
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this._fileConfigView = new com.peldenia.PC.VDR.Configuration.ConfigView();
			this._transferPanel = new Panel();
			this._writeButton = new Button();
			this._readButton = new Button();
			this._deviceConfigView = new com.peldenia.PC.VDR.Configuration.ConfigView();
			this.tableLayoutPanel1.SuspendLayout();
			this._transferPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._fileConfigView, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._transferPanel, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._deviceConfigView, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(286, 260);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// _fileConfigView
			// 
			this._fileConfigView.AutoSize = true;
			this._fileConfigView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._fileConfigView.FriendlyName = null;
			this._fileConfigView.IsReadOnly = false;
			this._fileConfigView.Location = new System.Drawing.Point(3, 3);
			this._fileConfigView.Name = "_fileConfigView";
			this._fileConfigView.Size = new System.Drawing.Size(152, 157);
			this._fileConfigView.TabIndex = 0;
			// 
			// _transferPanel
			// 
			this._transferPanel.Anchor = AnchorStyles.Left;
			this._transferPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._transferPanel.Controls.Add(this._writeButton);
			this._transferPanel.Controls.Add(this._readButton);
			this._transferPanel.Location = new System.Drawing.Point(161, 98);
			this._transferPanel.Name = "_transferPanel";
			this._transferPanel.Size = new System.Drawing.Size(61, 63);
			this._transferPanel.TabIndex = 1;
			this._transferPanel.Visible = false;
			// 
			// _writeButton
			// 
			this._writeButton.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right);
			this._writeButton.AutoSize = true;
			this._writeButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._writeButton.Location = new System.Drawing.Point(3, 8);
			this._writeButton.Name = "_writeButton";
			this._writeButton.Size = new System.Drawing.Size(54, 23);
			this._writeButton.TabIndex = 1;
			this._writeButton.Text = "Write ->";
			this._writeButton.UseVisualStyleBackColor = true;
			this._writeButton.Click += new System.EventHandler(this._writeButton_Click);
			// 
			// _readButton
			// 
			this._readButton.Anchor = (AnchorStyles)(AnchorStyles.Left | AnchorStyles.Right);
			this._readButton.AutoSize = true;
			this._readButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._readButton.Location = new System.Drawing.Point(3, 37);
			this._readButton.Name = "_readButton";
			this._readButton.Size = new System.Drawing.Size(55, 23);
			this._readButton.TabIndex = 0;
			this._readButton.Text = "<- Read";
			this._readButton.UseVisualStyleBackColor = true;
			this._readButton.Click += new System.EventHandler(this._readButton_Click);
			// 
			// _deviceConfigView
			// 
			this._deviceConfigView.AutoSize = true;
			this._deviceConfigView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._deviceConfigView.FriendlyName = null;
			this._deviceConfigView.IsReadOnly = true;
			this._deviceConfigView.Location = new System.Drawing.Point(228, 3);
			this._deviceConfigView.Name = "_deviceConfigView";
			this._deviceConfigView.Size = new System.Drawing.Size(3, 3);
			this._deviceConfigView.TabIndex = 0;
			this._deviceConfigView.Visible = false;
			// 
			// ConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(286, 260);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ConfigForm";
			this.Text = "Untitled";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this._transferPanel.ResumeLayout(false);
			this._transferPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}

	public class TransparentControl : UserControl {
		public TransparentControl() : base() {
			InitializeComponent();
		}

		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				// WS_EX_TRANSPARENT makes sibling windows beneath this control paint first.
				cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}

		/// <summary>
		/// Invalidates the parent area under this control, children included, so the background
		/// beneath is redrawn before the control paints.
		/// </summary>
		protected void InvalidateEx() {
			if (Parent == null) { return; }
			Rectangle rc = new Rectangle(Location, Size);
			Parent.Invalidate(rc, true);
		}

		/// <summary>
		/// Left empty so that no background is painted over what lies beneath.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {
		}

		private System.ComponentModel.IContainer components;
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {components.Dispose();}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}

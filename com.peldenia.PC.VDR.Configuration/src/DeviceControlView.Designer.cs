using System.Collections.Generic;
using System.ComponentModel;

using com.peldenia.PC.VDR.Client;

namespace com.peldenia.PC.VDR.Configuration
{
    partial class DeviceControlView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._deviceView = new DeviceView();
            this._friendlyNameBox = new System.Windows.Forms.GroupBox();
            this.FriendlyNameWriteButton = new System.Windows.Forms.Button();
            this.FriendlyNameBox = new System.Windows.Forms.TextBox();
            this._tableLayoutPanel.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this._friendlyNameBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this.statusStrip1, 0, 2);
            this._tableLayoutPanel.Controls.Add(this.groupBox3, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._friendlyNameBox, 0, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(232, 335);
            this._tableLayoutPanel.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 313);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(232, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _statusLabel
            // 
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(25, 17);
            this._statusLabel.Text = "Idle";
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox3.Controls.Add(this._deviceView);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 109);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(226, 201);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Device";
            // 
            // _deviceView
            // 
            this._deviceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._deviceView.Location = new System.Drawing.Point(3, 16);
            this._deviceView.Name = "_deviceView";
            this._deviceView.Size = new System.Drawing.Size(220, 182);
            this._deviceView.TabIndex = 0;
            // 
            // _friendlyNameBox
            // 
            this._friendlyNameBox.AutoSize = true;
            this._friendlyNameBox.Controls.Add(this.FriendlyNameWriteButton);
            this._friendlyNameBox.Controls.Add(this.FriendlyNameBox);
            this._friendlyNameBox.Location = new System.Drawing.Point(3, 3);
            this._friendlyNameBox.Name = "_friendlyNameBox";
            this._friendlyNameBox.Size = new System.Drawing.Size(226, 100);
            this._friendlyNameBox.TabIndex = 5;
            this._friendlyNameBox.TabStop = false;
            this._friendlyNameBox.Text = "Friendly Name";
            this._friendlyNameBox.Visible = false;
            // 
            // FriendlyNameWriteButton
            // 
            this.FriendlyNameWriteButton.Location = new System.Drawing.Point(142, 58);
            this.FriendlyNameWriteButton.Name = "FriendlyNameWriteButton";
            this.FriendlyNameWriteButton.Size = new System.Drawing.Size(75, 23);
            this.FriendlyNameWriteButton.TabIndex = 1;
            this.FriendlyNameWriteButton.Text = "Write";
            this.FriendlyNameWriteButton.UseVisualStyleBackColor = true;
            // 
            // FriendlyNameBox
            // 
            this.FriendlyNameBox.Location = new System.Drawing.Point(6, 19);
            this.FriendlyNameBox.MaximumSize = new System.Drawing.Size(214, 20);
            this.FriendlyNameBox.Name = "FriendlyNameBox";
            this.FriendlyNameBox.Size = new System.Drawing.Size(214, 20);
            this.FriendlyNameBox.TabIndex = 0;
            // 
            // DeviceControlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "DeviceControlView";
            this.Size = new System.Drawing.Size(232, 335);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this._friendlyNameBox.ResumeLayout(false);
            this._friendlyNameBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel _statusLabel;
        private System.Windows.Forms.GroupBox groupBox3;
        private DeviceView _deviceView;
        private System.Windows.Forms.GroupBox _friendlyNameBox;
        public System.Windows.Forms.Button FriendlyNameWriteButton;
        public System.Windows.Forms.TextBox FriendlyNameBox;
    }
}

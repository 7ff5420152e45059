using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Configuration
{
    partial class ConfigView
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
            this._seatsView = new com.peldenia.PC.VDR.Configuration.SeatsView();
            this._friendlyNameView = new com.peldenia.PC.VDR.Configuration.FriendlyNameView();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.ColumnCount = 1;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Controls.Add(this._seatsView, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._friendlyNameView, 0, 0);
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 2;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(310, 365);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _seatsView
            // 
            this._seatsView.AutoSize = true;
            this._seatsView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._seatsView.IsReadOnly = false;
            this._seatsView.Location = new System.Drawing.Point(3, 76);
            this._seatsView.Name = "_seatsView";
            this._seatsView.Size = new System.Drawing.Size(304, 286);
            this._seatsView.TabIndex = 1;
            // 
            // _friendlyNameView
            // 
            this._friendlyNameView.AutoSize = true;
            this._friendlyNameView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._friendlyNameView.IsReadOnly = false;
            this._friendlyNameView.Location = new System.Drawing.Point(3, 3);
            this._friendlyNameView.Name = "_friendlyNameView";
            this._friendlyNameView.Size = new System.Drawing.Size(123, 67);
            this._friendlyNameView.TabIndex = 1;
            this._friendlyNameView.Value = null;
            this._friendlyNameView.AddClick += new System.EventHandler(this.AddFriendlyNameButton_Click);
            // 
            // ConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "ConfigView";
            this.Size = new System.Drawing.Size(313, 368);
            this.Load += new System.EventHandler(this.ConfigView_Load);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TableLayoutPanel _tableLayoutPanel;
        private FriendlyNameView _friendlyNameView;
        private SeatsView _seatsView;


    }
}

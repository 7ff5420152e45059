namespace com.peldenia.PC.VDR.Configuration
{
  partial class SwitchView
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
      this._polarityBox = new System.Windows.Forms.PictureBox();
      this._normalLabel = new System.Windows.Forms.Label();
      this._sourceLabel = new System.Windows.Forms.Label();
      this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this._detailPanel = new System.Windows.Forms.Panel();
      this._switchLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this._polarityBox)).BeginInit();
      this._tableLayoutPanel.SuspendLayout();
      this._detailPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _polarityBox
      // 
      this._polarityBox.Image = global::com.peldenia.PC.VDR.Configuration.Properties.Resources.ground;
      this._polarityBox.Location = new System.Drawing.Point(3, 0);
      this._polarityBox.Margin = new System.Windows.Forms.Padding(0);
      this._polarityBox.Name = "_polarityBox";
      this._polarityBox.Size = new System.Drawing.Size(23, 13);
      this._polarityBox.TabIndex = 4;
      this._polarityBox.TabStop = false;
      this._polarityBox.Click += new System.EventHandler(this._polarityBox_Click);
      // 
      // _normalLabel
      // 
      this._normalLabel.AutoSize = true;
      this._normalLabel.Location = new System.Drawing.Point(26, 0);
      this._normalLabel.Margin = new System.Windows.Forms.Padding(0);
      this._normalLabel.Name = "_normalLabel";
      this._normalLabel.Size = new System.Drawing.Size(23, 13);
      this._normalLabel.TabIndex = 3;
      this._normalLabel.Text = "NO";
      this._normalLabel.Click += new System.EventHandler(this._normalLabel_Click);
      // 
      // _sourceLabel
      // 
      this._sourceLabel.AutoSize = true;
      this._sourceLabel.Location = new System.Drawing.Point(9, 0);
      this._sourceLabel.Margin = new System.Windows.Forms.Padding(0);
      this._sourceLabel.Name = "_sourceLabel";
      this._sourceLabel.Size = new System.Drawing.Size(33, 13);
      this._sourceLabel.TabIndex = 5;
      this._sourceLabel.Text = "None";
      this._sourceLabel.Click += new System.EventHandler(this._sourceLabel_Click);
      // 
      // _tableLayoutPanel
      // 
      this._tableLayoutPanel.ColumnCount = 2;
      this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tableLayoutPanel.Controls.Add(this._detailPanel, 1, 0);
      this._tableLayoutPanel.Controls.Add(this._switchLabel, 0, 0);
      this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tableLayoutPanel.Location = new System.Drawing.Point(2, 2);
      this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this._tableLayoutPanel.Name = "_tableLayoutPanel";
      this._tableLayoutPanel.RowCount = 1;
      this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tableLayoutPanel.Size = new System.Drawing.Size(121, 15);
      this._tableLayoutPanel.TabIndex = 6;
      // 
      // _detailPanel
      // 
      this._detailPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._detailPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._detailPanel.Controls.Add(this._sourceLabel);
      this._detailPanel.Controls.Add(this._normalLabel);
      this._detailPanel.Controls.Add(this._polarityBox);
      this._detailPanel.Location = new System.Drawing.Point(72, 0);
      this._detailPanel.Margin = new System.Windows.Forms.Padding(0);
      this._detailPanel.Name = "_detailPanel";
      this._detailPanel.Size = new System.Drawing.Size(49, 14);
      this._detailPanel.TabIndex = 0;
      // 
      // _switchLabel
      // 
      this._switchLabel.AutoSize = true;
      this._switchLabel.Location = new System.Drawing.Point(0, 0);
      this._switchLabel.Margin = new System.Windows.Forms.Padding(0);
      this._switchLabel.Name = "_switchLabel";
      this._switchLabel.Size = new System.Drawing.Size(68, 13);
      this._switchLabel.TabIndex = 1;
      this._switchLabel.Text = "Switch Label";
      this._switchLabel.Click += new System.EventHandler(this._switchLabel_Click);
      // 
      // SwitchView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this._tableLayoutPanel);
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "SwitchView";
      this.Padding = new System.Windows.Forms.Padding(2);
      this.Size = new System.Drawing.Size(123, 19);
      ((System.ComponentModel.ISupportInitialize)(this._polarityBox)).EndInit();
      this._tableLayoutPanel.ResumeLayout(false);
      this._tableLayoutPanel.PerformLayout();
      this._detailPanel.ResumeLayout(false);
      this._detailPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.PictureBox _polarityBox;
    private System.Windows.Forms.Label _normalLabel;
    private System.Windows.Forms.Label _sourceLabel;
    private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
    private System.Windows.Forms.Panel _detailPanel;
    private System.Windows.Forms.Label _switchLabel;
  }
}

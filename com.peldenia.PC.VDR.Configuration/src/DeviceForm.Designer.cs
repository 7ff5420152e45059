namespace com.peldenia.PC.VDR.Configuration
{
   partial class DeviceForm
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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this._deviceControlView = new com.peldenia.PC.VDR.Configuration.DeviceControlView();
         this.SuspendLayout();
         // 
         // _deviceControlView
         // 
         this._deviceControlView.Dock = System.Windows.Forms.DockStyle.Fill;
         this._deviceControlView.Location = new System.Drawing.Point(0, 0);
         this._deviceControlView.Name = "_deviceControlView";
         this._deviceControlView.Size = new System.Drawing.Size(232, 335);
         this._deviceControlView.TabIndex = 0;
         // 
         // DeviceForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(232, 335);
         this.Controls.Add(this._deviceControlView);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "DeviceForm";
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
         this.Text = "<No Selection>";
         this.ResumeLayout(false);
      }

      #endregion

      private DeviceControlView _deviceControlView;
   }
}

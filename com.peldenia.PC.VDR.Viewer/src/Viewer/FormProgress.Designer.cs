namespace com.peldenia.PC.VDR.Viewer
{
    partial class FormProgress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBarWork = new System.Windows.Forms.ProgressBar();
            this.lblWorkStep = new System.Windows.Forms.Label();
            this.lblWorkTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(211, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBarWork
            // 
            this.progressBarWork.Location = new System.Drawing.Point(12, 37);
            this.progressBarWork.Name = "progressBarWork";
            this.progressBarWork.Size = new System.Drawing.Size(275, 13);
            this.progressBarWork.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarWork.TabIndex = 1;
            // 
            // lblWorkStep
            // 
            this.lblWorkStep.AutoSize = true;
            this.lblWorkStep.Location = new System.Drawing.Point(9, 53);
            this.lblWorkStep.Name = "lblWorkStep";
            this.lblWorkStep.Size = new System.Drawing.Size(47, 13);
            this.lblWorkStep.TabIndex = 2;
            this.lblWorkStep.Text = "Working";
            // 
            // lblWorkTitle
            // 
            this.lblWorkTitle.AutoSize = true;
            this.lblWorkTitle.Location = new System.Drawing.Point(9, 21);
            this.lblWorkTitle.Name = "lblWorkTitle";
            this.lblWorkTitle.Size = new System.Drawing.Size(70, 13);
            this.lblWorkTitle.TabIndex = 3;
            this.lblWorkTitle.Text = "Working Title";
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 101);
            this.Controls.Add(this.lblWorkTitle);
            this.Controls.Add(this.lblWorkStep);
            this.Controls.Add(this.progressBarWork);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Working";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public enum workType
        {
            REPORT,
            EXPORT
        }
        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBarWork;
        private System.Windows.Forms.Label lblWorkStep;
        private System.Windows.Forms.Label lblWorkTitle;
    }
}

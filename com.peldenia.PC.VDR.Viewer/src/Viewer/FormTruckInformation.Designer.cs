using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace com.peldenia.PC.VDR.Viewer
{
    public class FormTruckInformation : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tblStatsTruckInfo;
        private System.Windows.Forms.Label lblTruckInfoLastDownload;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblTruckInfoNumOfDownloads;
        private System.Windows.Forms.Label lblTruckInfoName;
        private System.Windows.Forms.Label lblTruckInfoVDRSerial;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;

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
            this.tblStatsTruckInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblTruckInfoLastDownload = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblTruckInfoNumOfDownloads = new System.Windows.Forms.Label();
            this.lblTruckInfoName = new System.Windows.Forms.Label();
            this.lblTruckInfoVDRSerial = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tblStatsTruckInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblStatsTruckInfo
            // 
            this.tblStatsTruckInfo.ColumnCount = 2;
            this.tblStatsTruckInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.57143F));
            this.tblStatsTruckInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.42857F));
            this.tblStatsTruckInfo.Controls.Add(this.lblTruckInfoLastDownload, 1, 5);
            this.tblStatsTruckInfo.Controls.Add(this.label18, 0, 0);
            this.tblStatsTruckInfo.Controls.Add(this.lblTruckInfoNumOfDownloads, 1, 4);
            this.tblStatsTruckInfo.Controls.Add(this.lblTruckInfoName, 1, 0);
            this.tblStatsTruckInfo.Controls.Add(this.lblTruckInfoVDRSerial, 1, 3);
            this.tblStatsTruckInfo.Controls.Add(this.label21, 0, 3);
            this.tblStatsTruckInfo.Controls.Add(this.label24, 0, 5);
            this.tblStatsTruckInfo.Controls.Add(this.label23, 0, 4);
            this.tblStatsTruckInfo.Location = new System.Drawing.Point(12, 12);
            this.tblStatsTruckInfo.Name = "tblStatsTruckInfo";
            this.tblStatsTruckInfo.RowCount = 6;
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStatsTruckInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblStatsTruckInfo.Size = new System.Drawing.Size(309, 71);
            this.tblStatsTruckInfo.TabIndex = 4;
            // 
            // lblTruckInfoLastDownload
            // 
            this.lblTruckInfoLastDownload.AutoSize = true;
            this.lblTruckInfoLastDownload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTruckInfoLastDownload.Location = new System.Drawing.Point(153, 39);
            this.lblTruckInfoLastDownload.Name = "lblTruckInfoLastDownload";
            this.lblTruckInfoLastDownload.Size = new System.Drawing.Size(13, 13);
            this.lblTruckInfoLastDownload.TabIndex = 13;
            this.lblTruckInfoLastDownload.Text = "--";
            this.lblTruckInfoLastDownload.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label18.Location = new System.Drawing.Point(3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(76, 13);
            this.label18.TabIndex = 0;
            this.label18.Text = "Vehicle Name:";
            // 
            // lblTruckInfoNumOfDownloads
            // 
            this.lblTruckInfoNumOfDownloads.AutoSize = true;
            this.lblTruckInfoNumOfDownloads.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTruckInfoNumOfDownloads.Location = new System.Drawing.Point(153, 26);
            this.lblTruckInfoNumOfDownloads.Name = "lblTruckInfoNumOfDownloads";
            this.lblTruckInfoNumOfDownloads.Size = new System.Drawing.Size(13, 13);
            this.lblTruckInfoNumOfDownloads.TabIndex = 12;
            this.lblTruckInfoNumOfDownloads.Text = "--";
            // 
            // lblTruckInfoName
            // 
            this.lblTruckInfoName.AutoSize = true;
            this.lblTruckInfoName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTruckInfoName.Location = new System.Drawing.Point(153, 0);
            this.lblTruckInfoName.Name = "lblTruckInfoName";
            this.lblTruckInfoName.Size = new System.Drawing.Size(13, 13);
            this.lblTruckInfoName.TabIndex = 7;
            this.lblTruckInfoName.Text = "--";
            // 
            // lblTruckInfoVDRSerial
            // 
            this.lblTruckInfoVDRSerial.AutoSize = true;
            this.lblTruckInfoVDRSerial.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTruckInfoVDRSerial.Location = new System.Drawing.Point(153, 13);
            this.lblTruckInfoVDRSerial.Name = "lblTruckInfoVDRSerial";
            this.lblTruckInfoVDRSerial.Size = new System.Drawing.Size(13, 13);
            this.lblTruckInfoVDRSerial.TabIndex = 10;
            this.lblTruckInfoVDRSerial.Text = "--";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label21.Location = new System.Drawing.Point(3, 13);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 13);
            this.label21.TabIndex = 3;
            this.label21.Text = "VDR Serial #:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label24.Location = new System.Drawing.Point(3, 39);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(79, 13);
            this.label24.TabIndex = 6;
            this.label24.Text = "Last download:";
            this.label24.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label23.Location = new System.Drawing.Point(3, 26);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(85, 13);
            this.label23.TabIndex = 5;
            this.label23.Text = "# of Downloads:";
            // 
            // FormTruckInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 88);
            this.Controls.Add(this.tblStatsTruckInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTruckInformation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Vehicle Information";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTruckInformation_FormClosing);
            this.tblStatsTruckInfo.ResumeLayout(false);
            this.tblStatsTruckInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        public FormTruckInformation()
        {
            InitializeComponent();
        }

        public FormTruckInformation(TruckInformation truckData)
        {
            InitializeComponent();
            refreshMetadata(truckData);
        }

        #endregion
        #region Methods (2) 

        private void refreshMetadata(TruckInformation truckData)
        {
            lblTruckInfoName.Text = truckData.Name;
            lblTruckInfoVDRSerial.Text = truckData.SerialNumber;
            lblTruckInfoNumOfDownloads.Text = truckData.NumOfDownloads.ToString();
        }

        private void FormTruckInformation_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        #endregion Methods 
    }
}

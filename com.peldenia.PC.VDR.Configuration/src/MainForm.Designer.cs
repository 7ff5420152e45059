namespace com.peldenia.PC.VDR.Configuration
{
    partial class MainForm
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
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deviceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._authenticateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._readMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyToFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._synchTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this._deviceMenu});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(900, 24);
            this._menuStrip.TabIndex = 0;
            // 
            // _fileMenu
            // 
            this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newMenuItem,
            this._openMenuItem,
            this._saveMenuItem,
            this._saveAsMenuItem,
            this._exitMenuItem});
            this._fileMenu.Name = "_fileMenu";
            this._fileMenu.Text = "&File";
            // 
            // _newMenuItem
            // 
            this._newMenuItem.Name = "_newMenuItem";
            this._newMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this._newMenuItem.Text = "&New";
            this._newMenuItem.Click += new System.EventHandler(this._newMenuItem_Click);
            // 
            // _openMenuItem
            // 
            this._openMenuItem.Name = "_openMenuItem";
            this._openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this._openMenuItem.Text = "&Open...";
            this._openMenuItem.Click += new System.EventHandler(this._openMenuItem_Click);
            // 
            // _saveMenuItem
            // 
            this._saveMenuItem.Name = "_saveMenuItem";
            this._saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this._saveMenuItem.Text = "&Save";
            this._saveMenuItem.Click += new System.EventHandler(this._saveMenuItem_Click);
            // 
            // _saveAsMenuItem
            // 
            this._saveAsMenuItem.Name = "_saveAsMenuItem";
            this._saveAsMenuItem.Text = "Save &As...";
            this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
            // 
            // _exitMenuItem
            // 
            this._exitMenuItem.Name = "_exitMenuItem";
            this._exitMenuItem.Text = "E&xit";
            this._exitMenuItem.Click += new System.EventHandler(this._exitMenuItem_Click);
            // 
            // _deviceMenu
            // 
            this._deviceMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._authenticateMenuItem,
            this._readMenuItem,
            this._copyToFileMenuItem,
            this._synchTimeMenuItem});
            this._deviceMenu.Name = "_deviceMenu";
            this._deviceMenu.Text = "&Device";
            // 
            // _authenticateMenuItem
            // 
            this._authenticateMenuItem.Name = "_authenticateMenuItem";
            this._authenticateMenuItem.Text = "&Authenticate...";
            this._authenticateMenuItem.Click += new System.EventHandler(this._authenticateMenuItem_Click);
            // 
            // _readMenuItem
            // 
            this._readMenuItem.Name = "_readMenuItem";
            this._readMenuItem.Text = "&Read";
            this._readMenuItem.Click += new System.EventHandler(this._readMenuItem_Click);
            // 
            // _copyToFileMenuItem
            // 
            this._copyToFileMenuItem.Name = "_copyToFileMenuItem";
            this._copyToFileMenuItem.Text = "&Copy Device to File";
            this._copyToFileMenuItem.Click += new System.EventHandler(this._copyToFileMenuItem_Click);
            // 
            // _synchTimeMenuItem
            // 
            this._synchTimeMenuItem.CheckOnClick = true;
            this._synchTimeMenuItem.Name = "_synchTimeMenuItem";
            this._synchTimeMenuItem.Text = "&Synchronize Time on Write";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this._menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._menuStrip;
            this.Name = "MainForm";
            this.Text = "VDR Configuration";
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem _fileMenu;
        private System.Windows.Forms.ToolStripMenuItem _newMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deviceMenu;
        private System.Windows.Forms.ToolStripMenuItem _authenticateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _readMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyToFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _synchTimeMenuItem;
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Configuration
{
    partial class SeatsView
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
            this.components = new System.ComponentModel.Container();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._addSeatConfigButton = new System.Windows.Forms.Button();
            this._removeButton = new System.Windows.Forms.Button();
            this._propertyGrid = new System.Windows.Forms.PropertyGrid();
            this._additionalBox = new System.Windows.Forms.GroupBox();
            this._unsupportedToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._transparentControl = new com.peldenia.PC.VDR.Configuration.TransparentControl();
            this._serviceBrakeView = new com.peldenia.PC.VDR.Configuration.SwitchView();
            this._parkBrakeView = new com.peldenia.PC.VDR.Configuration.SwitchView();
            this._eMasterView = new com.peldenia.PC.VDR.Configuration.SwitchView();
            this._seat4View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat0View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat13View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat12View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat2View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat5View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat7View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat1View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat3View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat6View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat10View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat11View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat9View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._seat8View = new com.peldenia.PC.VDR.Configuration.SeatView();
            this.seatView3 = new com.peldenia.PC.VDR.Configuration.SeatView();
            this.seatView4 = new com.peldenia.PC.VDR.Configuration.SeatView();
            this.seatView5 = new com.peldenia.PC.VDR.Configuration.SeatView();
            this.seatView6 = new com.peldenia.PC.VDR.Configuration.SeatView();
            this._groupBox.SuspendLayout();
            this._additionalBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupBox
            // 
            this._groupBox.AutoSize = true;
            this._groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._groupBox.Controls.Add(this._addSeatConfigButton);
            this._groupBox.Controls.Add(this._transparentControl);
            this._groupBox.Controls.Add(this._serviceBrakeView);
            this._groupBox.Controls.Add(this._parkBrakeView);
            this._groupBox.Controls.Add(this._eMasterView);
            this._groupBox.Controls.Add(this._removeButton);
            this._groupBox.Controls.Add(this._propertyGrid);
            this._groupBox.Controls.Add(this._seat4View);
            this._groupBox.Controls.Add(this._seat0View);
            this._groupBox.Controls.Add(this._additionalBox);
            this._groupBox.Controls.Add(this._seat2View);
            this._groupBox.Controls.Add(this._seat5View);
            this._groupBox.Controls.Add(this._seat7View);
            this._groupBox.Controls.Add(this._seat1View);
            this._groupBox.Controls.Add(this._seat3View);
            this._groupBox.Controls.Add(this._seat6View);
            this._groupBox.Controls.Add(this._seat10View);
            this._groupBox.Controls.Add(this._seat11View);
            this._groupBox.Controls.Add(this._seat9View);
            this._groupBox.Controls.Add(this._seat8View);
            this._groupBox.Location = new System.Drawing.Point(3, 3);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(298, 500);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Seats";
            // 
            // _addSeatConfigButton
            // 
            this._addSeatConfigButton.AutoSize = true;
            this._addSeatConfigButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._addSeatConfigButton.Location = new System.Drawing.Point(6, 27);
            this._addSeatConfigButton.Name = "_addSeatConfigButton";
            this._addSeatConfigButton.Size = new System.Drawing.Size(125, 23);
            this._addSeatConfigButton.TabIndex = 41;
            this._addSeatConfigButton.Text = "Edit Seat Configuration";
            this._addSeatConfigButton.UseVisualStyleBackColor = true;
            this._addSeatConfigButton.Click += new System.EventHandler(this._addSeatConfigButton_Click);
            // 
            // _removeButton
            // 
            this._removeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._removeButton.Location = new System.Drawing.Point(273, 9);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new System.Drawing.Size(19, 20);
            this._removeButton.TabIndex = 2;
            this._removeButton.Text = "x";
            this._removeButton.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this._removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._removeButton.UseCompatibleTextRendering = true;
            this._removeButton.UseVisualStyleBackColor = true;
            this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Location = new System.Drawing.Point(6, 318);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this._propertyGrid.Size = new System.Drawing.Size(282, 163);
            this._propertyGrid.TabIndex = 28;
            this._propertyGrid.ToolbarVisible = false;
            this._propertyGrid.Visible = false;
            // 
            // _additionalBox
            // 
            this._additionalBox.Controls.Add(this._seat13View);
            this._additionalBox.Controls.Add(this._seat12View);
            this._additionalBox.Location = new System.Drawing.Point(164, 63);
            this._additionalBox.Name = "_additionalBox";
            this._additionalBox.Size = new System.Drawing.Size(124, 93);
            this._additionalBox.TabIndex = 40;
            this._additionalBox.TabStop = false;
            this._additionalBox.Text = "Additional Seats";
            // 
            // _unsupportedToolTip
            // 
            this._unsupportedToolTip.AutoPopDelay = 5000;
            this._unsupportedToolTip.InitialDelay = 500;
            this._unsupportedToolTip.ReshowDelay = 500;
            this._unsupportedToolTip.ShowAlways = true;
            // 
            // _transparentControl
            // 
            this._transparentControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this._transparentControl.CausesValidation = false;
            this._transparentControl.Location = new System.Drawing.Point(8, 15);
            this._transparentControl.Name = "_transparentControl";
            this._transparentControl.Size = new System.Drawing.Size(149, 63);
            this._transparentControl.TabIndex = 45;
            this._unsupportedToolTip.SetToolTip(this._transparentControl, "This feature is unavailable for this node\'s operating system.");
            this._transparentControl.Visible = false;
            // 
            // _serviceBrakeView
            // 
            this._serviceBrakeView.BackColor = System.Drawing.Color.White;
            this._serviceBrakeView.ForeColor = System.Drawing.SystemColors.ControlText;
            this._serviceBrakeView.IsReadOnly = false;
            this._serviceBrakeView.IsSelected = false;
            this._serviceBrakeView.Location = new System.Drawing.Point(6, 37);
            this._serviceBrakeView.Margin = new System.Windows.Forms.Padding(0);
            this._serviceBrakeView.Name = "_serviceBrakeView";
            this._serviceBrakeView.Padding = new System.Windows.Forms.Padding(3);
            this._serviceBrakeView.PinName = "A2";
            this._serviceBrakeView.Size = new System.Drawing.Size(151, 19);
            this._serviceBrakeView.SwitchName = "Service Brake";
            this._serviceBrakeView.TabIndex = 43;
            // 
            // _parkBrakeView
            // 
            this._parkBrakeView.BackColor = System.Drawing.Color.White;
            this._parkBrakeView.ForeColor = System.Drawing.SystemColors.ControlText;
            this._parkBrakeView.IsReadOnly = false;
            this._parkBrakeView.IsSelected = false;
            this._parkBrakeView.Location = new System.Drawing.Point(6, 15);
            this._parkBrakeView.Margin = new System.Windows.Forms.Padding(0);
            this._parkBrakeView.Name = "_parkBrakeView";
            this._parkBrakeView.Padding = new System.Windows.Forms.Padding(3);
            this._parkBrakeView.PinName = "A1";
            this._parkBrakeView.Size = new System.Drawing.Size(151, 19);
            this._parkBrakeView.SwitchName = "Park Brake";
            this._parkBrakeView.TabIndex = 42;
            // 
            // _eMasterView
            // 
            this._eMasterView.BackColor = System.Drawing.Color.White;
            this._eMasterView.ForeColor = System.Drawing.SystemColors.ControlText;
            this._eMasterView.IsReadOnly = false;
            this._eMasterView.IsSelected = false;
            this._eMasterView.Location = new System.Drawing.Point(6, 59);
            this._eMasterView.Margin = new System.Windows.Forms.Padding(0);
            this._eMasterView.Name = "_eMasterView";
            this._eMasterView.Padding = new System.Windows.Forms.Padding(3);
            this._eMasterView.PinName = "A3";
            this._eMasterView.Size = new System.Drawing.Size(151, 19);
            this._eMasterView.SwitchName = "Emergency Master";
            this._eMasterView.TabIndex = 44;
            // 
            // _seat4View
            // 
            this._seat4View.BackColor = System.Drawing.Color.White;
            this._seat4View.CommandIdentifier = "E";
            this._seat4View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat4View.IsReadOnly = false;
            this._seat4View.IsSelected = false;
            this._seat4View.Location = new System.Drawing.Point(122, 162);
            this._seat4View.Name = "_seat4View";
            this._seat4View.Size = new System.Drawing.Size(52, 52);
            this._seat4View.TabIndex = 38;
            // 
            // _seat0View
            // 
            this._seat0View.BackColor = System.Drawing.Color.White;
            this._seat0View.CommandIdentifier = "A";
            this._seat0View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat0View.IsReadOnly = false;
            this._seat0View.IsSelected = false;
            this._seat0View.Location = new System.Drawing.Point(6, 84);
            this._seat0View.Name = "_seat0View";
            this._seat0View.Size = new System.Drawing.Size(52, 52);
            this._seat0View.TabIndex = 28;
            // 
            // _seat13View
            // 
            this._seat13View.BackColor = System.Drawing.Color.White;
            this._seat13View.CommandIdentifier = "N";
            this._seat13View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat13View.IsReadOnly = false;
            this._seat13View.IsSelected = false;
            this._seat13View.Location = new System.Drawing.Point(64, 15);
            this._seat13View.Name = "_seat13View";
            this._seat13View.Size = new System.Drawing.Size(52, 52);
            this._seat13View.TabIndex = 13;
            // 
            // _seat12View
            // 
            this._seat12View.BackColor = System.Drawing.Color.White;
            this._seat12View.CommandIdentifier = "M";
            this._seat12View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat12View.IsReadOnly = false;
            this._seat12View.IsSelected = false;
            this._seat12View.Location = new System.Drawing.Point(6, 15);
            this._seat12View.Name = "_seat12View";
            this._seat12View.Size = new System.Drawing.Size(52, 52);
            this._seat12View.TabIndex = 12;
            // 
            // _seat2View
            // 
            this._seat2View.BackColor = System.Drawing.Color.White;
            this._seat2View.CommandIdentifier = "C";
            this._seat2View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat2View.IsReadOnly = false;
            this._seat2View.IsSelected = false;
            this._seat2View.Location = new System.Drawing.Point(6, 162);
            this._seat2View.Name = "_seat2View";
            this._seat2View.Size = new System.Drawing.Size(52, 52);
            this._seat2View.TabIndex = 29;
            // 
            // _seat5View
            // 
            this._seat5View.BackColor = System.Drawing.Color.White;
            this._seat5View.CommandIdentifier = "F";
            this._seat5View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat5View.IsReadOnly = false;
            this._seat5View.IsSelected = false;
            this._seat5View.Location = new System.Drawing.Point(180, 162);
            this._seat5View.Name = "_seat5View";
            this._seat5View.Size = new System.Drawing.Size(52, 52);
            this._seat5View.TabIndex = 39;
            // 
            // _seat7View
            // 
            this._seat7View.BackColor = System.Drawing.Color.White;
            this._seat7View.CommandIdentifier = "H";
            this._seat7View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat7View.IsReadOnly = false;
            this._seat7View.IsSelected = false;
            this._seat7View.Location = new System.Drawing.Point(6, 239);
            this._seat7View.Name = "_seat7View";
            this._seat7View.Size = new System.Drawing.Size(52, 52);
            this._seat7View.TabIndex = 30;
            // 
            // _seat1View
            // 
            this._seat1View.BackColor = System.Drawing.Color.White;
            this._seat1View.CommandIdentifier = "B";
            this._seat1View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat1View.IsReadOnly = false;
            this._seat1View.IsSelected = false;
            this._seat1View.Location = new System.Drawing.Point(64, 84);
            this._seat1View.Name = "_seat1View";
            this._seat1View.Size = new System.Drawing.Size(52, 52);
            this._seat1View.TabIndex = 31;
            // 
            // _seat3View
            // 
            this._seat3View.BackColor = System.Drawing.Color.White;
            this._seat3View.CommandIdentifier = "D";
            this._seat3View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat3View.IsReadOnly = false;
            this._seat3View.IsSelected = false;
            this._seat3View.Location = new System.Drawing.Point(64, 162);
            this._seat3View.Name = "_seat3View";
            this._seat3View.Size = new System.Drawing.Size(52, 52);
            this._seat3View.TabIndex = 37;
            // 
            // _seat6View
            // 
            this._seat6View.BackColor = System.Drawing.Color.White;
            this._seat6View.CommandIdentifier = "G";
            this._seat6View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat6View.IsReadOnly = false;
            this._seat6View.IsSelected = false;
            this._seat6View.Location = new System.Drawing.Point(238, 162);
            this._seat6View.Name = "_seat6View";
            this._seat6View.Size = new System.Drawing.Size(52, 52);
            this._seat6View.TabIndex = 32;
            // 
            // _seat10View
            // 
            this._seat10View.BackColor = System.Drawing.Color.White;
            this._seat10View.CommandIdentifier = "K";
            this._seat10View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat10View.IsReadOnly = false;
            this._seat10View.IsSelected = false;
            this._seat10View.Location = new System.Drawing.Point(180, 239);
            this._seat10View.Name = "_seat10View";
            this._seat10View.Size = new System.Drawing.Size(52, 52);
            this._seat10View.TabIndex = 36;
            // 
            // _seat11View
            // 
            this._seat11View.BackColor = System.Drawing.Color.White;
            this._seat11View.CommandIdentifier = "L";
            this._seat11View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat11View.IsReadOnly = false;
            this._seat11View.IsSelected = false;
            this._seat11View.Location = new System.Drawing.Point(238, 239);
            this._seat11View.Name = "_seat11View";
            this._seat11View.Size = new System.Drawing.Size(52, 52);
            this._seat11View.TabIndex = 33;
            // 
            // _seat9View
            // 
            this._seat9View.BackColor = System.Drawing.Color.White;
            this._seat9View.CommandIdentifier = "J";
            this._seat9View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat9View.IsReadOnly = false;
            this._seat9View.IsSelected = false;
            this._seat9View.Location = new System.Drawing.Point(122, 239);
            this._seat9View.Name = "_seat9View";
            this._seat9View.Size = new System.Drawing.Size(52, 52);
            this._seat9View.TabIndex = 35;
            // 
            // _seat8View
            // 
            this._seat8View.BackColor = System.Drawing.Color.White;
            this._seat8View.CommandIdentifier = "I";
            this._seat8View.ForeColor = System.Drawing.SystemColors.ControlText;
            this._seat8View.IsReadOnly = false;
            this._seat8View.IsSelected = false;
            this._seat8View.Location = new System.Drawing.Point(64, 239);
            this._seat8View.Name = "_seat8View";
            this._seat8View.Size = new System.Drawing.Size(52, 52);
            this._seat8View.TabIndex = 34;
            // 
            // seatView3
            // 
            this.seatView3.BackColor = System.Drawing.Color.White;
            this.seatView3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seatView3.CommandIdentifier = "";
            this.seatView3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.seatView3.IsReadOnly = false;
            this.seatView3.IsSelected = false;
            this.seatView3.Location = new System.Drawing.Point(94, 18);
            this.seatView3.Name = "seatView3";
            this.seatView3.Size = new System.Drawing.Size(44, 85);
            this.seatView3.TabIndex = 13;
            // 
            // seatView4
            // 
            this.seatView4.BackColor = System.Drawing.Color.White;
            this.seatView4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seatView4.CommandIdentifier = "";
            this.seatView4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.seatView4.IsReadOnly = false;
            this.seatView4.IsSelected = false;
            this.seatView4.Location = new System.Drawing.Point(6, 19);
            this.seatView4.Name = "seatView4";
            this.seatView4.Size = new System.Drawing.Size(44, 85);
            this.seatView4.TabIndex = 12;
            // 
            // seatView5
            // 
            this.seatView5.BackColor = System.Drawing.Color.White;
            this.seatView5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seatView5.CommandIdentifier = "";
            this.seatView5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.seatView5.IsReadOnly = false;
            this.seatView5.IsSelected = false;
            this.seatView5.Location = new System.Drawing.Point(55, 13);
            this.seatView5.Name = "seatView5";
            this.seatView5.Size = new System.Drawing.Size(44, 85);
            this.seatView5.TabIndex = 13;
            // 
            // seatView6
            // 
            this.seatView6.BackColor = System.Drawing.Color.White;
            this.seatView6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seatView6.CommandIdentifier = "";
            this.seatView6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.seatView6.IsReadOnly = false;
            this.seatView6.IsSelected = false;
            this.seatView6.Location = new System.Drawing.Point(5, 13);
            this.seatView6.Name = "seatView6";
            this.seatView6.Size = new System.Drawing.Size(44, 85);
            this.seatView6.TabIndex = 12;
            // 
            // SeatsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._groupBox);
            this.Name = "SeatsView";
            this.Size = new System.Drawing.Size(304, 506);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this._additionalBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.PropertyGrid _propertyGrid;
        private SeatView seatView3;
        private SeatView seatView4;
        private SeatView seatView5;
        private SeatView seatView6;
        private SeatView _seat4View;
        private SeatView _seat0View;
        private System.Windows.Forms.GroupBox _additionalBox;
        private SeatView _seat13View;
        private SeatView _seat12View;
        private SeatView _seat2View;
        private SeatView _seat5View;
        private SeatView _seat7View;
        private SeatView _seat1View;
        private SeatView _seat3View;
        private SeatView _seat6View;
        private SeatView _seat10View;
        private SeatView _seat11View;
        private SeatView _seat9View;
        private SeatView _seat8View;
        private System.Windows.Forms.Button _removeButton;
        private System.Windows.Forms.Button _addSeatConfigButton;
        private SwitchView _parkBrakeView;
        private SwitchView _eMasterView;
        private SwitchView _serviceBrakeView;
        private System.Windows.Forms.ToolTip _unsupportedToolTip;
        private TransparentControl _transparentControl;

        public static IList<IList<object>> UnavailableSources
        {
            get { return _unavailableSources; }
            set
            {
                _unavailableSources = value;
                if (UnavailableSourcesSet != null) UnavailableSourcesSet();
            }
        }
        private static event Action UnavailableSourcesSet;
    }
}

namespace com.peldenia.PC.VDR.Viewer
{
    partial class FormVDRMain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVDRMain));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblApplicationStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seatbeltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rawDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metricToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDepartmentName = new System.Windows.Forms.Label();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.cbZoomLevel = new System.Windows.Forms.ComboBox();
            this.lblFileStartTimeStatic = new System.Windows.Forms.Label();
            this.lblFileEndTimeStatic = new System.Windows.Forms.Label();
            this.lblFileTotalTimeStatic = new System.Windows.Forms.Label();
            this.lblFileStartTime = new System.Windows.Forms.Label();
            this.lblFileEndTime = new System.Windows.Forms.Label();
            this.lblFileTotalTime = new System.Windows.Forms.Label();
            this.tabRawData = new System.Windows.Forms.TabPage();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.tabSeatbelts = new System.Windows.Forms.TabPage();
            this.pnlSeatBelts = new System.Windows.Forms.Panel();
            this.txtViolationsList = new System.Windows.Forms.TextBox();
            this.gbAlternateSeats = new System.Windows.Forms.GroupBox();
            this.txtTruckSeatName13 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName12 = new System.Windows.Forms.TextBox();
            this.lblTruckSeat13ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat12ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat13ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat12ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeatName13 = new System.Windows.Forms.Label();
            this.lblTruckSeatName12 = new System.Windows.Forms.Label();
            this.picTruckSeat13 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat12 = new System.Windows.Forms.PictureBox();
            this.gbSeatLegend = new System.Windows.Forms.GroupBox();
            this.lblSeatNotInstalled = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.picSeatUnoccupied = new System.Windows.Forms.PictureBox();
            this.lblSeatUnoccupied = new System.Windows.Forms.Label();
            this.picSeatbeltViolation = new System.Windows.Forms.PictureBox();
            this.lblSeatbeltViolation = new System.Windows.Forms.Label();
            this.picSeatbeltOK = new System.Windows.Forms.PictureBox();
            this.lblSeatbeltOK = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtTruckSeatName11 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName10 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName09 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName08 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName07 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName06 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName05 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName04 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName03 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName02 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName01 = new System.Windows.Forms.TextBox();
            this.txtTruckSeatName00 = new System.Windows.Forms.TextBox();
            this.lblTruckSeat07ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat02ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat08ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat03ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat09ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat04ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat10ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat05ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat11ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat06ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat01ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeat00ViolationsCount = new System.Windows.Forms.Label();
            this.lblTruckSeatName11 = new System.Windows.Forms.Label();
            this.lblTruckSeatName10 = new System.Windows.Forms.Label();
            this.lblTruckSeatName09 = new System.Windows.Forms.Label();
            this.lblTruckSeatName08 = new System.Windows.Forms.Label();
            this.lblTruckSeatName07 = new System.Windows.Forms.Label();
            this.lblTruckSeatName06 = new System.Windows.Forms.Label();
            this.lblTruckSeatName05 = new System.Windows.Forms.Label();
            this.lblTruckSeatName04 = new System.Windows.Forms.Label();
            this.lblTruckSeatName03 = new System.Windows.Forms.Label();
            this.lblTruckSeatName02 = new System.Windows.Forms.Label();
            this.lblTruckSeatName01 = new System.Windows.Forms.Label();
            this.lblTruckSeatName00 = new System.Windows.Forms.Label();
            this.lblTruckSeat11ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat10ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat09ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat08ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat07ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat06ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat05ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat04ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat03ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat02ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat01ComplianceTime = new System.Windows.Forms.Label();
            this.lblTruckSeat00ComplianceTime = new System.Windows.Forms.Label();
            this.picTruckSeat00 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat01 = new System.Windows.Forms.PictureBox();
            this.lblOccupantRestraintStatusHeading = new System.Windows.Forms.Label();
            this.picTruckSeat05 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat11 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat10 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat09 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat08 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat07 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat06 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat02 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat04 = new System.Windows.Forms.PictureBox();
            this.picTruckSeat03 = new System.Windows.Forms.PictureBox();
            this.tabGroupMainScreens = new System.Windows.Forms.TabControl();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.pnlNoStatsWarning = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblStatsSeatbeltsNonEmergTravel = new System.Windows.Forms.Label();
            this.lblStatsSeatbeltsMusteringDispatch = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.gbStatsTruckPerformance = new System.Windows.Forms.GroupBox();
            this.tblTruckPerformance = new System.Windows.Forms.TableLayoutPanel();
            this.label92 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.lblStatsTruckPerformanceMaxRPM = new System.Windows.Forms.Label();
            this.lblStatsTruckPerformanceAvgIdleRPM = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.lblStatsTruckPerformanceMaxThrottlePos = new System.Windows.Forms.Label();
            this.gbStatsExcessiveDriving = new System.Windows.Forms.GroupBox();
            this.tblStatsExcessiveDriving = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatsExtremeBraking = new System.Windows.Forms.Label();
            this.lblExtremeBrakingTitle = new System.Windows.Forms.Label();
            this.lblExtremeAccelerationsTitle = new System.Windows.Forms.Label();
            this.lblStatsExtremeAccelerations = new System.Windows.Forms.Label();
            this.lblStatsHardBraking = new System.Windows.Forms.Label();
            this.lblStatsHardAccelerations = new System.Windows.Forms.Label();
            this.lblHardBrakingTitle = new System.Windows.Forms.Label();
            this.lblHardAccelerationsTitle = new System.Windows.Forms.Label();
            this.gbStatsStages = new System.Windows.Forms.GroupBox();
            this.tblStatsStages = new System.Windows.Forms.TableLayoutPanel();
            this.label48 = new System.Windows.Forms.Label();
            this.lblStatsStagesTravel = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.lblStatsStagesOnScene = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.lblStatsStagesDispatch = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.lblStatsStagesParked = new System.Windows.Forms.Label();
            this.lblStatsStagesTotalTrips = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.gbStatsElapsedTime = new System.Windows.Forms.GroupBox();
            this.label91 = new System.Windows.Forms.Label();
            this.tblElapsedTimeStages = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatsElapsedTimeNonEmergTravelAvgTrip = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeNonEmergTravel = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeOnSceneAvgTrip = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeOnScene = new System.Windows.Forms.Label();
            this.label101 = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeParkedAvgTrip = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeParked = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeDispatch = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeDispatchAvgTrip = new System.Windows.Forms.Label();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.tblStatsElapsedTime = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatsElapsedTimeTotalAvgTrip = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeMovingAvgTrip = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeTotal = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeMoving = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeStopped = new System.Windows.Forms.Label();
            this.lblStatsElapsedTimeStoppedAvgTrip = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.gbStatsSpeed = new System.Windows.Forms.GroupBox();
            this.tblStatsSpeed2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDurationBand4 = new System.Windows.Forms.Label();
            this.lblStatsSpeedDurationBand4 = new System.Windows.Forms.Label();
            this.lblDurationBand3 = new System.Windows.Forms.Label();
            this.lblDurationBand1 = new System.Windows.Forms.Label();
            this.lblDurationBand2 = new System.Windows.Forms.Label();
            this.lblStatsSpeedDurationBand1 = new System.Windows.Forms.Label();
            this.lblStatsSpeedDurationBand2 = new System.Windows.Forms.Label();
            this.lblStatsSpeedDurationBand3 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.tblStatsSpeed1 = new System.Windows.Forms.TableLayoutPanel();
            this.label27 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lblStatsSpeedMovingAverage = new System.Windows.Forms.Label();
            this.lblStatsSpeedMax = new System.Windows.Forms.Label();
            this.lblStatsSpeedDistance = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.lblStatsABSEvents = new System.Windows.Forms.Label();
            this.pnlFileInfo = new System.Windows.Forms.GroupBox();
            this.ttSeatIcon = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.label50 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.label79 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.label85 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.label87 = new System.Windows.Forms.Label();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.label90 = new System.Windows.Forms.Label();
            this.picTruckInfoBtn = new System.Windows.Forms.PictureBox();
            this.lblNoDataFound = new System.Windows.Forms.Label();
            this.nudSpan = new System.Windows.Forms.NumericUpDown();
            this.lblCbPowerOn = new System.Windows.Forms.Label();
            this.cbTrip = new System.Windows.Forms.ComboBox();
            this.dtpStartingDate = new System.Windows.Forms.DateTimePicker();
            this.lblCbStarting = new System.Windows.Forms.Label();
            this.lblCbSpan = new System.Windows.Forms.Label();
            this.cbSpan = new System.Windows.Forms.ComboBox();
            this.lblCbTruck = new System.Windows.Forms.Label();
            this.cbTruck = new System.Windows.Forms.ComboBox();
            this.ttSeatElapsedTime = new System.Windows.Forms.ToolTip(this.components);
            this.ttRunSegment = new System.Windows.Forms.ToolTip(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnNavNext = new System.Windows.Forms.Button();
            this.btnNavPrev = new System.Windows.Forms.Button();
            this.dtpStartingTime = new System.Windows.Forms.DateTimePicker();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.progressBarWork = new System.Windows.Forms.ProgressBar();
            this.lblDisplayedTimeRange = new System.Windows.Forms.Label();
            this.ttStartingDate = new System.Windows.Forms.ToolTip(this.components);
            this.ttStartingTime = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tabRawData.SuspendLayout();
            this.tabSeatbelts.SuspendLayout();
            this.pnlSeatBelts.SuspendLayout();
            this.gbAlternateSeats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat12)).BeginInit();
            this.gbSeatLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatUnoccupied)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatbeltViolation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatbeltOK)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat00)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat03)).BeginInit();
            this.tabGroupMainScreens.SuspendLayout();
            this.tabSummary.SuspendLayout();
            this.pnlNoStatsWarning.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbStatsTruckPerformance.SuspendLayout();
            this.tblTruckPerformance.SuspendLayout();
            this.gbStatsExcessiveDriving.SuspendLayout();
            this.tblStatsExcessiveDriving.SuspendLayout();
            this.gbStatsStages.SuspendLayout();
            this.tblStatsStages.SuspendLayout();
            this.gbStatsElapsedTime.SuspendLayout();
            this.tblElapsedTimeStages.SuspendLayout();
            this.tblStatsElapsedTime.SuspendLayout();
            this.gbStatsSpeed.SuspendLayout();
            this.tblStatsSpeed2.SuspendLayout();
            this.tblStatsSpeed1.SuspendLayout();
            this.pnlFileInfo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckInfoBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpan)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // statusStrip1
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblApplicationStatus});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // lblApplicationStatus
            this.lblApplicationStatus.Margin = new System.Windows.Forms.Padding(0, 3, 128, 2);
            this.lblApplicationStatus.Name = "lblApplicationStatus";
            resources.ApplyResources(this.lblApplicationStatus, "lblApplicationStatus");
            // menuStrip1
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportStripMenuItem,
            this.exportToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // reportStripMenuItem
            this.reportStripMenuItem.Name = "reportStripMenuItem";
            resources.ApplyResources(this.reportStripMenuItem, "reportStripMenuItem");
            this.reportStripMenuItem.Click += new System.EventHandler(this.reportStripMenuItem_Click);
            // exportToolStripMenuItem
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // exitToolStripMenuItem
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // viewToolStripMenuItem
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statisticsToolStripMenuItem,
            this.seatbeltToolStripMenuItem,
            this.rawDataToolStripMenuItem,
            this.unitsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // statisticsToolStripMenuItem
            this.statisticsToolStripMenuItem.Image = global::com.peldenia.PC.VDR.Properties.Resources.sigma;
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            resources.ApplyResources(this.statisticsToolStripMenuItem, "statisticsToolStripMenuItem");
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // seatbeltToolStripMenuItem
            this.seatbeltToolStripMenuItem.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_red;
            this.seatbeltToolStripMenuItem.Name = "seatbeltToolStripMenuItem";
            resources.ApplyResources(this.seatbeltToolStripMenuItem, "seatbeltToolStripMenuItem");
            this.seatbeltToolStripMenuItem.Click += new System.EventHandler(this.seatbeltToolStripMenuItem_Click);
            // rawDataToolStripMenuItem
            this.rawDataToolStripMenuItem.Image = global::com.peldenia.PC.VDR.Properties.Resources.icon123;
            this.rawDataToolStripMenuItem.Name = "rawDataToolStripMenuItem";
            resources.ApplyResources(this.rawDataToolStripMenuItem, "rawDataToolStripMenuItem");
            this.rawDataToolStripMenuItem.Click += new System.EventHandler(this.rawDataToolStripMenuItem_Click);
            // unitsToolStripMenuItem
            this.unitsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.metricToolStripMenuItem});
            this.unitsToolStripMenuItem.Name = "unitsToolStripMenuItem";
            resources.ApplyResources(this.unitsToolStripMenuItem, "unitsToolStripMenuItem");
            // englishToolStripMenuItem
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // metricToolStripMenuItem
            this.metricToolStripMenuItem.Name = "metricToolStripMenuItem";
            resources.ApplyResources(this.metricToolStripMenuItem, "metricToolStripMenuItem");
            this.metricToolStripMenuItem.Click += new System.EventHandler(this.metricToolStripMenuItem_Click);
            // helpToolStripMenuItem
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // aboutToolStripMenuItem
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // lblDepartmentName
            resources.ApplyResources(this.lblDepartmentName, "lblDepartmentName");
            this.lblDepartmentName.Name = "lblDepartmentName";
            // btnZoomIn
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.Name = "btnZoomIn";
            // btnZoomOut
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.Name = "btnZoomOut";
            // cbZoomLevel
            resources.ApplyResources(this.cbZoomLevel, "cbZoomLevel");
            this.cbZoomLevel.Name = "cbZoomLevel";
            // lblFileStartTimeStatic
            resources.ApplyResources(this.lblFileStartTimeStatic, "lblFileStartTimeStatic");
            this.lblFileStartTimeStatic.Name = "lblFileStartTimeStatic";
            // lblFileEndTimeStatic
            resources.ApplyResources(this.lblFileEndTimeStatic, "lblFileEndTimeStatic");
            this.lblFileEndTimeStatic.Name = "lblFileEndTimeStatic";
            // lblFileTotalTimeStatic
            resources.ApplyResources(this.lblFileTotalTimeStatic, "lblFileTotalTimeStatic");
            this.lblFileTotalTimeStatic.Name = "lblFileTotalTimeStatic";
            // lblFileStartTime
            resources.ApplyResources(this.lblFileStartTime, "lblFileStartTime");
            this.lblFileStartTime.Name = "lblFileStartTime";
            // lblFileEndTime
            resources.ApplyResources(this.lblFileEndTime, "lblFileEndTime");
            this.lblFileEndTime.Name = "lblFileEndTime";
            // lblFileTotalTime
            resources.ApplyResources(this.lblFileTotalTime, "lblFileTotalTime");
            this.lblFileTotalTime.Name = "lblFileTotalTime";
            // tabRawData
            this.tabRawData.Controls.Add(this.elementHost1);
            resources.ApplyResources(this.tabRawData, "tabRawData");
            this.tabRawData.Name = "tabRawData";
            this.tabRawData.UseVisualStyleBackColor = true;
            // elementHost1
            resources.ApplyResources(this.elementHost1, "elementHost1");
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Child = null;
            // tabSeatbelts
            this.tabSeatbelts.Controls.Add(this.pnlSeatBelts);
            resources.ApplyResources(this.tabSeatbelts, "tabSeatbelts");
            this.tabSeatbelts.Name = "tabSeatbelts";
            this.tabSeatbelts.UseVisualStyleBackColor = true;
            // pnlSeatBelts
            this.pnlSeatBelts.Controls.Add(this.txtViolationsList);
            this.pnlSeatBelts.Controls.Add(this.gbAlternateSeats);
            this.pnlSeatBelts.Controls.Add(this.gbSeatLegend);
            this.pnlSeatBelts.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.pnlSeatBelts, "pnlSeatBelts");
            this.pnlSeatBelts.Name = "pnlSeatBelts";
            // txtViolationsList
            resources.ApplyResources(this.txtViolationsList, "txtViolationsList");
            this.txtViolationsList.Name = "txtViolationsList";
            // gbAlternateSeats
            this.gbAlternateSeats.Controls.Add(this.txtTruckSeatName13);
            this.gbAlternateSeats.Controls.Add(this.txtTruckSeatName12);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeat13ComplianceTime);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeat12ComplianceTime);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeat13ViolationsCount);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeat12ViolationsCount);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeatName13);
            this.gbAlternateSeats.Controls.Add(this.lblTruckSeatName12);
            this.gbAlternateSeats.Controls.Add(this.picTruckSeat13);
            this.gbAlternateSeats.Controls.Add(this.picTruckSeat12);
            resources.ApplyResources(this.gbAlternateSeats, "gbAlternateSeats");
            this.gbAlternateSeats.Name = "gbAlternateSeats";
            this.gbAlternateSeats.TabStop = false;
            // txtTruckSeatName13
            resources.ApplyResources(this.txtTruckSeatName13, "txtTruckSeatName13");
            this.txtTruckSeatName13.Name = "txtTruckSeatName13";
            this.txtTruckSeatName13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName13.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName12
            resources.ApplyResources(this.txtTruckSeatName12, "txtTruckSeatName12");
            this.txtTruckSeatName12.Name = "txtTruckSeatName12";
            this.txtTruckSeatName12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName12.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // lblTruckSeat13ComplianceTime
            resources.ApplyResources(this.lblTruckSeat13ComplianceTime, "lblTruckSeat13ComplianceTime");
            this.lblTruckSeat13ComplianceTime.Name = "lblTruckSeat13ComplianceTime";
            // lblTruckSeat12ComplianceTime
            resources.ApplyResources(this.lblTruckSeat12ComplianceTime, "lblTruckSeat12ComplianceTime");
            this.lblTruckSeat12ComplianceTime.Name = "lblTruckSeat12ComplianceTime";
            // lblTruckSeat13ViolationsCount
            resources.ApplyResources(this.lblTruckSeat13ViolationsCount, "lblTruckSeat13ViolationsCount");
            this.lblTruckSeat13ViolationsCount.Name = "lblTruckSeat13ViolationsCount";
            // lblTruckSeat12ViolationsCount
            resources.ApplyResources(this.lblTruckSeat12ViolationsCount, "lblTruckSeat12ViolationsCount");
            this.lblTruckSeat12ViolationsCount.Name = "lblTruckSeat12ViolationsCount";
            // lblTruckSeatName13
            resources.ApplyResources(this.lblTruckSeatName13, "lblTruckSeatName13");
            this.lblTruckSeatName13.Name = "lblTruckSeatName13";
            this.lblTruckSeatName13.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName12
            resources.ApplyResources(this.lblTruckSeatName12, "lblTruckSeatName12");
            this.lblTruckSeatName12.Name = "lblTruckSeatName12";
            this.lblTruckSeatName12.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // picTruckSeat13
            this.picTruckSeat13.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat13, "picTruckSeat13");
            this.picTruckSeat13.Name = "picTruckSeat13";
            this.picTruckSeat13.TabStop = false;
            // picTruckSeat12
            this.picTruckSeat12.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat12, "picTruckSeat12");
            this.picTruckSeat12.Name = "picTruckSeat12";
            this.picTruckSeat12.TabStop = false;
            // gbSeatLegend
            this.gbSeatLegend.Controls.Add(this.lblSeatNotInstalled);
            this.gbSeatLegend.Controls.Add(this.pictureBox6);
            this.gbSeatLegend.Controls.Add(this.picSeatUnoccupied);
            this.gbSeatLegend.Controls.Add(this.lblSeatUnoccupied);
            this.gbSeatLegend.Controls.Add(this.picSeatbeltViolation);
            this.gbSeatLegend.Controls.Add(this.lblSeatbeltViolation);
            this.gbSeatLegend.Controls.Add(this.picSeatbeltOK);
            this.gbSeatLegend.Controls.Add(this.lblSeatbeltOK);
            resources.ApplyResources(this.gbSeatLegend, "gbSeatLegend");
            this.gbSeatLegend.Name = "gbSeatLegend";
            this.gbSeatLegend.TabStop = false;
            // lblSeatNotInstalled
            resources.ApplyResources(this.lblSeatNotInstalled, "lblSeatNotInstalled");
            this.lblSeatNotInstalled.Name = "lblSeatNotInstalled";
            // pictureBox6
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_gray;
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // picSeatUnoccupied
            resources.ApplyResources(this.picSeatUnoccupied, "picSeatUnoccupied");
            this.picSeatUnoccupied.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            this.picSeatUnoccupied.Name = "picSeatUnoccupied";
            this.picSeatUnoccupied.TabStop = false;
            // lblSeatUnoccupied
            resources.ApplyResources(this.lblSeatUnoccupied, "lblSeatUnoccupied");
            this.lblSeatUnoccupied.Name = "lblSeatUnoccupied";
            // picSeatbeltViolation
            resources.ApplyResources(this.picSeatbeltViolation, "picSeatbeltViolation");
            this.picSeatbeltViolation.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_red;
            this.picSeatbeltViolation.Name = "picSeatbeltViolation";
            this.picSeatbeltViolation.TabStop = false;
            // lblSeatbeltViolation
            resources.ApplyResources(this.lblSeatbeltViolation, "lblSeatbeltViolation");
            this.lblSeatbeltViolation.Name = "lblSeatbeltViolation";
            // picSeatbeltOK
            resources.ApplyResources(this.picSeatbeltOK, "picSeatbeltOK");
            this.picSeatbeltOK.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_green;
            this.picSeatbeltOK.Name = "picSeatbeltOK";
            this.picSeatbeltOK.TabStop = false;
            // lblSeatbeltOK
            resources.ApplyResources(this.lblSeatbeltOK, "lblSeatbeltOK");
            this.lblSeatbeltOK.Name = "lblSeatbeltOK";
            // groupBox1
            this.groupBox1.Controls.Add(this.txtTruckSeatName11);
            this.groupBox1.Controls.Add(this.txtTruckSeatName10);
            this.groupBox1.Controls.Add(this.txtTruckSeatName09);
            this.groupBox1.Controls.Add(this.txtTruckSeatName08);
            this.groupBox1.Controls.Add(this.txtTruckSeatName07);
            this.groupBox1.Controls.Add(this.txtTruckSeatName06);
            this.groupBox1.Controls.Add(this.txtTruckSeatName05);
            this.groupBox1.Controls.Add(this.txtTruckSeatName04);
            this.groupBox1.Controls.Add(this.txtTruckSeatName03);
            this.groupBox1.Controls.Add(this.txtTruckSeatName02);
            this.groupBox1.Controls.Add(this.txtTruckSeatName01);
            this.groupBox1.Controls.Add(this.txtTruckSeatName00);
            this.groupBox1.Controls.Add(this.lblTruckSeat07ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat02ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat08ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat03ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat09ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat04ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat10ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat05ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat11ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat06ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat01ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeat00ViolationsCount);
            this.groupBox1.Controls.Add(this.lblTruckSeatName11);
            this.groupBox1.Controls.Add(this.lblTruckSeatName10);
            this.groupBox1.Controls.Add(this.lblTruckSeatName09);
            this.groupBox1.Controls.Add(this.lblTruckSeatName08);
            this.groupBox1.Controls.Add(this.lblTruckSeatName07);
            this.groupBox1.Controls.Add(this.lblTruckSeatName06);
            this.groupBox1.Controls.Add(this.lblTruckSeatName05);
            this.groupBox1.Controls.Add(this.lblTruckSeatName04);
            this.groupBox1.Controls.Add(this.lblTruckSeatName03);
            this.groupBox1.Controls.Add(this.lblTruckSeatName02);
            this.groupBox1.Controls.Add(this.lblTruckSeatName01);
            this.groupBox1.Controls.Add(this.lblTruckSeatName00);
            this.groupBox1.Controls.Add(this.lblTruckSeat11ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat10ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat09ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat08ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat07ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat06ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat05ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat04ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat03ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat02ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat01ComplianceTime);
            this.groupBox1.Controls.Add(this.lblTruckSeat00ComplianceTime);
            this.groupBox1.Controls.Add(this.picTruckSeat00);
            this.groupBox1.Controls.Add(this.picTruckSeat01);
            this.groupBox1.Controls.Add(this.lblOccupantRestraintStatusHeading);
            this.groupBox1.Controls.Add(this.picTruckSeat05);
            this.groupBox1.Controls.Add(this.picTruckSeat11);
            this.groupBox1.Controls.Add(this.picTruckSeat10);
            this.groupBox1.Controls.Add(this.picTruckSeat09);
            this.groupBox1.Controls.Add(this.picTruckSeat08);
            this.groupBox1.Controls.Add(this.picTruckSeat07);
            this.groupBox1.Controls.Add(this.picTruckSeat06);
            this.groupBox1.Controls.Add(this.picTruckSeat02);
            this.groupBox1.Controls.Add(this.picTruckSeat04);
            this.groupBox1.Controls.Add(this.picTruckSeat03);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // txtTruckSeatName11
            resources.ApplyResources(this.txtTruckSeatName11, "txtTruckSeatName11");
            this.txtTruckSeatName11.Name = "txtTruckSeatName11";
            this.txtTruckSeatName11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName11.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName10
            resources.ApplyResources(this.txtTruckSeatName10, "txtTruckSeatName10");
            this.txtTruckSeatName10.Name = "txtTruckSeatName10";
            this.txtTruckSeatName10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName10.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName09
            resources.ApplyResources(this.txtTruckSeatName09, "txtTruckSeatName09");
            this.txtTruckSeatName09.Name = "txtTruckSeatName09";
            this.txtTruckSeatName09.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName09.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName08
            resources.ApplyResources(this.txtTruckSeatName08, "txtTruckSeatName08");
            this.txtTruckSeatName08.Name = "txtTruckSeatName08";
            this.txtTruckSeatName08.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName08.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName07
            resources.ApplyResources(this.txtTruckSeatName07, "txtTruckSeatName07");
            this.txtTruckSeatName07.Name = "txtTruckSeatName07";
            this.txtTruckSeatName07.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName07.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName06
            resources.ApplyResources(this.txtTruckSeatName06, "txtTruckSeatName06");
            this.txtTruckSeatName06.Name = "txtTruckSeatName06";
            this.txtTruckSeatName06.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName06.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName05
            resources.ApplyResources(this.txtTruckSeatName05, "txtTruckSeatName05");
            this.txtTruckSeatName05.Name = "txtTruckSeatName05";
            this.txtTruckSeatName05.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName05.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName04
            resources.ApplyResources(this.txtTruckSeatName04, "txtTruckSeatName04");
            this.txtTruckSeatName04.Name = "txtTruckSeatName04";
            this.txtTruckSeatName04.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName04.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName03
            resources.ApplyResources(this.txtTruckSeatName03, "txtTruckSeatName03");
            this.txtTruckSeatName03.Name = "txtTruckSeatName03";
            this.txtTruckSeatName03.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName03.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName02
            resources.ApplyResources(this.txtTruckSeatName02, "txtTruckSeatName02");
            this.txtTruckSeatName02.Name = "txtTruckSeatName02";
            this.txtTruckSeatName02.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName02.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName01
            resources.ApplyResources(this.txtTruckSeatName01, "txtTruckSeatName01");
            this.txtTruckSeatName01.Name = "txtTruckSeatName01";
            this.txtTruckSeatName01.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName01.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // txtTruckSeatName00
            resources.ApplyResources(this.txtTruckSeatName00, "txtTruckSeatName00");
            this.txtTruckSeatName00.Name = "txtTruckSeatName00";
            this.txtTruckSeatName00.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTruckSeatName_KeyDown);
            this.txtTruckSeatName00.Leave += new System.EventHandler(this.txtTruckSeatName_Leave);
            // lblTruckSeat07ViolationsCount
            resources.ApplyResources(this.lblTruckSeat07ViolationsCount, "lblTruckSeat07ViolationsCount");
            this.lblTruckSeat07ViolationsCount.Name = "lblTruckSeat07ViolationsCount";
            // lblTruckSeat02ViolationsCount
            resources.ApplyResources(this.lblTruckSeat02ViolationsCount, "lblTruckSeat02ViolationsCount");
            this.lblTruckSeat02ViolationsCount.Name = "lblTruckSeat02ViolationsCount";
            // lblTruckSeat08ViolationsCount
            resources.ApplyResources(this.lblTruckSeat08ViolationsCount, "lblTruckSeat08ViolationsCount");
            this.lblTruckSeat08ViolationsCount.Name = "lblTruckSeat08ViolationsCount";
            // lblTruckSeat03ViolationsCount
            resources.ApplyResources(this.lblTruckSeat03ViolationsCount, "lblTruckSeat03ViolationsCount");
            this.lblTruckSeat03ViolationsCount.Name = "lblTruckSeat03ViolationsCount";
            // lblTruckSeat09ViolationsCount
            resources.ApplyResources(this.lblTruckSeat09ViolationsCount, "lblTruckSeat09ViolationsCount");
            this.lblTruckSeat09ViolationsCount.Name = "lblTruckSeat09ViolationsCount";
            // lblTruckSeat04ViolationsCount
            resources.ApplyResources(this.lblTruckSeat04ViolationsCount, "lblTruckSeat04ViolationsCount");
            this.lblTruckSeat04ViolationsCount.Name = "lblTruckSeat04ViolationsCount";
            // lblTruckSeat10ViolationsCount
            resources.ApplyResources(this.lblTruckSeat10ViolationsCount, "lblTruckSeat10ViolationsCount");
            this.lblTruckSeat10ViolationsCount.Name = "lblTruckSeat10ViolationsCount";
            // lblTruckSeat05ViolationsCount
            resources.ApplyResources(this.lblTruckSeat05ViolationsCount, "lblTruckSeat05ViolationsCount");
            this.lblTruckSeat05ViolationsCount.Name = "lblTruckSeat05ViolationsCount";
            // lblTruckSeat11ViolationsCount
            resources.ApplyResources(this.lblTruckSeat11ViolationsCount, "lblTruckSeat11ViolationsCount");
            this.lblTruckSeat11ViolationsCount.Name = "lblTruckSeat11ViolationsCount";
            // lblTruckSeat06ViolationsCount
            resources.ApplyResources(this.lblTruckSeat06ViolationsCount, "lblTruckSeat06ViolationsCount");
            this.lblTruckSeat06ViolationsCount.Name = "lblTruckSeat06ViolationsCount";
            // lblTruckSeat01ViolationsCount
            resources.ApplyResources(this.lblTruckSeat01ViolationsCount, "lblTruckSeat01ViolationsCount");
            this.lblTruckSeat01ViolationsCount.Name = "lblTruckSeat01ViolationsCount";
            // lblTruckSeat00ViolationsCount
            resources.ApplyResources(this.lblTruckSeat00ViolationsCount, "lblTruckSeat00ViolationsCount");
            this.lblTruckSeat00ViolationsCount.Name = "lblTruckSeat00ViolationsCount";
            // lblTruckSeatName11
            resources.ApplyResources(this.lblTruckSeatName11, "lblTruckSeatName11");
            this.lblTruckSeatName11.Name = "lblTruckSeatName11";
            this.lblTruckSeatName11.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName10
            resources.ApplyResources(this.lblTruckSeatName10, "lblTruckSeatName10");
            this.lblTruckSeatName10.Name = "lblTruckSeatName10";
            this.lblTruckSeatName10.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName09
            resources.ApplyResources(this.lblTruckSeatName09, "lblTruckSeatName09");
            this.lblTruckSeatName09.Name = "lblTruckSeatName09";
            this.lblTruckSeatName09.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName08
            resources.ApplyResources(this.lblTruckSeatName08, "lblTruckSeatName08");
            this.lblTruckSeatName08.Name = "lblTruckSeatName08";
            this.lblTruckSeatName08.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName07
            resources.ApplyResources(this.lblTruckSeatName07, "lblTruckSeatName07");
            this.lblTruckSeatName07.Name = "lblTruckSeatName07";
            this.lblTruckSeatName07.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName06
            resources.ApplyResources(this.lblTruckSeatName06, "lblTruckSeatName06");
            this.lblTruckSeatName06.Name = "lblTruckSeatName06";
            this.lblTruckSeatName06.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName05
            resources.ApplyResources(this.lblTruckSeatName05, "lblTruckSeatName05");
            this.lblTruckSeatName05.Name = "lblTruckSeatName05";
            this.lblTruckSeatName05.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName04
            resources.ApplyResources(this.lblTruckSeatName04, "lblTruckSeatName04");
            this.lblTruckSeatName04.Name = "lblTruckSeatName04";
            this.lblTruckSeatName04.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName03
            resources.ApplyResources(this.lblTruckSeatName03, "lblTruckSeatName03");
            this.lblTruckSeatName03.Name = "lblTruckSeatName03";
            this.lblTruckSeatName03.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName02
            resources.ApplyResources(this.lblTruckSeatName02, "lblTruckSeatName02");
            this.lblTruckSeatName02.Name = "lblTruckSeatName02";
            this.lblTruckSeatName02.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName01
            resources.ApplyResources(this.lblTruckSeatName01, "lblTruckSeatName01");
            this.lblTruckSeatName01.Name = "lblTruckSeatName01";
            this.lblTruckSeatName01.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeatName00
            resources.ApplyResources(this.lblTruckSeatName00, "lblTruckSeatName00");
            this.lblTruckSeatName00.Name = "lblTruckSeatName00";
            this.lblTruckSeatName00.DoubleClick += new System.EventHandler(this.lblTruckSeatName_DoubleClick);
            // lblTruckSeat11ComplianceTime
            resources.ApplyResources(this.lblTruckSeat11ComplianceTime, "lblTruckSeat11ComplianceTime");
            this.lblTruckSeat11ComplianceTime.Name = "lblTruckSeat11ComplianceTime";
            // lblTruckSeat10ComplianceTime
            resources.ApplyResources(this.lblTruckSeat10ComplianceTime, "lblTruckSeat10ComplianceTime");
            this.lblTruckSeat10ComplianceTime.Name = "lblTruckSeat10ComplianceTime";
            // lblTruckSeat09ComplianceTime
            resources.ApplyResources(this.lblTruckSeat09ComplianceTime, "lblTruckSeat09ComplianceTime");
            this.lblTruckSeat09ComplianceTime.Name = "lblTruckSeat09ComplianceTime";
            // lblTruckSeat08ComplianceTime
            resources.ApplyResources(this.lblTruckSeat08ComplianceTime, "lblTruckSeat08ComplianceTime");
            this.lblTruckSeat08ComplianceTime.Name = "lblTruckSeat08ComplianceTime";
            // lblTruckSeat07ComplianceTime
            resources.ApplyResources(this.lblTruckSeat07ComplianceTime, "lblTruckSeat07ComplianceTime");
            this.lblTruckSeat07ComplianceTime.Name = "lblTruckSeat07ComplianceTime";
            // lblTruckSeat06ComplianceTime
            resources.ApplyResources(this.lblTruckSeat06ComplianceTime, "lblTruckSeat06ComplianceTime");
            this.lblTruckSeat06ComplianceTime.Name = "lblTruckSeat06ComplianceTime";
            // lblTruckSeat05ComplianceTime
            resources.ApplyResources(this.lblTruckSeat05ComplianceTime, "lblTruckSeat05ComplianceTime");
            this.lblTruckSeat05ComplianceTime.Name = "lblTruckSeat05ComplianceTime";
            // lblTruckSeat04ComplianceTime
            resources.ApplyResources(this.lblTruckSeat04ComplianceTime, "lblTruckSeat04ComplianceTime");
            this.lblTruckSeat04ComplianceTime.Name = "lblTruckSeat04ComplianceTime";
            // lblTruckSeat03ComplianceTime
            resources.ApplyResources(this.lblTruckSeat03ComplianceTime, "lblTruckSeat03ComplianceTime");
            this.lblTruckSeat03ComplianceTime.Name = "lblTruckSeat03ComplianceTime";
            // lblTruckSeat02ComplianceTime
            resources.ApplyResources(this.lblTruckSeat02ComplianceTime, "lblTruckSeat02ComplianceTime");
            this.lblTruckSeat02ComplianceTime.Name = "lblTruckSeat02ComplianceTime";
            // lblTruckSeat01ComplianceTime
            resources.ApplyResources(this.lblTruckSeat01ComplianceTime, "lblTruckSeat01ComplianceTime");
            this.lblTruckSeat01ComplianceTime.Name = "lblTruckSeat01ComplianceTime";
            // lblTruckSeat00ComplianceTime
            resources.ApplyResources(this.lblTruckSeat00ComplianceTime, "lblTruckSeat00ComplianceTime");
            this.lblTruckSeat00ComplianceTime.Name = "lblTruckSeat00ComplianceTime";
            // picTruckSeat00
            this.picTruckSeat00.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat00, "picTruckSeat00");
            this.picTruckSeat00.Name = "picTruckSeat00";
            this.picTruckSeat00.TabStop = false;
            // picTruckSeat01
            this.picTruckSeat01.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat01, "picTruckSeat01");
            this.picTruckSeat01.Name = "picTruckSeat01";
            this.picTruckSeat01.TabStop = false;
            // lblOccupantRestraintStatusHeading
            resources.ApplyResources(this.lblOccupantRestraintStatusHeading, "lblOccupantRestraintStatusHeading");
            this.lblOccupantRestraintStatusHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOccupantRestraintStatusHeading.Name = "lblOccupantRestraintStatusHeading";
            // picTruckSeat05
            this.picTruckSeat05.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat05, "picTruckSeat05");
            this.picTruckSeat05.Name = "picTruckSeat05";
            this.picTruckSeat05.TabStop = false;
            // picTruckSeat11
            this.picTruckSeat11.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat11, "picTruckSeat11");
            this.picTruckSeat11.Name = "picTruckSeat11";
            this.picTruckSeat11.TabStop = false;
            // picTruckSeat10
            this.picTruckSeat10.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat10, "picTruckSeat10");
            this.picTruckSeat10.Name = "picTruckSeat10";
            this.picTruckSeat10.TabStop = false;
            // picTruckSeat09
            this.picTruckSeat09.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat09, "picTruckSeat09");
            this.picTruckSeat09.Name = "picTruckSeat09";
            this.picTruckSeat09.TabStop = false;
            // picTruckSeat08
            this.picTruckSeat08.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat08, "picTruckSeat08");
            this.picTruckSeat08.Name = "picTruckSeat08";
            this.picTruckSeat08.TabStop = false;
            // picTruckSeat07
            this.picTruckSeat07.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat07, "picTruckSeat07");
            this.picTruckSeat07.Name = "picTruckSeat07";
            this.picTruckSeat07.TabStop = false;
            // picTruckSeat06
            this.picTruckSeat06.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat06, "picTruckSeat06");
            this.picTruckSeat06.Name = "picTruckSeat06";
            this.picTruckSeat06.TabStop = false;
            // picTruckSeat02
            this.picTruckSeat02.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat02, "picTruckSeat02");
            this.picTruckSeat02.Name = "picTruckSeat02";
            this.picTruckSeat02.TabStop = false;
            // picTruckSeat04
            this.picTruckSeat04.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat04, "picTruckSeat04");
            this.picTruckSeat04.Name = "picTruckSeat04";
            this.picTruckSeat04.TabStop = false;
            // picTruckSeat03
            this.picTruckSeat03.Image = global::com.peldenia.PC.VDR.Properties.Resources.seatbelt_black;
            resources.ApplyResources(this.picTruckSeat03, "picTruckSeat03");
            this.picTruckSeat03.Name = "picTruckSeat03";
            this.picTruckSeat03.TabStop = false;
            // tabGroupMainScreens
            resources.ApplyResources(this.tabGroupMainScreens, "tabGroupMainScreens");
            this.tabGroupMainScreens.Controls.Add(this.tabSummary);
            this.tabGroupMainScreens.Controls.Add(this.tabSeatbelts);
            this.tabGroupMainScreens.Controls.Add(this.tabRawData);
            this.tabGroupMainScreens.Name = "tabGroupMainScreens";
            this.tabGroupMainScreens.SelectedIndex = 0;
            // tabSummary
            this.tabSummary.Controls.Add(this.pnlNoStatsWarning);
            this.tabSummary.Controls.Add(this.groupBox2);
            this.tabSummary.Controls.Add(this.gbStatsTruckPerformance);
            this.tabSummary.Controls.Add(this.gbStatsExcessiveDriving);
            this.tabSummary.Controls.Add(this.gbStatsStages);
            this.tabSummary.Controls.Add(this.gbStatsElapsedTime);
            this.tabSummary.Controls.Add(this.gbStatsSpeed);
            resources.ApplyResources(this.tabSummary, "tabSummary");
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.UseVisualStyleBackColor = true;
            // pnlNoStatsWarning
            this.pnlNoStatsWarning.BackColor = System.Drawing.SystemColors.Info;
            this.pnlNoStatsWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlNoStatsWarning.Controls.Add(this.textBox2);
            this.pnlNoStatsWarning.Controls.Add(this.textBox1);
            resources.ApplyResources(this.pnlNoStatsWarning, "pnlNoStatsWarning");
            this.pnlNoStatsWarning.Name = "pnlNoStatsWarning";
            // textBox2
            this.textBox2.BackColor = System.Drawing.SystemColors.Info;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.ForeColor = System.Drawing.Color.Red;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            // textBox1
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // groupBox2
            this.groupBox2.Controls.Add(this.lblStatsSeatbeltsNonEmergTravel);
            this.groupBox2.Controls.Add(this.lblStatsSeatbeltsMusteringDispatch);
            this.groupBox2.Controls.Add(this.label43);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.label45);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // lblStatsSeatbeltsNonEmergTravel
            resources.ApplyResources(this.lblStatsSeatbeltsNonEmergTravel, "lblStatsSeatbeltsNonEmergTravel");
            this.lblStatsSeatbeltsNonEmergTravel.Name = "lblStatsSeatbeltsNonEmergTravel";
            // lblStatsSeatbeltsMusteringDispatch
            resources.ApplyResources(this.lblStatsSeatbeltsMusteringDispatch, "lblStatsSeatbeltsMusteringDispatch");
            this.lblStatsSeatbeltsMusteringDispatch.Name = "lblStatsSeatbeltsMusteringDispatch";
            // label43
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // label44
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // label45
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // gbStatsTruckPerformance
            this.gbStatsTruckPerformance.Controls.Add(this.tblTruckPerformance);
            resources.ApplyResources(this.gbStatsTruckPerformance, "gbStatsTruckPerformance");
            this.gbStatsTruckPerformance.Name = "gbStatsTruckPerformance";
            this.gbStatsTruckPerformance.TabStop = false;
            // tblTruckPerformance
            resources.ApplyResources(this.tblTruckPerformance, "tblTruckPerformance");
            this.tblTruckPerformance.Controls.Add(this.label92, 0, 0);
            this.tblTruckPerformance.Controls.Add(this.label95, 0, 1);
            this.tblTruckPerformance.Controls.Add(this.lblStatsTruckPerformanceMaxRPM, 1, 0);
            this.tblTruckPerformance.Controls.Add(this.lblStatsTruckPerformanceAvgIdleRPM, 1, 1);
            this.tblTruckPerformance.Controls.Add(this.label38, 0, 2);
            this.tblTruckPerformance.Controls.Add(this.lblStatsTruckPerformanceMaxThrottlePos, 1, 2);
            this.tblTruckPerformance.Name = "tblTruckPerformance";
            // label92
            resources.ApplyResources(this.label92, "label92");
            this.label92.Name = "label92";
            // label95
            resources.ApplyResources(this.label95, "label95");
            this.label95.Name = "label95";
            // lblStatsTruckPerformanceMaxRPM
            resources.ApplyResources(this.lblStatsTruckPerformanceMaxRPM, "lblStatsTruckPerformanceMaxRPM");
            this.lblStatsTruckPerformanceMaxRPM.Name = "lblStatsTruckPerformanceMaxRPM";
            // lblStatsTruckPerformanceAvgIdleRPM
            resources.ApplyResources(this.lblStatsTruckPerformanceAvgIdleRPM, "lblStatsTruckPerformanceAvgIdleRPM");
            this.lblStatsTruckPerformanceAvgIdleRPM.Name = "lblStatsTruckPerformanceAvgIdleRPM";
            // label38
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // lblStatsTruckPerformanceMaxThrottlePos
            resources.ApplyResources(this.lblStatsTruckPerformanceMaxThrottlePos, "lblStatsTruckPerformanceMaxThrottlePos");
            this.lblStatsTruckPerformanceMaxThrottlePos.Name = "lblStatsTruckPerformanceMaxThrottlePos";
            // gbStatsExcessiveDriving
            this.gbStatsExcessiveDriving.Controls.Add(this.tblStatsExcessiveDriving);
            resources.ApplyResources(this.gbStatsExcessiveDriving, "gbStatsExcessiveDriving");
            this.gbStatsExcessiveDriving.Name = "gbStatsExcessiveDriving";
            this.gbStatsExcessiveDriving.TabStop = false;
            // tblStatsExcessiveDriving
            resources.ApplyResources(this.tblStatsExcessiveDriving, "tblStatsExcessiveDriving");
            this.tblStatsExcessiveDriving.Controls.Add(this.lblStatsExtremeBraking, 1, 3);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblExtremeBrakingTitle, 0, 3);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblExtremeAccelerationsTitle, 0, 1);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblStatsExtremeAccelerations, 1, 1);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblStatsHardBraking, 1, 2);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblStatsHardAccelerations, 1, 0);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblHardBrakingTitle, 0, 2);
            this.tblStatsExcessiveDriving.Controls.Add(this.lblHardAccelerationsTitle, 0, 0);
            this.tblStatsExcessiveDriving.Name = "tblStatsExcessiveDriving";
            // lblStatsExtremeBraking
            resources.ApplyResources(this.lblStatsExtremeBraking, "lblStatsExtremeBraking");
            this.lblStatsExtremeBraking.Name = "lblStatsExtremeBraking";
            // lblExtremeBrakingTitle
            resources.ApplyResources(this.lblExtremeBrakingTitle, "lblExtremeBrakingTitle");
            this.lblExtremeBrakingTitle.Name = "lblExtremeBrakingTitle";
            // lblExtremeAccelerationsTitle
            resources.ApplyResources(this.lblExtremeAccelerationsTitle, "lblExtremeAccelerationsTitle");
            this.lblExtremeAccelerationsTitle.Name = "lblExtremeAccelerationsTitle";
            // lblStatsExtremeAccelerations
            resources.ApplyResources(this.lblStatsExtremeAccelerations, "lblStatsExtremeAccelerations");
            this.lblStatsExtremeAccelerations.Name = "lblStatsExtremeAccelerations";
            // lblStatsHardBraking
            resources.ApplyResources(this.lblStatsHardBraking, "lblStatsHardBraking");
            this.lblStatsHardBraking.Name = "lblStatsHardBraking";
            // lblStatsHardAccelerations
            resources.ApplyResources(this.lblStatsHardAccelerations, "lblStatsHardAccelerations");
            this.lblStatsHardAccelerations.Name = "lblStatsHardAccelerations";
            // lblHardBrakingTitle
            resources.ApplyResources(this.lblHardBrakingTitle, "lblHardBrakingTitle");
            this.lblHardBrakingTitle.Name = "lblHardBrakingTitle";
            // lblHardAccelerationsTitle
            resources.ApplyResources(this.lblHardAccelerationsTitle, "lblHardAccelerationsTitle");
            this.lblHardAccelerationsTitle.Name = "lblHardAccelerationsTitle";
            // gbStatsStages
            this.gbStatsStages.Controls.Add(this.tblStatsStages);
            resources.ApplyResources(this.gbStatsStages, "gbStatsStages");
            this.gbStatsStages.Name = "gbStatsStages";
            this.gbStatsStages.TabStop = false;
            // tblStatsStages
            resources.ApplyResources(this.tblStatsStages, "tblStatsStages");
            this.tblStatsStages.Controls.Add(this.label48, 0, 4);
            this.tblStatsStages.Controls.Add(this.lblStatsStagesTravel, 1, 4);
            this.tblStatsStages.Controls.Add(this.label53, 0, 3);
            this.tblStatsStages.Controls.Add(this.lblStatsStagesOnScene, 1, 3);
            this.tblStatsStages.Controls.Add(this.label51, 0, 2);
            this.tblStatsStages.Controls.Add(this.lblStatsStagesDispatch, 1, 2);
            this.tblStatsStages.Controls.Add(this.label47, 0, 1);
            this.tblStatsStages.Controls.Add(this.lblStatsStagesParked, 1, 1);
            this.tblStatsStages.Controls.Add(this.lblStatsStagesTotalTrips, 1, 0);
            this.tblStatsStages.Controls.Add(this.label46, 0, 0);
            this.tblStatsStages.Name = "tblStatsStages";
            // label48
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // lblStatsStagesTravel
            resources.ApplyResources(this.lblStatsStagesTravel, "lblStatsStagesTravel");
            this.lblStatsStagesTravel.Name = "lblStatsStagesTravel";
            // label53
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // lblStatsStagesOnScene
            resources.ApplyResources(this.lblStatsStagesOnScene, "lblStatsStagesOnScene");
            this.lblStatsStagesOnScene.Name = "lblStatsStagesOnScene";
            // label51
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // lblStatsStagesDispatch
            resources.ApplyResources(this.lblStatsStagesDispatch, "lblStatsStagesDispatch");
            this.lblStatsStagesDispatch.Name = "lblStatsStagesDispatch";
            // label47
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // lblStatsStagesParked
            resources.ApplyResources(this.lblStatsStagesParked, "lblStatsStagesParked");
            this.lblStatsStagesParked.Name = "lblStatsStagesParked";
            // lblStatsStagesTotalTrips
            resources.ApplyResources(this.lblStatsStagesTotalTrips, "lblStatsStagesTotalTrips");
            this.lblStatsStagesTotalTrips.Name = "lblStatsStagesTotalTrips";
            // label46
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // gbStatsElapsedTime
            this.gbStatsElapsedTime.Controls.Add(this.label91);
            this.gbStatsElapsedTime.Controls.Add(this.tblElapsedTimeStages);
            this.gbStatsElapsedTime.Controls.Add(this.label78);
            this.gbStatsElapsedTime.Controls.Add(this.tblStatsElapsedTime);
            resources.ApplyResources(this.gbStatsElapsedTime, "gbStatsElapsedTime");
            this.gbStatsElapsedTime.Name = "gbStatsElapsedTime";
            this.gbStatsElapsedTime.TabStop = false;
            // label91
            resources.ApplyResources(this.label91, "label91");
            this.label91.Name = "label91";
            // tblElapsedTimeStages
            resources.ApplyResources(this.tblElapsedTimeStages, "tblElapsedTimeStages");
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeNonEmergTravelAvgTrip, 2, 3);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeNonEmergTravel, 1, 3);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeOnSceneAvgTrip, 2, 2);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeOnScene, 1, 2);
            this.tblElapsedTimeStages.Controls.Add(this.label101, 0, 3);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeParkedAvgTrip, 2, 0);
            this.tblElapsedTimeStages.Controls.Add(this.label93, 0, 0);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeParked, 1, 0);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeDispatch, 1, 1);
            this.tblElapsedTimeStages.Controls.Add(this.lblStatsElapsedTimeDispatchAvgTrip, 2, 1);
            this.tblElapsedTimeStages.Controls.Add(this.label99, 0, 1);
            this.tblElapsedTimeStages.Controls.Add(this.label100, 0, 2);
            this.tblElapsedTimeStages.Name = "tblElapsedTimeStages";
            // lblStatsElapsedTimeNonEmergTravelAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeNonEmergTravelAvgTrip, "lblStatsElapsedTimeNonEmergTravelAvgTrip");
            this.lblStatsElapsedTimeNonEmergTravelAvgTrip.Name = "lblStatsElapsedTimeNonEmergTravelAvgTrip";
            // lblStatsElapsedTimeNonEmergTravel
            resources.ApplyResources(this.lblStatsElapsedTimeNonEmergTravel, "lblStatsElapsedTimeNonEmergTravel");
            this.lblStatsElapsedTimeNonEmergTravel.Name = "lblStatsElapsedTimeNonEmergTravel";
            // lblStatsElapsedTimeOnSceneAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeOnSceneAvgTrip, "lblStatsElapsedTimeOnSceneAvgTrip");
            this.lblStatsElapsedTimeOnSceneAvgTrip.Name = "lblStatsElapsedTimeOnSceneAvgTrip";
            // lblStatsElapsedTimeOnScene
            resources.ApplyResources(this.lblStatsElapsedTimeOnScene, "lblStatsElapsedTimeOnScene");
            this.lblStatsElapsedTimeOnScene.Name = "lblStatsElapsedTimeOnScene";
            // label101
            resources.ApplyResources(this.label101, "label101");
            this.label101.Name = "label101";
            // lblStatsElapsedTimeParkedAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeParkedAvgTrip, "lblStatsElapsedTimeParkedAvgTrip");
            this.lblStatsElapsedTimeParkedAvgTrip.Name = "lblStatsElapsedTimeParkedAvgTrip";
            // label93
            resources.ApplyResources(this.label93, "label93");
            this.label93.Name = "label93";
            // lblStatsElapsedTimeParked
            resources.ApplyResources(this.lblStatsElapsedTimeParked, "lblStatsElapsedTimeParked");
            this.lblStatsElapsedTimeParked.Name = "lblStatsElapsedTimeParked";
            // lblStatsElapsedTimeDispatch
            resources.ApplyResources(this.lblStatsElapsedTimeDispatch, "lblStatsElapsedTimeDispatch");
            this.lblStatsElapsedTimeDispatch.Name = "lblStatsElapsedTimeDispatch";
            // lblStatsElapsedTimeDispatchAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeDispatchAvgTrip, "lblStatsElapsedTimeDispatchAvgTrip");
            this.lblStatsElapsedTimeDispatchAvgTrip.Name = "lblStatsElapsedTimeDispatchAvgTrip";
            // label99
            resources.ApplyResources(this.label99, "label99");
            this.label99.Name = "label99";
            // label100
            resources.ApplyResources(this.label100, "label100");
            this.label100.Name = "label100";
            // label78
            resources.ApplyResources(this.label78, "label78");
            this.label78.Name = "label78";
            // tblStatsElapsedTime
            resources.ApplyResources(this.tblStatsElapsedTime, "tblStatsElapsedTime");
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeTotalAvgTrip, 2, 0);
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeMovingAvgTrip, 2, 1);
            this.tblStatsElapsedTime.Controls.Add(this.label81, 0, 0);
            this.tblStatsElapsedTime.Controls.Add(this.label82, 0, 1);
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeTotal, 1, 0);
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeMoving, 1, 1);
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeStopped, 1, 2);
            this.tblStatsElapsedTime.Controls.Add(this.lblStatsElapsedTimeStoppedAvgTrip, 2, 2);
            this.tblStatsElapsedTime.Controls.Add(this.label80, 0, 2);
            this.tblStatsElapsedTime.Name = "tblStatsElapsedTime";
            // lblStatsElapsedTimeTotalAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeTotalAvgTrip, "lblStatsElapsedTimeTotalAvgTrip");
            this.lblStatsElapsedTimeTotalAvgTrip.Name = "lblStatsElapsedTimeTotalAvgTrip";
            // lblStatsElapsedTimeMovingAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeMovingAvgTrip, "lblStatsElapsedTimeMovingAvgTrip");
            this.lblStatsElapsedTimeMovingAvgTrip.Name = "lblStatsElapsedTimeMovingAvgTrip";
            // label81
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            // label82
            resources.ApplyResources(this.label82, "label82");
            this.label82.Name = "label82";
            // lblStatsElapsedTimeTotal
            resources.ApplyResources(this.lblStatsElapsedTimeTotal, "lblStatsElapsedTimeTotal");
            this.lblStatsElapsedTimeTotal.Name = "lblStatsElapsedTimeTotal";
            // lblStatsElapsedTimeMoving
            resources.ApplyResources(this.lblStatsElapsedTimeMoving, "lblStatsElapsedTimeMoving");
            this.lblStatsElapsedTimeMoving.Name = "lblStatsElapsedTimeMoving";
            // lblStatsElapsedTimeStopped
            resources.ApplyResources(this.lblStatsElapsedTimeStopped, "lblStatsElapsedTimeStopped");
            this.lblStatsElapsedTimeStopped.Name = "lblStatsElapsedTimeStopped";
            // lblStatsElapsedTimeStoppedAvgTrip
            resources.ApplyResources(this.lblStatsElapsedTimeStoppedAvgTrip, "lblStatsElapsedTimeStoppedAvgTrip");
            this.lblStatsElapsedTimeStoppedAvgTrip.Name = "lblStatsElapsedTimeStoppedAvgTrip";
            // label80
            resources.ApplyResources(this.label80, "label80");
            this.label80.Name = "label80";
            // gbStatsSpeed
            this.gbStatsSpeed.Controls.Add(this.tblStatsSpeed2);
            this.gbStatsSpeed.Controls.Add(this.label28);
            this.gbStatsSpeed.Controls.Add(this.tblStatsSpeed1);
            this.gbStatsSpeed.Controls.Add(this.label39);
            this.gbStatsSpeed.Controls.Add(this.lblStatsABSEvents);
            resources.ApplyResources(this.gbStatsSpeed, "gbStatsSpeed");
            this.gbStatsSpeed.Name = "gbStatsSpeed";
            this.gbStatsSpeed.TabStop = false;
            // tblStatsSpeed2
            resources.ApplyResources(this.tblStatsSpeed2, "tblStatsSpeed2");
            this.tblStatsSpeed2.Controls.Add(this.lblDurationBand4, 0, 3);
            this.tblStatsSpeed2.Controls.Add(this.lblStatsSpeedDurationBand4, 0, 3);
            this.tblStatsSpeed2.Controls.Add(this.lblDurationBand3, 0, 2);
            this.tblStatsSpeed2.Controls.Add(this.lblDurationBand1, 0, 0);
            this.tblStatsSpeed2.Controls.Add(this.lblDurationBand2, 0, 1);
            this.tblStatsSpeed2.Controls.Add(this.lblStatsSpeedDurationBand1, 1, 0);
            this.tblStatsSpeed2.Controls.Add(this.lblStatsSpeedDurationBand2, 1, 1);
            this.tblStatsSpeed2.Controls.Add(this.lblStatsSpeedDurationBand3, 1, 2);
            this.tblStatsSpeed2.Name = "tblStatsSpeed2";
            // lblDurationBand4
            resources.ApplyResources(this.lblDurationBand4, "lblDurationBand4");
            this.lblDurationBand4.Name = "lblDurationBand4";
            // lblStatsSpeedDurationBand4
            resources.ApplyResources(this.lblStatsSpeedDurationBand4, "lblStatsSpeedDurationBand4");
            this.lblStatsSpeedDurationBand4.Name = "lblStatsSpeedDurationBand4";
            // lblDurationBand3
            resources.ApplyResources(this.lblDurationBand3, "lblDurationBand3");
            this.lblDurationBand3.Name = "lblDurationBand3";
            // lblDurationBand1
            resources.ApplyResources(this.lblDurationBand1, "lblDurationBand1");
            this.lblDurationBand1.Name = "lblDurationBand1";
            // lblDurationBand2
            resources.ApplyResources(this.lblDurationBand2, "lblDurationBand2");
            this.lblDurationBand2.Name = "lblDurationBand2";
            // lblStatsSpeedDurationBand1
            resources.ApplyResources(this.lblStatsSpeedDurationBand1, "lblStatsSpeedDurationBand1");
            this.lblStatsSpeedDurationBand1.Name = "lblStatsSpeedDurationBand1";
            // lblStatsSpeedDurationBand2
            resources.ApplyResources(this.lblStatsSpeedDurationBand2, "lblStatsSpeedDurationBand2");
            this.lblStatsSpeedDurationBand2.Name = "lblStatsSpeedDurationBand2";
            // lblStatsSpeedDurationBand3
            resources.ApplyResources(this.lblStatsSpeedDurationBand3, "lblStatsSpeedDurationBand3");
            this.lblStatsSpeedDurationBand3.Name = "lblStatsSpeedDurationBand3";
            // label28
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // tblStatsSpeed1
            resources.ApplyResources(this.tblStatsSpeed1, "tblStatsSpeed1");
            this.tblStatsSpeed1.Controls.Add(this.label27, 0, 2);
            this.tblStatsSpeed1.Controls.Add(this.label25, 0, 0);
            this.tblStatsSpeed1.Controls.Add(this.label26, 0, 1);
            this.tblStatsSpeed1.Controls.Add(this.lblStatsSpeedMovingAverage, 1, 0);
            this.tblStatsSpeed1.Controls.Add(this.lblStatsSpeedMax, 1, 1);
            this.tblStatsSpeed1.Controls.Add(this.lblStatsSpeedDistance, 1, 2);
            this.tblStatsSpeed1.Name = "tblStatsSpeed1";
            // label27
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // label25
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // label26
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // lblStatsSpeedMovingAverage
            resources.ApplyResources(this.lblStatsSpeedMovingAverage, "lblStatsSpeedMovingAverage");
            this.lblStatsSpeedMovingAverage.Name = "lblStatsSpeedMovingAverage";
            // lblStatsSpeedMax
            resources.ApplyResources(this.lblStatsSpeedMax, "lblStatsSpeedMax");
            this.lblStatsSpeedMax.Name = "lblStatsSpeedMax";
            // lblStatsSpeedDistance
            resources.ApplyResources(this.lblStatsSpeedDistance, "lblStatsSpeedDistance");
            this.lblStatsSpeedDistance.Name = "lblStatsSpeedDistance";
            // label39
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // lblStatsABSEvents
            resources.ApplyResources(this.lblStatsABSEvents, "lblStatsABSEvents");
            this.lblStatsABSEvents.Name = "lblStatsABSEvents";
            // pnlFileInfo
            this.pnlFileInfo.Controls.Add(this.lblFileTotalTime);
            this.pnlFileInfo.Controls.Add(this.lblFileStartTimeStatic);
            this.pnlFileInfo.Controls.Add(this.lblFileTotalTimeStatic);
            this.pnlFileInfo.Controls.Add(this.lblFileStartTime);
            this.pnlFileInfo.Controls.Add(this.lblFileEndTime);
            this.pnlFileInfo.Controls.Add(this.lblFileEndTimeStatic);
            resources.ApplyResources(this.pnlFileInfo, "pnlFileInfo");
            this.pnlFileInfo.Name = "pnlFileInfo";
            this.pnlFileInfo.TabStop = false;
            // tableLayoutPanel1
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label10, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // label10
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // label12
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // tableLayoutPanel3
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label29, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label30, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label31, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label32, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label33, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // label29
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // label30
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // label31
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // label32
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // label33
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // label34
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // tableLayoutPanel5
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.label50, 0, 5);
            this.tableLayoutPanel5.Controls.Add(this.label52, 1, 5);
            this.tableLayoutPanel5.Controls.Add(this.label54, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.label55, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this.label56, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.label57, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.label58, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.label59, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.label60, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label61, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.label62, 1, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // label50
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // label52
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // label54
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // label55
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // label56
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // label57
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // label58
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // label59
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // label60
            resources.ApplyResources(this.label60, "label60");
            this.label60.Name = "label60";
            // label61
            resources.ApplyResources(this.label61, "label61");
            this.label61.Name = "label61";
            // label62
            resources.ApplyResources(this.label62, "label62");
            this.label62.Name = "label62";
            // label63
            resources.ApplyResources(this.label63, "label63");
            this.label63.Name = "label63";
            // tableLayoutPanel6
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.label68, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.label69, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.label70, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.label71, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.label73, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.label74, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.label76, 1, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // label68
            resources.ApplyResources(this.label68, "label68");
            this.label68.Name = "label68";
            // label69
            resources.ApplyResources(this.label69, "label69");
            this.label69.Name = "label69";
            // label70
            resources.ApplyResources(this.label70, "label70");
            this.label70.Name = "label70";
            // label71
            resources.ApplyResources(this.label71, "label71");
            this.label71.Name = "label71";
            // label73
            resources.ApplyResources(this.label73, "label73");
            this.label73.Name = "label73";
            // label74
            resources.ApplyResources(this.label74, "label74");
            this.label74.Name = "label74";
            // label76
            resources.ApplyResources(this.label76, "label76");
            this.label76.Name = "label76";
            // label77
            resources.ApplyResources(this.label77, "label77");
            this.label77.Name = "label77";
            // tableLayoutPanel7
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.label79, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.label83, 2, 1);
            this.tableLayoutPanel7.Controls.Add(this.label84, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.label85, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.label86, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.label87, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.label88, 1, 2);
            this.tableLayoutPanel7.Controls.Add(this.label89, 2, 2);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // label79
            resources.ApplyResources(this.label79, "label79");
            this.label79.Name = "label79";
            // label83
            resources.ApplyResources(this.label83, "label83");
            this.label83.Name = "label83";
            // label84
            resources.ApplyResources(this.label84, "label84");
            this.label84.Name = "label84";
            // label85
            resources.ApplyResources(this.label85, "label85");
            this.label85.Name = "label85";
            // label86
            resources.ApplyResources(this.label86, "label86");
            this.label86.Name = "label86";
            // label87
            resources.ApplyResources(this.label87, "label87");
            this.label87.Name = "label87";
            // label88
            resources.ApplyResources(this.label88, "label88");
            this.label88.Name = "label88";
            // label89
            resources.ApplyResources(this.label89, "label89");
            this.label89.Name = "label89";
            // label90
            resources.ApplyResources(this.label90, "label90");
            this.label90.Name = "label90";
            // picTruckInfoBtn
            resources.ApplyResources(this.picTruckInfoBtn, "picTruckInfoBtn");
            this.picTruckInfoBtn.Name = "picTruckInfoBtn";
            this.picTruckInfoBtn.TabStop = false;
            this.picTruckInfoBtn.Click += new System.EventHandler(this.picTruckInfoBtn_Click);
            // lblNoDataFound
            resources.ApplyResources(this.lblNoDataFound, "lblNoDataFound");
            this.lblNoDataFound.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lblNoDataFound.ForeColor = System.Drawing.Color.Black;
            this.lblNoDataFound.Name = "lblNoDataFound";
            // nudSpan
            resources.ApplyResources(this.nudSpan, "nudSpan");
            this.nudSpan.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudSpan.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSpan.Name = "nudSpan";
            this.nudSpan.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // lblCbPowerOn
            resources.ApplyResources(this.lblCbPowerOn, "lblCbPowerOn");
            this.lblCbPowerOn.Name = "lblCbPowerOn";
            // cbTrip
            this.cbTrip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrip.FormattingEnabled = true;
            resources.ApplyResources(this.cbTrip, "cbTrip");
            this.cbTrip.Name = "cbTrip";
            this.cbTrip.SelectionChangeCommitted += new System.EventHandler(this.cbTrip_SelectionChangeCommitted);
            // dtpStartingDate
            resources.ApplyResources(this.dtpStartingDate, "dtpStartingDate");
            this.dtpStartingDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartingDate.Name = "dtpStartingDate";
            // lblCbStarting
            resources.ApplyResources(this.lblCbStarting, "lblCbStarting");
            this.lblCbStarting.Name = "lblCbStarting";
            // lblCbSpan
            resources.ApplyResources(this.lblCbSpan, "lblCbSpan");
            this.lblCbSpan.Name = "lblCbSpan";
            // cbSpan
            this.cbSpan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpan.FormattingEnabled = true;
            resources.ApplyResources(this.cbSpan, "cbSpan");
            this.cbSpan.Name = "cbSpan";
            // lblCbTruck
            resources.ApplyResources(this.lblCbTruck, "lblCbTruck");
            this.lblCbTruck.Name = "lblCbTruck";
            // cbTruck
            this.cbTruck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTruck.FormattingEnabled = true;
            resources.ApplyResources(this.cbTruck, "cbTruck");
            this.cbTruck.Name = "cbTruck";
            // panel3
            this.panel3.Controls.Add(this.btnNavNext);
            this.panel3.Controls.Add(this.btnNavPrev);
            this.panel3.Controls.Add(this.dtpStartingTime);
            this.panel3.Controls.Add(this.lblCbStarting);
            this.panel3.Controls.Add(this.lblNoDataFound);
            this.panel3.Controls.Add(this.cbSpan);
            this.panel3.Controls.Add(this.nudSpan);
            this.panel3.Controls.Add(this.lblCbSpan);
            this.panel3.Controls.Add(this.dtpStartingDate);
            this.panel3.Controls.Add(this.lblCbPowerOn);
            this.panel3.Controls.Add(this.cbTrip);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // btnNavNext
            resources.ApplyResources(this.btnNavNext, "btnNavNext");
            this.btnNavNext.Name = "btnNavNext";
            this.btnNavNext.UseVisualStyleBackColor = true;
            // btnNavPrev
            resources.ApplyResources(this.btnNavPrev, "btnNavPrev");
            this.btnNavPrev.Name = "btnNavPrev";
            this.btnNavPrev.UseVisualStyleBackColor = true;
            // dtpStartingTime
            resources.ApplyResources(this.dtpStartingTime, "dtpStartingTime");
            this.dtpStartingTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartingTime.Name = "dtpStartingTime";
            this.dtpStartingTime.ShowUpDown = true;
            // groupBox3
            this.groupBox3.Controls.Add(this.panel3);
            this.groupBox3.Controls.Add(this.pnlFileInfo);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // progressBarWork
            resources.ApplyResources(this.progressBarWork, "progressBarWork");
            this.progressBarWork.Name = "progressBarWork";
            // lblDisplayedTimeRange
            resources.ApplyResources(this.lblDisplayedTimeRange, "lblDisplayedTimeRange");
            this.lblDisplayedTimeRange.Name = "lblDisplayedTimeRange";
            // FormVDRMain
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblDisplayedTimeRange);
            this.Controls.Add(this.progressBarWork);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.picTruckInfoBtn);
            this.Controls.Add(this.lblDepartmentName);
            this.Controls.Add(this.tabGroupMainScreens);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.lblCbTruck);
            this.Controls.Add(this.cbTruck);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormVDRMain";
            this.Shown += new System.EventHandler(this.FormVDRMain_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabRawData.ResumeLayout(false);
            this.tabSeatbelts.ResumeLayout(false);
            this.pnlSeatBelts.ResumeLayout(false);
            this.pnlSeatBelts.PerformLayout();
            this.gbAlternateSeats.ResumeLayout(false);
            this.gbAlternateSeats.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat12)).EndInit();
            this.gbSeatLegend.ResumeLayout(false);
            this.gbSeatLegend.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatUnoccupied)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatbeltViolation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeatbeltOK)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat00)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckSeat03)).EndInit();
            this.tabGroupMainScreens.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.pnlNoStatsWarning.ResumeLayout(false);
            this.pnlNoStatsWarning.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbStatsTruckPerformance.ResumeLayout(false);
            this.tblTruckPerformance.ResumeLayout(false);
            this.tblTruckPerformance.PerformLayout();
            this.gbStatsExcessiveDriving.ResumeLayout(false);
            this.tblStatsExcessiveDriving.ResumeLayout(false);
            this.tblStatsExcessiveDriving.PerformLayout();
            this.gbStatsStages.ResumeLayout(false);
            this.tblStatsStages.ResumeLayout(false);
            this.tblStatsStages.PerformLayout();
            this.gbStatsElapsedTime.ResumeLayout(false);
            this.gbStatsElapsedTime.PerformLayout();
            this.tblElapsedTimeStages.ResumeLayout(false);
            this.tblElapsedTimeStages.PerformLayout();
            this.tblStatsElapsedTime.ResumeLayout(false);
            this.tblStatsElapsedTime.PerformLayout();
            this.gbStatsSpeed.ResumeLayout(false);
            this.gbStatsSpeed.PerformLayout();
            this.tblStatsSpeed2.ResumeLayout(false);
            this.tblStatsSpeed2.PerformLayout();
            this.tblStatsSpeed1.ResumeLayout(false);
            this.tblStatsSpeed1.PerformLayout();
            this.pnlFileInfo.ResumeLayout(false);
            this.pnlFileInfo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTruckInfoBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpan)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblApplicationStatus;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem seatbeltToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rawDataToolStripMenuItem;
        private System.Windows.Forms.Label lblDepartmentName;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Label lblFileTotalTime;
        private System.Windows.Forms.Label lblFileEndTime;
        private System.Windows.Forms.Label lblFileStartTime;
        private System.Windows.Forms.Label lblFileTotalTimeStatic;
        private System.Windows.Forms.Label lblFileEndTimeStatic;
        private System.Windows.Forms.Label lblFileStartTimeStatic;
        private System.Windows.Forms.TabPage tabRawData;
        private System.Windows.Forms.TabPage tabSeatbelts;
        private System.Windows.Forms.Panel pnlSeatBelts;
        private System.Windows.Forms.PictureBox picTruckSeat04;
        private System.Windows.Forms.PictureBox picTruckSeat03;
        private System.Windows.Forms.PictureBox picTruckSeat02;
        private System.Windows.Forms.PictureBox picTruckSeat01;
        private System.Windows.Forms.PictureBox picTruckSeat00;
        private System.Windows.Forms.TabControl tabGroupMainScreens;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox picTruckSeat06;
        private System.Windows.Forms.PictureBox picTruckSeat07;
        private System.Windows.Forms.PictureBox picTruckSeat11;
        private System.Windows.Forms.PictureBox picTruckSeat10;
        private System.Windows.Forms.PictureBox picTruckSeat09;
        private System.Windows.Forms.PictureBox picTruckSeat08;
        private System.Windows.Forms.PictureBox picTruckSeat05;
        private System.Windows.Forms.ComboBox cbZoomLevel;
        private System.Windows.Forms.Label lblOccupantRestraintStatusHeading;
        private System.Windows.Forms.Label lblTruckSeat06ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat05ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat04ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat03ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat02ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat01ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat00ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat11ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat10ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat09ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat08ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat07ComplianceTime;
        private System.Windows.Forms.ToolTip ttSeatIcon;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabPage tabSummary;
        private System.Windows.Forms.GroupBox gbStatsStages;
        private System.Windows.Forms.GroupBox gbStatsElapsedTime;
        private System.Windows.Forms.GroupBox gbStatsSpeed;
        private System.Windows.Forms.GroupBox gbStatsExcessiveDriving;
        private System.Windows.Forms.GroupBox gbStatsTruckPerformance;
        private System.Windows.Forms.TableLayoutPanel tblStatsSpeed1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TableLayoutPanel tblStatsSpeed2;
        private System.Windows.Forms.Label lblDurationBand3;
        private System.Windows.Forms.Label lblDurationBand1;
        private System.Windows.Forms.Label lblDurationBand2;
        private System.Windows.Forms.Label lblStatsSpeedDurationBand1;
        private System.Windows.Forms.Label lblStatsSpeedDurationBand2;
        private System.Windows.Forms.Label lblStatsSpeedDurationBand3;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label lblStatsSpeedMovingAverage;
        private System.Windows.Forms.Label lblStatsSpeedMax;
        private System.Windows.Forms.Label lblStatsSpeedDistance;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label lblDurationBand4;
        private System.Windows.Forms.Label lblStatsSpeedDurationBand4;
        private System.Windows.Forms.TableLayoutPanel tblStatsStages;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label lblStatsStagesTravel;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label lblStatsStagesOnScene;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label lblStatsStagesDispatch;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label lblStatsStagesParked;
        private System.Windows.Forms.Label lblStatsStagesTotalTrips;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblStatsSeatbeltsNonEmergTravel;
        private System.Windows.Forms.Label lblStatsSeatbeltsMusteringDispatch;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TableLayoutPanel tblStatsExcessiveDriving;
        private System.Windows.Forms.Label lblExtremeAccelerationsTitle;
        private System.Windows.Forms.Label lblStatsExtremeAccelerations;
        private System.Windows.Forms.Label lblStatsHardAccelerations;
        private System.Windows.Forms.Label lblHardAccelerationsTitle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label lblExtremeBrakingTitle;
        private System.Windows.Forms.Label lblStatsExtremeBraking;
        private System.Windows.Forms.Label lblStatsHardBraking;
        private System.Windows.Forms.Label lblHardBrakingTitle;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.TableLayoutPanel tblStatsElapsedTime;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label lblStatsElapsedTimeTotal;
        private System.Windows.Forms.Label lblStatsElapsedTimeMoving;
        private System.Windows.Forms.Label lblStatsElapsedTimeStopped;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label lblStatsElapsedTimeTotalAvgTrip;
        private System.Windows.Forms.Label lblStatsElapsedTimeMovingAvgTrip;
        private System.Windows.Forms.Label lblStatsElapsedTimeStoppedAvgTrip;
        private System.Windows.Forms.TableLayoutPanel tblElapsedTimeStages;
        private System.Windows.Forms.Label lblStatsElapsedTimeParkedAvgTrip;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label lblStatsElapsedTimeParked;
        private System.Windows.Forms.Label lblStatsElapsedTimeDispatch;
        private System.Windows.Forms.Label lblStatsElapsedTimeDispatchAvgTrip;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label lblStatsElapsedTimeNonEmergTravelAvgTrip;
        private System.Windows.Forms.Label lblStatsElapsedTimeNonEmergTravel;
        private System.Windows.Forms.Label lblStatsElapsedTimeOnSceneAvgTrip;
        private System.Windows.Forms.Label lblStatsElapsedTimeOnScene;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.TableLayoutPanel tblTruckPerformance;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.Label lblStatsTruckPerformanceMaxRPM;
        private System.Windows.Forms.Label lblStatsTruckPerformanceAvgIdleRPM;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label lblStatsTruckPerformanceMaxThrottlePos;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblStatsABSEvents;
        private System.Windows.Forms.NumericUpDown nudSpan;
        private System.Windows.Forms.Label lblCbPowerOn;
        private System.Windows.Forms.ComboBox cbTrip;
        private System.Windows.Forms.DateTimePicker dtpStartingDate;
        private System.Windows.Forms.Label lblCbStarting;
        private System.Windows.Forms.Label lblCbSpan;
        private System.Windows.Forms.ComboBox cbSpan;
        private System.Windows.Forms.Label lblCbTruck;
        private System.Windows.Forms.ComboBox cbTruck;
        private System.Windows.Forms.Label lblNoDataFound;
        private System.Windows.Forms.PictureBox picTruckInfoBtn;
        private System.Windows.Forms.Label lblTruckSeatName06;
        private System.Windows.Forms.Label lblTruckSeatName05;
        private System.Windows.Forms.Label lblTruckSeatName04;
        private System.Windows.Forms.Label lblTruckSeatName03;
        private System.Windows.Forms.Label lblTruckSeatName02;
        private System.Windows.Forms.Label lblTruckSeatName01;
        private System.Windows.Forms.Label lblTruckSeatName00;
        private System.Windows.Forms.Label lblTruckSeatName11;
        private System.Windows.Forms.Label lblTruckSeatName10;
        private System.Windows.Forms.Label lblTruckSeatName09;
        private System.Windows.Forms.Label lblTruckSeatName08;
        private System.Windows.Forms.Label lblTruckSeatName07;
        private System.Windows.Forms.Label lblTruckSeat00ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat01ViolationsCount;
        private System.Windows.Forms.GroupBox gbSeatLegend;
        private System.Windows.Forms.Label lblSeatNotInstalled;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox picSeatUnoccupied;
        private System.Windows.Forms.Label lblSeatUnoccupied;
        private System.Windows.Forms.PictureBox picSeatbeltViolation;
        private System.Windows.Forms.Label lblSeatbeltViolation;
        private System.Windows.Forms.PictureBox picSeatbeltOK;
        private System.Windows.Forms.Label lblSeatbeltOK;
        private System.Windows.Forms.Label lblTruckSeat11ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat06ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat09ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat04ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat10ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat05ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat07ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat02ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat08ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat03ViolationsCount;
        private System.Windows.Forms.ToolTip ttSeatElapsedTime;
        private System.Windows.Forms.ToolTip ttRunSegment;
        private System.Windows.Forms.GroupBox pnlFileInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ToolStripMenuItem reportStripMenuItem;
        private System.Windows.Forms.DateTimePicker dtpStartingTime;
        private System.Windows.Forms.ProgressBar progressBarWork;
        private System.Windows.Forms.Button btnNavNext;
        private System.Windows.Forms.Button btnNavPrev;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label lblDisplayedTimeRange;
        private System.Windows.Forms.ToolTip ttStartingDate;
        private System.Windows.Forms.ToolTip ttStartingTime;
        private System.Windows.Forms.GroupBox gbAlternateSeats;
        private System.Windows.Forms.Label lblTruckSeatName13;
        private System.Windows.Forms.Label lblTruckSeatName12;
        private System.Windows.Forms.PictureBox picTruckSeat13;
        private System.Windows.Forms.PictureBox picTruckSeat12;
        private System.Windows.Forms.Label lblTruckSeat13ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat12ComplianceTime;
        private System.Windows.Forms.Label lblTruckSeat13ViolationsCount;
        private System.Windows.Forms.Label lblTruckSeat12ViolationsCount;
        private System.Windows.Forms.TextBox txtViolationsList;
        private System.Windows.Forms.Panel pnlNoStatsWarning;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox txtTruckSeatName02;
        private System.Windows.Forms.TextBox txtTruckSeatName01;
        private System.Windows.Forms.TextBox txtTruckSeatName00;
        private System.Windows.Forms.TextBox txtTruckSeatName13;
        private System.Windows.Forms.TextBox txtTruckSeatName12;
        private System.Windows.Forms.TextBox txtTruckSeatName11;
        private System.Windows.Forms.TextBox txtTruckSeatName10;
        private System.Windows.Forms.TextBox txtTruckSeatName09;
        private System.Windows.Forms.TextBox txtTruckSeatName08;
        private System.Windows.Forms.TextBox txtTruckSeatName07;
        private System.Windows.Forms.TextBox txtTruckSeatName06;
        private System.Windows.Forms.TextBox txtTruckSeatName05;
        private System.Windows.Forms.TextBox txtTruckSeatName04;
        private System.Windows.Forms.TextBox txtTruckSeatName03;
        private System.Windows.Forms.ToolStripMenuItem unitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem metricToolStripMenuItem;
    }
}

namespace AppCheckerUI
{
    partial class FrmMain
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.EngagementPlugins = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.pbMultipleOfficeVersionsInstalled = new System.Windows.Forms.PictureBox();
            this.btnRepairWordAutoload = new System.Windows.Forms.Button();
            this.pbWordAutoload = new System.Windows.Forms.PictureBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnRepairExcelAutoload = new System.Windows.Forms.Button();
            this.pbExcelAutoload = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnRepairExcelXlb = new System.Windows.Forms.Button();
            this.pbExcelXlb = new System.Windows.Forms.PictureBox();
            this.lblExcelXlb = new System.Windows.Forms.Label();
            this.btnRepairRibbons = new System.Windows.Forms.Button();
            this.pbRibbons = new System.Windows.Forms.PictureBox();
            this.label29 = new System.Windows.Forms.Label();
            this.btnRepairAdobe = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.pbAdobe = new System.Windows.Forms.PictureBox();
            this.pbExcel = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRepairKnowledgeCoach = new System.Windows.Forms.Button();
            this.pbWord = new System.Windows.Forms.PictureBox();
            this.btnRepairTorreZa = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btnRepairWord = new System.Windows.Forms.Button();
            this.pbTorreZa = new System.Windows.Forms.PictureBox();
            this.btnRepairExcel = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.pbKnowledgeCoach = new System.Windows.Forms.PictureBox();
            this.Services = new System.Windows.Forms.TabPage();
            this.btnRepairSvcGaldalinPdfConvertService = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.btnRepairSvcMsSqlSelvaRenEngagement = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.btnRepairSvcPFXSYNPFTService = new System.Windows.Forms.Button();
            this.btnRepairSvcP2EWinService = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.btnRepairSvcGALDALINEngDesktopService = new System.Windows.Forms.Button();
            this.btnRepairSvcGaldalinEngagementSocketService = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.btnRepairSvcGaldalinEngagementWcfServices = new System.Windows.Forms.Button();
            this.pbSvcGaldalinPdfConvertService = new System.Windows.Forms.PictureBox();
            this.pbSvcMsSqlSelvaRenEngagement = new System.Windows.Forms.PictureBox();
            this.pbSvcP2EWinService = new System.Windows.Forms.PictureBox();
            this.pbSvcPFXSYNPFTService = new System.Windows.Forms.PictureBox();
            this.pbSvcGaldalinEngagementSocketService = new System.Windows.Forms.PictureBox();
            this.pbSvcGALDALINEngDesktopService = new System.Windows.Forms.PictureBox();
            this.pbSvcGaldalinEngagementWcfServices = new System.Windows.Forms.PictureBox();
            this.Ports = new System.Windows.Forms.TabPage();
            this.pbSharedFileRoom = new System.Windows.Forms.PictureBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.pbGaldalinEngagementSocketService = new System.Windows.Forms.PictureBox();
            this.pbPFXSYNPFTService = new System.Windows.Forms.PictureBox();
            this.pbP2EWinService = new System.Windows.Forms.PictureBox();
            this.pbSqlServer = new System.Windows.Forms.PictureBox();
            this.pbGALDALINEngDesktopService = new System.Windows.Forms.PictureBox();
            this.Applications = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cbSort = new System.Windows.Forms.ComboBox();
            this.btnClearFilter = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.gcInstalledApplications = new System.Windows.Forms.DataGridView();
            this.LogFiles = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gcLogFiles = new System.Windows.Forms.DataGridView();
            this.txtCellData = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblLogCount = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.cbSortLogs = new System.Windows.Forms.ComboBox();
            this.btnClearLogFilter = new System.Windows.Forms.Button();
            this.txtLogFilter = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmrPolling = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.systemProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.healthReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.EngagementPlugins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMultipleOfficeVersionsInstalled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWordAutoload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcelAutoload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcelXlb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRibbons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdobe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTorreZa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbKnowledgeCoach)).BeginInit();
            this.Services.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinPdfConvertService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcMsSqlSelvaRenEngagement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcP2EWinService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcPFXSYNPFTService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinEngagementSocketService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGALDALINEngDesktopService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinEngagementWcfServices)).BeginInit();
            this.Ports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSharedFileRoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGaldalinEngagementSocketService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPFXSYNPFTService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbP2EWinService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSqlServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGALDALINEngDesktopService)).BeginInit();
            this.Applications.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcInstalledApplications)).BeginInit();
            this.LogFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcLogFiles)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.EngagementPlugins);
            this.tabControl1.Controls.Add(this.Services);
            this.tabControl1.Controls.Add(this.Ports);
            this.tabControl1.Controls.Add(this.Applications);
            this.tabControl1.Controls.Add(this.LogFiles);
            this.tabControl1.Location = new System.Drawing.Point(0, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(784, 260);
            this.tabControl1.TabIndex = 6;
            // 
            // EngagementPlugins
            // 
            this.EngagementPlugins.BackColor = System.Drawing.SystemColors.ControlLight;
            this.EngagementPlugins.Controls.Add(this.label1);
            this.EngagementPlugins.Controls.Add(this.pbMultipleOfficeVersionsInstalled);
            this.EngagementPlugins.Controls.Add(this.btnRepairWordAutoload);
            this.EngagementPlugins.Controls.Add(this.pbWordAutoload);
            this.EngagementPlugins.Controls.Add(this.label18);
            this.EngagementPlugins.Controls.Add(this.btnRepairExcelAutoload);
            this.EngagementPlugins.Controls.Add(this.pbExcelAutoload);
            this.EngagementPlugins.Controls.Add(this.label15);
            this.EngagementPlugins.Controls.Add(this.btnRepairExcelXlb);
            this.EngagementPlugins.Controls.Add(this.pbExcelXlb);
            this.EngagementPlugins.Controls.Add(this.lblExcelXlb);
            this.EngagementPlugins.Controls.Add(this.btnRepairRibbons);
            this.EngagementPlugins.Controls.Add(this.pbRibbons);
            this.EngagementPlugins.Controls.Add(this.label29);
            this.EngagementPlugins.Controls.Add(this.btnRepairAdobe);
            this.EngagementPlugins.Controls.Add(this.label8);
            this.EngagementPlugins.Controls.Add(this.pbAdobe);
            this.EngagementPlugins.Controls.Add(this.pbExcel);
            this.EngagementPlugins.Controls.Add(this.label13);
            this.EngagementPlugins.Controls.Add(this.label9);
            this.EngagementPlugins.Controls.Add(this.btnRepairKnowledgeCoach);
            this.EngagementPlugins.Controls.Add(this.pbWord);
            this.EngagementPlugins.Controls.Add(this.btnRepairTorreZa);
            this.EngagementPlugins.Controls.Add(this.label10);
            this.EngagementPlugins.Controls.Add(this.btnRepairWord);
            this.EngagementPlugins.Controls.Add(this.pbTorreZa);
            this.EngagementPlugins.Controls.Add(this.btnRepairExcel);
            this.EngagementPlugins.Controls.Add(this.label11);
            this.EngagementPlugins.Controls.Add(this.pbKnowledgeCoach);
            this.EngagementPlugins.Location = new System.Drawing.Point(4, 22);
            this.EngagementPlugins.Name = "EngagementPlugins";
            this.EngagementPlugins.Padding = new System.Windows.Forms.Padding(3);
            this.EngagementPlugins.Size = new System.Drawing.Size(776, 234);
            this.EngagementPlugins.TabIndex = 1;
            this.EngagementPlugins.Text = "Engagement Plugins   ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(595, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Office Installation";
            // 
            // pbMultipleOfficeVersionsInstalled
            // 
            this.pbMultipleOfficeVersionsInstalled.BackColor = System.Drawing.Color.Transparent;
            this.pbMultipleOfficeVersionsInstalled.BackgroundImage = global::AppCheckerUI.Properties.Resources.Incorrect;
            this.pbMultipleOfficeVersionsInstalled.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbMultipleOfficeVersionsInstalled.Location = new System.Drawing.Point(686, 145);
            this.pbMultipleOfficeVersionsInstalled.Name = "pbMultipleOfficeVersionsInstalled";
            this.pbMultipleOfficeVersionsInstalled.Size = new System.Drawing.Size(25, 25);
            this.pbMultipleOfficeVersionsInstalled.TabIndex = 50;
            this.pbMultipleOfficeVersionsInstalled.TabStop = false;
            // 
            // btnRepairWordAutoload
            // 
            this.btnRepairWordAutoload.Location = new System.Drawing.Point(491, 185);
            this.btnRepairWordAutoload.Name = "btnRepairWordAutoload";
            this.btnRepairWordAutoload.Size = new System.Drawing.Size(60, 23);
            this.btnRepairWordAutoload.TabIndex = 49;
            this.btnRepairWordAutoload.Text = "Repair";
            this.btnRepairWordAutoload.UseVisualStyleBackColor = true;
            this.btnRepairWordAutoload.Visible = false;
            this.btnRepairWordAutoload.Click += new System.EventHandler(this.btnWordAutoload_Click);
            // 
            // pbWordAutoload
            // 
            this.pbWordAutoload.BackColor = System.Drawing.Color.Transparent;
            this.pbWordAutoload.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbWordAutoload.BackgroundImage")));
            this.pbWordAutoload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbWordAutoload.Location = new System.Drawing.Point(526, 145);
            this.pbWordAutoload.Name = "pbWordAutoload";
            this.pbWordAutoload.Size = new System.Drawing.Size(25, 25);
            this.pbWordAutoload.TabIndex = 48;
            this.pbWordAutoload.TabStop = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(414, 145);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(109, 13);
            this.label18.TabIndex = 47;
            this.label18.Text = "Word ribbon autoload";
            // 
            // btnRepairExcelAutoload
            // 
            this.btnRepairExcelAutoload.Location = new System.Drawing.Point(325, 185);
            this.btnRepairExcelAutoload.Name = "btnRepairExcelAutoload";
            this.btnRepairExcelAutoload.Size = new System.Drawing.Size(60, 23);
            this.btnRepairExcelAutoload.TabIndex = 46;
            this.btnRepairExcelAutoload.Text = "Repair";
            this.btnRepairExcelAutoload.UseVisualStyleBackColor = true;
            this.btnRepairExcelAutoload.Visible = false;
            this.btnRepairExcelAutoload.Click += new System.EventHandler(this.btnExcelAutoload_Click);
            // 
            // pbExcelAutoload
            // 
            this.pbExcelAutoload.BackColor = System.Drawing.Color.Transparent;
            this.pbExcelAutoload.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbExcelAutoload.BackgroundImage")));
            this.pbExcelAutoload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbExcelAutoload.Location = new System.Drawing.Point(360, 145);
            this.pbExcelAutoload.Name = "pbExcelAutoload";
            this.pbExcelAutoload.Size = new System.Drawing.Size(25, 25);
            this.pbExcelAutoload.TabIndex = 45;
            this.pbExcelAutoload.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(244, 145);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(115, 13);
            this.label15.TabIndex = 44;
            this.label15.Text = "Excel Ribbon Autoload";
            // 
            // btnRepairExcelXlb
            // 
            this.btnRepairExcelXlb.Location = new System.Drawing.Point(6, 185);
            this.btnRepairExcelXlb.Name = "btnRepairExcelXlb";
            this.btnRepairExcelXlb.Size = new System.Drawing.Size(103, 23);
            this.btnRepairExcelXlb.TabIndex = 43;
            this.btnRepairExcelXlb.Text = "Delete older xlb(s)";
            this.btnRepairExcelXlb.UseVisualStyleBackColor = true;
            this.btnRepairExcelXlb.Visible = false;
            this.btnRepairExcelXlb.Click += new System.EventHandler(this.btnExcelXlb_Click);
            // 
            // pbExcelXlb
            // 
            this.pbExcelXlb.BackColor = System.Drawing.Color.Transparent;
            this.pbExcelXlb.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbExcelXlb.BackgroundImage")));
            this.pbExcelXlb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbExcelXlb.Location = new System.Drawing.Point(84, 145);
            this.pbExcelXlb.Name = "pbExcelXlb";
            this.pbExcelXlb.Size = new System.Drawing.Size(25, 25);
            this.pbExcelXlb.TabIndex = 42;
            this.pbExcelXlb.TabStop = false;
            // 
            // lblExcelXlb
            // 
            this.lblExcelXlb.AutoSize = true;
            this.lblExcelXlb.Location = new System.Drawing.Point(18, 145);
            this.lblExcelXlb.Name = "lblExcelXlb";
            this.lblExcelXlb.Size = new System.Drawing.Size(63, 13);
            this.lblExcelXlb.TabIndex = 41;
            this.lblExcelXlb.Text = "Excel##.xlb";
            // 
            // btnRepairRibbons
            // 
            this.btnRepairRibbons.Location = new System.Drawing.Point(167, 185);
            this.btnRepairRibbons.Name = "btnRepairRibbons";
            this.btnRepairRibbons.Size = new System.Drawing.Size(60, 23);
            this.btnRepairRibbons.TabIndex = 40;
            this.btnRepairRibbons.Text = "Repair";
            this.btnRepairRibbons.UseVisualStyleBackColor = true;
            this.btnRepairRibbons.Visible = false;
            this.btnRepairRibbons.Click += new System.EventHandler(this.btnRepairRibbons_Click);
            // 
            // pbRibbons
            // 
            this.pbRibbons.BackColor = System.Drawing.Color.Transparent;
            this.pbRibbons.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbRibbons.BackgroundImage")));
            this.pbRibbons.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbRibbons.Location = new System.Drawing.Point(202, 145);
            this.pbRibbons.Name = "pbRibbons";
            this.pbRibbons.Size = new System.Drawing.Size(25, 25);
            this.pbRibbons.TabIndex = 39;
            this.pbRibbons.TabStop = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(153, 145);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(46, 13);
            this.label29.TabIndex = 38;
            this.label29.Text = "Ribbons";
            // 
            // btnRepairAdobe
            // 
            this.btnRepairAdobe.Location = new System.Drawing.Point(325, 88);
            this.btnRepairAdobe.Name = "btnRepairAdobe";
            this.btnRepairAdobe.Size = new System.Drawing.Size(60, 23);
            this.btnRepairAdobe.TabIndex = 14;
            this.btnRepairAdobe.Text = "Repair";
            this.btnRepairAdobe.UseVisualStyleBackColor = true;
            this.btnRepairAdobe.Visible = false;
            this.btnRepairAdobe.Click += new System.EventHandler(this.btnRepairAdobe_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(47, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Excel";
            // 
            // pbAdobe
            // 
            this.pbAdobe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbAdobe.BackgroundImage")));
            this.pbAdobe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbAdobe.Location = new System.Drawing.Point(360, 49);
            this.pbAdobe.Name = "pbAdobe";
            this.pbAdobe.Size = new System.Drawing.Size(25, 25);
            this.pbAdobe.TabIndex = 13;
            this.pbAdobe.TabStop = false;
            // 
            // pbExcel
            // 
            this.pbExcel.BackColor = System.Drawing.Color.Transparent;
            this.pbExcel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbExcel.BackgroundImage")));
            this.pbExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbExcel.Location = new System.Drawing.Point(84, 49);
            this.pbExcel.Name = "pbExcel";
            this.pbExcel.Size = new System.Drawing.Size(25, 25);
            this.pbExcel.TabIndex = 0;
            this.pbExcel.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(319, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(38, 13);
            this.label13.TabIndex = 12;
            this.label13.Text = "Adobe";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(166, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Word";
            // 
            // btnRepairKnowledgeCoach
            // 
            this.btnRepairKnowledgeCoach.Location = new System.Drawing.Point(651, 88);
            this.btnRepairKnowledgeCoach.Name = "btnRepairKnowledgeCoach";
            this.btnRepairKnowledgeCoach.Size = new System.Drawing.Size(60, 23);
            this.btnRepairKnowledgeCoach.TabIndex = 11;
            this.btnRepairKnowledgeCoach.Text = "Repair";
            this.btnRepairKnowledgeCoach.UseVisualStyleBackColor = true;
            this.btnRepairKnowledgeCoach.Visible = false;
            this.btnRepairKnowledgeCoach.Click += new System.EventHandler(this.btnRepairKnowledgeCoach_Click);
            // 
            // pbWord
            // 
            this.pbWord.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbWord.BackgroundImage")));
            this.pbWord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbWord.Location = new System.Drawing.Point(202, 49);
            this.pbWord.Name = "pbWord";
            this.pbWord.Size = new System.Drawing.Size(25, 25);
            this.pbWord.TabIndex = 3;
            this.pbWord.TabStop = false;
            // 
            // btnRepairTorreZa
            // 
            this.btnRepairTorreZa.Location = new System.Drawing.Point(491, 88);
            this.btnRepairTorreZa.Name = "btnRepairTorreZa";
            this.btnRepairTorreZa.Size = new System.Drawing.Size(60, 23);
            this.btnRepairTorreZa.TabIndex = 10;
            this.btnRepairTorreZa.Text = "Repair";
            this.btnRepairTorreZa.UseVisualStyleBackColor = true;
            this.btnRepairTorreZa.Visible = false;
            this.btnRepairTorreZa.Click += new System.EventHandler(this.btnRepairTorreZa_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(439, 49);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(86, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "TorreZa";
            // 
            // btnRepairWord
            // 
            this.btnRepairWord.Location = new System.Drawing.Point(167, 88);
            this.btnRepairWord.Name = "btnRepairWord";
            this.btnRepairWord.Size = new System.Drawing.Size(60, 23);
            this.btnRepairWord.TabIndex = 9;
            this.btnRepairWord.Text = "Repair";
            this.btnRepairWord.UseVisualStyleBackColor = true;
            this.btnRepairWord.Visible = false;
            this.btnRepairWord.Click += new System.EventHandler(this.btnRepairWord_Click);
            // 
            // pbTorreZa
            // 
            this.pbTorreZa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbTorreZa.BackgroundImage")));
            this.pbTorreZa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbTorreZa.Location = new System.Drawing.Point(526, 49);
            this.pbTorreZa.Name = "pbTorreZa";
            this.pbTorreZa.Size = new System.Drawing.Size(25, 25);
            this.pbTorreZa.TabIndex = 5;
            this.pbTorreZa.TabStop = false;
            // 
            // btnRepairExcel
            // 
            this.btnRepairExcel.Location = new System.Drawing.Point(49, 88);
            this.btnRepairExcel.Name = "btnRepairExcel";
            this.btnRepairExcel.Size = new System.Drawing.Size(60, 23);
            this.btnRepairExcel.TabIndex = 8;
            this.btnRepairExcel.Text = "Repair";
            this.btnRepairExcel.UseVisualStyleBackColor = true;
            this.btnRepairExcel.Visible = false;
            this.btnRepairExcel.Click += new System.EventHandler(this.btnRepairExcel_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(592, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(91, 13);
            this.label11.TabIndex = 6;
            this.label11.Text = "KnowledgeCoach";
            // 
            // pbKnowledgeCoach
            // 
            this.pbKnowledgeCoach.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbKnowledgeCoach.BackgroundImage")));
            this.pbKnowledgeCoach.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbKnowledgeCoach.Location = new System.Drawing.Point(686, 49);
            this.pbKnowledgeCoach.Name = "pbKnowledgeCoach";
            this.pbKnowledgeCoach.Size = new System.Drawing.Size(25, 25);
            this.pbKnowledgeCoach.TabIndex = 7;
            this.pbKnowledgeCoach.TabStop = false;
            // 
            // Services
            // 
            this.Services.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Services.Controls.Add(this.btnRepairSvcGaldalinPdfConvertService);
            this.Services.Controls.Add(this.label28);
            this.Services.Controls.Add(this.btnRepairSvcMsSqlSelvaRenEngagement);
            this.Services.Controls.Add(this.label27);
            this.Services.Controls.Add(this.label22);
            this.Services.Controls.Add(this.btnRepairSvcPFXSYNPFTService);
            this.Services.Controls.Add(this.btnRepairSvcP2EWinService);
            this.Services.Controls.Add(this.label23);
            this.Services.Controls.Add(this.label26);
            this.Services.Controls.Add(this.btnRepairSvcGALDALINEngDesktopService);
            this.Services.Controls.Add(this.btnRepairSvcGaldalinEngagementSocketService);
            this.Services.Controls.Add(this.label24);
            this.Services.Controls.Add(this.label25);
            this.Services.Controls.Add(this.btnRepairSvcGaldalinEngagementWcfServices);
            this.Services.Controls.Add(this.pbSvcGaldalinPdfConvertService);
            this.Services.Controls.Add(this.pbSvcMsSqlSelvaRenEngagement);
            this.Services.Controls.Add(this.pbSvcP2EWinService);
            this.Services.Controls.Add(this.pbSvcPFXSYNPFTService);
            this.Services.Controls.Add(this.pbSvcGaldalinEngagementSocketService);
            this.Services.Controls.Add(this.pbSvcGALDALINEngDesktopService);
            this.Services.Controls.Add(this.pbSvcGaldalinEngagementWcfServices);
            this.Services.Location = new System.Drawing.Point(4, 22);
            this.Services.Name = "Services";
            this.Services.Padding = new System.Windows.Forms.Padding(3);
            this.Services.Size = new System.Drawing.Size(776, 234);
            this.Services.TabIndex = 3;
            this.Services.Text = "Services";
            // 
            // btnRepairSvcGaldalinPdfConvertService
            // 
            this.btnRepairSvcGaldalinPdfConvertService.Location = new System.Drawing.Point(506, 181);
            this.btnRepairSvcGaldalinPdfConvertService.Name = "btnRepairSvcGaldalinPdfConvertService";
            this.btnRepairSvcGaldalinPdfConvertService.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcGaldalinPdfConvertService.TabIndex = 34;
            this.btnRepairSvcGaldalinPdfConvertService.Text = "Restart";
            this.btnRepairSvcGaldalinPdfConvertService.UseVisualStyleBackColor = true;
            this.btnRepairSvcGaldalinPdfConvertService.Visible = false;
            this.btnRepairSvcGaldalinPdfConvertService.Click += new System.EventHandler(this.btnSvcGaldalinPdfConvertService_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(455, 146);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(111, 13);
            this.label28.TabIndex = 32;
            this.label28.Text = "GaldalinPdfConvertService";
            // 
            // btnRepairSvcMsSqlSelvaRenEngagement
            // 
            this.btnRepairSvcMsSqlSelvaRenEngagement.Location = new System.Drawing.Point(129, 87);
            this.btnRepairSvcMsSqlSelvaRenEngagement.Name = "btnRepairSvcMsSqlSelvaRenEngagement";
            this.btnRepairSvcMsSqlSelvaRenEngagement.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcMsSqlSelvaRenEngagement.TabIndex = 31;
            this.btnRepairSvcMsSqlSelvaRenEngagement.Text = "Restart";
            this.btnRepairSvcMsSqlSelvaRenEngagement.UseVisualStyleBackColor = true;
            this.btnRepairSvcMsSqlSelvaRenEngagement.Visible = false;
            this.btnRepairSvcMsSqlSelvaRenEngagement.Click += new System.EventHandler(this.btnSvcMsSqlSelvaRenEngagement_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(6, 52);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(183, 13);
            this.label27.TabIndex = 29;
            this.label27.Text = "SQL Server (PROFXENGAGEMENT)";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(632, 52);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(82, 13);
            this.label22.TabIndex = 14;
            this.label22.Text = "P2EWinService";
            // 
            // btnRepairSvcPFXSYNPFTService
            // 
            this.btnRepairSvcPFXSYNPFTService.Location = new System.Drawing.Point(330, 181);
            this.btnRepairSvcPFXSYNPFTService.Name = "btnRepairSvcPFXSYNPFTService";
            this.btnRepairSvcPFXSYNPFTService.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcPFXSYNPFTService.TabIndex = 28;
            this.btnRepairSvcPFXSYNPFTService.Text = "Restart";
            this.btnRepairSvcPFXSYNPFTService.UseVisualStyleBackColor = true;
            this.btnRepairSvcPFXSYNPFTService.Visible = false;
            this.btnRepairSvcPFXSYNPFTService.Click += new System.EventHandler(this.btnSvcPFXSYNPFTService_Click);
            // 
            // btnRepairSvcP2EWinService
            // 
            this.btnRepairSvcP2EWinService.Location = new System.Drawing.Point(652, 87);
            this.btnRepairSvcP2EWinService.Name = "btnRepairSvcP2EWinService";
            this.btnRepairSvcP2EWinService.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcP2EWinService.TabIndex = 16;
            this.btnRepairSvcP2EWinService.Text = "Restart";
            this.btnRepairSvcP2EWinService.UseVisualStyleBackColor = true;
            this.btnRepairSvcP2EWinService.Visible = false;
            this.btnRepairSvcP2EWinService.Click += new System.EventHandler(this.btnSvcP2EWinService_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(35, 146);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(158, 13);
            this.label23.TabIndex = 17;
            this.label23.Text = "Galdalin.Engagement.SocketService";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(285, 146);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(105, 13);
            this.label26.TabIndex = 26;
            this.label26.Text = "PFXSYNPFTService";
            // 
            // btnRepairSvcGALDALINEngDesktopService
            // 
            this.btnRepairSvcGALDALINEngDesktopService.Location = new System.Drawing.Point(506, 87);
            this.btnRepairSvcGALDALINEngDesktopService.Name = "btnRepairSvcGALDALINEngDesktopService";
            this.btnRepairSvcGALDALINEngDesktopService.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcGALDALINEngDesktopService.TabIndex = 25;
            this.btnRepairSvcGALDALINEngDesktopService.Text = "Restart";
            this.btnRepairSvcGALDALINEngDesktopService.UseVisualStyleBackColor = true;
            this.btnRepairSvcGALDALINEngDesktopService.Visible = false;
            this.btnRepairSvcGALDALINEngDesktopService.Click += new System.EventHandler(this.btnSvcGALDALINEngDesktopService_Click);
            // 
            // btnRepairSvcGaldalinEngagementSocketService
            // 
            this.btnRepairSvcGaldalinEngagementSocketService.Location = new System.Drawing.Point(129, 181);
            this.btnRepairSvcGaldalinEngagementSocketService.Name = "btnRepairSvcGaldalinEngagementSocketService";
            this.btnRepairSvcGaldalinEngagementSocketService.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcGaldalinEngagementSocketService.TabIndex = 19;
            this.btnRepairSvcGaldalinEngagementSocketService.Text = "Restart";
            this.btnRepairSvcGaldalinEngagementSocketService.UseVisualStyleBackColor = true;
            this.btnRepairSvcGaldalinEngagementSocketService.Visible = false;
            this.btnRepairSvcGaldalinEngagementSocketService.Click += new System.EventHandler(this.btnSvcGaldalinEngagementSocketService_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(241, 52);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(149, 13);
            this.label24.TabIndex = 20;
            this.label24.Text = "Galdalin.Engagement.WcfServices";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(444, 52);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(122, 13);
            this.label25.TabIndex = 23;
            this.label25.Text = "GALDALINEngDesktopService";
            // 
            // btnRepairSvcGaldalinEngagementWcfServices
            // 
            this.btnRepairSvcGaldalinEngagementWcfServices.Location = new System.Drawing.Point(330, 87);
            this.btnRepairSvcGaldalinEngagementWcfServices.Name = "btnRepairSvcGaldalinEngagementWcfServices";
            this.btnRepairSvcGaldalinEngagementWcfServices.Size = new System.Drawing.Size(60, 23);
            this.btnRepairSvcGaldalinEngagementWcfServices.TabIndex = 22;
            this.btnRepairSvcGaldalinEngagementWcfServices.Text = "Restart";
            this.btnRepairSvcGaldalinEngagementWcfServices.UseVisualStyleBackColor = true;
            this.btnRepairSvcGaldalinEngagementWcfServices.Visible = false;
            this.btnRepairSvcGaldalinEngagementWcfServices.Click += new System.EventHandler(this.btnSvcGaldalinEngagementWcfServices_Click);
            // 
            // pbSvcGaldalinPdfConvertService
            // 
            this.pbSvcGaldalinPdfConvertService.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcGaldalinPdfConvertService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcGaldalinPdfConvertService.BackgroundImage")));
            this.pbSvcGaldalinPdfConvertService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcGaldalinPdfConvertService.Location = new System.Drawing.Point(572, 146);
            this.pbSvcGaldalinPdfConvertService.Name = "pbSvcGaldalinPdfConvertService";
            this.pbSvcGaldalinPdfConvertService.Size = new System.Drawing.Size(25, 25);
            this.pbSvcGaldalinPdfConvertService.TabIndex = 33;
            this.pbSvcGaldalinPdfConvertService.TabStop = false;
            // 
            // pbSvcMsSqlSelvaRenEngagement
            // 
            this.pbSvcMsSqlSelvaRenEngagement.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcMsSqlSelvaRenEngagement.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcMsSqlSelvaRenEngagement.BackgroundImage")));
            this.pbSvcMsSqlSelvaRenEngagement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcMsSqlSelvaRenEngagement.Location = new System.Drawing.Point(195, 52);
            this.pbSvcMsSqlSelvaRenEngagement.Name = "pbSvcMsSqlSelvaRenEngagement";
            this.pbSvcMsSqlSelvaRenEngagement.Size = new System.Drawing.Size(25, 25);
            this.pbSvcMsSqlSelvaRenEngagement.TabIndex = 30;
            this.pbSvcMsSqlSelvaRenEngagement.TabStop = false;
            // 
            // pbSvcP2EWinService
            // 
            this.pbSvcP2EWinService.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcP2EWinService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcP2EWinService.BackgroundImage")));
            this.pbSvcP2EWinService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcP2EWinService.Location = new System.Drawing.Point(716, 52);
            this.pbSvcP2EWinService.Name = "pbSvcP2EWinService";
            this.pbSvcP2EWinService.Size = new System.Drawing.Size(25, 25);
            this.pbSvcP2EWinService.TabIndex = 15;
            this.pbSvcP2EWinService.TabStop = false;
            // 
            // pbSvcPFXSYNPFTService
            // 
            this.pbSvcPFXSYNPFTService.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcPFXSYNPFTService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcPFXSYNPFTService.BackgroundImage")));
            this.pbSvcPFXSYNPFTService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcPFXSYNPFTService.Location = new System.Drawing.Point(396, 146);
            this.pbSvcPFXSYNPFTService.Name = "pbSvcPFXSYNPFTService";
            this.pbSvcPFXSYNPFTService.Size = new System.Drawing.Size(25, 25);
            this.pbSvcPFXSYNPFTService.TabIndex = 27;
            this.pbSvcPFXSYNPFTService.TabStop = false;
            // 
            // pbSvcGaldalinEngagementSocketService
            // 
            this.pbSvcGaldalinEngagementSocketService.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcGaldalinEngagementSocketService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcGaldalinEngagementSocketService.BackgroundImage")));
            this.pbSvcGaldalinEngagementSocketService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcGaldalinEngagementSocketService.Location = new System.Drawing.Point(195, 146);
            this.pbSvcGaldalinEngagementSocketService.Name = "pbSvcGaldalinEngagementSocketService";
            this.pbSvcGaldalinEngagementSocketService.Size = new System.Drawing.Size(25, 25);
            this.pbSvcGaldalinEngagementSocketService.TabIndex = 18;
            this.pbSvcGaldalinEngagementSocketService.TabStop = false;
            // 
            // pbSvcGALDALINEngDesktopService
            // 
            this.pbSvcGALDALINEngDesktopService.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcGALDALINEngDesktopService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcGALDALINEngDesktopService.BackgroundImage")));
            this.pbSvcGALDALINEngDesktopService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcGALDALINEngDesktopService.Location = new System.Drawing.Point(572, 52);
            this.pbSvcGALDALINEngDesktopService.Name = "pbSvcGALDALINEngDesktopService";
            this.pbSvcGALDALINEngDesktopService.Size = new System.Drawing.Size(25, 25);
            this.pbSvcGALDALINEngDesktopService.TabIndex = 24;
            this.pbSvcGALDALINEngDesktopService.TabStop = false;
            // 
            // pbSvcGaldalinEngagementWcfServices
            // 
            this.pbSvcGaldalinEngagementWcfServices.BackColor = System.Drawing.Color.Transparent;
            this.pbSvcGaldalinEngagementWcfServices.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSvcGaldalinEngagementWcfServices.BackgroundImage")));
            this.pbSvcGaldalinEngagementWcfServices.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSvcGaldalinEngagementWcfServices.Location = new System.Drawing.Point(396, 52);
            this.pbSvcGaldalinEngagementWcfServices.Name = "pbSvcGaldalinEngagementWcfServices";
            this.pbSvcGaldalinEngagementWcfServices.Size = new System.Drawing.Size(25, 25);
            this.pbSvcGaldalinEngagementWcfServices.TabIndex = 21;
            this.pbSvcGaldalinEngagementWcfServices.TabStop = false;
            // 
            // Ports
            // 
            this.Ports.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Ports.Controls.Add(this.pbSharedFileRoom);
            this.Ports.Controls.Add(this.label20);
            this.Ports.Controls.Add(this.label14);
            this.Ports.Controls.Add(this.label21);
            this.Ports.Controls.Add(this.label16);
            this.Ports.Controls.Add(this.label19);
            this.Ports.Controls.Add(this.label17);
            this.Ports.Controls.Add(this.pbGaldalinEngagementSocketService);
            this.Ports.Controls.Add(this.pbPFXSYNPFTService);
            this.Ports.Controls.Add(this.pbP2EWinService);
            this.Ports.Controls.Add(this.pbSqlServer);
            this.Ports.Controls.Add(this.pbGALDALINEngDesktopService);
            this.Ports.Location = new System.Drawing.Point(4, 22);
            this.Ports.Name = "Ports";
            this.Ports.Padding = new System.Windows.Forms.Padding(3);
            this.Ports.Size = new System.Drawing.Size(776, 234);
            this.Ports.TabIndex = 2;
            this.Ports.Text = "Ports";
            // 
            // pbSharedFileRoom
            // 
            this.pbSharedFileRoom.BackColor = System.Drawing.Color.Transparent;
            this.pbSharedFileRoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSharedFileRoom.BackgroundImage")));
            this.pbSharedFileRoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSharedFileRoom.Location = new System.Drawing.Point(351, 51);
            this.pbSharedFileRoom.Name = "pbSharedFileRoom";
            this.pbSharedFileRoom.Size = new System.Drawing.Size(25, 25);
            this.pbSharedFileRoom.TabIndex = 15;
            this.pbSharedFileRoom.TabStop = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(264, 51);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(85, 13);
            this.label20.TabIndex = 14;
            this.label20.Text = "SharedFileRoom";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(424, 51);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(108, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "PFXSYNPFT Service";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(43, 140);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(161, 13);
            this.label21.TabIndex = 12;
            this.label21.Text = "Galdalin.Engagement Socket Service";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(21, 51);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(183, 13);
            this.label16.TabIndex = 4;
            this.label16.Text = "SQL Server (PROFXENGAGEMENT)";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(257, 140);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(91, 13);
            this.label19.TabIndex = 10;
            this.label19.Text = "P2E Win Service ";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(401, 140);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(131, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "GALDALIN Eng Desktop Service";
            // 
            // pbGaldalinEngagementSocketService
            // 
            this.pbGaldalinEngagementSocketService.BackColor = System.Drawing.Color.Transparent;
            this.pbGaldalinEngagementSocketService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbGaldalinEngagementSocketService.BackgroundImage")));
            this.pbGaldalinEngagementSocketService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbGaldalinEngagementSocketService.Location = new System.Drawing.Point(206, 140);
            this.pbGaldalinEngagementSocketService.Name = "pbGaldalinEngagementSocketService";
            this.pbGaldalinEngagementSocketService.Size = new System.Drawing.Size(25, 25);
            this.pbGaldalinEngagementSocketService.TabIndex = 13;
            this.pbGaldalinEngagementSocketService.TabStop = false;
            // 
            // pbPFXSYNPFTService
            // 
            this.pbPFXSYNPFTService.BackColor = System.Drawing.Color.Transparent;
            this.pbPFXSYNPFTService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbPFXSYNPFTService.BackgroundImage")));
            this.pbPFXSYNPFTService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbPFXSYNPFTService.Location = new System.Drawing.Point(538, 51);
            this.pbPFXSYNPFTService.Name = "pbPFXSYNPFTService";
            this.pbPFXSYNPFTService.Size = new System.Drawing.Size(25, 25);
            this.pbPFXSYNPFTService.TabIndex = 1;
            this.pbPFXSYNPFTService.TabStop = false;
            // 
            // pbP2EWinService
            // 
            this.pbP2EWinService.BackColor = System.Drawing.Color.Transparent;
            this.pbP2EWinService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbP2EWinService.BackgroundImage")));
            this.pbP2EWinService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbP2EWinService.Location = new System.Drawing.Point(351, 140);
            this.pbP2EWinService.Name = "pbP2EWinService";
            this.pbP2EWinService.Size = new System.Drawing.Size(25, 25);
            this.pbP2EWinService.TabIndex = 11;
            this.pbP2EWinService.TabStop = false;
            // 
            // pbSqlServer
            // 
            this.pbSqlServer.BackColor = System.Drawing.Color.Transparent;
            this.pbSqlServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbSqlServer.BackgroundImage")));
            this.pbSqlServer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbSqlServer.Location = new System.Drawing.Point(206, 51);
            this.pbSqlServer.Name = "pbSqlServer";
            this.pbSqlServer.Size = new System.Drawing.Size(25, 25);
            this.pbSqlServer.TabIndex = 5;
            this.pbSqlServer.TabStop = false;
            // 
            // pbGALDALINEngDesktopService
            // 
            this.pbGALDALINEngDesktopService.BackColor = System.Drawing.Color.Transparent;
            this.pbGALDALINEngDesktopService.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbGALDALINEngDesktopService.BackgroundImage")));
            this.pbGALDALINEngDesktopService.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbGALDALINEngDesktopService.Location = new System.Drawing.Point(538, 140);
            this.pbGALDALINEngDesktopService.Name = "pbGALDALINEngDesktopService";
            this.pbGALDALINEngDesktopService.Size = new System.Drawing.Size(25, 25);
            this.pbGALDALINEngDesktopService.TabIndex = 7;
            this.pbGALDALINEngDesktopService.TabStop = false;
            // 
            // Applications
            // 
            this.Applications.Controls.Add(this.groupBox1);
            this.Applications.Controls.Add(this.gcInstalledApplications);
            this.Applications.Location = new System.Drawing.Point(4, 22);
            this.Applications.Name = "Applications";
            this.Applications.Padding = new System.Windows.Forms.Padding(3);
            this.Applications.Size = new System.Drawing.Size(776, 234);
            this.Applications.TabIndex = 5;
            this.Applications.Text = "Applications";
            this.Applications.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.cbSort);
            this.groupBox1.Controls.Add(this.btnClearFilter);
            this.groupBox1.Controls.Add(this.txtFilter);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(770, 49);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(478, 21);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(43, 13);
            this.label31.TabIndex = 4;
            this.label31.Text = "Sort by:";
            // 
            // cbSort
            // 
            this.cbSort.FormattingEnabled = true;
            this.cbSort.Location = new System.Drawing.Point(525, 17);
            this.cbSort.Name = "cbSort";
            this.cbSort.Size = new System.Drawing.Size(121, 21);
            this.cbSort.TabIndex = 3;
            this.cbSort.TextChanged += new System.EventHandler(this.cbSort_TextChanged);
            // 
            // btnClearFilter
            // 
            this.btnClearFilter.Location = new System.Drawing.Point(367, 17);
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.Size = new System.Drawing.Size(75, 23);
            this.btnClearFilter.TabIndex = 2;
            this.btnClearFilter.Text = "Clear";
            this.btnClearFilter.UseVisualStyleBackColor = true;
            this.btnClearFilter.Click += new System.EventHandler(this.btnClearFilter_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(6, 19);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(355, 20);
            this.txtFilter.TabIndex = 1;
            this.txtFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyUp);
            // 
            // gcInstalledApplications
            // 
            this.gcInstalledApplications.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcInstalledApplications.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gcInstalledApplications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gcInstalledApplications.Location = new System.Drawing.Point(8, 58);
            this.gcInstalledApplications.Name = "gcInstalledApplications";
            this.gcInstalledApplications.Size = new System.Drawing.Size(762, 193);
            this.gcInstalledApplications.TabIndex = 0;
            // 
            // LogFiles
            // 
            this.LogFiles.Controls.Add(this.splitContainer1);
            this.LogFiles.Controls.Add(this.groupBox2);
            this.LogFiles.Location = new System.Drawing.Point(4, 22);
            this.LogFiles.Name = "LogFiles";
            this.LogFiles.Padding = new System.Windows.Forms.Padding(3);
            this.LogFiles.Size = new System.Drawing.Size(776, 234);
            this.LogFiles.TabIndex = 6;
            this.LogFiles.Text = "Log Files";
            this.LogFiles.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 52);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gcLogFiles);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtCellData);
            this.splitContainer1.Size = new System.Drawing.Size(770, 179);
            this.splitContainer1.SplitterDistance = 135;
            this.splitContainer1.TabIndex = 5;
            // 
            // gcLogFiles
            // 
            this.gcLogFiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gcLogFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gcLogFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcLogFiles.Location = new System.Drawing.Point(0, 0);
            this.gcLogFiles.Name = "gcLogFiles";
            this.gcLogFiles.Size = new System.Drawing.Size(770, 135);
            this.gcLogFiles.TabIndex = 0;
            this.gcLogFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gcLogFiles_CellClick);
            // 
            // txtCellData
            // 
            this.txtCellData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCellData.Location = new System.Drawing.Point(0, 0);
            this.txtCellData.Multiline = true;
            this.txtCellData.Name = "txtCellData";
            this.txtCellData.Size = new System.Drawing.Size(770, 40);
            this.txtCellData.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblLogCount);
            this.groupBox2.Controls.Add(this.label33);
            this.groupBox2.Controls.Add(this.btnOpen);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.cbSortLogs);
            this.groupBox2.Controls.Add(this.btnClearLogFilter);
            this.groupBox2.Controls.Add(this.txtLogFilter);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(770, 49);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Log Files";
            // 
            // lblLogCount
            // 
            this.lblLogCount.AutoSize = true;
            this.lblLogCount.Location = new System.Drawing.Point(713, 22);
            this.lblLogCount.Name = "lblLogCount";
            this.lblLogCount.Size = new System.Drawing.Size(13, 13);
            this.lblLogCount.TabIndex = 7;
            this.lblLogCount.Text = "0";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(669, 20);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(38, 13);
            this.label33.TabIndex = 6;
            this.label33.Text = "Count:";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(6, 17);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 5;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(473, 21);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(43, 13);
            this.label30.TabIndex = 4;
            this.label30.Text = "Sort by:";
            // 
            // cbSortLogs
            // 
            this.cbSortLogs.FormattingEnabled = true;
            this.cbSortLogs.Location = new System.Drawing.Point(521, 17);
            this.cbSortLogs.Name = "cbSortLogs";
            this.cbSortLogs.Size = new System.Drawing.Size(121, 21);
            this.cbSortLogs.TabIndex = 3;
            this.cbSortLogs.TextChanged += new System.EventHandler(this.cbSortLogs_TextChanged);
            // 
            // btnClearLogFilter
            // 
            this.btnClearLogFilter.Location = new System.Drawing.Point(383, 17);
            this.btnClearLogFilter.Name = "btnClearLogFilter";
            this.btnClearLogFilter.Size = new System.Drawing.Size(75, 23);
            this.btnClearLogFilter.TabIndex = 2;
            this.btnClearLogFilter.Text = "Clear";
            this.btnClearLogFilter.UseVisualStyleBackColor = true;
            this.btnClearLogFilter.Click += new System.EventHandler(this.btnClearLogFilter_Click);
            // 
            // txtLogFilter
            // 
            this.txtLogFilter.Location = new System.Drawing.Point(110, 19);
            this.txtLogFilter.Name = "txtLogFilter";
            this.txtLogFilter.Size = new System.Drawing.Size(266, 20);
            this.txtLogFilter.TabIndex = 1;
            this.txtLogFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLogFilter_KeyUp);
            // 
            // tmrPolling
            // 
            this.tmrPolling.Interval = 2000;
            this.tmrPolling.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemProfileToolStripMenuItem,
            this.healthReportToolStripMenuItem,
            this.fixAllToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 40);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // systemProfileToolStripMenuItem
            // 
            this.systemProfileToolStripMenuItem.Image = global::AppCheckerUI.Properties.Resources.SystemProfile;
            this.systemProfileToolStripMenuItem.Name = "systemProfileToolStripMenuItem";
            this.systemProfileToolStripMenuItem.Size = new System.Drawing.Size(126, 36);
            this.systemProfileToolStripMenuItem.Text = "System &Profile";
            this.systemProfileToolStripMenuItem.Click += new System.EventHandler(this.systemProfileToolStripMenuItem_Click);
            // 
            // healthReportToolStripMenuItem
            // 
            this.healthReportToolStripMenuItem.Image = global::AppCheckerUI.Properties.Resources.System_Health;
            this.healthReportToolStripMenuItem.Name = "healthReportToolStripMenuItem";
            this.healthReportToolStripMenuItem.Size = new System.Drawing.Size(124, 36);
            this.healthReportToolStripMenuItem.Text = "Health &Report";
            this.healthReportToolStripMenuItem.Click += new System.EventHandler(this.healthReportToolStripMenuItem_Click);
            // 
            // fixAllToolStripMenuItem
            // 
            this.fixAllToolStripMenuItem.Image = global::AppCheckerUI.Properties.Resources.Fix;
            this.fixAllToolStripMenuItem.Name = "fixAllToolStripMenuItem";
            this.fixAllToolStripMenuItem.Size = new System.Drawing.Size(82, 36);
            this.fixAllToolStripMenuItem.Text = "&Fix All";
            this.fixAllToolStripMenuItem.Click += new System.EventHandler(this.fixAllToolStripMenuItem_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelp.BackgroundImage = global::AppCheckerUI.Properties.Resources.Help;
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.ForeColor = System.Drawing.Color.Transparent;
            this.btnHelp.Location = new System.Drawing.Point(745, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(32, 32);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "&h";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(361, 14);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(53, 15);
            this.lblWarning.TabIndex = 9;
            this.lblWarning.Text = "Warning";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(784, 308);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmMain";
            this.Text = "App Checker 1.01";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.tabControl1.ResumeLayout(false);
            this.EngagementPlugins.ResumeLayout(false);
            this.EngagementPlugins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMultipleOfficeVersionsInstalled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWordAutoload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcelAutoload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcelXlb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRibbons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdobe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTorreZa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbKnowledgeCoach)).EndInit();
            this.Services.ResumeLayout(false);
            this.Services.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinPdfConvertService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcMsSqlSelvaRenEngagement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcP2EWinService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcPFXSYNPFTService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinEngagementSocketService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGALDALINEngDesktopService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSvcGaldalinEngagementWcfServices)).EndInit();
            this.Ports.ResumeLayout(false);
            this.Ports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSharedFileRoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGaldalinEngagementSocketService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPFXSYNPFTService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbP2EWinService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSqlServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGALDALINEngDesktopService)).EndInit();
            this.Applications.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcInstalledApplications)).EndInit();
            this.LogFiles.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcLogFiles)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage EngagementPlugins;
        private System.Windows.Forms.Button btnRepairWordAutoload;
        private System.Windows.Forms.PictureBox pbWordAutoload;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btnRepairExcelAutoload;
        private System.Windows.Forms.PictureBox pbExcelAutoload;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnRepairExcelXlb;
        private System.Windows.Forms.PictureBox pbExcelXlb;
        private System.Windows.Forms.Label lblExcelXlb;
        private System.Windows.Forms.Button btnRepairRibbons;
        private System.Windows.Forms.PictureBox pbRibbons;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button btnRepairAdobe;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox pbAdobe;
        private System.Windows.Forms.PictureBox pbExcel;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRepairKnowledgeCoach;
        private System.Windows.Forms.PictureBox pbWord;
        private System.Windows.Forms.Button btnRepairTorreZa;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnRepairWord;
        private System.Windows.Forms.PictureBox pbTorreZa;
        private System.Windows.Forms.Button btnRepairExcel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pbKnowledgeCoach;
        private System.Windows.Forms.TabPage Services;
        private System.Windows.Forms.Button btnRepairSvcGaldalinPdfConvertService;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btnRepairSvcMsSqlSelvaRenEngagement;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btnRepairSvcPFXSYNPFTService;
        private System.Windows.Forms.Button btnRepairSvcP2EWinService;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btnRepairSvcGALDALINEngDesktopService;
        private System.Windows.Forms.Button btnRepairSvcGaldalinEngagementSocketService;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button btnRepairSvcGaldalinEngagementWcfServices;
        private System.Windows.Forms.PictureBox pbSvcGaldalinPdfConvertService;
        private System.Windows.Forms.PictureBox pbSvcMsSqlSelvaRenEngagement;
        private System.Windows.Forms.PictureBox pbSvcP2EWinService;
        private System.Windows.Forms.PictureBox pbSvcPFXSYNPFTService;
        private System.Windows.Forms.PictureBox pbSvcGaldalinEngagementSocketService;
        private System.Windows.Forms.PictureBox pbSvcGALDALINEngDesktopService;
        private System.Windows.Forms.PictureBox pbSvcGaldalinEngagementWcfServices;
        private System.Windows.Forms.TabPage Ports;
        private System.Windows.Forms.PictureBox pbSharedFileRoom;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.PictureBox pbGaldalinEngagementSocketService;
        private System.Windows.Forms.PictureBox pbPFXSYNPFTService;
        private System.Windows.Forms.PictureBox pbP2EWinService;
        private System.Windows.Forms.PictureBox pbSqlServer;
        private System.Windows.Forms.PictureBox pbGALDALINEngDesktopService;
        private System.Windows.Forms.TabPage Applications;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cbSort;
        private System.Windows.Forms.Button btnClearFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.DataGridView gcInstalledApplications;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer tmrPolling;
        private System.Windows.Forms.TabPage LogFiles;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cbSortLogs;
        private System.Windows.Forms.Button btnClearLogFilter;
        private System.Windows.Forms.TextBox txtLogFilter;
        private System.Windows.Forms.DataGridView gcLogFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txtCellData;
        private System.Windows.Forms.Label lblLogCount;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem systemProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem healthReportToolStripMenuItem;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolStripMenuItem fixAllToolStripMenuItem;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.PictureBox pbMultipleOfficeVersionsInstalled;
        private System.Windows.Forms.Label label1;
    }
}

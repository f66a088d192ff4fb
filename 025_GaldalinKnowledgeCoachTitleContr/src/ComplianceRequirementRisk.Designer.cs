namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class ComplianceRequirementRisk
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComplianceRequirementRisk));
            this.lblAffectedComplaince = new System.Windows.Forms.Label();
            this.cmbWorkpaper = new System.Windows.Forms.ComboBox();
            this.lblWorkpaper = new System.Windows.Forms.Label();
            this.chkFraudRisk = new System.Windows.Forms.CheckBox();
            this.chkSignificantRisk = new System.Windows.Forms.CheckBox();
            this.lblTypeOfRisk = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblRiskDescription = new System.Windows.Forms.Label();
            this.lblRiskName = new System.Windows.Forms.Label();
            this.lblMajorProgram = new System.Windows.Forms.Label();
            this.txtMitigateRisk = new System.Windows.Forms.TextBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.chkDualPurpose = new System.Windows.Forms.CheckBox();
            this.chkSubCompliance = new System.Windows.Forms.CheckBox();
            this.pnlSave = new DevComponents.DotNetBar.PanelEx();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblMitigateRisk = new System.Windows.Forms.Label();
            this.lblRiskAssessment = new System.Windows.Forms.Label();
            this.gridRiskAssessment = new System.Windows.Forms.DataGridView();
            this.IR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RMM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblPlannedAuditApproach = new System.Windows.Forms.Label();
            this.lblDecProc = new System.Windows.Forms.Label();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.lblRequired = new System.Windows.Forms.Label();
            this.chkAcctEstimate = new System.Windows.Forms.CheckBox();
            this.chkOther = new System.Windows.Forms.CheckBox();
            this.lstMajorProgram = new System.Windows.Forms.CheckedListBox();
            this.btnExpandCollapse = new System.Windows.Forms.Button();
            this.txtMajorProgram = new System.Windows.Forms.TextBox();
            this.gridRequirementsAffected = new System.Windows.Forms.DataGridView();
            this.colMajorProgram = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComplianceRequirements = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlSave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRiskAssessment)).BeginInit();
            this.pnlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequirementsAffected)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAffectedComplaince
            // 
            this.lblAffectedComplaince.AutoSize = true;
            this.lblAffectedComplaince.Image = ((System.Drawing.Image)(resources.GetObject("lblAffectedComplaince.Image")));
            this.lblAffectedComplaince.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblAffectedComplaince.Location = new System.Drawing.Point(1, 267);
            this.lblAffectedComplaince.Name = "lblAffectedComplaince";
            this.lblAffectedComplaince.Size = new System.Drawing.Size(230, 13);
            this.lblAffectedComplaince.TabIndex = 13;
            this.lblAffectedComplaince.Text = "   Compliance requirements affected by the risk:";
            this.lblAffectedComplaince.Click += new System.EventHandler(this.control_Click);
            // 
            // cmbWorkpaper
            // 
            this.cmbWorkpaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbWorkpaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWorkpaper.FormattingEnabled = true;
            this.cmbWorkpaper.Location = new System.Drawing.Point(15, 717);
            this.cmbWorkpaper.Name = "cmbWorkpaper";
            this.cmbWorkpaper.Size = new System.Drawing.Size(293, 21);
            this.cmbWorkpaper.Sorted = true;
            this.cmbWorkpaper.TabIndex = 29;
            this.cmbWorkpaper.Click += new System.EventHandler(this.control_Click);
            // 
            // lblWorkpaper
            // 
            this.lblWorkpaper.AutoSize = true;
            this.lblWorkpaper.Location = new System.Drawing.Point(11, 688);
            this.lblWorkpaper.Name = "lblWorkpaper";
            this.lblWorkpaper.Size = new System.Drawing.Size(119, 13);
            this.lblWorkpaper.TabIndex = 28;
            this.lblWorkpaper.Text = "&Workpaper identified in:";
            this.lblWorkpaper.Click += new System.EventHandler(this.control_Click);
            // 
            // chkFraudRisk
            // 
            this.chkFraudRisk.AutoSize = true;
            this.chkFraudRisk.Location = new System.Drawing.Point(15, 226);
            this.chkFraudRisk.Name = "chkFraudRisk";
            this.chkFraudRisk.Size = new System.Drawing.Size(53, 17);
            this.chkFraudRisk.TabIndex = 8;
            this.chkFraudRisk.Text = "F&raud";
            this.chkFraudRisk.UseVisualStyleBackColor = true;
            this.chkFraudRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            this.chkFraudRisk.Click += new System.EventHandler(this.control_Click);
            // 
            // chkSignificantRisk
            // 
            this.chkSignificantRisk.AutoSize = true;
            this.chkSignificantRisk.Location = new System.Drawing.Point(15, 209);
            this.chkSignificantRisk.Name = "chkSignificantRisk";
            this.chkSignificantRisk.Size = new System.Drawing.Size(75, 17);
            this.chkSignificantRisk.TabIndex = 7;
            this.chkSignificantRisk.Text = "Signifi&cant";
            this.chkSignificantRisk.UseVisualStyleBackColor = true;
            this.chkSignificantRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            this.chkSignificantRisk.Click += new System.EventHandler(this.control_Click);
            // 
            // lblTypeOfRisk
            // 
            this.lblTypeOfRisk.AutoSize = true;
            this.lblTypeOfRisk.Image = ((System.Drawing.Image)(resources.GetObject("lblTypeOfRisk.Image")));
            this.lblTypeOfRisk.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblTypeOfRisk.Location = new System.Drawing.Point(1, 194);
            this.lblTypeOfRisk.Name = "lblTypeOfRisk";
            this.lblTypeOfRisk.Size = new System.Drawing.Size(74, 13);
            this.lblTypeOfRisk.TabIndex = 6;
            this.lblTypeOfRisk.Text = "   Type of risk:";
            this.lblTypeOfRisk.Click += new System.EventHandler(this.control_Click);
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(13, 122);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(293, 60);
            this.txtDescription.TabIndex = 5;
            this.txtDescription.Click += new System.EventHandler(this.control_Click);
            this.txtDescription.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtDescription.Enter += new System.EventHandler(this.Text_Enter);
            this.txtDescription.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(13, 73);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(293, 20);
            this.txtName.TabIndex = 3;
            this.txtName.Click += new System.EventHandler(this.control_Click);
            this.txtName.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtName.Enter += new System.EventHandler(this.Text_Enter);
            this.txtName.GotFocus += new System.EventHandler(this.Text_Enter);
            this.txtName.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // lblRiskDescription
            // 
            this.lblRiskDescription.AutoSize = true;
            this.lblRiskDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskDescription.Image")));
            this.lblRiskDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskDescription.Location = new System.Drawing.Point(1, 106);
            this.lblRiskDescription.Name = "lblRiskDescription";
            this.lblRiskDescription.Size = new System.Drawing.Size(94, 13);
            this.lblRiskDescription.TabIndex = 4;
            this.lblRiskDescription.Text = "   Risk &description:";
            this.lblRiskDescription.Click += new System.EventHandler(this.control_Click);
            // 
            // lblRiskName
            // 
            this.lblRiskName.AutoSize = true;
            this.lblRiskName.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskName.Image")));
            this.lblRiskName.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskName.Location = new System.Drawing.Point(1, 57);
            this.lblRiskName.Name = "lblRiskName";
            this.lblRiskName.Size = new System.Drawing.Size(69, 13);
            this.lblRiskName.TabIndex = 2;
            this.lblRiskName.Text = "   Risk nam&e:";
            this.lblRiskName.Click += new System.EventHandler(this.control_Click);
            // 
            // lblMajorProgram
            // 
            this.lblMajorProgram.AutoSize = true;
            this.lblMajorProgram.Image = ((System.Drawing.Image)(resources.GetObject("lblMajorProgram.Image")));
            this.lblMajorProgram.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblMajorProgram.Location = new System.Drawing.Point(1, 9);
            this.lblMajorProgram.Name = "lblMajorProgram";
            this.lblMajorProgram.Size = new System.Drawing.Size(86, 13);
            this.lblMajorProgram.TabIndex = 0;
            this.lblMajorProgram.Text = "   Major program:";
            this.lblMajorProgram.Click += new System.EventHandler(this.control_Click);
            // 
            // txtMitigateRisk
            // 
            this.txtMitigateRisk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMitigateRisk.Location = new System.Drawing.Point(14, 380);
            this.txtMitigateRisk.MaxLength = 512;
            this.txtMitigateRisk.Multiline = true;
            this.txtMitigateRisk.Name = "txtMitigateRisk";
            this.txtMitigateRisk.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMitigateRisk.Size = new System.Drawing.Size(293, 39);
            this.txtMitigateRisk.TabIndex = 19;
            this.txtMitigateRisk.Click += new System.EventHandler(this.control_Click);
            this.txtMitigateRisk.Enter += new System.EventHandler(this.Text_Enter);
            this.txtMitigateRisk.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // txtComment
            // 
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtComment.Location = new System.Drawing.Point(13, 626);
            this.txtComment.MaxLength = 512;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(293, 60);
            this.txtComment.TabIndex = 27;
            this.txtComment.Click += new System.EventHandler(this.control_Click);
            this.txtComment.Enter += new System.EventHandler(this.Text_Enter);
            this.txtComment.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // chkDualPurpose
            // 
            this.chkDualPurpose.AutoSize = true;
            this.chkDualPurpose.Location = new System.Drawing.Point(13, 570);
            this.chkDualPurpose.Name = "chkDualPurpose";
            this.chkDualPurpose.Size = new System.Drawing.Size(117, 17);
            this.chkDualPurpose.TabIndex = 23;
            this.chkDualPurpose.Tag = "-";
            this.chkDualPurpose.Text = "Dual-purpose  tests";
            this.chkDualPurpose.UseVisualStyleBackColor = true;
            this.chkDualPurpose.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            this.chkDualPurpose.Click += new System.EventHandler(this.control_Click);
            // 
            // chkSubCompliance
            // 
            this.chkSubCompliance.AutoSize = true;
            this.chkSubCompliance.Location = new System.Drawing.Point(13, 588);
            this.chkSubCompliance.Name = "chkSubCompliance";
            this.chkSubCompliance.Size = new System.Drawing.Size(167, 17);
            this.chkSubCompliance.TabIndex = 24;
            this.chkSubCompliance.Tag = "-";
            this.chkSubCompliance.Text = "Substantive compliance  tests";
            this.chkSubCompliance.UseVisualStyleBackColor = true;
            this.chkSubCompliance.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            this.chkSubCompliance.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlSave
            // 
            this.pnlSave.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlSave.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlSave.Controls.Add(this.btnCancel);
            this.pnlSave.Controls.Add(this.btnSave);
            this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSave.Location = new System.Drawing.Point(0, 807);
            this.pnlSave.Name = "pnlSave";
            this.pnlSave.Size = new System.Drawing.Size(318, 38);
            this.pnlSave.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlSave.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlSave.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlSave.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlSave.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlSave.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlSave.Style.GradientAngle = 90;
            this.pnlSave.TabIndex = 30;
            this.pnlSave.TabStop = true;
            this.pnlSave.Click += new System.EventHandler(this.control_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(233, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(143, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 31;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblMitigateRisk
            // 
            this.lblMitigateRisk.AutoSize = true;
            this.lblMitigateRisk.Location = new System.Drawing.Point(12, 364);
            this.lblMitigateRisk.Name = "lblMitigateRisk";
            this.lblMitigateRisk.Size = new System.Drawing.Size(205, 13);
            this.lblMitigateRisk.TabIndex = 18;
            this.lblMitigateRisk.Text = "Controls, if any, that miti&gate specific risks:";
            this.lblMitigateRisk.Click += new System.EventHandler(this.control_Click);
            // 
            // lblRiskAssessment
            // 
            this.lblRiskAssessment.AutoSize = true;
            this.lblRiskAssessment.Location = new System.Drawing.Point(11, 464);
            this.lblRiskAssessment.Name = "lblRiskAssessment";
            this.lblRiskAssessment.Size = new System.Drawing.Size(134, 13);
            this.lblRiskAssessment.TabIndex = 20;
            this.lblRiskAssessment.Text = "Combined risk &assessment:";
            this.lblRiskAssessment.Click += new System.EventHandler(this.control_Click);
            // 
            // gridRiskAssessment
            // 
            this.gridRiskAssessment.AllowUserToAddRows = false;
            this.gridRiskAssessment.AllowUserToDeleteRows = false;
            this.gridRiskAssessment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridRiskAssessment.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridRiskAssessment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridRiskAssessment.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRiskAssessment.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IR,
            this.CR,
            this.RMM});
            this.gridRiskAssessment.Location = new System.Drawing.Point(14, 480);
            this.gridRiskAssessment.Name = "gridRiskAssessment";
            this.gridRiskAssessment.RowHeadersVisible = false;
            this.gridRiskAssessment.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridRiskAssessment.Size = new System.Drawing.Size(293, 69);
            this.gridRiskAssessment.TabIndex = 21;
            this.gridRiskAssessment.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRiskAssessment_CellClick);
            this.gridRiskAssessment.Click += new System.EventHandler(this.control_Click);
            this.gridRiskAssessment.Resize += new System.EventHandler(this.grid_Resize);
            // 
            // IR
            // 
            this.IR.FillWeight = 50F;
            this.IR.HeaderText = "IR";
            this.IR.Name = "IR";
            this.IR.ReadOnly = true;
            this.IR.Width = 50;
            // 
            // CR
            // 
            this.CR.FillWeight = 50F;
            this.CR.HeaderText = "CR";
            this.CR.Name = "CR";
            this.CR.ReadOnly = true;
            this.CR.Width = 50;
            // 
            // RMM
            // 
            this.RMM.FillWeight = 50F;
            this.RMM.HeaderText = "RMN";
            this.RMM.Name = "RMM";
            this.RMM.ReadOnly = true;
            this.RMM.Width = 50;
            // 
            // lblPlannedAuditApproach
            // 
            this.lblPlannedAuditApproach.AutoSize = true;
            this.lblPlannedAuditApproach.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblPlannedAuditApproach.Location = new System.Drawing.Point(1, 552);
            this.lblPlannedAuditApproach.Name = "lblPlannedAuditApproach";
            this.lblPlannedAuditApproach.Size = new System.Drawing.Size(132, 13);
            this.lblPlannedAuditApproach.TabIndex = 22;
            this.lblPlannedAuditApproach.Text = "   Planned audit approach:";
            this.lblPlannedAuditApproach.Click += new System.EventHandler(this.control_Click);
            // 
            // lblDecProc
            // 
            this.lblDecProc.Location = new System.Drawing.Point(13, 610);
            this.lblDecProc.Name = "lblDecProc";
            this.lblDecProc.Size = new System.Drawing.Size(246, 13);
            this.lblDecProc.TabIndex = 26;
            this.lblDecProc.Text = "Co&mment on planned audit approach:";
            this.lblDecProc.UseCompatibleTextRendering = true;
            this.lblDecProc.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlContainer
            // 
            this.pnlContainer.AutoScroll = true;
            this.pnlContainer.Controls.Add(this.lblRequired);
            this.pnlContainer.Controls.Add(this.chkAcctEstimate);
            this.pnlContainer.Controls.Add(this.chkOther);
            this.pnlContainer.Controls.Add(this.lstMajorProgram);
            this.pnlContainer.Controls.Add(this.btnExpandCollapse);
            this.pnlContainer.Controls.Add(this.txtMajorProgram);
            this.pnlContainer.Controls.Add(this.gridRequirementsAffected);
            this.pnlContainer.Controls.Add(this.txtDescription);
            this.pnlContainer.Controls.Add(this.lblMajorProgram);
            this.pnlContainer.Controls.Add(this.chkFraudRisk);
            this.pnlContainer.Controls.Add(this.txtName);
            this.pnlContainer.Controls.Add(this.cmbWorkpaper);
            this.pnlContainer.Controls.Add(this.lblRiskDescription);
            this.pnlContainer.Controls.Add(this.chkSignificantRisk);
            this.pnlContainer.Controls.Add(this.lblRiskName);
            this.pnlContainer.Controls.Add(this.lblWorkpaper);
            this.pnlContainer.Controls.Add(this.lblTypeOfRisk);
            this.pnlContainer.Controls.Add(this.txtMitigateRisk);
            this.pnlContainer.Controls.Add(this.gridRiskAssessment);
            this.pnlContainer.Controls.Add(this.lblAffectedComplaince);
            this.pnlContainer.Controls.Add(this.lblMitigateRisk);
            this.pnlContainer.Controls.Add(this.lblPlannedAuditApproach);
            this.pnlContainer.Controls.Add(this.lblRiskAssessment);
            this.pnlContainer.Controls.Add(this.lblDecProc);
            this.pnlContainer.Controls.Add(this.chkSubCompliance);
            this.pnlContainer.Controls.Add(this.chkDualPurpose);
            this.pnlContainer.Controls.Add(this.txtComment);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(318, 766);
            this.pnlContainer.TabIndex = 66;
            this.pnlContainer.ClientSizeChanged += new System.EventHandler(this.pnlContainer_ClientSizeChanged);
            this.pnlContainer.Click += new System.EventHandler(this.control_Click);
            // 
            // lblRequired
            // 
            this.lblRequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequired.ForeColor = System.Drawing.Color.Red;
            this.lblRequired.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRequired.Location = new System.Drawing.Point(3, 421);
            this.lblRequired.Name = "lblRequired";
            this.lblRequired.Size = new System.Drawing.Size(304, 43);
            this.lblRequired.TabIndex = 95;
            this.lblRequired.Text = "Controls, Combined Risk Assessment and Planned Audit Approach will not flow to KBA-502 beginning with SAS-145 audits.Please add this information to KBA-502.";
            // 
            // chkAcctEstimate
            // 
            this.chkAcctEstimate.AutoSize = true;
            this.chkAcctEstimate.Location = new System.Drawing.Point(96, 209);
            this.chkAcctEstimate.Name = "chkAcctEstimate";
            this.chkAcctEstimate.Size = new System.Drawing.Size(123, 17);
            this.chkAcctEstimate.TabIndex = 94;
            this.chkAcctEstimate.Text = "Accounting E&stimate";
            this.chkAcctEstimate.UseVisualStyleBackColor = true;
            this.chkAcctEstimate.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // chkOther
            // 
            this.chkOther.AutoSize = true;
            this.chkOther.Location = new System.Drawing.Point(15, 244);
            this.chkOther.Name = "chkOther";
            this.chkOther.Size = new System.Drawing.Size(52, 17);
            this.chkOther.TabIndex = 93;
            this.chkOther.Text = "O&ther";
            this.chkOther.UseVisualStyleBackColor = true;
            this.chkOther.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // lstMajorProgram
            // 
            this.lstMajorProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMajorProgram.CheckOnClick = true;
            this.lstMajorProgram.FormattingEnabled = true;
            this.lstMajorProgram.Location = new System.Drawing.Point(13, 43);
            this.lstMajorProgram.Name = "lstMajorProgram";
            this.lstMajorProgram.Size = new System.Drawing.Size(293, 94);
            this.lstMajorProgram.TabIndex = 33;
            this.lstMajorProgram.TabStop = false;
            this.lstMajorProgram.Visible = false;
            this.lstMajorProgram.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstMajorProgram_ItemCheck);
            this.lstMajorProgram.SelectedIndexChanged += new System.EventHandler(this.lstMajorProgram_SelectedIndexChanged);
            // 
            // btnExpandCollapse
            // 
            this.btnExpandCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpandCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandCollapse.Image")));
            this.btnExpandCollapse.Location = new System.Drawing.Point(286, 25);
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.Size = new System.Drawing.Size(19, 18);
            this.btnExpandCollapse.TabIndex = 32;
            this.btnExpandCollapse.UseVisualStyleBackColor = true;
            this.btnExpandCollapse.Click += new System.EventHandler(this.btnExpandCollapse_Click);
            // 
            // txtMajorProgram
            // 
            this.txtMajorProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMajorProgram.BackColor = System.Drawing.SystemColors.Window;
            this.txtMajorProgram.ForeColor = System.Drawing.Color.Gray;
            this.txtMajorProgram.Location = new System.Drawing.Point(13, 24);
            this.txtMajorProgram.Name = "txtMajorProgram";
            this.txtMajorProgram.ReadOnly = true;
            this.txtMajorProgram.Size = new System.Drawing.Size(293, 20);
            this.txtMajorProgram.TabIndex = 31;
            this.txtMajorProgram.TabStop = false;
            this.txtMajorProgram.Text = "Choose all that apply";
            this.txtMajorProgram.Click += new System.EventHandler(this.btnExpandCollapse_Click);
            // 
            // gridRequirementsAffected
            // 
            this.gridRequirementsAffected.AllowUserToAddRows = false;
            this.gridRequirementsAffected.AllowUserToDeleteRows = false;
            this.gridRequirementsAffected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridRequirementsAffected.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridRequirementsAffected.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridRequirementsAffected.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRequirementsAffected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMajorProgram,
            this.colComplianceRequirements});
            this.gridRequirementsAffected.Location = new System.Drawing.Point(13, 285);
            this.gridRequirementsAffected.Name = "gridRequirementsAffected";
            this.gridRequirementsAffected.RowHeadersVisible = false;
            this.gridRequirementsAffected.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridRequirementsAffected.Size = new System.Drawing.Size(293, 69);
            this.gridRequirementsAffected.TabIndex = 30;
            this.gridRequirementsAffected.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRiskAssessment_CellClick);
            this.gridRequirementsAffected.Click += new System.EventHandler(this.control_Click);
            this.gridRequirementsAffected.Resize += new System.EventHandler(this.grid_Resize);
            // 
            // colMajorProgram
            // 
            this.colMajorProgram.FillWeight = 50F;
            this.colMajorProgram.HeaderText = "Major programs";
            this.colMajorProgram.Name = "colMajorProgram";
            this.colMajorProgram.ReadOnly = true;
            this.colMajorProgram.Width = 50;
            // 
            // colComplianceRequirements
            // 
            this.colComplianceRequirements.FillWeight = 50F;
            this.colComplianceRequirements.HeaderText = "Compliance requirements";
            this.colComplianceRequirements.Name = "colComplianceRequirements";
            this.colComplianceRequirements.ReadOnly = true;
            this.colComplianceRequirements.Width = 50;
            // 
            // ComplianceRequirementRisk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlSave);
            this.Controls.Add(this.pnlContainer);
            this.Name = "ComplianceRequirementRisk";
            this.Size = new System.Drawing.Size(318, 845);
            this.Resize += new System.EventHandler(this.ComplianceRequirementRisk_Resize);
            this.pnlSave.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRiskAssessment)).EndInit();
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequirementsAffected)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx pnlSave;
        private System.Windows.Forms.Label lblAffectedComplaince;
        private System.Windows.Forms.Label lblMitigateRisk;
        private System.Windows.Forms.TextBox txtMitigateRisk;
        private System.Windows.Forms.Label lblRiskAssessment;
        private System.Windows.Forms.DataGridView gridRiskAssessment;
        private System.Windows.Forms.CheckBox chkDualPurpose;
        private System.Windows.Forms.CheckBox chkSubCompliance;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label lblPlannedAuditApproach;
        private System.Windows.Forms.Label lblDecProc;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cmbWorkpaper;
        private System.Windows.Forms.Label lblWorkpaper;
        private System.Windows.Forms.CheckBox chkFraudRisk;
        private System.Windows.Forms.CheckBox chkSignificantRisk;
        private System.Windows.Forms.Label lblTypeOfRisk;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblRiskDescription;
        public System.Windows.Forms.Label lblRiskName;
        public System.Windows.Forms.Label lblMajorProgram;
        public System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.DataGridView gridRequirementsAffected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMajorProgram;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComplianceRequirements;
        private System.Windows.Forms.CheckedListBox lstMajorProgram;
        private System.Windows.Forms.Button btnExpandCollapse;
        private System.Windows.Forms.TextBox txtMajorProgram;
        private System.Windows.Forms.DataGridViewTextBoxColumn IR;
        private System.Windows.Forms.DataGridViewTextBoxColumn CR;
        private System.Windows.Forms.DataGridViewTextBoxColumn RMM;
        private System.Windows.Forms.CheckBox chkOther;
        private System.Windows.Forms.CheckBox chkAcctEstimate;
        private System.Windows.Forms.Label lblRequired;
    }
}

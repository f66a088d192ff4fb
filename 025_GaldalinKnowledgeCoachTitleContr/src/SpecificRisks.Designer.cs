namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
	partial class SpecificRisks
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecificRisks));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.pnlSave = new DevComponents.DotNetBar.PanelEx();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.lblRequired = new System.Windows.Forms.Label();
			this.chkAcctEstimate = new System.Windows.Forms.CheckBox();
			this.chkOther = new System.Windows.Forms.CheckBox();
			this.lstAuditArea = new System.Windows.Forms.CheckedListBox();
			this.lblCashTransactionCycle = new System.Windows.Forms.Label();
			this.chkCashReceipt = new System.Windows.Forms.CheckBox();
			this.chkCashDisbursements = new System.Windows.Forms.CheckBox();
			this.cmbWorkpaper = new System.Windows.Forms.ComboBox();
			this.lblWorkpaper = new System.Windows.Forms.Label();
			this.chkFraudRisk = new System.Windows.Forms.CheckBox();
			this.chkSignificantRisk = new System.Windows.Forms.CheckBox();
			this.chkTestOfControls = new System.Windows.Forms.CheckBox();
			this.lblTypeOfRisk = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.btnExpandCollapse = new System.Windows.Forms.Button();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblRiskDescription = new System.Windows.Forms.Label();
			this.lblRiskName = new System.Windows.Forms.Label();
			this.txtAudit = new System.Windows.Forms.TextBox();
			this.lblSelectAuditArea = new System.Windows.Forms.Label();
			this.gridAuditArea = new System.Windows.Forms.DataGridView();
			this.colAuditArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRelevantAssertions = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblRelevantAssertion = new System.Windows.Forms.Label();
			this.lblDecProc = new System.Windows.Forms.Label();
			this.lblPlannedAuditApproach = new System.Windows.Forms.Label();
			this.chkSubInDepth = new System.Windows.Forms.CheckBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.chkSubAnalytical = new System.Windows.Forms.CheckBox();
			this.chkCombine = new System.Windows.Forms.CheckBox();
			this.gridRiskAssessment = new System.Windows.Forms.DataGridView();
			this.IR = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CR = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RMM = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblRiskAssessment = new System.Windows.Forms.Label();
			this.txtMitigateRisk = new System.Windows.Forms.TextBox();
			this.lblMitigateRisk = new System.Windows.Forms.Label();
			this.pnlSave.SuspendLayout();
			this.pnlContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAuditArea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRiskAssessment)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlSave
			// 
			this.pnlSave.CanvasColor = System.Drawing.SystemColors.Control;
			this.pnlSave.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.pnlSave.Controls.Add(this.btnCancel);
			this.pnlSave.Controls.Add(this.btnSave);
			this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSave.Location = new System.Drawing.Point(0, 823);
			this.pnlSave.Name = "pnlSave";
			this.pnlSave.Size = new System.Drawing.Size(309, 38);
			this.pnlSave.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.pnlSave.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.pnlSave.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.pnlSave.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.pnlSave.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.pnlSave.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.pnlSave.Style.GradientAngle = 90;
			this.pnlSave.TabIndex = 30;
			this.pnlSave.TabStop = true;
			this.pnlSave.Click += new System.EventHandler(this.lstAuditArea_Leave);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(224, 9);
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
			this.btnSave.Location = new System.Drawing.Point(134, 9);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 31;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// pnlContainer
			// 
			this.pnlContainer.AutoScroll = true;
			this.pnlContainer.Controls.Add(this.lblRequired);
			this.pnlContainer.Controls.Add(this.chkAcctEstimate);
			this.pnlContainer.Controls.Add(this.chkOther);
			this.pnlContainer.Controls.Add(this.lstAuditArea);
			this.pnlContainer.Controls.Add(this.lblCashTransactionCycle);
			this.pnlContainer.Controls.Add(this.chkCashReceipt);
			this.pnlContainer.Controls.Add(this.chkCashDisbursements);
			this.pnlContainer.Controls.Add(this.cmbWorkpaper);
			this.pnlContainer.Controls.Add(this.lblWorkpaper);
			this.pnlContainer.Controls.Add(this.chkFraudRisk);
			this.pnlContainer.Controls.Add(this.chkSignificantRisk);
			this.pnlContainer.Controls.Add(this.chkTestOfControls);
			this.pnlContainer.Controls.Add(this.lblTypeOfRisk);
			this.pnlContainer.Controls.Add(this.txtDescription);
			this.pnlContainer.Controls.Add(this.btnExpandCollapse);
			this.pnlContainer.Controls.Add(this.txtName);
			this.pnlContainer.Controls.Add(this.lblRiskDescription);
			this.pnlContainer.Controls.Add(this.lblRiskName);
			this.pnlContainer.Controls.Add(this.txtAudit);
			this.pnlContainer.Controls.Add(this.lblSelectAuditArea);
			this.pnlContainer.Controls.Add(this.gridAuditArea);
			this.pnlContainer.Controls.Add(this.lblRelevantAssertion);
			this.pnlContainer.Controls.Add(this.lblDecProc);
			this.pnlContainer.Controls.Add(this.lblPlannedAuditApproach);
			this.pnlContainer.Controls.Add(this.chkSubInDepth);
			this.pnlContainer.Controls.Add(this.txtComment);
			this.pnlContainer.Controls.Add(this.chkSubAnalytical);
			this.pnlContainer.Controls.Add(this.chkCombine);
			this.pnlContainer.Controls.Add(this.gridRiskAssessment);
			this.pnlContainer.Controls.Add(this.lblRiskAssessment);
			this.pnlContainer.Controls.Add(this.txtMitigateRisk);
			this.pnlContainer.Controls.Add(this.lblMitigateRisk);
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(309, 823);
			this.pnlContainer.TabIndex = 34;
			this.pnlContainer.ClientSizeChanged += new System.EventHandler(this.pnlContainer_ClientSizeChanged);
			this.pnlContainer.Click += new System.EventHandler(this.panContainer_Click);
			this.pnlContainer.Resize += new System.EventHandler(this.InsertRiskDetail_Resize);
			// 
			// lblRequired
			// 
			this.lblRequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRequired.ForeColor = System.Drawing.Color.Red;
			this.lblRequired.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblRequired.Location = new System.Drawing.Point(4, 437);
			this.lblRequired.Name = "lblRequired";
			this.lblRequired.Size = new System.Drawing.Size(295, 40);
			this.lblRequired.TabIndex = 94;
			this.lblRequired.Text = "Controls, Combined Risk Assessment and Planned Audit Approach will not flow to KBA-502 beginning with SAS-145 audits.Please add this information to KBA-502.";
			// 
			// chkAcctEstimate
			// 
			this.chkAcctEstimate.AutoSize = true;
			this.chkAcctEstimate.Location = new System.Drawing.Point(105, 147);
			this.chkAcctEstimate.Name = "chkAcctEstimate";
			this.chkAcctEstimate.Size = new System.Drawing.Size(123, 17);
			this.chkAcctEstimate.TabIndex = 93;
			this.chkAcctEstimate.Text = "Accounting E&stimate";
			this.chkAcctEstimate.UseVisualStyleBackColor = true;
			this.chkAcctEstimate.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// chkOther
			// 
			this.chkOther.AutoSize = true;
			this.chkOther.Location = new System.Drawing.Point(17, 203);
			this.chkOther.Name = "chkOther";
			this.chkOther.Size = new System.Drawing.Size(52, 17);
			this.chkOther.TabIndex = 92;
			this.chkOther.Text = "O&ther";
			this.chkOther.UseVisualStyleBackColor = true;
			this.chkOther.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// lstAuditArea
			// 
			this.lstAuditArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lstAuditArea.CheckOnClick = true;
			this.lstAuditArea.FormattingEnabled = true;
			this.lstAuditArea.Location = new System.Drawing.Point(277, 266);
			this.lstAuditArea.Name = "lstAuditArea";
			this.lstAuditArea.Size = new System.Drawing.Size(285, 94);
			this.lstAuditArea.TabIndex = 71;
			this.lstAuditArea.TabStop = false;
			this.lstAuditArea.Visible = false;
			this.lstAuditArea.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstAuditArea_ItemCheck);
			this.lstAuditArea.SelectedIndexChanged += new System.EventHandler(this.lstAuditArea_SelectedIndexChanged);
			this.lstAuditArea.Leave += new System.EventHandler(this.lstAuditArea_Leave);
			// 
			// lblCashTransactionCycle
			// 
			this.lblCashTransactionCycle.AutoSize = true;
			this.lblCashTransactionCycle.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblCashTransactionCycle.Location = new System.Drawing.Point(4, 275);
			this.lblCashTransactionCycle.Name = "lblCashTransactionCycle";
			this.lblCashTransactionCycle.Size = new System.Drawing.Size(117, 13);
			this.lblCashTransactionCycle.TabIndex = 89;
			this.lblCashTransactionCycle.Text = "Cash transaction cycle:";
			// 
			// chkCashReceipt
			// 
			this.chkCashReceipt.AutoSize = true;
			this.chkCashReceipt.Location = new System.Drawing.Point(19, 295);
			this.chkCashReceipt.Name = "chkCashReceipt";
			this.chkCashReceipt.Size = new System.Drawing.Size(90, 17);
			this.chkCashReceipt.TabIndex = 90;
			this.chkCashReceipt.Tag = "-";
			this.chkCashReceipt.Text = "Cash Receipt";
			this.chkCashReceipt.UseVisualStyleBackColor = true;
			this.chkCashReceipt.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// chkCashDisbursements
			// 
			this.chkCashDisbursements.AutoSize = true;
			this.chkCashDisbursements.Location = new System.Drawing.Point(19, 314);
			this.chkCashDisbursements.Name = "chkCashDisbursements";
			this.chkCashDisbursements.Size = new System.Drawing.Size(122, 17);
			this.chkCashDisbursements.TabIndex = 91;
			this.chkCashDisbursements.Tag = "-";
			this.chkCashDisbursements.Text = "Cash Disbursements";
			this.chkCashDisbursements.UseVisualStyleBackColor = true;
			this.chkCashDisbursements.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// cmbWorkpaper
			// 
			this.cmbWorkpaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbWorkpaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWorkpaper.FormattingEnabled = true;
			this.cmbWorkpaper.Location = new System.Drawing.Point(10, 794);
			this.cmbWorkpaper.Name = "cmbWorkpaper";
			this.cmbWorkpaper.Size = new System.Drawing.Size(285, 21);
			this.cmbWorkpaper.Sorted = true;
			this.cmbWorkpaper.TabIndex = 88;
			this.cmbWorkpaper.DropDown += new System.EventHandler(this.cmbWorkpaper_DropDown);
			// 
			// lblWorkpaper
			// 
			this.lblWorkpaper.AutoSize = true;
			this.lblWorkpaper.Location = new System.Drawing.Point(10, 777);
			this.lblWorkpaper.Name = "lblWorkpaper";
			this.lblWorkpaper.Size = new System.Drawing.Size(119, 13);
			this.lblWorkpaper.TabIndex = 87;
			this.lblWorkpaper.Text = "&Workpaper identified in:";
			// 
			// chkFraudRisk
			// 
			this.chkFraudRisk.AutoSize = true;
			this.chkFraudRisk.Location = new System.Drawing.Point(17, 165);
			this.chkFraudRisk.Name = "chkFraudRisk";
			this.chkFraudRisk.Size = new System.Drawing.Size(53, 17);
			this.chkFraudRisk.TabIndex = 69;
			this.chkFraudRisk.Text = "F&raud";
			this.chkFraudRisk.UseVisualStyleBackColor = true;
			this.chkFraudRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// chkSignificantRisk
			// 
			this.chkSignificantRisk.AutoSize = true;
			this.chkSignificantRisk.Location = new System.Drawing.Point(17, 147);
			this.chkSignificantRisk.Name = "chkSignificantRisk";
			this.chkSignificantRisk.Size = new System.Drawing.Size(75, 17);
			this.chkSignificantRisk.TabIndex = 68;
			this.chkSignificantRisk.Text = "Signifi&cant";
			this.chkSignificantRisk.UseVisualStyleBackColor = true;
			this.chkSignificantRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// chkTestOfControls
			// 
			this.chkTestOfControls.AutoSize = true;
			this.chkTestOfControls.Location = new System.Drawing.Point(17, 184);
			this.chkTestOfControls.Name = "chkTestOfControls";
			this.chkTestOfControls.Size = new System.Drawing.Size(140, 17);
			this.chkTestOfControls.TabIndex = 70;
			this.chkTestOfControls.Text = "Re&quires test of controls";
			this.chkTestOfControls.UseVisualStyleBackColor = true;
			this.chkTestOfControls.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// lblTypeOfRisk
			// 
			this.lblTypeOfRisk.AutoSize = true;
			this.lblTypeOfRisk.Image = ((System.Drawing.Image)(resources.GetObject("lblTypeOfRisk.Image")));
			this.lblTypeOfRisk.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblTypeOfRisk.Location = new System.Drawing.Point(4, 129);
			this.lblTypeOfRisk.Name = "lblTypeOfRisk";
			this.lblTypeOfRisk.Size = new System.Drawing.Size(74, 13);
			this.lblTypeOfRisk.TabIndex = 67;
			this.lblTypeOfRisk.Text = "   Type of risk:";
			// 
			// txtDescription
			// 
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.Location = new System.Drawing.Point(14, 64);
			this.txtDescription.MaxLength = 512;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(285, 60);
			this.txtDescription.TabIndex = 66;
			this.txtDescription.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtDescription.Enter += new System.EventHandler(this.Text_Enter);
			this.txtDescription.Leave += new System.EventHandler(this.txtBox_LostFocus);
			// 
			// btnExpandCollapse
			// 
			this.btnExpandCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExpandCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandCollapse.Image")));
			this.btnExpandCollapse.Location = new System.Drawing.Point(282, 251);
			this.btnExpandCollapse.Name = "btnExpandCollapse";
			this.btnExpandCollapse.Size = new System.Drawing.Size(19, 18);
			this.btnExpandCollapse.TabIndex = 73;
			this.btnExpandCollapse.UseVisualStyleBackColor = true;
			this.btnExpandCollapse.Click += new System.EventHandler(this.btnExpandCollapse_Click);
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(14, 25);
			this.txtName.MaxLength = 30;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(285, 20);
			this.txtName.TabIndex = 64;
			this.txtName.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtName.Enter += new System.EventHandler(this.Text_Enter);
			this.txtName.Leave += new System.EventHandler(this.txtBox_LostFocus);
			// 
			// lblRiskDescription
			// 
			this.lblRiskDescription.AutoSize = true;
			this.lblRiskDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskDescription.Image")));
			this.lblRiskDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblRiskDescription.Location = new System.Drawing.Point(4, 48);
			this.lblRiskDescription.Name = "lblRiskDescription";
			this.lblRiskDescription.Size = new System.Drawing.Size(94, 13);
			this.lblRiskDescription.TabIndex = 65;
			this.lblRiskDescription.Text = "   Risk &description:";
			// 
			// lblRiskName
			// 
			this.lblRiskName.AutoSize = true;
			this.lblRiskName.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskName.Image")));
			this.lblRiskName.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblRiskName.Location = new System.Drawing.Point(4, 9);
			this.lblRiskName.Name = "lblRiskName";
			this.lblRiskName.Size = new System.Drawing.Size(69, 13);
			this.lblRiskName.TabIndex = 63;
			this.lblRiskName.Text = "   Risk nam&e:";
			// 
			// txtAudit
			// 
			this.txtAudit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAudit.BackColor = System.Drawing.SystemColors.Window;
			this.txtAudit.ForeColor = System.Drawing.Color.Gray;
			this.txtAudit.Location = new System.Drawing.Point(17, 249);
			this.txtAudit.Name = "txtAudit";
			this.txtAudit.ReadOnly = true;
			this.txtAudit.Size = new System.Drawing.Size(285, 20);
			this.txtAudit.TabIndex = 74;
			this.txtAudit.TabStop = false;
			this.txtAudit.Text = "Choose all that apply";
			this.txtAudit.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtAudit.Enter += new System.EventHandler(this.Text_Enter);
			this.txtAudit.Leave += new System.EventHandler(this.txtBox_LostFocus);
			// 
			// lblSelectAuditArea
			// 
			this.lblSelectAuditArea.AutoSize = true;
			this.lblSelectAuditArea.Image = ((System.Drawing.Image)(resources.GetObject("lblSelectAuditArea.Image")));
			this.lblSelectAuditArea.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblSelectAuditArea.Location = new System.Drawing.Point(4, 232);
			this.lblSelectAuditArea.Name = "lblSelectAuditArea";
			this.lblSelectAuditArea.Size = new System.Drawing.Size(165, 13);
			this.lblSelectAuditArea.TabIndex = 72;
			this.lblSelectAuditArea.Text = "   Audit areas affected by the risk:";
			// 
			// gridAuditArea
			// 
			this.gridAuditArea.AllowUserToAddRows = false;
			this.gridAuditArea.AllowUserToDeleteRows = false;
			this.gridAuditArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridAuditArea.BackgroundColor = System.Drawing.SystemColors.Control;
			this.gridAuditArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridAuditArea.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.gridAuditArea.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridAuditArea.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAuditArea,
            this.colRelevantAssertions});
			this.gridAuditArea.Enabled = false;
			this.gridAuditArea.Location = new System.Drawing.Point(14, 348);
			this.gridAuditArea.Name = "gridAuditArea";
			this.gridAuditArea.RowHeadersVisible = false;
			this.gridAuditArea.Size = new System.Drawing.Size(285, 86);
			this.gridAuditArea.TabIndex = 76;
			this.gridAuditArea.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRiskAssessment_CellClick);
			this.gridAuditArea.Resize += new System.EventHandler(this.grid_Resize);
			// 
			// colAuditArea
			// 
			this.colAuditArea.HeaderText = "Audit areas";
			this.colAuditArea.Name = "colAuditArea";
			this.colAuditArea.ReadOnly = true;
			this.colAuditArea.Width = 125;
			// 
			// colRelevantAssertions
			// 
			this.colRelevantAssertions.HeaderText = "Relevant assertions";
			this.colRelevantAssertions.Name = "colRelevantAssertions";
			this.colRelevantAssertions.ReadOnly = true;
			this.colRelevantAssertions.Width = 125;
			// 
			// lblRelevantAssertion
			// 
			this.lblRelevantAssertion.AutoSize = true;
			this.lblRelevantAssertion.Image = ((System.Drawing.Image)(resources.GetObject("lblRelevantAssertion.Image")));
			this.lblRelevantAssertion.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblRelevantAssertion.Location = new System.Drawing.Point(4, 332);
			this.lblRelevantAssertion.Name = "lblRelevantAssertion";
			this.lblRelevantAssertion.Size = new System.Drawing.Size(112, 13);
			this.lblRelevantAssertion.TabIndex = 75;
			this.lblRelevantAssertion.Text = "   Relevant assertions:";
			// 
			// lblDecProc
			// 
			this.lblDecProc.Location = new System.Drawing.Point(10, 696);
			this.lblDecProc.Name = "lblDecProc";
			this.lblDecProc.Size = new System.Drawing.Size(246, 13);
			this.lblDecProc.TabIndex = 85;
			this.lblDecProc.Text = "Co&mment on planned audit approach:";
			this.lblDecProc.UseCompatibleTextRendering = true;
			// 
			// lblPlannedAuditApproach
			// 
			this.lblPlannedAuditApproach.AutoSize = true;
			this.lblPlannedAuditApproach.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblPlannedAuditApproach.Location = new System.Drawing.Point(3, 622);
			this.lblPlannedAuditApproach.Name = "lblPlannedAuditApproach";
			this.lblPlannedAuditApproach.Size = new System.Drawing.Size(132, 13);
			this.lblPlannedAuditApproach.TabIndex = 81;
			this.lblPlannedAuditApproach.Text = "   Planned audit approach:";
			// 
			// chkSubInDepth
			// 
			this.chkSubInDepth.AutoSize = true;
			this.chkSubInDepth.Location = new System.Drawing.Point(13, 674);
			this.chkSubInDepth.Name = "chkSubInDepth";
			this.chkSubInDepth.Size = new System.Drawing.Size(124, 17);
			this.chkSubInDepth.TabIndex = 84;
			this.chkSubInDepth.Tag = "-";
			this.chkSubInDepth.Text = "Substantive:&In-depth";
			this.chkSubInDepth.UseVisualStyleBackColor = true;
			this.chkSubInDepth.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// txtComment
			// 
			this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtComment.Location = new System.Drawing.Point(14, 712);
			this.txtComment.MaxLength = 512;
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtComment.Size = new System.Drawing.Size(285, 60);
			this.txtComment.TabIndex = 86;
			this.txtComment.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtComment.Enter += new System.EventHandler(this.Text_Enter);
			this.txtComment.Leave += new System.EventHandler(this.txtBox_LostFocus);
			// 
			// chkSubAnalytical
			// 
			this.chkSubAnalytical.AutoSize = true;
			this.chkSubAnalytical.Location = new System.Drawing.Point(13, 657);
			this.chkSubAnalytical.Name = "chkSubAnalytical";
			this.chkSubAnalytical.Size = new System.Drawing.Size(130, 17);
			this.chkSubAnalytical.TabIndex = 83;
			this.chkSubAnalytical.Tag = "-";
			this.chkSubAnalytical.Text = "Substantive:Ana&lytical";
			this.chkSubAnalytical.UseVisualStyleBackColor = true;
			this.chkSubAnalytical.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// chkCombine
			// 
			this.chkCombine.AutoSize = true;
			this.chkCombine.Location = new System.Drawing.Point(13, 639);
			this.chkCombine.Name = "chkCombine";
			this.chkCombine.Size = new System.Drawing.Size(73, 17);
			this.chkCombine.TabIndex = 82;
			this.chkCombine.Tag = "-";
			this.chkCombine.Text = "Com&bined";
			this.chkCombine.UseVisualStyleBackColor = true;
			this.chkCombine.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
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
			this.gridRiskAssessment.Location = new System.Drawing.Point(14, 551);
			this.gridRiskAssessment.Name = "gridRiskAssessment";
			this.gridRiskAssessment.RowHeadersVisible = false;
			this.gridRiskAssessment.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.gridRiskAssessment.Size = new System.Drawing.Size(285, 69);
			this.gridRiskAssessment.TabIndex = 80;
			this.gridRiskAssessment.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRiskAssessment_CellClick);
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
			this.RMM.HeaderText = "RMM";
			this.RMM.Name = "RMM";
			this.RMM.ReadOnly = true;
			this.RMM.Width = 50;
			// 
			// lblRiskAssessment
			// 
			this.lblRiskAssessment.AutoSize = true;
			this.lblRiskAssessment.Location = new System.Drawing.Point(11, 535);
			this.lblRiskAssessment.Name = "lblRiskAssessment";
			this.lblRiskAssessment.Size = new System.Drawing.Size(134, 13);
			this.lblRiskAssessment.TabIndex = 79;
			this.lblRiskAssessment.Text = "Combined risk &assessment:";
			// 
			// txtMitigateRisk
			// 
			this.txtMitigateRisk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMitigateRisk.Location = new System.Drawing.Point(14, 493);
			this.txtMitigateRisk.MaxLength = 512;
			this.txtMitigateRisk.Multiline = true;
			this.txtMitigateRisk.Name = "txtMitigateRisk";
			this.txtMitigateRisk.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMitigateRisk.Size = new System.Drawing.Size(285, 39);
			this.txtMitigateRisk.TabIndex = 78;
			this.txtMitigateRisk.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
			this.txtMitigateRisk.Enter += new System.EventHandler(this.Text_Enter);
			this.txtMitigateRisk.Leave += new System.EventHandler(this.txtBox_LostFocus);
			// 
			// lblMitigateRisk
			// 
			this.lblMitigateRisk.AutoSize = true;
			this.lblMitigateRisk.Location = new System.Drawing.Point(11, 477);
			this.lblMitigateRisk.Name = "lblMitigateRisk";
			this.lblMitigateRisk.Size = new System.Drawing.Size(205, 13);
			this.lblMitigateRisk.TabIndex = 77;
			this.lblMitigateRisk.Text = "Controls, if any, that miti&gate specific risks:";
			// 
			// SpecificRisks
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pnlContainer);
			this.Controls.Add(this.pnlSave);
			this.Name = "SpecificRisks";
			this.Size = new System.Drawing.Size(309, 861);
			this.Click += new System.EventHandler(this.lstAuditArea_Leave);
			this.Resize += new System.EventHandler(this.InsertRiskDetail_Resize);
			this.pnlSave.ResumeLayout(false);
			this.pnlContainer.ResumeLayout(false);
			this.pnlContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAuditArea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRiskAssessment)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevComponents.DotNetBar.PanelEx pnlSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Panel pnlContainer;
		private System.Windows.Forms.CheckedListBox lstAuditArea;
		private System.Windows.Forms.Label lblCashTransactionCycle;
		private System.Windows.Forms.CheckBox chkCashReceipt;
		private System.Windows.Forms.CheckBox chkCashDisbursements;
		private System.Windows.Forms.ComboBox cmbWorkpaper;
		private System.Windows.Forms.Label lblWorkpaper;
		private System.Windows.Forms.CheckBox chkFraudRisk;
		private System.Windows.Forms.CheckBox chkSignificantRisk;
		private System.Windows.Forms.CheckBox chkTestOfControls;
		private System.Windows.Forms.Label lblTypeOfRisk;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button btnExpandCollapse;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblRiskDescription;
		public System.Windows.Forms.Label lblRiskName;
		private System.Windows.Forms.TextBox txtAudit;
		private System.Windows.Forms.Label lblSelectAuditArea;
		private System.Windows.Forms.DataGridView gridAuditArea;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAuditArea;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRelevantAssertions;
		private System.Windows.Forms.Label lblRelevantAssertion;
		private System.Windows.Forms.Label lblDecProc;
		private System.Windows.Forms.Label lblPlannedAuditApproach;
		private System.Windows.Forms.CheckBox chkSubInDepth;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.CheckBox chkSubAnalytical;
		private System.Windows.Forms.CheckBox chkCombine;
		private System.Windows.Forms.DataGridView gridRiskAssessment;
		private System.Windows.Forms.DataGridViewTextBoxColumn IR;
		private System.Windows.Forms.DataGridViewTextBoxColumn CR;
		private System.Windows.Forms.DataGridViewTextBoxColumn RMM;
		private System.Windows.Forms.Label lblRiskAssessment;
		private System.Windows.Forms.TextBox txtMitigateRisk;
		private System.Windows.Forms.Label lblMitigateRisk;
		private System.Windows.Forms.CheckBox chkOther;
		private System.Windows.Forms.CheckBox chkAcctEstimate;
		private System.Windows.Forms.Label lblRequired;
	}
}

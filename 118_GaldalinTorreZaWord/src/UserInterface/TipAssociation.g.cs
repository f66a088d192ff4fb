namespace Galdalin.TorreZa.Word.UserInterface {
    
    
    /// <summary>
    /// "Tip Association" control.
    /// </summary>
    public partial class TipAssociation : global::Galdalin.TorreZa.Word.UserInterface.BaseControl {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label m_lblTypeofSelection;
        
        private System.Windows.Forms.Button m_btnCancel;
        
        private System.Windows.Forms.Button m_btnApply;
        
        private System.Windows.Forms.TextBox m_txtSelectionDescription;
        
        private System.Windows.Forms.Label m_lblSelectEntireBookmark;
        
        private System.Windows.Forms.Button m_btnBookmark;
        
        private System.Windows.Forms.Label m_lblResources;
        
        private System.Windows.Forms.ComboBox m_cmbResourcesWithoutClear;
        
        private System.Windows.Forms.Label m_lblOptionalWorkpapers;
        
        private System.Windows.Forms.Label m_lblExamples;
        
        private System.Windows.Forms.ComboBox m_cmbExamplesWithoutClear;
        
        private System.Windows.Forms.ComboBox m_cmbOptionalWorkpapersWithoutClear;
        
        private System.Windows.Forms.Label m_lblAuditAlerts;
        
        private System.Windows.Forms.Label m_lblPracticePoints;
        
        private System.Windows.Forms.ComboBox m_cmbAuditAlertsWithoutClear;
        
        private System.Windows.Forms.Label m_lblCategory;
        
        private System.Windows.Forms.ComboBox m_cmbPracticePointsWithoutClear;
        
        private System.Windows.Forms.PictureBox m_picHelpTipAssociation;
        
        private System.Windows.Forms.Label m_lblErrorResources;
        
        private System.Windows.Forms.Label m_lblErrorOptionalWP;
        
        private System.Windows.Forms.Label m_lblErrorExamples;
        
        private System.Windows.Forms.Label m_lblErrorAuditAlerts;
        
        private System.Windows.Forms.Label m_lblErrorPracticePoints;
        
        private System.Windows.Forms.Panel panelTipAssociationScrollableArea;
        
        private System.Windows.Forms.ComboBox m_cmbExamplesWithClear;
        
        private System.Windows.Forms.ComboBox m_cmbAuditAlertsWithClear;
        
        private System.Windows.Forms.ComboBox m_cmbPracticePointsWithClear;
        
        private System.Windows.Forms.ComboBox m_cmbResourcesWithClear;
        
        private System.Windows.Forms.ComboBox m_cmbOptionalWorkpapersWithClear;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TipAssociation));
            this.m_lblTypeofSelection = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_txtSelectionDescription = new System.Windows.Forms.TextBox();
            this.m_lblSelectEntireBookmark = new System.Windows.Forms.Label();
            this.m_btnBookmark = new System.Windows.Forms.Button();
            this.m_lblResources = new System.Windows.Forms.Label();
            this.m_cmbResourcesWithoutClear = new System.Windows.Forms.ComboBox();
            this.m_lblOptionalWorkpapers = new System.Windows.Forms.Label();
            this.m_lblExamples = new System.Windows.Forms.Label();
            this.m_cmbExamplesWithoutClear = new System.Windows.Forms.ComboBox();
            this.m_cmbOptionalWorkpapersWithoutClear = new System.Windows.Forms.ComboBox();
            this.m_lblAuditAlerts = new System.Windows.Forms.Label();
            this.m_lblPracticePoints = new System.Windows.Forms.Label();
            this.m_cmbAuditAlertsWithoutClear = new System.Windows.Forms.ComboBox();
            this.m_lblCategory = new System.Windows.Forms.Label();
            this.m_cmbPracticePointsWithoutClear = new System.Windows.Forms.ComboBox();
            this.m_picHelpTipAssociation = new System.Windows.Forms.PictureBox();
            this.m_lblErrorPracticePoints = new System.Windows.Forms.Label();
            this.m_lblErrorAuditAlerts = new System.Windows.Forms.Label();
            this.m_lblErrorExamples = new System.Windows.Forms.Label();
            this.m_lblErrorOptionalWP = new System.Windows.Forms.Label();
            this.m_lblErrorResources = new System.Windows.Forms.Label();
            this.panelTipAssociationScrollableArea = new System.Windows.Forms.Panel();
            this.m_cmbExamplesWithClear = new System.Windows.Forms.ComboBox();
            this.m_cmbAuditAlertsWithClear = new System.Windows.Forms.ComboBox();
            this.m_cmbPracticePointsWithClear = new System.Windows.Forms.ComboBox();
            this.m_cmbOptionalWorkpapersWithClear = new System.Windows.Forms.ComboBox();
            this.m_cmbResourcesWithClear = new System.Windows.Forms.ComboBox();
            this.m_PaneCake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picHelpTipAssociation)).BeginInit();
            this.panelTipAssociationScrollableArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PaneCake
            // 
            this.m_PaneCake.Controls.Add(this.panelTipAssociationScrollableArea);
            this.m_PaneCake.Controls.Add(this.m_picHelpTipAssociation);
            this.m_PaneCake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PaneCake.HeaderNonCollapsible = true;
            this.m_PaneCake.Size = new System.Drawing.Size(252, 467);
            this.m_PaneCake.TabIndex = 0;
            this.m_PaneCake.Text = "Tip Association";
            // 
            // m_lblTypeofSelection
            // 
            this.m_lblTypeofSelection.AutoSize = true;
            this.m_lblTypeofSelection.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTypeofSelection.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTypeofSelection.Location = new System.Drawing.Point(13, 284);
            this.m_lblTypeofSelection.Name = "m_lblTypeofSelection";
            this.m_lblTypeofSelection.Size = new System.Drawing.Size(108, 14);
            this.m_lblTypeofSelection.TabIndex = 17;
            this.m_lblTypeofSelection.Text = "Type of Selection:";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.BackColor = System.Drawing.Color.Silver;
            this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnCancel.Location = new System.Drawing.Point(164, 394);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 25);
            this.m_btnCancel.TabIndex = 22;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = false;
            this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_btnApply
            // 
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnApply.BackColor = System.Drawing.Color.Silver;
            this.m_btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnApply.Location = new System.Drawing.Point(81, 394);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(75, 25);
            this.m_btnApply.TabIndex = 21;
            this.m_btnApply.Text = "&Apply";
            this.m_btnApply.UseVisualStyleBackColor = false;
            this.m_btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // m_txtSelectionDescription
            // 
            this.m_txtSelectionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.m_txtSelectionDescription.BackColor = System.Drawing.Color.White;
            this.m_txtSelectionDescription.Enabled = false;
            this.m_txtSelectionDescription.Location = new System.Drawing.Point(16, 304);
            this.m_txtSelectionDescription.Multiline = true;
            this.m_txtSelectionDescription.Name = "m_txtSelectionDescription";
            this.m_txtSelectionDescription.ReadOnly = true;
            this.m_txtSelectionDescription.Size = new System.Drawing.Size(223, 36);
            this.m_txtSelectionDescription.TabIndex = 18;
            // 
            // m_lblSelectEntireBookmark
            // 
            this.m_lblSelectEntireBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSelectEntireBookmark.AutoSize = true;
            this.m_lblSelectEntireBookmark.BackColor = System.Drawing.Color.Transparent;
            this.m_lblSelectEntireBookmark.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSelectEntireBookmark.Location = new System.Drawing.Point(68, 357);
            this.m_lblSelectEntireBookmark.Name = "m_lblSelectEntireBookmark";
            this.m_lblSelectEntireBookmark.Size = new System.Drawing.Size(134, 14);
            this.m_lblSelectEntireBookmark.TabIndex = 19;
            this.m_lblSelectEntireBookmark.Text = "Select entire bookmark";
            // 
            // m_btnBookmark
            // 
            this.m_btnBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBookmark.Location = new System.Drawing.Point(207, 352);
            this.m_btnBookmark.Name = "m_btnBookmark";
            this.m_btnBookmark.Size = new System.Drawing.Size(32, 24);
            this.m_btnBookmark.TabIndex = 20;
            this.m_btnBookmark.Text = "[a]";
            this.m_btnBookmark.UseVisualStyleBackColor = true;
            this.m_btnBookmark.Click += new System.EventHandler(this.btnBookmark_Click);
            // 
            // m_lblResources
            // 
            this.m_lblResources.AutoSize = true;
            this.m_lblResources.BackColor = System.Drawing.Color.Transparent;
            this.m_lblResources.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblResources.Location = new System.Drawing.Point(13, 233);
            this.m_lblResources.Name = "m_lblResources";
            this.m_lblResources.Size = new System.Drawing.Size(66, 14);
            this.m_lblResources.TabIndex = 14;
            this.m_lblResources.Text = "Resources:";
            // 
            // m_cmbResourcesWithoutClear
            // 
            this.m_cmbResourcesWithoutClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbResourcesWithoutClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbResourcesWithoutClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbResourcesWithoutClear.BackColor = System.Drawing.Color.White;
            this.m_cmbResourcesWithoutClear.DropDownWidth = 400;
            this.m_cmbResourcesWithoutClear.FormattingEnabled = true;
            this.m_cmbResourcesWithoutClear.Location = new System.Drawing.Point(16, 253);
            this.m_cmbResourcesWithoutClear.MaxLength = 25;
            this.m_cmbResourcesWithoutClear.Name = "m_cmbResourcesWithoutClear";
            this.m_cmbResourcesWithoutClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbResourcesWithoutClear.TabIndex = 15;
            this.m_cmbResourcesWithoutClear.Tag = "";
            this.m_cmbResourcesWithoutClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbResourcesWithoutClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbResourcesWithoutClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblOptionalWorkpapers
            // 
            this.m_lblOptionalWorkpapers.AutoSize = true;
            this.m_lblOptionalWorkpapers.BackColor = System.Drawing.Color.Transparent;
            this.m_lblOptionalWorkpapers.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblOptionalWorkpapers.Location = new System.Drawing.Point(13, 184);
            this.m_lblOptionalWorkpapers.Name = "m_lblOptionalWorkpapers";
            this.m_lblOptionalWorkpapers.Size = new System.Drawing.Size(125, 14);
            this.m_lblOptionalWorkpapers.TabIndex = 11;
            this.m_lblOptionalWorkpapers.Text = "Optional Workpapers:";
            // 
            // m_lblExamples
            // 
            this.m_lblExamples.AutoSize = true;
            this.m_lblExamples.BackColor = System.Drawing.Color.Transparent;
            this.m_lblExamples.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblExamples.Location = new System.Drawing.Point(14, 136);
            this.m_lblExamples.Name = "m_lblExamples";
            this.m_lblExamples.Size = new System.Drawing.Size(61, 14);
            this.m_lblExamples.TabIndex = 8;
            this.m_lblExamples.Text = "Examples:";
            // 
            // m_cmbExamplesWithoutClear
            // 
            this.m_cmbExamplesWithoutClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbExamplesWithoutClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbExamplesWithoutClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbExamplesWithoutClear.BackColor = System.Drawing.Color.White;
            this.m_cmbExamplesWithoutClear.DropDownWidth = 400;
            this.m_cmbExamplesWithoutClear.FormattingEnabled = true;
            this.m_cmbExamplesWithoutClear.Location = new System.Drawing.Point(16, 156);
            this.m_cmbExamplesWithoutClear.MaxLength = 25;
            this.m_cmbExamplesWithoutClear.Name = "m_cmbExamplesWithoutClear";
            this.m_cmbExamplesWithoutClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbExamplesWithoutClear.TabIndex = 9;
            this.m_cmbExamplesWithoutClear.Tag = "";
            this.m_cmbExamplesWithoutClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbExamplesWithoutClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbExamplesWithoutClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbOptionalWorkpapersWithoutClear
            // 
            this.m_cmbOptionalWorkpapersWithoutClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbOptionalWorkpapersWithoutClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbOptionalWorkpapersWithoutClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbOptionalWorkpapersWithoutClear.BackColor = System.Drawing.Color.White;
            this.m_cmbOptionalWorkpapersWithoutClear.DropDownWidth = 400;
            this.m_cmbOptionalWorkpapersWithoutClear.FormattingEnabled = true;
            this.m_cmbOptionalWorkpapersWithoutClear.Location = new System.Drawing.Point(16, 204);
            this.m_cmbOptionalWorkpapersWithoutClear.MaxLength = 25;
            this.m_cmbOptionalWorkpapersWithoutClear.Name = "m_cmbOptionalWorkpapersWithoutClear";
            this.m_cmbOptionalWorkpapersWithoutClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbOptionalWorkpapersWithoutClear.TabIndex = 12;
            this.m_cmbOptionalWorkpapersWithoutClear.Tag = "";
            this.m_cmbOptionalWorkpapersWithoutClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbOptionalWorkpapersWithoutClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbOptionalWorkpapersWithoutClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblAuditAlerts
            // 
            this.m_lblAuditAlerts.AutoSize = true;
            this.m_lblAuditAlerts.BackColor = System.Drawing.Color.Transparent;
            this.m_lblAuditAlerts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblAuditAlerts.Location = new System.Drawing.Point(13, 85);
            this.m_lblAuditAlerts.Name = "m_lblAuditAlerts";
            this.m_lblAuditAlerts.Size = new System.Drawing.Size(75, 14);
            this.m_lblAuditAlerts.TabIndex = 5;
            this.m_lblAuditAlerts.Text = "Audit Alerts:";
            // 
            // m_lblPracticePoints
            // 
            this.m_lblPracticePoints.AutoSize = true;
            this.m_lblPracticePoints.BackColor = System.Drawing.Color.Transparent;
            this.m_lblPracticePoints.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblPracticePoints.Location = new System.Drawing.Point(13, 35);
            this.m_lblPracticePoints.Name = "m_lblPracticePoints";
            this.m_lblPracticePoints.Size = new System.Drawing.Size(91, 14);
            this.m_lblPracticePoints.TabIndex = 2;
            this.m_lblPracticePoints.Text = "Practice Points:";
            // 
            // m_cmbAuditAlertsWithoutClear
            // 
            this.m_cmbAuditAlertsWithoutClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbAuditAlertsWithoutClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbAuditAlertsWithoutClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbAuditAlertsWithoutClear.BackColor = System.Drawing.Color.White;
            this.m_cmbAuditAlertsWithoutClear.DropDownWidth = 400;
            this.m_cmbAuditAlertsWithoutClear.FormattingEnabled = true;
            this.m_cmbAuditAlertsWithoutClear.Location = new System.Drawing.Point(16, 105);
            this.m_cmbAuditAlertsWithoutClear.MaxLength = 25;
            this.m_cmbAuditAlertsWithoutClear.Name = "m_cmbAuditAlertsWithoutClear";
            this.m_cmbAuditAlertsWithoutClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbAuditAlertsWithoutClear.TabIndex = 6;
            this.m_cmbAuditAlertsWithoutClear.Tag = "";
            this.m_cmbAuditAlertsWithoutClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbAuditAlertsWithoutClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbAuditAlertsWithoutClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblCategory
            // 
            this.m_lblCategory.AutoSize = true;
            this.m_lblCategory.BackColor = System.Drawing.Color.Transparent;
            this.m_lblCategory.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblCategory.Location = new System.Drawing.Point(12, 11);
            this.m_lblCategory.Name = "m_lblCategory";
            this.m_lblCategory.Size = new System.Drawing.Size(172, 14);
            this.m_lblCategory.TabIndex = 0;
            this.m_lblCategory.Text = "Category: html page(.htm)";
            // 
            // m_cmbPracticePointsWithoutClear
            // 
            this.m_cmbPracticePointsWithoutClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbPracticePointsWithoutClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbPracticePointsWithoutClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbPracticePointsWithoutClear.BackColor = System.Drawing.Color.White;
            this.m_cmbPracticePointsWithoutClear.DropDownWidth = 400;
            this.m_cmbPracticePointsWithoutClear.FormattingEnabled = true;
            this.m_cmbPracticePointsWithoutClear.Location = new System.Drawing.Point(16, 55);
            this.m_cmbPracticePointsWithoutClear.MaxLength = 25;
            this.m_cmbPracticePointsWithoutClear.Name = "m_cmbPracticePointsWithoutClear";
            this.m_cmbPracticePointsWithoutClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbPracticePointsWithoutClear.TabIndex = 3;
            this.m_cmbPracticePointsWithoutClear.Tag = "";
            this.m_cmbPracticePointsWithoutClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbPracticePointsWithoutClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbPracticePointsWithoutClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_picHelpTipAssociation
            // 
            this.m_picHelpTipAssociation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_picHelpTipAssociation.Image = ((System.Drawing.Image)(resources.GetObject("m_picHelpTipAssociation.Image")));
            this.m_picHelpTipAssociation.Location = new System.Drawing.Point(232, 4);
            this.m_picHelpTipAssociation.Name = "m_picHelpTipAssociation";
            this.m_picHelpTipAssociation.Size = new System.Drawing.Size(16, 16);
            this.m_picHelpTipAssociation.TabIndex = 65;
            this.m_picHelpTipAssociation.TabStop = false;
            this.m_picHelpTipAssociation.Click += new System.EventHandler(this.pictHelpTipAssociation_Click);
            // 
            // m_lblErrorPracticePoints
            // 
            this.m_lblErrorPracticePoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblErrorPracticePoints.AutoSize = true;
            this.m_lblErrorPracticePoints.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblErrorPracticePoints.ForeColor = System.Drawing.Color.Red;
            this.m_lblErrorPracticePoints.Location = new System.Drawing.Point(229, 58);
            this.m_lblErrorPracticePoints.Name = "m_lblErrorPracticePoints";
            this.m_lblErrorPracticePoints.Size = new System.Drawing.Size(10, 14);
            this.m_lblErrorPracticePoints.TabIndex = 66;
            this.m_lblErrorPracticePoints.Text = "l";
            this.m_lblErrorPracticePoints.Visible = false;
            // 
            // m_lblErrorAuditAlerts
            // 
            this.m_lblErrorAuditAlerts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblErrorAuditAlerts.AutoSize = true;
            this.m_lblErrorAuditAlerts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblErrorAuditAlerts.ForeColor = System.Drawing.Color.Red;
            this.m_lblErrorAuditAlerts.Location = new System.Drawing.Point(229, 107);
            this.m_lblErrorAuditAlerts.Name = "m_lblErrorAuditAlerts";
            this.m_lblErrorAuditAlerts.Size = new System.Drawing.Size(10, 14);
            this.m_lblErrorAuditAlerts.TabIndex = 67;
            this.m_lblErrorAuditAlerts.Text = "l";
            this.m_lblErrorAuditAlerts.Visible = false;
            // 
            // m_lblErrorExamples
            // 
            this.m_lblErrorExamples.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblErrorExamples.AutoSize = true;
            this.m_lblErrorExamples.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblErrorExamples.ForeColor = System.Drawing.Color.Red;
            this.m_lblErrorExamples.Location = new System.Drawing.Point(229, 158);
            this.m_lblErrorExamples.Name = "m_lblErrorExamples";
            this.m_lblErrorExamples.Size = new System.Drawing.Size(10, 14);
            this.m_lblErrorExamples.TabIndex = 68;
            this.m_lblErrorExamples.Text = "l";
            this.m_lblErrorExamples.Visible = false;
            // 
            // m_lblErrorOptionalWP
            // 
            this.m_lblErrorOptionalWP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblErrorOptionalWP.AutoSize = true;
            this.m_lblErrorOptionalWP.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblErrorOptionalWP.ForeColor = System.Drawing.Color.Red;
            this.m_lblErrorOptionalWP.Location = new System.Drawing.Point(229, 206);
            this.m_lblErrorOptionalWP.Name = "m_lblErrorOptionalWP";
            this.m_lblErrorOptionalWP.Size = new System.Drawing.Size(10, 14);
            this.m_lblErrorOptionalWP.TabIndex = 69;
            this.m_lblErrorOptionalWP.Text = "l";
            this.m_lblErrorOptionalWP.Visible = false;
            // 
            // m_lblErrorResources
            // 
            this.m_lblErrorResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblErrorResources.AutoSize = true;
            this.m_lblErrorResources.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblErrorResources.ForeColor = System.Drawing.Color.Red;
            this.m_lblErrorResources.Location = new System.Drawing.Point(229, 256);
            this.m_lblErrorResources.Name = "m_lblErrorResources";
            this.m_lblErrorResources.Size = new System.Drawing.Size(10, 14);
            this.m_lblErrorResources.TabIndex = 70;
            this.m_lblErrorResources.Text = "l";
            this.m_lblErrorResources.Visible = false;
            // 
            // panelTipAssociationScrollableArea
            // 
            this.panelTipAssociationScrollableArea.AutoScroll = true;
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbResourcesWithClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbOptionalWorkpapersWithClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbExamplesWithClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbAuditAlertsWithClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbPracticePointsWithClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblCategory);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblErrorResources);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblPracticePoints);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblErrorOptionalWP);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblTypeofSelection);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblErrorExamples);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblResources);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblErrorAuditAlerts);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblOptionalWorkpapers);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblErrorPracticePoints);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblExamples);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblAuditAlerts);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_btnCancel);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbPracticePointsWithoutClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_btnApply);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbAuditAlertsWithoutClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_txtSelectionDescription);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbOptionalWorkpapersWithoutClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_lblSelectEntireBookmark);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbExamplesWithoutClear);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_btnBookmark);
            this.panelTipAssociationScrollableArea.Controls.Add(this.m_cmbResourcesWithoutClear);
            this.panelTipAssociationScrollableArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTipAssociationScrollableArea.Location = new System.Drawing.Point(0, 31);
            this.panelTipAssociationScrollableArea.Name = "panelTipAssociationScrollableArea";
            this.panelTipAssociationScrollableArea.Size = new System.Drawing.Size(252, 436);
            this.panelTipAssociationScrollableArea.TabIndex = 71;
            // 
            // m_cmbExamplesWithClear
            // 
            this.m_cmbExamplesWithClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbExamplesWithClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbExamplesWithClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbExamplesWithClear.BackColor = System.Drawing.Color.White;
            this.m_cmbExamplesWithClear.DropDownWidth = 400;
            this.m_cmbExamplesWithClear.FormattingEnabled = true;
            this.m_cmbExamplesWithClear.Location = new System.Drawing.Point(18, 157);
            this.m_cmbExamplesWithClear.MaxLength = 25;
            this.m_cmbExamplesWithClear.Name = "m_cmbExamplesWithClear";
            this.m_cmbExamplesWithClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbExamplesWithClear.TabIndex = 10;
            this.m_cmbExamplesWithClear.Tag = "";
            this.m_cmbExamplesWithClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbExamplesWithClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbExamplesWithClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbAuditAlertsWithClear
            // 
            this.m_cmbAuditAlertsWithClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbAuditAlertsWithClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbAuditAlertsWithClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbAuditAlertsWithClear.BackColor = System.Drawing.Color.White;
            this.m_cmbAuditAlertsWithClear.DropDownWidth = 400;
            this.m_cmbAuditAlertsWithClear.FormattingEnabled = true;
            this.m_cmbAuditAlertsWithClear.Location = new System.Drawing.Point(19, 105);
            this.m_cmbAuditAlertsWithClear.MaxLength = 25;
            this.m_cmbAuditAlertsWithClear.Name = "m_cmbAuditAlertsWithClear";
            this.m_cmbAuditAlertsWithClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbAuditAlertsWithClear.TabIndex = 7;
            this.m_cmbAuditAlertsWithClear.Tag = "";
            this.m_cmbAuditAlertsWithClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbAuditAlertsWithClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbAuditAlertsWithClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbPracticePointsWithClear
            // 
            this.m_cmbPracticePointsWithClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbPracticePointsWithClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbPracticePointsWithClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbPracticePointsWithClear.BackColor = System.Drawing.Color.White;
            this.m_cmbPracticePointsWithClear.DropDownWidth = 400;
            this.m_cmbPracticePointsWithClear.FormattingEnabled = true;
            this.m_cmbPracticePointsWithClear.Location = new System.Drawing.Point(17, 56);
            this.m_cmbPracticePointsWithClear.MaxLength = 25;
            this.m_cmbPracticePointsWithClear.Name = "m_cmbPracticePointsWithClear";
            this.m_cmbPracticePointsWithClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbPracticePointsWithClear.TabIndex = 4;
            this.m_cmbPracticePointsWithClear.Tag = "";
            this.m_cmbPracticePointsWithClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbPracticePointsWithClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbPracticePointsWithClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbOptionalWorkpapersWithClear
            // 
            this.m_cmbOptionalWorkpapersWithClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbOptionalWorkpapersWithClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbOptionalWorkpapersWithClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbOptionalWorkpapersWithClear.BackColor = System.Drawing.Color.White;
            this.m_cmbOptionalWorkpapersWithClear.DropDownWidth = 400;
            this.m_cmbOptionalWorkpapersWithClear.FormattingEnabled = true;
            this.m_cmbOptionalWorkpapersWithClear.Location = new System.Drawing.Point(18, 205);
            this.m_cmbOptionalWorkpapersWithClear.MaxLength = 25;
            this.m_cmbOptionalWorkpapersWithClear.Name = "m_cmbOptionalWorkpapersWithClear";
            this.m_cmbOptionalWorkpapersWithClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbOptionalWorkpapersWithClear.TabIndex = 13;
            this.m_cmbOptionalWorkpapersWithClear.Tag = "";
            this.m_cmbOptionalWorkpapersWithClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbOptionalWorkpapersWithClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbOptionalWorkpapersWithClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbResourcesWithClear
            // 
            this.m_cmbResourcesWithClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbResourcesWithClear.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbResourcesWithClear.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbResourcesWithClear.BackColor = System.Drawing.Color.White;
            this.m_cmbResourcesWithClear.DropDownWidth = 400;
            this.m_cmbResourcesWithClear.FormattingEnabled = true;
            this.m_cmbResourcesWithClear.Location = new System.Drawing.Point(19, 253);
            this.m_cmbResourcesWithClear.MaxLength = 25;
            this.m_cmbResourcesWithClear.Name = "m_cmbResourcesWithClear";
            this.m_cmbResourcesWithClear.Size = new System.Drawing.Size(207, 22);
            this.m_cmbResourcesWithClear.TabIndex = 16;
            this.m_cmbResourcesWithClear.Tag = "";
            this.m_cmbResourcesWithClear.Validated += new System.EventHandler(this.Validate);
            this.m_cmbResourcesWithClear.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            this.m_cmbResourcesWithClear.TextChanged += new System.EventHandler(this.Something_Changed);
            // 
            // TipAssociation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "TipAssociation";
            this.Size = new System.Drawing.Size(252, 467);
            this.ChangesExistChanged += new System.EventHandler(this.ChangesExist_Changed);
            this.m_PaneCake.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_picHelpTipAssociation)).EndInit();
            this.panelTipAssociationScrollableArea.ResumeLayout(false);
            this.panelTipAssociationScrollableArea.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class FinacialRisk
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinacialRisk));
            this.pnlSave = new DevComponents.DotNetBar.PanelEx();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.cmbWorkpaper = new System.Windows.Forms.ComboBox();
            this.lblWorkpaper = new System.Windows.Forms.Label();
            this.txtPlannedResponse = new System.Windows.Forms.TextBox();
            this.lblPlannedResponse = new System.Windows.Forms.Label();
            this.chkFraudRisk = new System.Windows.Forms.CheckBox();
            this.chkSignificantRisk = new System.Windows.Forms.CheckBox();
            this.lblTypeOfRisk = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblRiskDescription = new System.Windows.Forms.Label();
            this.lblRiskName = new System.Windows.Forms.Label();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlSave.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSave
            // 
            this.pnlSave.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlSave.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlSave.Controls.Add(this.btnCancel);
            this.pnlSave.Controls.Add(this.btnSave);
            this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSave.Location = new System.Drawing.Point(0, 522);
            this.pnlSave.Name = "pnlSave";
            this.pnlSave.Size = new System.Drawing.Size(312, 38);
            this.pnlSave.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlSave.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlSave.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlSave.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlSave.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlSave.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlSave.Style.GradientAngle = 90;
            this.pnlSave.TabIndex = 31;
            this.pnlSave.TabStop = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(227, 9);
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
            this.btnSave.Location = new System.Drawing.Point(137, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 31;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmbWorkpaper
            // 
            this.cmbWorkpaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbWorkpaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWorkpaper.FormattingEnabled = true;
            this.cmbWorkpaper.Location = new System.Drawing.Point(12, 324);
            this.cmbWorkpaper.Name = "cmbWorkpaper";
            this.cmbWorkpaper.Size = new System.Drawing.Size(292, 21);
            this.cmbWorkpaper.Sorted = true;
            this.cmbWorkpaper.TabIndex = 42;
            this.cmbWorkpaper.DropDown += new System.EventHandler(this.cmbWorkpaper_DropDown);
            // 
            // lblWorkpaper
            // 
            this.lblWorkpaper.AutoSize = true;
            this.lblWorkpaper.Location = new System.Drawing.Point(8, 307);
            this.lblWorkpaper.Name = "lblWorkpaper";
            this.lblWorkpaper.Size = new System.Drawing.Size(119, 13);
            this.lblWorkpaper.TabIndex = 41;
            this.lblWorkpaper.Text = "&Workpaper identified in:";
            // 
            // txtPlannedResponse
            // 
            this.txtPlannedResponse.AcceptsReturn = true;
            this.txtPlannedResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPlannedResponse.Location = new System.Drawing.Point(12, 240);
            this.txtPlannedResponse.MaxLength = 512;
            this.txtPlannedResponse.Multiline = true;
            this.txtPlannedResponse.Name = "txtPlannedResponse";
            this.txtPlannedResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPlannedResponse.Size = new System.Drawing.Size(292, 57);
            this.txtPlannedResponse.TabIndex = 40;
            this.txtPlannedResponse.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtPlannedResponse.Enter += new System.EventHandler(this.Text_Enter);
            this.txtPlannedResponse.Leave += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // lblPlannedResponse
            // 
            this.lblPlannedResponse.AutoSize = true;
            this.lblPlannedResponse.Location = new System.Drawing.Point(8, 221);
            this.lblPlannedResponse.Name = "lblPlannedResponse";
            this.lblPlannedResponse.Size = new System.Drawing.Size(129, 13);
            this.lblPlannedResponse.TabIndex = 39;
            this.lblPlannedResponse.Text = "&Planned overall response:";
            // 
            // chkFraudRisk
            // 
            this.chkFraudRisk.AutoSize = true;
            this.chkFraudRisk.Location = new System.Drawing.Point(14, 185);
            this.chkFraudRisk.Name = "chkFraudRisk";
            this.chkFraudRisk.Size = new System.Drawing.Size(53, 17);
            this.chkFraudRisk.TabIndex = 38;
            this.chkFraudRisk.Text = "F&raud";
            this.chkFraudRisk.UseVisualStyleBackColor = true;
            this.chkFraudRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // chkSignificantRisk
            // 
            this.chkSignificantRisk.AutoSize = true;
            this.chkSignificantRisk.Location = new System.Drawing.Point(14, 168);
            this.chkSignificantRisk.Name = "chkSignificantRisk";
            this.chkSignificantRisk.Size = new System.Drawing.Size(75, 17);
            this.chkSignificantRisk.TabIndex = 37;
            this.chkSignificantRisk.Text = "Signifi&cant";
            this.chkSignificantRisk.UseVisualStyleBackColor = true;
            this.chkSignificantRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // lblTypeOfRisk
            // 
            this.lblTypeOfRisk.AutoSize = true;
            this.lblTypeOfRisk.Image = ((System.Drawing.Image)(resources.GetObject("lblTypeOfRisk.Image")));
            this.lblTypeOfRisk.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblTypeOfRisk.Location = new System.Drawing.Point(1, 150);
            this.lblTypeOfRisk.Name = "lblTypeOfRisk";
            this.lblTypeOfRisk.Size = new System.Drawing.Size(74, 13);
            this.lblTypeOfRisk.TabIndex = 36;
            this.lblTypeOfRisk.Text = "   Type of risk:";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(12, 82);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(292, 60);
            this.txtDescription.TabIndex = 35;
            this.txtDescription.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtDescription.Enter += new System.EventHandler(this.Text_Enter);
            this.txtDescription.Leave += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(12, 33);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(292, 20);
            this.txtName.TabIndex = 33;
            this.txtName.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            this.txtName.Enter += new System.EventHandler(this.Text_Enter);
            this.txtName.Leave += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // lblRiskDescription
            // 
            this.lblRiskDescription.AutoSize = true;
            this.lblRiskDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskDescription.Image")));
            this.lblRiskDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskDescription.Location = new System.Drawing.Point(1, 61);
            this.lblRiskDescription.Name = "lblRiskDescription";
            this.lblRiskDescription.Size = new System.Drawing.Size(94, 13);
            this.lblRiskDescription.TabIndex = 34;
            this.lblRiskDescription.Text = "   Risk &description:";
            // 
            // lblRiskName
            // 
            this.lblRiskName.AutoSize = true;
            this.lblRiskName.Image = ((System.Drawing.Image)(resources.GetObject("lblRiskName.Image")));
            this.lblRiskName.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskName.Location = new System.Drawing.Point(1, 11);
            this.lblRiskName.Name = "lblRiskName";
            this.lblRiskName.Size = new System.Drawing.Size(69, 13);
            this.lblRiskName.TabIndex = 32;
            this.lblRiskName.Text = "   Risk nam&e:";
            // 
            // pnlContainer
            // 
            this.pnlContainer.AutoScroll = true;
            this.pnlContainer.Controls.Add(this.lblRiskName);
            this.pnlContainer.Controls.Add(this.cmbWorkpaper);
            this.pnlContainer.Controls.Add(this.lblRiskDescription);
            this.pnlContainer.Controls.Add(this.lblWorkpaper);
            this.pnlContainer.Controls.Add(this.txtName);
            this.pnlContainer.Controls.Add(this.txtPlannedResponse);
            this.pnlContainer.Controls.Add(this.txtDescription);
            this.pnlContainer.Controls.Add(this.lblPlannedResponse);
            this.pnlContainer.Controls.Add(this.lblTypeOfRisk);
            this.pnlContainer.Controls.Add(this.chkFraudRisk);
            this.pnlContainer.Controls.Add(this.chkSignificantRisk);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(312, 522);
            this.pnlContainer.TabIndex = 43;
            // 
            // FinacialRisk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.pnlSave);
            this.Name = "FinacialRisk";
            this.Size = new System.Drawing.Size(312, 560);
            this.Resize += new System.EventHandler(this.InsertRiskDetail_Resize);
            this.pnlSave.ResumeLayout(false);
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.PanelEx pnlSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cmbWorkpaper;
        private System.Windows.Forms.Label lblWorkpaper;
        private System.Windows.Forms.TextBox txtPlannedResponse;
        private System.Windows.Forms.Label lblPlannedResponse;
        private System.Windows.Forms.CheckBox chkFraudRisk;
        private System.Windows.Forms.CheckBox chkSignificantRisk;
        private System.Windows.Forms.Label lblTypeOfRisk;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblRiskDescription;
        public System.Windows.Forms.Label lblRiskName;
        private System.Windows.Forms.Panel pnlContainer;
    }
}

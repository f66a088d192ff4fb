using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class MajorProgramLevelRisk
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
            this.pnlSave = new DevComponents.DotNetBar.PanelEx();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.lstMajorProgram = new System.Windows.Forms.CheckedListBox();
            this.btnExpandCollapse = new System.Windows.Forms.Button();
            this.txtMajorProgram = new System.Windows.Forms.TextBox();
            this.lblMajorProgram = new System.Windows.Forms.Label();
            this.pnlSave.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbWorkpaper
            // 
            this.cmbWorkpaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbWorkpaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWorkpaper.FormattingEnabled = true;
            this.cmbWorkpaper.Location = new System.Drawing.Point(14, 387);
            this.cmbWorkpaper.Name = "cmbWorkpaper";
            this.cmbWorkpaper.Size = new System.Drawing.Size(281, 21);
            this.cmbWorkpaper.Sorted = true;
            this.cmbWorkpaper.TabIndex = 11;
            this.cmbWorkpaper.Click += new System.EventHandler(this.control_Click);
            // 
            // lblWorkpaper
            // 
            this.lblWorkpaper.AutoSize = true;
            this.lblWorkpaper.Location = new System.Drawing.Point(11, 371);
            this.lblWorkpaper.Name = "lblWorkpaper";
            this.lblWorkpaper.Size = new System.Drawing.Size(119, 13);
            this.lblWorkpaper.TabIndex = 10;
            this.lblWorkpaper.Text = "&Workpaper identified in:";
            this.lblWorkpaper.Click += new System.EventHandler(this.control_Click);
            // 
            // txtPlannedResponse
            // 
            this.txtPlannedResponse.AcceptsReturn = true;
            this.txtPlannedResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPlannedResponse.Location = new System.Drawing.Point(14, 296);
            this.txtPlannedResponse.MaxLength = 512;
            this.txtPlannedResponse.Multiline = true;
            this.txtPlannedResponse.Name = "txtPlannedResponse";
            this.txtPlannedResponse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPlannedResponse.Size = new System.Drawing.Size(281, 57);
            this.txtPlannedResponse.TabIndex = 9;
            this.txtPlannedResponse.Click += new System.EventHandler(this.control_Click);
            this.txtPlannedResponse.Leave += new System.EventHandler(this.txtBox_LostFocus);
            this.txtPlannedResponse.Enter += new System.EventHandler(this.Text_Enter);
            // 
            // lblPlannedResponse
            // 
            this.lblPlannedResponse.AutoSize = true;
            this.lblPlannedResponse.Location = new System.Drawing.Point(11, 280);
            this.lblPlannedResponse.Name = "lblPlannedResponse";
            this.lblPlannedResponse.Size = new System.Drawing.Size(129, 13);
            this.lblPlannedResponse.TabIndex = 8;
            this.lblPlannedResponse.Text = "&Planned overall response:";
            this.lblPlannedResponse.Click += new System.EventHandler(this.control_Click);
            // 
            // chkFraudRisk
            // 
            this.chkFraudRisk.AutoSize = true;
            this.chkFraudRisk.Location = new System.Drawing.Point(17, 246);
            this.chkFraudRisk.Name = "chkFraudRisk";
            this.chkFraudRisk.Size = new System.Drawing.Size(53, 17);
            this.chkFraudRisk.TabIndex = 8;
            this.chkFraudRisk.Text = "F&raud";
            this.chkFraudRisk.UseVisualStyleBackColor = true;
            this.chkFraudRisk.Click += new System.EventHandler(this.control_Click);
            this.chkFraudRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // chkSignificantRisk
            // 
            this.chkSignificantRisk.AutoSize = true;
            this.chkSignificantRisk.Location = new System.Drawing.Point(17, 229);
            this.chkSignificantRisk.Name = "chkSignificantRisk";
            this.chkSignificantRisk.Size = new System.Drawing.Size(75, 17);
            this.chkSignificantRisk.TabIndex = 7;
            this.chkSignificantRisk.Text = "Signifi&cant";
            this.chkSignificantRisk.UseVisualStyleBackColor = true;
            this.chkSignificantRisk.Click += new System.EventHandler(this.control_Click);
            this.chkSignificantRisk.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // lblTypeOfRisk
            // 
            this.lblTypeOfRisk.AutoSize = true;
            this.lblTypeOfRisk.Image = ((System.Drawing.Image)(ResourceHelper.GetImage("Asterik")));
            this.lblTypeOfRisk.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblTypeOfRisk.Location = new System.Drawing.Point(3, 211);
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
            this.txtDescription.Location = new System.Drawing.Point(15, 135);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(280, 60);
            this.txtDescription.TabIndex = 5;
            this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
            this.txtDescription.Click += new System.EventHandler(this.control_Click);
            this.txtDescription.Leave += new System.EventHandler(this.txtBox_LostFocus);
            this.txtDescription.Enter += new System.EventHandler(this.Text_Enter);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(15, 81);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(280, 20);
            this.txtName.TabIndex = 3;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            this.txtName.Click += new System.EventHandler(this.control_Click);
            this.txtName.Leave += new System.EventHandler(this.txtBox_LostFocus);
            this.txtName.Enter += new System.EventHandler(this.Text_Enter);
            // 
            // lblRiskDescription
            // 
            this.lblRiskDescription.AutoSize = true;
            this.lblRiskDescription.Image = ((System.Drawing.Image)(ResourceHelper.GetImage("Asterik")));
            this.lblRiskDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskDescription.Location = new System.Drawing.Point(3, 119);
            this.lblRiskDescription.Name = "lblRiskDescription";
            this.lblRiskDescription.Size = new System.Drawing.Size(94, 13);
            this.lblRiskDescription.TabIndex = 4;
            this.lblRiskDescription.Text = "   Risk &description:";
            this.lblRiskDescription.Click += new System.EventHandler(this.control_Click);
            // 
            // lblRiskName
            // 
            this.lblRiskName.AutoSize = true;
            this.lblRiskName.Image = ((System.Drawing.Image)(ResourceHelper.GetImage("Asterik")));
            this.lblRiskName.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRiskName.Location = new System.Drawing.Point(3, 65);
            this.lblRiskName.Name = "lblRiskName";
            this.lblRiskName.Size = new System.Drawing.Size(69, 13);
            this.lblRiskName.TabIndex = 2;
            this.lblRiskName.Text = "   Risk nam&e:";
            this.lblRiskName.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlSave
            // 
            this.pnlSave.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlSave.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlSave.Controls.Add(this.btnCancel);
            this.pnlSave.Controls.Add(this.btnSave);
            this.pnlSave.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSave.Location = new System.Drawing.Point(0, 441);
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
            this.pnlSave.Click += new System.EventHandler(this.control_Click);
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
            this.pnlContainer.Controls.Add(this.lstMajorProgram);
            this.pnlContainer.Controls.Add(this.btnExpandCollapse);
            this.pnlContainer.Controls.Add(this.txtMajorProgram);
            this.pnlContainer.Controls.Add(this.lblMajorProgram);
            this.pnlContainer.Controls.Add(this.cmbWorkpaper);
            this.pnlContainer.Controls.Add(this.txtName);
            this.pnlContainer.Controls.Add(this.txtDescription);
            this.pnlContainer.Controls.Add(this.lblRiskName);
            this.pnlContainer.Controls.Add(this.chkFraudRisk);
            this.pnlContainer.Controls.Add(this.txtPlannedResponse);
            this.pnlContainer.Controls.Add(this.lblRiskDescription);
            this.pnlContainer.Controls.Add(this.chkSignificantRisk);
            this.pnlContainer.Controls.Add(this.lblWorkpaper);
            this.pnlContainer.Controls.Add(this.lblTypeOfRisk);
            this.pnlContainer.Controls.Add(this.lblPlannedResponse);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(309, 438);
            this.pnlContainer.TabIndex = 66;
            this.pnlContainer.Click += new System.EventHandler(this.control_Click);
            // 
            // lstMajorProgram
            // 
            this.lstMajorProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMajorProgram.CheckOnClick = true;
            this.lstMajorProgram.FormattingEnabled = true;
            this.lstMajorProgram.Location = new System.Drawing.Point(15, 44);
            this.lstMajorProgram.Name = "lstMajorProgram";
            this.lstMajorProgram.Size = new System.Drawing.Size(280, 94);
            this.lstMajorProgram.TabIndex = 17;
            this.lstMajorProgram.TabStop = false;
            this.lstMajorProgram.Visible = false;
            this.lstMajorProgram.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstMajorProgram_ItemCheck);
            this.lstMajorProgram.SelectedIndexChanged += new System.EventHandler(this.lstMajorProgram_SelectedIndexChanged);
            // 
            // btnExpandCollapse
            // 
            this.btnExpandCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpandCollapse.Image = ((System.Drawing.Image)(ResourceHelper.GetImage("Expand")));
            this.btnExpandCollapse.Location = new System.Drawing.Point(275, 26);
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.Size = new System.Drawing.Size(19, 18);
            this.btnExpandCollapse.TabIndex = 16;
            this.btnExpandCollapse.UseVisualStyleBackColor = true;
            this.btnExpandCollapse.Click += new System.EventHandler(this.btnExpandCollapse_Click);
            // 
            // txtMajorProgram
            // 
            this.txtMajorProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMajorProgram.BackColor = System.Drawing.SystemColors.Window;
            this.txtMajorProgram.ForeColor = System.Drawing.Color.Gray;
            this.txtMajorProgram.Location = new System.Drawing.Point(15, 25);
            this.txtMajorProgram.Name = "txtMajorProgram";
            this.txtMajorProgram.ReadOnly = true;
            this.txtMajorProgram.Size = new System.Drawing.Size(280, 20);
            this.txtMajorProgram.TabIndex = 15;
            this.txtMajorProgram.TabStop = false;
            this.txtMajorProgram.Text = "Choose all that apply";
            this.txtMajorProgram.Click += new System.EventHandler(this.btnExpandCollapse_Click);
            // 
            // lblMajorProgram
            // 
            this.lblMajorProgram.AutoSize = true;
            this.lblMajorProgram.Image = ((System.Drawing.Image)(ResourceHelper.GetImage("Asterik")));
            this.lblMajorProgram.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblMajorProgram.Location = new System.Drawing.Point(3, 9);
            this.lblMajorProgram.Name = "lblMajorProgram";
            this.lblMajorProgram.Size = new System.Drawing.Size(86, 13);
            this.lblMajorProgram.TabIndex = 0;
            this.lblMajorProgram.Text = "   Major program:";
            // 
            // MajorProgramLevelRisk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSave);
            this.Controls.Add(this.pnlContainer);
            this.Name = "MajorProgramLevelRisk";
            this.Size = new System.Drawing.Size(309, 479);
            this.Resize += new System.EventHandler(this.MajorProgramLevelRisk_Resize);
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
        public System.Windows.Forms.Panel pnlContainer;
        public System.Windows.Forms.Label lblMajorProgram;
        private System.Windows.Forms.Button btnExpandCollapse;
        private System.Windows.Forms.TextBox txtMajorProgram;
        private System.Windows.Forms.CheckedListBox lstMajorProgram;
    }
}

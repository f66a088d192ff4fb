namespace CFRworkpaper
{
    partial class FormCFRworkpaper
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCFRworkpaper));
            this.labelInstructions = new System.Windows.Forms.Label();
            this.buttonModify = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxServerGUID = new System.Windows.Forms.TextBox();
            this.comboBoxCFRguid = new System.Windows.Forms.ComboBox();
            this.comboBoxCFRname = new System.Windows.Forms.ComboBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxOldPath = new System.Windows.Forms.TextBox();
            this.labelOldPath = new System.Windows.Forms.Label();
            this.labelCFRname = new System.Windows.Forms.Label();
            this.labelNewPath = new System.Windows.Forms.Label();
            this.textBoxNewPath = new System.Windows.Forms.TextBox();
            this.checkBoxConfirm = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialogNewPath = new System.Windows.Forms.FolderBrowserDialog();
            this.helpProviderInformation = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // labelInstructions
            // 
            this.labelInstructions.AutoSize = true;
            this.labelInstructions.Location = new System.Drawing.Point(12, 9);
            this.labelInstructions.Name = "labelInstructions";
            this.labelInstructions.Size = new System.Drawing.Size(381, 13);
            this.labelInstructions.TabIndex = 0;
            this.labelInstructions.Text = "This utility allows the workpaper location for a Central File Room to be changed.";
            // 
            // buttonModify
            // 
            this.buttonModify.Enabled = false;
            this.buttonModify.Location = new System.Drawing.Point(123, 128);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new System.Drawing.Size(75, 23);
            this.buttonModify.TabIndex = 10;
            this.buttonModify.Text = "&Modify";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(204, 128);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxServerGUID
            // 
            this.textBoxServerGUID.Enabled = false;
            this.textBoxServerGUID.Location = new System.Drawing.Point(12, 130);
            this.textBoxServerGUID.Name = "textBoxServerGUID";
            this.textBoxServerGUID.ReadOnly = true;
            this.textBoxServerGUID.Size = new System.Drawing.Size(40, 20);
            this.textBoxServerGUID.TabIndex = 9;
            this.textBoxServerGUID.TabStop = false;
            this.textBoxServerGUID.Visible = false;
            // 
            // comboBoxCFRguid
            // 
            this.comboBoxCFRguid.Enabled = false;
            this.comboBoxCFRguid.FormattingEnabled = true;
            this.comboBoxCFRguid.Location = new System.Drawing.Point(341, 130);
            this.comboBoxCFRguid.Name = "comboBoxCFRguid";
            this.comboBoxCFRguid.Size = new System.Drawing.Size(50, 21);
            this.comboBoxCFRguid.TabIndex = 12;
            this.comboBoxCFRguid.TabStop = false;
            this.comboBoxCFRguid.Visible = false;
            this.comboBoxCFRguid.SelectedIndexChanged += new System.EventHandler(this.comboBoxCFRguid_SelectedIndexChanged);
            // 
            // comboBoxCFRname
            // 
            this.comboBoxCFRname.Enabled = false;
            this.comboBoxCFRname.FormattingEnabled = true;
            this.helpProviderInformation.SetHelpKeyword(this.comboBoxCFRname, "");
            this.comboBoxCFRname.Location = new System.Drawing.Point(121, 25);
            this.comboBoxCFRname.Name = "comboBoxCFRname";
            this.helpProviderInformation.SetShowHelp(this.comboBoxCFRname, true);
            this.comboBoxCFRname.Size = new System.Drawing.Size(178, 21);
            this.comboBoxCFRname.TabIndex = 2;
            this.comboBoxCFRname.SelectedIndexChanged += new System.EventHandler(this.comboBoxCFRname_SelectedIndexChanged);
            this.comboBoxCFRname.Enter += new System.EventHandler(this.comboBoxCFRname_Enter);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Enabled = false;
            this.buttonBrowse.Location = new System.Drawing.Point(305, 76);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 7;
            this.buttonBrowse.Text = "&Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxOldPath
            // 
            this.textBoxOldPath.Location = new System.Drawing.Point(121, 52);
            this.textBoxOldPath.Name = "textBoxOldPath";
            this.textBoxOldPath.ReadOnly = true;
            this.textBoxOldPath.Size = new System.Drawing.Size(178, 20);
            this.textBoxOldPath.TabIndex = 4;
            this.textBoxOldPath.TabStop = false;
            // 
            // labelOldPath
            // 
            this.labelOldPath.AutoSize = true;
            this.labelOldPath.Location = new System.Drawing.Point(23, 55);
            this.labelOldPath.Name = "labelOldPath";
            this.labelOldPath.Size = new System.Drawing.Size(92, 13);
            this.labelOldPath.TabIndex = 3;
            this.labelOldPath.Text = "Current CFR path:";
            // 
            // labelCFRname
            // 
            this.labelCFRname.AutoSize = true;
            this.labelCFRname.Location = new System.Drawing.Point(12, 28);
            this.labelCFRname.Name = "labelCFRname";
            this.labelCFRname.Size = new System.Drawing.Size(103, 13);
            this.labelCFRname.TabIndex = 1;
            this.labelCFRname.Text = "Inactive CFR Name:";
            // 
            // labelNewPath
            // 
            this.labelNewPath.AutoSize = true;
            this.labelNewPath.Location = new System.Drawing.Point(35, 81);
            this.labelNewPath.Name = "labelNewPath";
            this.labelNewPath.Size = new System.Drawing.Size(80, 13);
            this.labelNewPath.TabIndex = 5;
            this.labelNewPath.Text = "New CFR path:";
            // 
            // textBoxNewPath
            // 
            this.textBoxNewPath.Location = new System.Drawing.Point(121, 78);
            this.textBoxNewPath.Name = "textBoxNewPath";
            this.textBoxNewPath.ReadOnly = true;
            this.textBoxNewPath.Size = new System.Drawing.Size(178, 20);
            this.textBoxNewPath.TabIndex = 6;
            this.textBoxNewPath.TabStop = false;
            // 
            // checkBoxConfirm
            // 
            this.checkBoxConfirm.AutoSize = true;
            this.checkBoxConfirm.Enabled = false;
            this.checkBoxConfirm.Location = new System.Drawing.Point(43, 105);
            this.checkBoxConfirm.Name = "checkBoxConfirm";
            this.checkBoxConfirm.Size = new System.Drawing.Size(322, 17);
            this.checkBoxConfirm.TabIndex = 8;
            this.checkBoxConfirm.Text = "I have confirmed all binder synchs with this CFR have stopped.";
            this.checkBoxConfirm.UseVisualStyleBackColor = true;
            this.checkBoxConfirm.CheckedChanged += new System.EventHandler(this.checkBoxConfirm_CheckedChanged);
            // 
            // folderBrowserDialogNewPath
            // 
            this.folderBrowserDialogNewPath.Description = "Browse to the new location of the CFR Workpapers:";
            this.folderBrowserDialogNewPath.ShowNewFolderButton = false;
            // 
            // helpProviderInformation
            // 
            this.helpProviderInformation.HelpNamespace = "http://support.vendor.example/answerdoc.aspx?id=sw27620";
            // 
            // FormCFRworkpaper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 163);
            this.Controls.Add(this.checkBoxConfirm);
            this.Controls.Add(this.textBoxNewPath);
            this.Controls.Add(this.comboBoxCFRguid);
            this.Controls.Add(this.labelNewPath);
            this.Controls.Add(this.textBoxServerGUID);
            this.Controls.Add(this.labelCFRname);
            this.Controls.Add(this.labelOldPath);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxOldPath);
            this.Controls.Add(this.buttonModify);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.comboBoxCFRname);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.helpProviderInformation.SetHelpKeyword(this, "F1");
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCFRworkpaper";
            this.helpProviderInformation.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CFR Workpaper Path Change Utility";
            this.Load += new System.EventHandler(this.FormCFRworkpaper_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormCFRworkpaper_HelpButtonClicked);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelInstructions;
        private System.Windows.Forms.Button buttonModify;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxServerGUID;
        private System.Windows.Forms.ComboBox comboBoxCFRguid;
        private System.Windows.Forms.ComboBox comboBoxCFRname;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxOldPath;
        private System.Windows.Forms.Label labelOldPath;
        private System.Windows.Forms.Label labelCFRname;
        private System.Windows.Forms.Label labelNewPath;
        private System.Windows.Forms.TextBox textBoxNewPath;
        private System.Windows.Forms.CheckBox checkBoxConfirm;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogNewPath;
        private System.Windows.Forms.HelpProvider helpProviderInformation;
    }
}

namespace DorraVia
{
    partial class EditMutipleOptions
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
            this.panelGeneralOption = new System.Windows.Forms.Panel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonRFWithFile = new System.Windows.Forms.RadioButton();
            this.radioButtonRFKTTemplate = new System.Windows.Forms.RadioButton();
            this.radioButtonRFReplacePlaceHld = new System.Windows.Forms.RadioButton();
            this.radioButtonRFInclude = new System.Windows.Forms.RadioButton();
            this.radioButtonRFNotInclude = new System.Windows.Forms.RadioButton();
            this.panelKT = new System.Windows.Forms.Panel();
            this.checkBoxMerge = new System.Windows.Forms.CheckBox();
            this.checkBoxKeepComment = new System.Windows.Forms.CheckBox();
            this.checkBoxKeepAns = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.textBoxTab = new System.Windows.Forms.TextBox();
            this.buttonTreeView = new System.Windows.Forms.Button();
            this.lblTab = new System.Windows.Forms.Label();
            this.rdbTemp = new System.Windows.Forms.RadioButton();
            this.panelGeneralOption.SuspendLayout();
            this.panelKT.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGeneralOption
            // 
            this.panelGeneralOption.Controls.Add(this.buttonBrowse);
            this.panelGeneralOption.Controls.Add(this.radioButtonRFWithFile);
            this.panelGeneralOption.Controls.Add(this.radioButtonRFKTTemplate);
            this.panelGeneralOption.Controls.Add(this.radioButtonRFReplacePlaceHld);
            this.panelGeneralOption.Controls.Add(this.radioButtonRFInclude);
            this.panelGeneralOption.Controls.Add(this.radioButtonRFNotInclude);
            this.panelGeneralOption.Controls.Add(this.textBoxFileName);
            this.panelGeneralOption.Controls.Add(this.rdbTemp);
            this.panelGeneralOption.Location = new System.Drawing.Point(6, 50);
            this.panelGeneralOption.Name = "panelGeneralOption";
            this.panelGeneralOption.Size = new System.Drawing.Size(348, 174);
            this.panelGeneralOption.TabIndex = 2;
            this.panelGeneralOption.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Enabled = false;
            this.buttonBrowse.Location = new System.Drawing.Point(280, 148);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(65, 23);
            this.buttonBrowse.TabIndex = 8;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.AcceptsReturn = true;
            this.textBoxFileName.Enabled = false;
            this.textBoxFileName.Location = new System.Drawing.Point(3, 148);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(270, 20);
            this.textBoxFileName.TabIndex = 8;
            // 
            // radioButtonRFWithFile
            // 
            this.radioButtonRFWithFile.AutoSize = true;
            this.radioButtonRFWithFile.Location = new System.Drawing.Point(3, 125);
            this.radioButtonRFWithFile.Name = "radioButtonRFWithFile";
            this.radioButtonRFWithFile.Size = new System.Drawing.Size(14, 13);
            this.radioButtonRFWithFile.TabIndex = 7;
            this.radioButtonRFWithFile.TabStop = true;
            this.radioButtonRFWithFile.UseVisualStyleBackColor = true;
            this.radioButtonRFWithFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.radioButtonRFWithFile.CheckedChanged += new System.EventHandler(this.radioButtonRFWithFile_CheckedChanged);
            // 
            // radioButtonRFKTTemplate
            // 
            this.radioButtonRFKTTemplate.AutoSize = true;
            this.radioButtonRFKTTemplate.Location = new System.Drawing.Point(3, 96);
            this.radioButtonRFKTTemplate.Name = "radioButtonRFKTTemplate";
            this.radioButtonRFKTTemplate.Size = new System.Drawing.Size(14, 13);
            this.radioButtonRFKTTemplate.TabIndex = 6;
            this.radioButtonRFKTTemplate.TabStop = true;
            this.radioButtonRFKTTemplate.UseVisualStyleBackColor = true;
            this.radioButtonRFKTTemplate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.radioButtonRFKTTemplate.CheckedChanged += new System.EventHandler(this.radioButtonRFKTTemplate_CheckedChanged);
            // 
            // radioButtonRFReplacePlaceHld
            // 
            this.radioButtonRFReplacePlaceHld.AutoSize = true;
            this.radioButtonRFReplacePlaceHld.Location = new System.Drawing.Point(3, 67);
            this.radioButtonRFReplacePlaceHld.Name = "radioButtonRFReplacePlaceHld";
            this.radioButtonRFReplacePlaceHld.Size = new System.Drawing.Size(14, 13);
            this.radioButtonRFReplacePlaceHld.TabIndex = 5;
            this.radioButtonRFReplacePlaceHld.TabStop = true;
            this.radioButtonRFReplacePlaceHld.UseVisualStyleBackColor = true;
            this.radioButtonRFReplacePlaceHld.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // radioButtonRFInclude
            // 
            this.radioButtonRFInclude.AutoSize = true;
            this.radioButtonRFInclude.Location = new System.Drawing.Point(3, 38);
            this.radioButtonRFInclude.Name = "radioButtonRFInclude";
            this.radioButtonRFInclude.Size = new System.Drawing.Size(14, 13);
            this.radioButtonRFInclude.TabIndex = 4;
            this.radioButtonRFInclude.TabStop = true;
            this.radioButtonRFInclude.UseVisualStyleBackColor = true;
            this.radioButtonRFInclude.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.radioButtonRFInclude.CheckedChanged += new System.EventHandler(this.radioButtonRFInclude_CheckedChanged);
            // 
            // radioButtonRFNotInclude
            // 
            this.radioButtonRFNotInclude.AutoSize = true;
            this.radioButtonRFNotInclude.Location = new System.Drawing.Point(3, 9);
            this.radioButtonRFNotInclude.Name = "radioButtonRFNotInclude";
            this.radioButtonRFNotInclude.Size = new System.Drawing.Size(28, 17);
            this.radioButtonRFNotInclude.TabIndex = 3;
            this.radioButtonRFNotInclude.TabStop = true;
            this.radioButtonRFNotInclude.Text = " ";
            this.radioButtonRFNotInclude.UseVisualStyleBackColor = true;
            this.radioButtonRFNotInclude.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.radioButtonRFNotInclude.CheckedChanged += new System.EventHandler(this.radioButtonRFNotInclude_CheckedChanged);
            // 
            // panelKT
            // 
            this.panelKT.Controls.Add(this.checkBoxMerge);
            this.panelKT.Controls.Add(this.checkBoxKeepComment);
            this.panelKT.Controls.Add(this.checkBoxKeepAns);
            this.panelKT.Enabled = false;
            this.panelKT.Location = new System.Drawing.Point(6, 228);
            this.panelKT.Name = "panelKT";
            this.panelKT.Size = new System.Drawing.Size(348, 73);
            this.panelKT.TabIndex = 9;
            this.panelKT.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // checkBoxMerge
            // 
            this.checkBoxMerge.AutoSize = true;
            this.checkBoxMerge.Location = new System.Drawing.Point(4, 51);
            this.checkBoxMerge.Name = "checkBoxMerge";
            this.checkBoxMerge.Size = new System.Drawing.Size(15, 14);
            this.checkBoxMerge.TabIndex = 11;
            this.checkBoxMerge.UseVisualStyleBackColor = true;
            this.checkBoxMerge.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // checkBoxKeepComment
            // 
            this.checkBoxKeepComment.AutoSize = true;
            this.checkBoxKeepComment.Location = new System.Drawing.Point(4, 28);
            this.checkBoxKeepComment.Name = "checkBoxKeepComment";
            this.checkBoxKeepComment.Size = new System.Drawing.Size(15, 14);
            this.checkBoxKeepComment.TabIndex = 10;
            this.checkBoxKeepComment.UseVisualStyleBackColor = true;
            this.checkBoxKeepComment.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // checkBoxKeepAns
            // 
            this.checkBoxKeepAns.AutoSize = true;
            this.checkBoxKeepAns.Location = new System.Drawing.Point(4, 5);
            this.checkBoxKeepAns.Name = "checkBoxKeepAns";
            this.checkBoxKeepAns.Size = new System.Drawing.Size(15, 14);
            this.checkBoxKeepAns.TabIndex = 9;
            this.checkBoxKeepAns.UseVisualStyleBackColor = true;
            this.checkBoxKeepAns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // checkBoxOverwrite
            // 
            this.checkBoxOverwrite.AutoSize = true;
            this.checkBoxOverwrite.Location = new System.Drawing.Point(4, 12);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.Size = new System.Drawing.Size(15, 14);
            this.checkBoxOverwrite.TabIndex = 12;
            this.checkBoxOverwrite.UseVisualStyleBackColor = true;
            this.checkBoxOverwrite.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.checkBoxOverwrite.CheckedChanged += new System.EventHandler(this.checkBoxOverwrite_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(186, 37);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(267, 37);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 15;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(105, 37);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonHelp);
            this.panelBottom.Controls.Add(this.buttonOK);
            this.panelBottom.Controls.Add(this.checkBoxOverwrite);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Location = new System.Drawing.Point(6, 307);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(348, 69);
            this.panelBottom.TabIndex = 12;
            this.panelBottom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            // 
            // textBoxTab
            // 
            this.textBoxTab.AcceptsReturn = true;
            this.textBoxTab.Location = new System.Drawing.Point(6, 22);
            this.textBoxTab.Name = "textBoxTab";
            this.textBoxTab.ReadOnly = true;
            this.textBoxTab.Size = new System.Drawing.Size(170, 20);
            this.textBoxTab.TabIndex = 8;
            this.textBoxTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTab_MouseClick);
            // 
            // buttonTreeView
            // 
            this.buttonTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTreeView.Location = new System.Drawing.Point(152, 21);
            this.buttonTreeView.Name = "buttonTreeView";
            this.buttonTreeView.Size = new System.Drawing.Size(25, 23);
            this.buttonTreeView.TabIndex = 1;
            this.buttonTreeView.Text = "V";
            this.buttonTreeView.UseVisualStyleBackColor = true;
            this.buttonTreeView.Click += new System.EventHandler(this.buttonTreeView_Click);
            // 
            // lblTab
            // 
            this.lblTab.AutoSize = true;
            this.lblTab.Location = new System.Drawing.Point(5, 4);
            this.lblTab.Name = "lblTab";
            this.lblTab.Size = new System.Drawing.Size(70, 13);
            this.lblTab.TabIndex = 14;
            this.lblTab.Text = "Tab Location";
            // 
            // rdbTemp
            // 
            this.rdbTemp.AutoSize = true;
            this.rdbTemp.Checked = true;
            this.rdbTemp.Location = new System.Drawing.Point(237, 151);
            this.rdbTemp.Name = "rdbTemp";
            this.rdbTemp.Size = new System.Drawing.Size(14, 13);
            this.rdbTemp.TabIndex = 9;
            this.rdbTemp.TabStop = true;
            this.rdbTemp.UseVisualStyleBackColor = true;
            this.rdbTemp.Visible = false;
            // 
            // EditMutipleOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 380);
            this.Controls.Add(this.lblTab);
            this.Controls.Add(this.buttonTreeView);
            this.Controls.Add(this.textBoxTab);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelKT);
            this.Controls.Add(this.panelGeneralOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMutipleOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Mutiple Options";
            this.Load += new System.EventHandler(this.EditMutipleOptions_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditMutipleOptions_FormClosing);
            this.panelGeneralOption.ResumeLayout(false);
            this.panelGeneralOption.PerformLayout();
            this.panelKT.ResumeLayout(false);
            this.panelKT.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelGeneralOption;
        private System.Windows.Forms.RadioButton radioButtonRFKTTemplate;
        private System.Windows.Forms.RadioButton radioButtonRFReplacePlaceHld;
        private System.Windows.Forms.RadioButton radioButtonRFInclude;
        private System.Windows.Forms.RadioButton radioButtonRFNotInclude;
        private System.Windows.Forms.RadioButton radioButtonRFWithFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Panel panelKT;
        private System.Windows.Forms.CheckBox checkBoxMerge;
        private System.Windows.Forms.CheckBox checkBoxKeepComment;
        private System.Windows.Forms.CheckBox checkBoxKeepAns;
        private System.Windows.Forms.CheckBox checkBoxOverwrite;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TextBox textBoxTab;
        private System.Windows.Forms.Button buttonTreeView;
        private System.Windows.Forms.Label lblTab;
        private System.Windows.Forms.RadioButton rdbTemp;
    }
}

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
	partial class EditMutipleOptions
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMutipleOptions));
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
			this.panelGeneralOption.SuspendLayout();
			this.panelKT.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGeneralOption
			// 
			this.panelGeneralOption.Controls.Add(this.buttonBrowse);
			this.panelGeneralOption.Controls.Add(this.textBoxFileName);
			this.panelGeneralOption.Controls.Add(this.radioButtonRFWithFile);
			this.panelGeneralOption.Controls.Add(this.radioButtonRFKTTemplate);
			this.panelGeneralOption.Controls.Add(this.radioButtonRFReplacePlaceHld);
			this.panelGeneralOption.Controls.Add(this.radioButtonRFInclude);
			this.panelGeneralOption.Controls.Add(this.radioButtonRFNotInclude);
			resources.ApplyResources(this.panelGeneralOption, "panelGeneralOption");
			this.panelGeneralOption.Name = "panelGeneralOption";
			this.panelGeneralOption.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.AcceptsReturn = true;
			resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
			this.textBoxFileName.Name = "textBoxFileName";
			// 
			// radioButtonRFWithFile
			// 
			resources.ApplyResources(this.radioButtonRFWithFile, "radioButtonRFWithFile");
			this.radioButtonRFWithFile.Name = "radioButtonRFWithFile";
			this.radioButtonRFWithFile.TabStop = true;
			this.radioButtonRFWithFile.UseVisualStyleBackColor = true;
			this.radioButtonRFWithFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.radioButtonRFWithFile.CheckedChanged += new System.EventHandler(this.radioButtonRFWithFile_CheckedChanged);
			// 
			// radioButtonRFKTTemplate
			// 
			resources.ApplyResources(this.radioButtonRFKTTemplate, "radioButtonRFKTTemplate");
			this.radioButtonRFKTTemplate.Name = "radioButtonRFKTTemplate";
			this.radioButtonRFKTTemplate.TabStop = true;
			this.radioButtonRFKTTemplate.UseVisualStyleBackColor = true;
			this.radioButtonRFKTTemplate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.radioButtonRFKTTemplate.CheckedChanged += new System.EventHandler(this.radioButtonRFKTTemplate_CheckedChanged);
			// 
			// radioButtonRFReplacePlaceHld
			// 
			resources.ApplyResources(this.radioButtonRFReplacePlaceHld, "radioButtonRFReplacePlaceHld");
			this.radioButtonRFReplacePlaceHld.Name = "radioButtonRFReplacePlaceHld";
			this.radioButtonRFReplacePlaceHld.TabStop = true;
			this.radioButtonRFReplacePlaceHld.UseVisualStyleBackColor = true;
			this.radioButtonRFReplacePlaceHld.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// radioButtonRFInclude
			// 
			resources.ApplyResources(this.radioButtonRFInclude, "radioButtonRFInclude");
			this.radioButtonRFInclude.Name = "radioButtonRFInclude";
			this.radioButtonRFInclude.TabStop = true;
			this.radioButtonRFInclude.UseVisualStyleBackColor = true;
			this.radioButtonRFInclude.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.radioButtonRFInclude.CheckedChanged += new System.EventHandler(this.radioButtonRFInclude_CheckedChanged);
			// 
			// radioButtonRFNotInclude
			// 
			resources.ApplyResources(this.radioButtonRFNotInclude, "radioButtonRFNotInclude");
			this.radioButtonRFNotInclude.Name = "radioButtonRFNotInclude";
			this.radioButtonRFNotInclude.TabStop = true;
			this.radioButtonRFNotInclude.UseVisualStyleBackColor = true;
			this.radioButtonRFNotInclude.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.radioButtonRFNotInclude.CheckedChanged += new System.EventHandler(this.radioButtonRFNotInclude_CheckedChanged);
			// 
			// panelKT
			// 
			this.panelKT.Controls.Add(this.checkBoxMerge);
			this.panelKT.Controls.Add(this.checkBoxKeepComment);
			this.panelKT.Controls.Add(this.checkBoxKeepAns);
			resources.ApplyResources(this.panelKT, "panelKT");
			this.panelKT.Name = "panelKT";
			this.panelKT.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// checkBoxMerge
			// 
			resources.ApplyResources(this.checkBoxMerge, "checkBoxMerge");
			this.checkBoxMerge.Name = "checkBoxMerge";
			this.checkBoxMerge.UseVisualStyleBackColor = true;
			this.checkBoxMerge.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// checkBoxKeepComment
			// 
			resources.ApplyResources(this.checkBoxKeepComment, "checkBoxKeepComment");
			this.checkBoxKeepComment.Name = "checkBoxKeepComment";
			this.checkBoxKeepComment.UseVisualStyleBackColor = true;
			this.checkBoxKeepComment.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// checkBoxKeepAns
			// 
			resources.ApplyResources(this.checkBoxKeepAns, "checkBoxKeepAns");
			this.checkBoxKeepAns.Name = "checkBoxKeepAns";
			this.checkBoxKeepAns.UseVisualStyleBackColor = true;
			this.checkBoxKeepAns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// checkBoxOverwrite
			// 
			resources.ApplyResources(this.checkBoxOverwrite, "checkBoxOverwrite");
			this.checkBoxOverwrite.Name = "checkBoxOverwrite";
			this.checkBoxOverwrite.UseVisualStyleBackColor = true;
			this.checkBoxOverwrite.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			this.checkBoxOverwrite.CheckedChanged += new System.EventHandler(this.checkBoxOverwrite_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.buttonHelp);
			this.panelBottom.Controls.Add(this.buttonOK);
			this.panelBottom.Controls.Add(this.checkBoxOverwrite);
			this.panelBottom.Controls.Add(this.buttonCancel);
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Control_MouseClick);
			// 
			// textBoxTab
			// 
			this.textBoxTab.AcceptsReturn = true;
			resources.ApplyResources(this.textBoxTab, "textBoxTab");
			this.textBoxTab.Name = "textBoxTab";
			this.textBoxTab.ReadOnly = true;
			this.textBoxTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTab_MouseClick);
			// 
			// buttonTreeView
			// 
			resources.ApplyResources(this.buttonTreeView, "buttonTreeView");
			this.buttonTreeView.Name = "buttonTreeView";
			this.buttonTreeView.UseVisualStyleBackColor = true;
			this.buttonTreeView.Click += new System.EventHandler(this.buttonTreeView_Click);
			// 
			// lblTab
			// 
			resources.ApplyResources(this.lblTab, "lblTab");
			this.lblTab.Name = "lblTab";
			// 
			// EditMutipleOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
	}
}

using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.Services
{
    partial class PasteWorkpaper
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasteWorkpaper));
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblwarning = new System.Windows.Forms.Label();
            this.chkKeepPsSignOff = new System.Windows.Forms.CheckBox();
            this.lblImportantwarning = new DevComponents.DotNetBar.LabelX();
            this.lblrestofmessage = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.optRFsettings = new System.Windows.Forms.RadioButton();
            this.optKeepAll = new System.Windows.Forms.RadioButton();
            this.optResetAll = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblRelativeWorkpaperWarning2 = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(146, 299);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 24);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(228, 299);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 24);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblwarning
            // 
            this.lblwarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblwarning.Location = new System.Drawing.Point(13, 18);
            this.lblwarning.Name = "lblwarning";
            this.lblwarning.Size = new System.Drawing.Size(358, 41);
            this.lblwarning.TabIndex = 0;
            this.lblwarning.Text = "Select the options for information to be copied in the Knowledge Coach workpapers." +
    "";
            // 
            // chkKeepPsSignOff
            // 
            this.chkKeepPsSignOff.Location = new System.Drawing.Point(17, 49);
            this.chkKeepPsSignOff.Name = "chkKeepPsSignOff";
            this.chkKeepPsSignOff.Size = new System.Drawing.Size(198, 24);
            this.chkKeepPsSignOff.TabIndex = 1;
            this.chkKeepPsSignOff.Text = "Keep &program step sign off";
            this.chkKeepPsSignOff.UseVisualStyleBackColor = true;
            // 
            // lblImportantwarning
            // 
            this.lblImportantwarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportantwarning.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblImportantwarning.Location = new System.Drawing.Point(14, 170);
            this.lblImportantwarning.Name = "lblImportantwarning";
            this.lblImportantwarning.Size = new System.Drawing.Size(369, 41);
            this.lblImportantwarning.TabIndex = 6;
            this.lblImportantwarning.Text = resources.GetString("lblImportantwarning.Text");
            // 
            // lblrestofmessage
            // 
            this.lblrestofmessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblrestofmessage.Location = new System.Drawing.Point(15, 171);
            this.lblrestofmessage.Name = "lblrestofmessage";
            this.lblrestofmessage.Size = new System.Drawing.Size(377, 50);
            this.lblrestofmessage.TabIndex = 6;
            this.lblrestofmessage.Text = resources.GetString("lblrestofmessage.Text");
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(12, 281);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(261, 13);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Show me the effect of pasting the workpapers ";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Responses:";
            // 
            // optRFsettings
            // 
            this.optRFsettings.AutoSize = true;
            this.optRFsettings.Checked = true;
            this.optRFsettings.Location = new System.Drawing.Point(40, 95);
            this.optRFsettings.Name = "optRFsettings";
            this.optRFsettings.Size = new System.Drawing.Size(178, 17);
            this.optRFsettings.TabIndex = 3;
            this.optRFsettings.TabStop = true;
            this.optRFsettings.Text = "&Use response roll forward setting";
            this.optRFsettings.UseVisualStyleBackColor = true;
            // 
            // optKeepAll
            // 
            this.optKeepAll.AutoSize = true;
            this.optKeepAll.Location = new System.Drawing.Point(40, 118);
            this.optKeepAll.Name = "optKeepAll";
            this.optKeepAll.Size = new System.Drawing.Size(114, 17);
            this.optKeepAll.TabIndex = 4;
            this.optKeepAll.Text = "&Keep all responses";
            this.optKeepAll.UseVisualStyleBackColor = true;
            // 
            // optResetAll
            // 
            this.optResetAll.AutoSize = true;
            this.optResetAll.Location = new System.Drawing.Point(40, 141);
            this.optResetAll.Name = "optResetAll";
            this.optResetAll.Size = new System.Drawing.Size(117, 17);
            this.optResetAll.TabIndex = 5;
            this.optResetAll.Text = "&Reset all responses";
            this.optResetAll.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(309, 299);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 24);
            this.btnHelp.TabIndex = 10;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblRelativeWorkpaperWarning2
            // 
            this.lblRelativeWorkpaperWarning2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRelativeWorkpaperWarning2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblRelativeWorkpaperWarning2.Location = new System.Drawing.Point(12, 214);
            this.lblRelativeWorkpaperWarning2.Name = "lblRelativeWorkpaperWarning2";
            this.lblRelativeWorkpaperWarning2.Size = new System.Drawing.Size(369, 67);
            this.lblRelativeWorkpaperWarning2.TabIndex = 12;
            this.lblRelativeWorkpaperWarning2.Text = resources.GetString("lblRelativeWorkpaperWarning2.Text");
            this.lblRelativeWorkpaperWarning2.WordWrap = true;
            // 
            // PasteWorkpaper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(396, 330);
            this.Controls.Add(this.lblRelativeWorkpaperWarning2);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblImportantwarning);
            this.Controls.Add(this.optResetAll);
            this.Controls.Add(this.optKeepAll);
            this.Controls.Add(this.optRFsettings);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.chkKeepPsSignOff);
            this.Controls.Add(this.lblwarning);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasteWorkpaper";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Paste Workpaper Options";
            this.Load += new System.EventHandler(this.PasteWorkpaper_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblwarning;
        private System.Windows.Forms.CheckBox chkKeepPsSignOff;
        private DevComponents.DotNetBar.LabelX lblImportantwarning;
        private System.Windows.Forms.Label lblrestofmessage;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton optRFsettings;
        private System.Windows.Forms.RadioButton optKeepAll;
        private System.Windows.Forms.RadioButton optResetAll;
        private System.Windows.Forms.Button btnHelp;
        private DevComponents.DotNetBar.LabelX lblRelativeWorkpaperWarning2;

    }
}

namespace DorraVia
{
    partial class EditMultipleOptionsforKC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMultipleOptionsforKC));
            this.label1 = new System.Windows.Forms.Label();
            this.RdBtUseResRFSet = new System.Windows.Forms.RadioButton();
            this.RdBtKeepARes = new System.Windows.Forms.RadioButton();
            this.RdBtResetAllRes = new System.Windows.Forms.RadioButton();
            this.labelReponses = new System.Windows.Forms.Label();
            this.labelCustomization = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.Helpbutton = new System.Windows.Forms.Button();
            this.lblTab = new System.Windows.Forms.Label();
            this.textBoxTab = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.RdBtIncludeRollforward = new System.Windows.Forms.RadioButton();
            this.RdBtReplaceRFinLKCC = new System.Windows.Forms.RadioButton();
            this.ChkBxMergeRowCust = new System.Windows.Forms.CheckBox();
            this.ChkBxKeepAuditPrgs = new System.Windows.Forms.CheckBox();
            this.ChkBxKeepCustPrgs = new System.Windows.Forms.CheckBox();
            this.ChkBxKeepModPrgs = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelResponses = new System.Windows.Forms.Panel();
            this.PanelCustomization = new System.Windows.Forms.Panel();
            this.buttonTreeView = new System.Windows.Forms.Button();
            this.labelKCWarning = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.PanelResponses.SuspendLayout();
            this.PanelCustomization.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(426, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select how the selected workpapers and information entered in those workpapers sh" +
                "ould be handled when the binder is rolled forward.";
            this.label1.Click += new System.EventHandler(this.Control_Click);
            // 
            // RdBtUseResRFSet
            // 
            this.RdBtUseResRFSet.AutoSize = true;
            this.RdBtUseResRFSet.Location = new System.Drawing.Point(4, 3);
            this.RdBtUseResRFSet.Name = "RdBtUseResRFSet";
            this.RdBtUseResRFSet.Size = new System.Drawing.Size(178, 17);
            this.RdBtUseResRFSet.TabIndex = 2;
            this.RdBtUseResRFSet.TabStop = true;
            this.RdBtUseResRFSet.Text = "&Use response roll forward setting";
            this.RdBtUseResRFSet.UseVisualStyleBackColor = true;
            this.RdBtUseResRFSet.Click += new System.EventHandler(this.Control_Click);
            // 
            // RdBtKeepARes
            // 
            this.RdBtKeepARes.AutoSize = true;
            this.RdBtKeepARes.Location = new System.Drawing.Point(5, 21);
            this.RdBtKeepARes.Name = "RdBtKeepARes";
            this.RdBtKeepARes.Size = new System.Drawing.Size(114, 17);
            this.RdBtKeepARes.TabIndex = 3;
            this.RdBtKeepARes.TabStop = true;
            this.RdBtKeepARes.Text = "&Keep all responses";
            this.RdBtKeepARes.UseVisualStyleBackColor = true;
            this.RdBtKeepARes.Click += new System.EventHandler(this.Control_Click);
            // 
            // RdBtResetAllRes
            // 
            this.RdBtResetAllRes.AutoSize = true;
            this.RdBtResetAllRes.Location = new System.Drawing.Point(5, 40);
            this.RdBtResetAllRes.Name = "RdBtResetAllRes";
            this.RdBtResetAllRes.Size = new System.Drawing.Size(117, 17);
            this.RdBtResetAllRes.TabIndex = 4;
            this.RdBtResetAllRes.TabStop = true;
            this.RdBtResetAllRes.Text = "&Reset all responses";
            this.RdBtResetAllRes.UseVisualStyleBackColor = true;
            this.RdBtResetAllRes.Click += new System.EventHandler(this.Control_Click);
            // 
            // labelReponses
            // 
            this.labelReponses.AutoSize = true;
            this.labelReponses.Location = new System.Drawing.Point(12, 206);
            this.labelReponses.Name = "labelReponses";
            this.labelReponses.Size = new System.Drawing.Size(63, 13);
            this.labelReponses.TabIndex = 5;
            this.labelReponses.Text = "Responses:";
            this.labelReponses.Click += new System.EventHandler(this.Control_Click);
            // 
            // labelCustomization
            // 
            this.labelCustomization.AutoSize = true;
            this.labelCustomization.Location = new System.Drawing.Point(12, 293);
            this.labelCustomization.Name = "labelCustomization";
            this.labelCustomization.Size = new System.Drawing.Size(339, 13);
            this.labelCustomization.TabIndex = 7;
            this.labelCustomization.Text = "Customizations when replacing workpapers with latest content version:";
            this.labelCustomization.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelCustomization.Click += new System.EventHandler(this.Control_Click);
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(219, 409);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 11;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.Location = new System.Drawing.Point(300, 409);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 23);
            this.Cancelbutton.TabIndex = 12;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // Helpbutton
            // 
            this.Helpbutton.Location = new System.Drawing.Point(381, 409);
            this.Helpbutton.Name = "Helpbutton";
            this.Helpbutton.Size = new System.Drawing.Size(75, 23);
            this.Helpbutton.TabIndex = 13;
            this.Helpbutton.Text = "Help";
            this.Helpbutton.UseVisualStyleBackColor = true;
            this.Helpbutton.Click += new System.EventHandler(this.Helpbutton_Click);
            // 
            // lblTab
            // 
            this.lblTab.AutoSize = true;
            this.lblTab.Location = new System.Drawing.Point(11, 9);
            this.lblTab.Name = "lblTab";
            this.lblTab.Size = new System.Drawing.Size(70, 13);
            this.lblTab.TabIndex = 16;
            this.lblTab.Text = "Tab Location";
            // 
            // textBoxTab
            // 
            this.textBoxTab.AcceptsReturn = true;
            this.textBoxTab.Location = new System.Drawing.Point(12, 27);
            this.textBoxTab.Name = "textBoxTab";
            this.textBoxTab.ReadOnly = true;
            this.textBoxTab.Size = new System.Drawing.Size(170, 20);
            this.textBoxTab.TabIndex = 15;
            this.textBoxTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxTab_MouseClick);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Workpapers:";
            this.label7.Click += new System.EventHandler(this.Control_Click);
            // 
            // RdBtIncludeRollforward
            // 
            this.RdBtIncludeRollforward.AutoSize = true;
            this.RdBtIncludeRollforward.Location = new System.Drawing.Point(5, 3);
            this.RdBtIncludeRollforward.Name = "RdBtIncludeRollforward";
            this.RdBtIncludeRollforward.Size = new System.Drawing.Size(143, 17);
            this.RdBtIncludeRollforward.TabIndex = 18;
            this.RdBtIncludeRollforward.TabStop = true;
            this.RdBtIncludeRollforward.Text = "I&nclude in the roll forward";
            this.RdBtIncludeRollforward.UseVisualStyleBackColor = true;
            this.RdBtIncludeRollforward.CheckedChanged += new System.EventHandler(this.RdBtIncludeRollforward_CheckedChanged);
            // 
            // RdBtReplaceRFinLKCC
            // 
            this.RdBtReplaceRFinLKCC.AutoSize = true;
            this.RdBtReplaceRFinLKCC.Location = new System.Drawing.Point(5, 23);
            this.RdBtReplaceRFinLKCC.Name = "RdBtReplaceRFinLKCC";
            this.RdBtReplaceRFinLKCC.Size = new System.Drawing.Size(322, 17);
            this.RdBtReplaceRFinLKCC.TabIndex = 19;
            this.RdBtReplaceRFinLKCC.TabStop = true;
            this.RdBtReplaceRFinLKCC.Text = "R&eplace in the roll forward with later Knowledge Coach content";
            this.RdBtReplaceRFinLKCC.UseVisualStyleBackColor = true;
            this.RdBtReplaceRFinLKCC.CheckedChanged += new System.EventHandler(this.RdBtReplaceRFinLKCC_CheckedChanged);
            this.RdBtReplaceRFinLKCC.Click += new System.EventHandler(this.Control_Click);
            // 
            // ChkBxMergeRowCust
            // 
            this.ChkBxMergeRowCust.AutoSize = true;
            this.ChkBxMergeRowCust.Location = new System.Drawing.Point(13, 3);
            this.ChkBxMergeRowCust.Name = "ChkBxMergeRowCust";
            this.ChkBxMergeRowCust.Size = new System.Drawing.Size(148, 17);
            this.ChkBxMergeRowCust.TabIndex = 20;
            this.ChkBxMergeRowCust.Text = "&Merge row customizations";
            this.ChkBxMergeRowCust.UseVisualStyleBackColor = true;
            this.ChkBxMergeRowCust.Click += new System.EventHandler(this.Control_Click);
            // 
            // ChkBxKeepAuditPrgs
            // 
            this.ChkBxKeepAuditPrgs.AutoSize = true;
            this.ChkBxKeepAuditPrgs.Location = new System.Drawing.Point(13, 48);
            this.ChkBxKeepAuditPrgs.Name = "ChkBxKeepAuditPrgs";
            this.ChkBxKeepAuditPrgs.Size = new System.Drawing.Size(264, 17);
            this.ChkBxKeepAuditPrgs.TabIndex = 22;
            this.ChkBxKeepAuditPrgs.Text = "Keep &audit programs populated with program steps";
            this.ChkBxKeepAuditPrgs.UseVisualStyleBackColor = true;
            this.ChkBxKeepAuditPrgs.CheckedChanged += new System.EventHandler(this.ChkBxKeepAuditPrgs_CheckedChanged);
            this.ChkBxKeepAuditPrgs.Click += new System.EventHandler(this.Control_Click);
            // 
            // ChkBxKeepCustPrgs
            // 
            this.ChkBxKeepCustPrgs.AutoSize = true;
            this.ChkBxKeepCustPrgs.Location = new System.Drawing.Point(13, 26);
            this.ChkBxKeepCustPrgs.Name = "ChkBxKeepCustPrgs";
            this.ChkBxKeepCustPrgs.Size = new System.Drawing.Size(157, 17);
            this.ChkBxKeepCustPrgs.TabIndex = 21;
            this.ChkBxKeepCustPrgs.Text = "Keep cust&om program steps";
            this.ChkBxKeepCustPrgs.UseVisualStyleBackColor = true;
            this.ChkBxKeepCustPrgs.Click += new System.EventHandler(this.Control_Click);
            // 
            // ChkBxKeepModPrgs
            // 
            this.ChkBxKeepModPrgs.AutoSize = true;
            this.ChkBxKeepModPrgs.Location = new System.Drawing.Point(46, 74);
            this.ChkBxKeepModPrgs.Name = "ChkBxKeepModPrgs";
            this.ChkBxKeepModPrgs.Size = new System.Drawing.Size(162, 17);
            this.ChkBxKeepModPrgs.TabIndex = 23;
            this.ChkBxKeepModPrgs.Text = "Keep mo&dified program steps";
            this.ChkBxKeepModPrgs.UseVisualStyleBackColor = true;
            this.ChkBxKeepModPrgs.Click += new System.EventHandler(this.Control_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RdBtIncludeRollforward);
            this.panel1.Controls.Add(this.RdBtReplaceRFinLKCC);
            this.panel1.Location = new System.Drawing.Point(28, 162);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(347, 43);
            this.panel1.TabIndex = 24;
            this.panel1.Click += new System.EventHandler(this.Control_Click);
            // 
            // PanelResponses
            // 
            this.PanelResponses.Controls.Add(this.RdBtUseResRFSet);
            this.PanelResponses.Controls.Add(this.RdBtKeepARes);
            this.PanelResponses.Controls.Add(this.RdBtResetAllRes);
            this.PanelResponses.Location = new System.Drawing.Point(28, 224);
            this.PanelResponses.Name = "PanelResponses";
            this.PanelResponses.Size = new System.Drawing.Size(217, 63);
            this.PanelResponses.TabIndex = 25;
            this.PanelResponses.Click += new System.EventHandler(this.Control_Click);
            // 
            // PanelCustomization
            // 
            this.PanelCustomization.Controls.Add(this.ChkBxKeepModPrgs);
            this.PanelCustomization.Controls.Add(this.ChkBxMergeRowCust);
            this.PanelCustomization.Controls.Add(this.ChkBxKeepCustPrgs);
            this.PanelCustomization.Controls.Add(this.ChkBxKeepAuditPrgs);
            this.PanelCustomization.Location = new System.Drawing.Point(20, 309);
            this.PanelCustomization.Name = "PanelCustomization";
            this.PanelCustomization.Size = new System.Drawing.Size(298, 94);
            this.PanelCustomization.TabIndex = 26;
            this.PanelCustomization.Click += new System.EventHandler(this.Control_Click);
            // 
            // buttonTreeView
            // 
            this.buttonTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTreeView.Location = new System.Drawing.Point(157, 24);
            this.buttonTreeView.Name = "buttonTreeView";
            this.buttonTreeView.Size = new System.Drawing.Size(25, 23);
            this.buttonTreeView.TabIndex = 27;
            this.buttonTreeView.Text = "v";
            this.buttonTreeView.UseVisualStyleBackColor = true;
            this.buttonTreeView.Click += new System.EventHandler(this.buttonTreeView_Click);
            // 
            // labelKCWarning
            // 
            this.labelKCWarning.Location = new System.Drawing.Point(11, 93);
            this.labelKCWarning.Name = "labelKCWarning";
            this.labelKCWarning.Size = new System.Drawing.Size(426, 54);
            this.labelKCWarning.TabIndex = 28;
            this.labelKCWarning.Text = resources.GetString("labelKCWarning.Text");
            // 
            // EditMultipleOptionsforKC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 447);
            this.Controls.Add(this.labelKCWarning);
            this.Controls.Add(this.buttonTreeView);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblTab);
            this.Controls.Add(this.textBoxTab);
            this.Controls.Add(this.Helpbutton);
            this.Controls.Add(this.Cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.labelCustomization);
            this.Controls.Add(this.labelReponses);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PanelResponses);
            this.Controls.Add(this.PanelCustomization);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditMultipleOptionsforKC";
            this.ShowIcon = false;
            this.Text = "Edit Multiple Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditMultipleOptionsforKC_FormClosing);
            this.Load += new System.EventHandler(this.EditMultipleOptionsforKC_Load);
            this.Click += new System.EventHandler(this.Control_Click);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.EditMultipleOptionsforKC_MouseClick);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.PanelResponses.ResumeLayout(false);
            this.PanelResponses.PerformLayout();
            this.PanelCustomization.ResumeLayout(false);
            this.PanelCustomization.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RdBtUseResRFSet;
        private System.Windows.Forms.RadioButton RdBtKeepARes;
        private System.Windows.Forms.RadioButton RdBtResetAllRes;
        private System.Windows.Forms.Label labelReponses;
        private System.Windows.Forms.Label labelCustomization;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.Button Helpbutton;
        private System.Windows.Forms.Label lblTab;
        private System.Windows.Forms.TextBox textBoxTab;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton RdBtIncludeRollforward;
        private System.Windows.Forms.RadioButton RdBtReplaceRFinLKCC;
        private System.Windows.Forms.CheckBox ChkBxMergeRowCust;
        private System.Windows.Forms.CheckBox ChkBxKeepAuditPrgs;
        private System.Windows.Forms.CheckBox ChkBxKeepCustPrgs;
        private System.Windows.Forms.CheckBox ChkBxKeepModPrgs;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PanelResponses;
        private System.Windows.Forms.Panel PanelCustomization;
        private System.Windows.Forms.Button buttonTreeView;
        private System.Windows.Forms.Label labelKCWarning;
    }
}

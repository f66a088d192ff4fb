namespace VSTOCleaner
{
    partial class FormVSTOCleaner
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVSTOCleaner));
            this.buttonCheck = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.textBoxWord = new System.Windows.Forms.TextBox();
            this.textBoxWordAddIn = new System.Windows.Forms.TextBox();
            this.textBoxProgramStepAddIn = new System.Windows.Forms.TextBox();
            this.textBoxRiskAddIn = new System.Windows.Forms.TextBox();
            this.textBoxExcel = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelWord = new System.Windows.Forms.Label();
            this.labelWordAddIn = new System.Windows.Forms.Label();
            this.labelProgramStepAddIn = new System.Windows.Forms.Label();
            this.labelRiskAddIn = new System.Windows.Forms.Label();
            this.labelExcel = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.labelEngWordAddIn = new System.Windows.Forms.Label();
            this.labelEngExcelAddIn = new System.Windows.Forms.Label();
            this.textBoxEngWordAddIn = new System.Windows.Forms.TextBox();
            this.textBoxEngExcelAddIn = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonCheck
            // 
            this.buttonCheck.Location = new System.Drawing.Point(253, 222);
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Size = new System.Drawing.Size(75, 23);
            this.buttonCheck.TabIndex = 15;
            this.buttonCheck.Text = "Check";
            this.buttonCheck.UseVisualStyleBackColor = true;
            this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Enabled = false;
            this.buttonRemove.Location = new System.Drawing.Point(415, 222);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 17;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // textBoxWord
            // 
            this.textBoxWord.Location = new System.Drawing.Point(245, 84);
            this.textBoxWord.Name = "textBoxWord";
            this.textBoxWord.ReadOnly = true;
            this.textBoxWord.Size = new System.Drawing.Size(326, 20);
            this.textBoxWord.TabIndex = 6;
            // 
            // textBoxWordAddIn
            // 
            this.textBoxWordAddIn.Location = new System.Drawing.Point(245, 110);
            this.textBoxWordAddIn.Name = "textBoxWordAddIn";
            this.textBoxWordAddIn.ReadOnly = true;
            this.textBoxWordAddIn.Size = new System.Drawing.Size(326, 20);
            this.textBoxWordAddIn.TabIndex = 8;
            // 
            // textBoxProgramStepAddIn
            // 
            this.textBoxProgramStepAddIn.Location = new System.Drawing.Point(245, 136);
            this.textBoxProgramStepAddIn.Name = "textBoxProgramStepAddIn";
            this.textBoxProgramStepAddIn.ReadOnly = true;
            this.textBoxProgramStepAddIn.Size = new System.Drawing.Size(326, 20);
            this.textBoxProgramStepAddIn.TabIndex = 10;
            // 
            // textBoxRiskAddIn
            // 
            this.textBoxRiskAddIn.Location = new System.Drawing.Point(245, 162);
            this.textBoxRiskAddIn.Name = "textBoxRiskAddIn";
            this.textBoxRiskAddIn.ReadOnly = true;
            this.textBoxRiskAddIn.Size = new System.Drawing.Size(326, 20);
            this.textBoxRiskAddIn.TabIndex = 12;
            // 
            // textBoxExcel
            // 
            this.textBoxExcel.Location = new System.Drawing.Point(245, 188);
            this.textBoxExcel.Name = "textBoxExcel";
            this.textBoxExcel.ReadOnly = true;
            this.textBoxExcel.Size = new System.Drawing.Size(326, 20);
            this.textBoxExcel.TabIndex = 14;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(357, 13);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "This utility will assist with the uninstall of the VSTO files for this applicatio" +
    "n..";
            // 
            // labelWord
            // 
            this.labelWord.AutoSize = true;
            this.labelWord.Location = new System.Drawing.Point(12, 87);
            this.labelWord.Name = "labelWord";
            this.labelWord.Size = new System.Drawing.Size(164, 13);
            this.labelWord.TabIndex = 5;
            this.labelWord.Text = "Galdalin.KnowledgeCoach.Word.vsto:";
            // 
            // labelWordAddIn
            // 
            this.labelWordAddIn.AutoSize = true;
            this.labelWordAddIn.Location = new System.Drawing.Point(12, 113);
            this.labelWordAddIn.Name = "labelWordAddIn";
            this.labelWordAddIn.Size = new System.Drawing.Size(192, 13);
            this.labelWordAddIn.TabIndex = 7;
            this.labelWordAddIn.Text = "Galdalin.KnowledgeCoach.WordAddIn.vsto:";
            // 
            // labelProgramStepAddIn
            // 
            this.labelProgramStepAddIn.AutoSize = true;
            this.labelProgramStepAddIn.Location = new System.Drawing.Point(12, 139);
            this.labelProgramStepAddIn.Name = "labelProgramStepAddIn";
            this.labelProgramStepAddIn.Size = new System.Drawing.Size(227, 13);
            this.labelProgramStepAddIn.TabIndex = 9;
            this.labelProgramStepAddIn.Text = "Galdalin.KnowledgeCoach.ProgramStepAddIn.vsto:";
            // 
            // labelRiskAddIn
            // 
            this.labelRiskAddIn.AutoSize = true;
            this.labelRiskAddIn.Location = new System.Drawing.Point(12, 165);
            this.labelRiskAddIn.Name = "labelRiskAddIn";
            this.labelRiskAddIn.Size = new System.Drawing.Size(187, 13);
            this.labelRiskAddIn.TabIndex = 11;
            this.labelRiskAddIn.Text = "Galdalin.KnowledgeCoach.RiskAddIn.vsto:";
            // 
            // labelExcel
            // 
            this.labelExcel.AutoSize = true;
            this.labelExcel.Location = new System.Drawing.Point(12, 191);
            this.labelExcel.Name = "labelExcel";
            this.labelExcel.Size = new System.Drawing.Size(164, 13);
            this.labelExcel.TabIndex = 13;
            this.labelExcel.Text = "Galdalin.KnowledgeCoach.Excel.vsto:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(496, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Enabled = false;
            this.buttonExport.Location = new System.Drawing.Point(334, 222);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 16;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // labelEngWordAddIn
            // 
            this.labelEngWordAddIn.AutoSize = true;
            this.labelEngWordAddIn.Location = new System.Drawing.Point(12, 35);
            this.labelEngWordAddIn.Name = "labelEngWordAddIn";
            this.labelEngWordAddIn.Size = new System.Drawing.Size(142, 13);
            this.labelEngWordAddIn.TabIndex = 1;
            this.labelEngWordAddIn.Text = "Galdalin.Ribbon.WordAddIn.vsto:";
            // 
            // labelEngExcelAddIn
            // 
            this.labelEngExcelAddIn.AutoSize = true;
            this.labelEngExcelAddIn.Location = new System.Drawing.Point(12, 61);
            this.labelEngExcelAddIn.Name = "labelEngExcelAddIn";
            this.labelEngExcelAddIn.Size = new System.Drawing.Size(142, 13);
            this.labelEngExcelAddIn.TabIndex = 3;
            this.labelEngExcelAddIn.Text = "Galdalin.Ribbon.ExcelAddIn.vsto:";
            // 
            // textBoxEngWordAddIn
            // 
            this.textBoxEngWordAddIn.Location = new System.Drawing.Point(245, 32);
            this.textBoxEngWordAddIn.Name = "textBoxEngWordAddIn";
            this.textBoxEngWordAddIn.ReadOnly = true;
            this.textBoxEngWordAddIn.Size = new System.Drawing.Size(326, 20);
            this.textBoxEngWordAddIn.TabIndex = 2;
            // 
            // textBoxEngExcelAddIn
            // 
            this.textBoxEngExcelAddIn.Location = new System.Drawing.Point(245, 58);
            this.textBoxEngExcelAddIn.Name = "textBoxEngExcelAddIn";
            this.textBoxEngExcelAddIn.ReadOnly = true;
            this.textBoxEngExcelAddIn.Size = new System.Drawing.Size(326, 20);
            this.textBoxEngExcelAddIn.TabIndex = 4;
            // 
            // FormVSTOCleaner
            // 
            this.AcceptButton = this.buttonCheck;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(583, 257);
            this.Controls.Add(this.textBoxEngExcelAddIn);
            this.Controls.Add(this.textBoxEngWordAddIn);
            this.Controls.Add(this.labelEngExcelAddIn);
            this.Controls.Add(this.labelEngWordAddIn);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelExcel);
            this.Controls.Add(this.labelRiskAddIn);
            this.Controls.Add(this.labelProgramStepAddIn);
            this.Controls.Add(this.labelWordAddIn);
            this.Controls.Add(this.labelWord);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.textBoxExcel);
            this.Controls.Add(this.textBoxRiskAddIn);
            this.Controls.Add(this.textBoxProgramStepAddIn);
            this.Controls.Add(this.textBoxWordAddIn);
            this.Controls.Add(this.textBoxWord);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonCheck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormVSTOCleaner";
            this.Text = "VSTO Cleaner Utility";
            this.Load += new System.EventHandler(this.VSTOCleaner_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCheck;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.TextBox textBoxWord;
        private System.Windows.Forms.TextBox textBoxWordAddIn;
        private System.Windows.Forms.TextBox textBoxProgramStepAddIn;
        private System.Windows.Forms.TextBox textBoxRiskAddIn;
        private System.Windows.Forms.TextBox textBoxExcel;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelWord;
        private System.Windows.Forms.Label labelWordAddIn;
        private System.Windows.Forms.Label labelProgramStepAddIn;
        private System.Windows.Forms.Label labelRiskAddIn;
        private System.Windows.Forms.Label labelExcel;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Label labelEngWordAddIn;
        private System.Windows.Forms.Label labelEngExcelAddIn;
        private System.Windows.Forms.TextBox textBoxEngWordAddIn;
        private System.Windows.Forms.TextBox textBoxEngExcelAddIn;
    }
}

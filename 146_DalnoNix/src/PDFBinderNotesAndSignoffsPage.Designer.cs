namespace DalnoNix
{
    partial class PDFBinderNotesAndSignoffsPage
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
            this.label2 = new System.Windows.Forms.Label();
            this.signoff_checkBox = new System.Windows.Forms.CheckBox();
            this.notes_checkBox = new System.Windows.Forms.CheckBox();
            this.excludeCleared_checkBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.teamNotes_checkBox = new System.Windows.Forms.CheckBox();
            this.openItems_checkBox = new System.Windows.Forms.CheckBox();
            this.nextPeriodNotes_checkBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "label2";
            // 
            // signoff_checkBox
            // 
            this.signoff_checkBox.AutoSize = true;
            this.signoff_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.signoff_checkBox.Location = new System.Drawing.Point(23, 90);
            this.signoff_checkBox.Name = "signoff_checkBox";
            this.signoff_checkBox.Size = new System.Drawing.Size(80, 19);
            this.signoff_checkBox.TabIndex = 7;
            this.signoff_checkBox.Text = "checkBox1";
            this.signoff_checkBox.UseVisualStyleBackColor = true;
            // 
            // notes_checkBox
            // 
            this.notes_checkBox.AutoSize = true;
            this.notes_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.notes_checkBox.Location = new System.Drawing.Point(23, 111);
            this.notes_checkBox.Name = "notes_checkBox";
            this.notes_checkBox.Size = new System.Drawing.Size(80, 19);
            this.notes_checkBox.TabIndex = 8;
            this.notes_checkBox.Text = "checkBox2";
            this.notes_checkBox.UseVisualStyleBackColor = true;
            this.notes_checkBox.CheckedChanged += new System.EventHandler(this.NotesSummaryReport_CheckedChanged);
            // 
            // excludeCleared_checkBox
            // 
            this.excludeCleared_checkBox.AutoSize = true;
            this.excludeCleared_checkBox.Enabled = false;
            this.excludeCleared_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.excludeCleared_checkBox.Location = new System.Drawing.Point(44, 132);
            this.excludeCleared_checkBox.Name = "excludeCleared_checkBox";
            this.excludeCleared_checkBox.Size = new System.Drawing.Size(80, 19);
            this.excludeCleared_checkBox.TabIndex = 9;
            this.excludeCleared_checkBox.Text = "checkBox3";
            this.excludeCleared_checkBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(41, 157);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "label3";
            // 
            // teamNotes_checkBox
            // 
            this.teamNotes_checkBox.AutoSize = true;
            this.teamNotes_checkBox.Enabled = false;
            this.teamNotes_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.teamNotes_checkBox.Location = new System.Drawing.Point(44, 178);
            this.teamNotes_checkBox.Name = "teamNotes_checkBox";
            this.teamNotes_checkBox.Size = new System.Drawing.Size(80, 19);
            this.teamNotes_checkBox.TabIndex = 11;
            this.teamNotes_checkBox.Text = "checkBox4";
            this.teamNotes_checkBox.UseVisualStyleBackColor = true;
            // 
            // openItems_checkBox
            // 
            this.openItems_checkBox.AutoSize = true;
            this.openItems_checkBox.Enabled = false;
            this.openItems_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.openItems_checkBox.Location = new System.Drawing.Point(44, 199);
            this.openItems_checkBox.Name = "openItems_checkBox";
            this.openItems_checkBox.Size = new System.Drawing.Size(80, 19);
            this.openItems_checkBox.TabIndex = 12;
            this.openItems_checkBox.Text = "checkBox5";
            this.openItems_checkBox.UseVisualStyleBackColor = true;
            // 
            // nextPeriodNotes_checkBox
            // 
            this.nextPeriodNotes_checkBox.AutoSize = true;
            this.nextPeriodNotes_checkBox.Enabled = false;
            this.nextPeriodNotes_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.nextPeriodNotes_checkBox.Location = new System.Drawing.Point(44, 220);
            this.nextPeriodNotes_checkBox.Name = "nextPeriodNotes_checkBox";
            this.nextPeriodNotes_checkBox.Size = new System.Drawing.Size(80, 19);
            this.nextPeriodNotes_checkBox.TabIndex = 13;
            this.nextPeriodNotes_checkBox.Text = "checkBox6";
            this.nextPeriodNotes_checkBox.UseVisualStyleBackColor = true;
            // 
            // PDFBinderNotesAndSignoffsPage
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.signoff_checkBox);
            this.Controls.Add(this.notes_checkBox);
            this.Controls.Add(this.excludeCleared_checkBox);
            this.Controls.Add(this.nextPeriodNotes_checkBox);
            this.Controls.Add(this.openItems_checkBox);
            this.Controls.Add(this.teamNotes_checkBox);
            this.Controls.Add(this.label3);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PDFBinderNotesAndSignoffsPage";
            this.Size = new System.Drawing.Size(626, 330);
            this.Load += new System.EventHandler(this.BinderNotesAndSignoffs_Load);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.teamNotes_checkBox, 0);
            this.Controls.SetChildIndex(this.openItems_checkBox, 0);
            this.Controls.SetChildIndex(this.nextPeriodNotes_checkBox, 0);
            this.Controls.SetChildIndex(this.excludeCleared_checkBox, 0);
            this.Controls.SetChildIndex(this.notes_checkBox, 0);
            this.Controls.SetChildIndex(this.signoff_checkBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.m_headerPanel, 0);
            this.Controls.SetChildIndex(this.m_headerSeparator, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_subtitleLabel, 0);
            this.Controls.SetChildIndex(this.m_headerPicture, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox signoff_checkBox;
        private System.Windows.Forms.CheckBox notes_checkBox;
        private System.Windows.Forms.CheckBox excludeCleared_checkBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox teamNotes_checkBox;
        private System.Windows.Forms.CheckBox openItems_checkBox;
        private System.Windows.Forms.CheckBox nextPeriodNotes_checkBox;
    }
}

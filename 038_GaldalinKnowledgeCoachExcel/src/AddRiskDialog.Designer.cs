namespace Galdalin.KnowledgeCoach.Excel
{
    public partial class AddRiskDialog
    {
        #region Windows Form Designed Tools generated code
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
            this.pnlRisks = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlRisks
            // 
            this.pnlRisks.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRisks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRisks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRisks.Location = new System.Drawing.Point(0, 0);
            this.pnlRisks.Name = "pnlRisks";
            this.pnlRisks.Size = new System.Drawing.Size(327, 550);
            this.pnlRisks.TabIndex = 33;
            // 
            // AddRiskDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 628);
            this.Controls.Add(this.pnlRisks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRiskDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Risks";
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        private System.Windows.Forms.Panel pnlRisks;
    }
}

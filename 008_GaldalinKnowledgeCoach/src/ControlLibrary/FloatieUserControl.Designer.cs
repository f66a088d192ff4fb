namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    partial class FloatieUserControl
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
            this.SuspendLayout();
            // 
            // FloatieUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Margin = new System.Windows.Forms.Padding(12, 12, 3, 3);
            this.Name = "FloatieUserControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

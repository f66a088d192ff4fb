namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    partial class LoadAllWorkpaperDS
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

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label_message = new System.Windows.Forms.Label();
            this.label_1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 56);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(459, 25);
            this.progressBar.TabIndex = 0;
            // 
            // label_message
            // 
            this.label_message.AutoSize = true;
            this.label_message.Location = new System.Drawing.Point(12, 89);
            this.label_message.Name = "label_message";
            this.label_message.Size = new System.Drawing.Size(65, 17);
            this.label_message.TabIndex = 1;
            this.label_message.Text = "message";
            // 
            // label_1
            // 
            this.label_1.AutoSize = true;
            this.label_1.Location = new System.Drawing.Point(9, 19);
            this.label_1.MaximumSize = new System.Drawing.Size(450, 0);
            this.label_1.Name = "label_1";
            this.label_1.Size = new System.Drawing.Size(449, 17);
            this.label_1.TabIndex = 2;
            this.label_1.Text = "Refreshing diagnostics for the entire binder may take several minutes.";
            // 
            // LoadAllWorkpaperDS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 142);
            this.ControlBox = false;
            this.Controls.Add(this.label_1);
            this.Controls.Add(this.label_message);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoadAllWorkpaperDS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoadAllWorkpaperDS";
            this.Load += new System.EventHandler(this.LoadAllWorkpaperDS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label_message;
        private System.Windows.Forms.Label label_1;
    }
}

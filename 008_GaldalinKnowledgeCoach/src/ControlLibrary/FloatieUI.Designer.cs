namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    partial class FloatieUI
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
            this.panComment = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.panControl = new System.Windows.Forms.Panel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlOutsideContainer = new System.Windows.Forms.Panel();
            this.panComment.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.pnlOutsideContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panComment
            // 
            this.panComment.Controls.Add(this.label1);
            this.panComment.Controls.Add(this.txtComment);
            this.panComment.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panComment.Location = new System.Drawing.Point(1, 68);
            this.panComment.Name = "panComment";
            this.panComment.Size = new System.Drawing.Size(215, 80);
            this.panComment.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(246, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Comment on planned audit approach (optional):";
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(3, 26);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(246, 49);
            this.txtComment.TabIndex = 0;
            // 
            // panControl
            // 
            this.panControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panControl.Location = new System.Drawing.Point(1, 1);
            this.panControl.Margin = new System.Windows.Forms.Padding(12, 12, 5, 5);
            this.panControl.Name = "panControl";
            this.panControl.Size = new System.Drawing.Size(215, 67);
            this.panControl.TabIndex = 1;
            // 
            // pnlContainer
            // 
            this.pnlContainer.BackColor = System.Drawing.Color.White;
            this.pnlContainer.Controls.Add(this.panControl);
            this.pnlContainer.Controls.Add(this.panComment);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(5, 5);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Padding = new System.Windows.Forms.Padding(1);
            this.pnlContainer.Size = new System.Drawing.Size(217, 149);
            this.pnlContainer.TabIndex = 2;
            // 
            // pnlOutsideContainer
            // 
            this.pnlOutsideContainer.BackColor = System.Drawing.Color.FromArgb(206, 220, 238);
            this.pnlOutsideContainer.Controls.Add(this.pnlContainer);
            this.pnlOutsideContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOutsideContainer.Location = new System.Drawing.Point(1, 1);
            this.pnlOutsideContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOutsideContainer.Name = "pnlOutsideContainer";
            this.pnlOutsideContainer.Padding = new System.Windows.Forms.Padding(5);
            this.pnlOutsideContainer.Size = new System.Drawing.Size(227, 159);
            this.pnlOutsideContainer.TabIndex = 3;
            // 
            // FloatieUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(229, 161);
            this.ControlBox = false;
            this.Controls.Add(this.pnlOutsideContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatieUI";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Activated += new System.EventHandler(this.FloatieUI_Activated);
            this.Deactivate += new System.EventHandler(this.FloatieUI_Deactivate);
            this.Leave += new System.EventHandler(this.FloatieUI_Leave);
            this.panComment.ResumeLayout(false);
            this.panComment.PerformLayout();
            this.pnlContainer.ResumeLayout(false);
            this.pnlOutsideContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panComment;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Panel panControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.Panel pnlOutsideContainer;
    }
}

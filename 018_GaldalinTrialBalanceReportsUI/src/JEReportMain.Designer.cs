#pragma warning disable 1591

namespace Galdalin.TrialBalance.Reports.UI
{
    partial class JEReportMain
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
            this.btnJECancel = new System.Windows.Forms.Button();
            this.btnJEOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlJEReportControl = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnJECancel
            // 
            this.btnJECancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnJECancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJECancel.Location = new System.Drawing.Point(707, 15);
            this.btnJECancel.Name = "btnJECancel";
            this.btnJECancel.Size = new System.Drawing.Size(75, 23);
            this.btnJECancel.TabIndex = 25;
            this.btnJECancel.Text = "Cancel";
            this.btnJECancel.UseVisualStyleBackColor = false;
            this.btnJECancel.Click += new System.EventHandler(this.btnJECancel_Click);
            // 
            // btnJEOK
            // 
            this.btnJEOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnJEOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJEOK.Location = new System.Drawing.Point(626, 15);
            this.btnJEOK.Name = "btnJEOK";
            this.btnJEOK.Size = new System.Drawing.Size(75, 23);
            this.btnJEOK.TabIndex = 24;
            this.btnJEOK.Text = "OK";
            this.btnJEOK.UseVisualStyleBackColor = false;
            this.btnJEOK.Click += new System.EventHandler(this.btnJEOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnJECancel);
            this.panel1.Controls.Add(this.btnJEOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 566);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(797, 52);
            this.panel1.TabIndex = 3;
            // 
            // pnlJEReportControl
            // 
            this.pnlJEReportControl.BackColor = System.Drawing.SystemColors.Window;
            this.pnlJEReportControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlJEReportControl.Location = new System.Drawing.Point(2, 25);
            this.pnlJEReportControl.Name = "pnlJEReportControl";
            this.pnlJEReportControl.Size = new System.Drawing.Size(794, 535);
            this.pnlJEReportControl.TabIndex = 1;
            // 
            // btnHelp
            // 
            this.btnHelp.BackgroundImage = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.help_16;
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 1.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnHelp.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnHelp.Location = new System.Drawing.Point(766, 3);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(16, 16);
            this.btnHelp.TabIndex = 26;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnJEHelp_Click);
            // 
            // JEReportMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(797, 618);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.pnlJEReportControl);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JEReportMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Journal Entry Report";
            this.Load += new System.EventHandler(this.JEReportMain_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnJECancel;
        private System.Windows.Forms.Button btnJEOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlJEReportControl;
        private System.Windows.Forms.Button btnHelp;

    }
}
#pragma warning restore 1591

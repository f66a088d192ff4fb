using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    partial class MessageBoxWithMoreInfo
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxWithMoreInfo));
            this.picError = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkDontShow = new System.Windows.Forms.CheckBox();
            this.lblSecondaryMessage = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMoreInformation = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnMoreInfo = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtMoreInfo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picError)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // picError
            // 
            this.picError.BackColor = System.Drawing.Color.Transparent;
            this.picError.Image = ((System.Drawing.Image)(resources.GetObject("picError.Image")));
            this.picError.Location = new System.Drawing.Point(10, 11);
            this.picError.Name = "picError";
            this.picError.Size = new System.Drawing.Size(38, 37);
            this.picError.TabIndex = 3;
            this.picError.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.chkDontShow);
            this.panel1.Controls.Add(this.lblSecondaryMessage);
            this.panel1.Controls.Add(this.picError);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(414, 159);
            this.panel1.TabIndex = 4;
            // 
            // chkDontShow
            // 
            this.chkDontShow.Location = new System.Drawing.Point(6, 127);
            this.chkDontShow.Margin = new System.Windows.Forms.Padding(2);
            this.chkDontShow.Name = "chkDontShow";
            this.chkDontShow.Size = new System.Drawing.Size(320, 19);
            this.chkDontShow.TabIndex = 6;
            this.chkDontShow.Text = "Don't show this message again.";
            this.chkDontShow.UseVisualStyleBackColor = true;
            // 
            // lblSecondaryMessage
            // 
            this.lblSecondaryMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.lblSecondaryMessage.Location = new System.Drawing.Point(53, 11);
            this.lblSecondaryMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecondaryMessage.Name = "lblSecondaryMessage";
            this.lblSecondaryMessage.Size = new System.Drawing.Size(352, 114);
            this.lblSecondaryMessage.TabIndex = 5;
            this.lblSecondaryMessage.Text = resources.GetString("lblSecondaryMessage.Text");
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.btnClose.Location = new System.Drawing.Point(339, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(66, 24);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMoreInformation
            // 
            this.lblMoreInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.lblMoreInformation.Location = new System.Drawing.Point(30, 8);
            this.lblMoreInformation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMoreInformation.Name = "lblMoreInformation";
            this.lblMoreInformation.Size = new System.Drawing.Size(148, 20);
            this.lblMoreInformation.TabIndex = 7;
            this.lblMoreInformation.Text = "More Information";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnMoreInfo);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.lblMoreInformation);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 159);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(414, 41);
            this.panel2.TabIndex = 8;
            // 
            // btnMoreInfo
            // 
            this.btnMoreInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMoreInfo.BackgroundImage")));
            this.btnMoreInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMoreInfo.FlatAppearance.BorderSize = 0;
            this.btnMoreInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoreInfo.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoreInfo.Location = new System.Drawing.Point(6, 8);
            this.btnMoreInfo.Margin = new System.Windows.Forms.Padding(2);
            this.btnMoreInfo.Name = "btnMoreInfo";
            this.btnMoreInfo.Size = new System.Drawing.Size(17, 20);
            this.btnMoreInfo.TabIndex = 8;
            this.btnMoreInfo.UseVisualStyleBackColor = true;
            this.btnMoreInfo.Click += new System.EventHandler(this.btnMoreInfo_Click);
            this.btnMoreInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMoreInfo_MouseClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtMoreInfo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 200);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(414, 307);
            this.panel3.TabIndex = 9;
            // 
            // txtMoreInfo
            // 
            this.txtMoreInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMoreInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.txtMoreInfo.Location = new System.Drawing.Point(0, 0);
            this.txtMoreInfo.Margin = new System.Windows.Forms.Padding(2);
            this.txtMoreInfo.Multiline = true;
            this.txtMoreInfo.Name = "txtMoreInfo";
            this.txtMoreInfo.ReadOnly = true;
            this.txtMoreInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMoreInfo.Size = new System.Drawing.Size(414, 307);
            this.txtMoreInfo.TabIndex = 0;
            this.txtMoreInfo.Text = resources.GetString("txtMoreInfo.Text");
            // 
            // MessageBoxWithMoreInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 507);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxWithMoreInfo";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageBoxWithMoreInfo";
            this.Load += new System.EventHandler(this.MessageBoxWithMoreInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picError)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox picError;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSecondaryMessage;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblMoreInformation;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtMoreInfo;
        private System.Windows.Forms.Button btnMoreInfo;
        private System.Windows.Forms.CheckBox chkDontShow;
    }
}

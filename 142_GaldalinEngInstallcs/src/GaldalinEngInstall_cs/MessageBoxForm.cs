/*
 * Warning dialog reporting that one or more database files could not be uncompressed. It shows the
 * system warning icon, an explanation with a bulleted list of possible causes and a log path, and
 * closes from its single button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GaldalinEngInstall_cs
{
    public class MessageBoxForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnClose;
        private PictureBox pbIcon;
        private RichTextBox rtxbxExplain;
        private Panel pnlBtnBar;

        public MessageBoxForm()
        {
            InitializeComponent();    
        }

        /// <summary>
        /// After Clear, each SelectedText assignment inserts at the caret and so appends. Turning
        /// SelectionBullet on and off around the cause lines bullets only those three lines.
        /// </summary>
        private void MessageBoxForm_Load(object sender, EventArgs e)
        {
            pbIcon.Image = SystemIcons.Warning.ToBitmap();

            rtxbxExplain.Clear();
            rtxbxExplain.BulletIndent = 20;
            rtxbxExplain.SelectedText = "The installer was unable to uncompress one or more database files due to one of the following reasons:\n";
            rtxbxExplain.SelectionBullet = true;
            rtxbxExplain.SelectedText = "The size of the uncompressed databases may exceed the free space on the drive.\n";
            rtxbxExplain.SelectedText = "Terminal Services Database or Admin only is installed.\n";
            rtxbxExplain.SelectedText = "An error occurred while uncompressing.\n";
            rtxbxExplain.SelectionBullet = false;
            rtxbxExplain.SelectedText = "\nFor more information, see X:\\Galdalin Engagement\\Common\\GaldalinEngCompressedFiles.log. ";
            rtxbxExplain.SelectedText = "Please uncompress the files listed and restart the installer.";
        }

        /// <summary>
        /// No DialogResult is set, so a ShowDialog caller receives Cancel when the form closes this
        /// way.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.rtxbxExplain = new System.Windows.Forms.RichTextBox();
            this.pnlBtnBar = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.pnlBtnBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbIcon
            // 
            this.pbIcon.Location = new System.Drawing.Point(28, 30);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(32, 32);
            this.pbIcon.TabIndex = 1;
            this.pbIcon.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(420, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // rtxbxExplain
            // 
            this.rtxbxExplain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxbxExplain.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxbxExplain.Location = new System.Drawing.Point(77, 29);
            this.rtxbxExplain.Name = "rtxbxExplain";
            this.rtxbxExplain.Size = new System.Drawing.Size(418, 196);
            this.rtxbxExplain.TabIndex = 2;
            this.rtxbxExplain.Text = "";
            // 
            // pnlBtnBar
            // 
            this.pnlBtnBar.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBtnBar.Controls.Add(this.btnClose);
            this.pnlBtnBar.Location = new System.Drawing.Point(0, 218);
            this.pnlBtnBar.Name = "pnlBtnBar";
            this.pnlBtnBar.Size = new System.Drawing.Size(511, 49);
            this.pnlBtnBar.TabIndex = 3;
            // 
            // MessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(513, 267);
            this.Controls.Add(this.pnlBtnBar);
            this.Controls.Add(this.rtxbxExplain);
            this.Controls.Add(this.pbIcon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "MessageBoxForm";
            this.Load += new System.EventHandler(this.MessageBoxForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.pnlBtnBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Modal error dialog that tells the user a required licence is missing and links to licensing
 * help. On load, the icon, caption, message and link text are replaced with values from
 * ResourceHelper, so the designer texts only show if that lookup is not reached. OK closes the
 * form, and the link opens the help topic.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.KCPermissions
{
    public class LicenceError : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Message text, taken from the "Msg_LicenceError" resource when the form loads.
        /// </summary>
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.PictureBox picError;
        private System.Windows.Forms.LinkLabel lnkHelp;

        /// <summary>
        /// InitializeComponent creates the controls and wires the Click, LinkClicked and Load
        /// handlers.
        /// </summary>
        public LicenceError()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// The form has no control box, so this button is the visible way to close it.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Any resource lookup failure is rethrown, so it reaches whoever opened the form.
        /// </summary>
        private void LicenceError_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.picError.Image = (Image)ResourceHelper.GetImage("critical_error");
                this.Text = ResourceHelper.GetMessageCaption();
                this.lblMessage.Text = ResourceHelper.GetString("Msg_LicenceError");
                this.lnkHelp.Text = ResourceHelper.GetString("Msg_LnkHelp");
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Opens the "HELP_ON_LICENSING" topic. Errors are rethrown to the caller.
        /// </summary>
        private void lnkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("HELP_ON_LICENSING");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are only released when called from Dispose, not from the finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.picError = new System.Windows.Forms.PictureBox();
            this.lnkHelp = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picError)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(60, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(341, 39);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "You must have either a KBA title license or Knowledge Coach license or both. Cont" +
    "act your system administrator.";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(156, 84);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // picError
            // 
            this.picError.BackColor = System.Drawing.Color.Transparent;
            this.picError.Location = new System.Drawing.Point(12, 9);
            this.picError.Name = "picError";
            this.picError.Size = new System.Drawing.Size(42, 39);
            this.picError.TabIndex = 2;
            this.picError.TabStop = false;
            // 
            // lnkHelp
            // 
            this.lnkHelp.AutoSize = true;
            this.lnkHelp.Location = new System.Drawing.Point(60, 56);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Size = new System.Drawing.Size(84, 13);
            this.lnkHelp.TabIndex = 3;
            this.lnkHelp.TabStop = true;
            this.lnkHelp.Text = "Help on License";
            this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
            // 
            // LicenceError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 116);
            this.ControlBox = false;
            this.Controls.Add(this.lnkHelp);
            this.Controls.Add(this.picError);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LicenceError";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProSystem Fx Knowledge Coach";
            this.Load += new System.EventHandler(this.LicenceError_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

/*
 * Shows a warning dialog with resource-text messages about a workpaper, and it stays open until OK
 * is clicked. The constructor stores the binder id, binder path and title id that the handlers use
 * later. OK saves the "do not show" choice for that binder through ClientServices when the box is
 * ticked, then closes. The link opens the title's help file, found from the binder path and title
 * id.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public class ImpactNotification : Form
    {
        /// <summary>
        /// Filled by the constructor after the controls are built; read by the OK and link
        /// handlers.
        /// </summary>
        public string m_binderId = string.Empty;
        public string m_TitleId = string.Empty;
        public string m_BinderPath = string.Empty;

            public ImpactNotification(string binderID,string binderPath, string titleID)
        {
            // The timer's label joins the three arguments: binder B1, path P and title T1 give
            // "B1, 'P', T1".
            using (FunctionTimer ft = new FunctionTimer(binderID + ", '" + binderPath + "', " + titleID))
            {
                InitializeComponent();
                SetControlText();
                m_binderId = binderID;
                m_TitleId = titleID;
                m_BinderPath = binderPath;
            }
        }
        private void SetControlText()
        {
            lblMsg.Text = ResourceHelper.GetString("Cntl_Impact_Notification");
            btnOk.Text = ResourceHelper.GetString("Cntl_OK");
            lnkToHelp.Text = ResourceHelper.GetString("Cntl_AffectWP_Text");
            chkDoNotShow.Text = ResourceHelper.GetString("Cntl_Dont_Show");
            lblMsg2.Text = ResourceHelper.GetString("Cntl_Mod_Change");         
             this.Text = ResourceHelper.GetMessageCaption();
        }
        /// <summary>
        /// OK button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // Only a ticked box is saved. Any failure is traced and rethrown, while the
                    // finally block still closes the dialog.
                    if (chkDoNotShow.Checked) ClientServices.SetShowNotificationInTargetWp(m_binderId, false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                finally
                {
                    this.Close();

                }
            }
        }

        private void ImpactNotification_Load(object sender, EventArgs e)
        {
            // Once the form loads, replaces the image the designer set with the "Warning"
            // resource.
            picWarning.Image = ResourceHelper.GetImage("Warning");
        }

        private void lnkToHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
               using (FunctionTimer ft = new FunctionTimer())
               {
                   try
                   {
                       // Opens the help file path through the shell, so the file's associated
                       // program shows it. Errors are only traced, and the dialog stays open.
                       System.Diagnostics.Process.Start(ContentLibrary.ContentLibrary.GetTitleHelpFile(m_BinderPath, m_TitleId));
                   }
                   catch (Exception ex)
                   {
                        GaldalinTrace.WriteException(ex);
                    }
                }
       }

        #region Designer

        private IContainer components = null;
        private PictureBox picWarning;
        private Label lblMsg;
        private Panel panel1;
        private LinkLabel lnkToHelp;
        private CheckBox chkDoNotShow;
        private Button btnOk;
        private Label lblMsg2;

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
            this.picWarning = new PictureBox();
            this.lblMsg = new Label();
            this.panel1 = new Panel();
            this.btnOk = new Button();
            this.lnkToHelp = new LinkLabel();
            this.chkDoNotShow = new CheckBox();
            this.lblMsg2 = new Label();
            ((ISupportInitialize)(this.picWarning)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picWarning
            // 
            this.picWarning.BackColor = Color.Transparent;
            this.picWarning.Image = ResourceHelper.GetImage("caution_or_warning_32");
            this.picWarning.Location = new Point(13, 25);
            this.picWarning.Name = "picWarning";
            this.picWarning.Size = new Size(42, 39);
            this.picWarning.TabIndex = 3;
            this.picWarning.TabStop = false;
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new Font("Verdana", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.ForeColor = SystemColors.Highlight;
            this.lblMsg.Location = new Point(63, 26);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(518, 39);
            this.lblMsg.TabIndex = 4;
            this.lblMsg.Text = "This workpaper has been modified as a result of a change made in a related workpaper";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.lnkToHelp);
            this.panel1.Controls.Add(this.chkDoNotShow);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 132);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(584, 57);
            this.panel1.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(499, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // lnkToHelp
            // 
            this.lnkToHelp.AutoSize = true;
            this.lnkToHelp.Location = new Point(10, 34);
            this.lnkToHelp.Name = "lnkToHelp";
            this.lnkToHelp.Size = new Size(203, 13);
            this.lnkToHelp.TabIndex = 1;
            this.lnkToHelp.TabStop = true;
            this.lnkToHelp.Text = "Show me what is affecting this workpaper";
            this.lnkToHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkToHelp_LinkClicked);
            // 
            // chkDoNotShow
            // 
            this.chkDoNotShow.AutoSize = true;
            this.chkDoNotShow.Location = new Point(13, 10);
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.Size = new Size(179, 17);
            this.chkDoNotShow.TabIndex = 0;
            this.chkDoNotShow.Text = "Do not show this message again";
            this.chkDoNotShow.UseVisualStyleBackColor = true;
            // 
            // lblMsg2
            // 
            this.lblMsg2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg2.ForeColor = SystemColors.ControlText;
            this.lblMsg2.Location = new Point(62, 75);
            this.lblMsg2.Name = "lblMsg2";
            this.lblMsg2.Size = new Size(518, 39);
            this.lblMsg2.TabIndex = 6;
            this.lblMsg2.Text = "The modifications may include a change to an answer, or questions being hidden, resulting in previously provided answers being removed.";
            // 
            // ImpactNotification
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 189);
            this.Controls.Add(this.lblMsg2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.picWarning);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImpactNotification";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SyvaLor fx Knowledge Coach";
            this.Load += new EventHandler(this.ImpactNotification_Load);
            ((ISupportInitialize)(this.picWarning)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}

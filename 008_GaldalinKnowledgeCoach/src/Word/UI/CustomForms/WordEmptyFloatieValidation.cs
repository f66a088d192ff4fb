/*
 * Shows a small message box explaining that a floatie has no options to choose from. It has an OK
 * button that closes it and a link that opens a help topic. Resource strings replace the
 * designer's placeholder text after the controls are built. The file also defines
 * FloatieLinkLabelLinkClickedEventArgs, a plain holder for table, row and cell IDs.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Word.UI.CustomForms
{
    public class EmptyFloatieValidation : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel lnkSteps;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel pnlClose;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox picError;

        public EmptyFloatieValidation()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because it writes to controls created there.
            this.SetControlText();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel, so a ShowDialog caller receives Cancel
            // when the box closes through it.
            this.Close();
        }

        private void lnkSteps_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A failed help lookup is logged and swallowed, so the dialog stays open.
                HelpManager.DisplayHelp("NO_FLOATIE_VALUE");
            }
            catch (Exception m)
            {
                GaldalinTrace.WriteException(m);
            }
        }

        private void SetControlText()
        {
            try
            {
                // If any lookup throws, the assignments after it are skipped and those controls
                // keep their designer text.
                this.lnkSteps.Text = ResourceHelper.GetString("Cntl_EmptyFlotie_link");
                this.lblMessage.Text = ResourceHelper.GetString("Cntl_EmptyFlotie_Message");
                this.btnClose.Text = ResourceHelper.GetString("Cntl_OK_Text");
                this.Text = ResourceHelper.GetString("Msg_Caption_Text");
            }
            catch (Exception m)
            {
                GaldalinTrace.WriteException(m);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmptyFloatieValidation));
            this.lnkSteps = new System.Windows.Forms.LinkLabel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlClose = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.picError = new System.Windows.Forms.PictureBox();
            this.pnlClose.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picError)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkSteps
            // 
            this.lnkSteps.AutoSize = true;
            this.lnkSteps.Location = new System.Drawing.Point(6, 9);
            this.lnkSteps.Name = "lnkSteps";
            this.lnkSteps.Size = new System.Drawing.Size(139, 13);
            this.lnkSteps.TabIndex = 2;
            this.lnkSteps.TabStop = true;
            this.lnkSteps.Text = "Show me how to show flotie";
            this.lnkSteps.Visible = false;
            this.lnkSteps.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSteps_LinkClicked);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMessage.Location = new System.Drawing.Point(57, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(345, 53);
            this.lblMessage.TabIndex = 8;
            this.lblMessage.Text = "There are no options to choose from as the required information has not been completed.Review the required workpapers related to this column and ensure that the information is complete.";
            // 
            // pnlClose
            // 
            this.pnlClose.BackColor = System.Drawing.SystemColors.Control;
            this.pnlClose.Controls.Add(this.lnkSteps);
            this.pnlClose.Controls.Add(this.btnClose);
            this.pnlClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlClose.Location = new System.Drawing.Point(0, 67);
            this.pnlClose.Name = "pnlClose";
            this.pnlClose.Size = new System.Drawing.Size(407, 36);
            this.pnlClose.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(172, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "OK";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // picError
            // 
            this.picError.BackColor = System.Drawing.Color.Transparent;
            this.picError.Image = ((System.Drawing.Image)(resources.GetObject("picError.Image")));
            this.picError.Location = new System.Drawing.Point(9, 10);
            this.picError.Name = "picError";
            this.picError.Size = new System.Drawing.Size(42, 39);
            this.picError.TabIndex = 6;
            this.picError.TabStop = false;
            // 
            // EmptyFloatieValidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 103);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlClose);
            this.Controls.Add(this.picError);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmptyFloatieValidation";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProSystem fx Knowledge Coach";
            this.pnlClose.ResumeLayout(false);
            this.pnlClose.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picError)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Event argument on Each Floatie link clicked
    /// </summary>
    public class FloatieLinkLabelLinkClickedEventArgs
    {
        /// <summary>
        /// The IDs are stored exactly as given, null included, and the setters allow them to change
        /// later.
        /// </summary>
        public FloatieLinkLabelLinkClickedEventArgs(string tId, string rId, string cId)
        {
            this.TableId = tId;
            this.RowId = rId;
            this.CellId = cId;
        }
        public string TableId
        {
            get;
            set;
        }
        public string RowId
        {
            get;
            set;
        }
        public string CellId
        {
            get;
            set;
        }
    }
}

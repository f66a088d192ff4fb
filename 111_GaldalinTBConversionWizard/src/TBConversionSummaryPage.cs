/*
 * Runs the wizard's final confirmation page, which shows a summary before Finish. On Load it hides
 * the welcome text box, stretches the read-only rich text box over the whole page and has the
 * conversion manager build its summary values dictionary. Each activation enables Back and Finish,
 * sets the banner and finish text, and renders an RTF resource into the rich text box using that
 * dictionary. Entering the rich text box sends focus to a label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SMS.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.Wizard.Lib;

namespace Galdalin.TB.Conversion.Wizard
{
    /// <summary>
    /// Summary description for TBConversionSummaryPage.
    /// </summary>
    public class TBConversionSummaryPage : GaldalinExteriorWizardPage
    {
        /// <summary>
        /// Parent wizard, set in the Load handler and used by OnSetActive.
        /// </summary>
        TBConversionWizard wizard;

        private System.Windows.Forms.Label dummyLabel;
        private System.ComponentModel.IContainer components = null;

        public TBConversionSummaryPage()
        {
            try
            {
                // This call is required by the Windows Form Designer.
                InitializeComponent();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }


        private void summaryPage_Load(object sender, System.EventArgs e)
        {
            try 
            {
                // The rich text box takes the place of the welcome text box and fills the page
                // from the top-left corner.
                this.richTextBox1.Visible = true;
                this.textBoxWelcomeText.Visible = false;
                this.wizard = this.Parent as TBConversionWizard;
                Point pt = new Point(0,0);
                this.richTextBox1.Location = pt;
                this.richTextBox1.Size = this.Size;

                // Builds the dictionary that OnSetActive later passes to the RTF loader.
                wizard.ConvertManager.InitializeSummaryValuesDictionary();
                // Clears the label's design-time text so nothing is shown where it sits.
                dummyLabel.Text = string.Empty;

            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Calls Focus on dummyLabel whenever the rich text box is entered.
        /// </summary>
        private void RichTextBox1_Enter(object sender, System.EventArgs e)
        {
            try 
            {
                this.dummyLabel.Focus();

            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Returns false if the base page refuses activation or an exception occurs.
        /// </summary>
        protected override bool OnSetActive()
        {
            try
            {
                if(!base.OnSetActive())
                    return false;

				Wizard.SetWizardButtons(WizardButton.Back|WizardButton.Finish);
   				wizard.BannerText = Properties.Resources.STR_SUMMARY_PAGE_BANNER;

                this.textBoxWelcomeText.Text = "Summary Text";

                this.wizard.SetFinishText(Properties.Resources.STR_WIZARD_FINISH_TEXT);

                // Renders the confirmation RTF from the summary dictionary; it runs on every
                // activation, not once in Load.
                wizard.LoadDataForRtfCtrl( ref this.richTextBox1, "STR_RTF_WIZ_CONFIRM", wizard.ConvertManager.SummaryValuesDictionary);

                return true;
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }



        /// <summary>
        /// Returns null if the base call throws.
        /// </summary>
        protected override string OnWizardBack() 
        {
            try
            {
                return base.OnWizardBack();
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return null;
        }

        /// <summary>
        /// Returns false when the base page refuses to finish or an exception occurs.
        /// </summary>
        protected override bool OnWizardFinish()
        {
            try
            {
                if(!base.OnWizardFinish())
                    return false;

                return true;
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }


        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            try
            {
                // The designer container is released only on explicit disposal; the base Dispose
                // runs in both cases.
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            try 
            {
                this.dummyLabel = new System.Windows.Forms.Label();
                ((System.ComponentModel.ISupportInitialize)(this.m_watermarkPicture)).BeginInit();
                this.SuspendLayout();
                // 
                // richTextBox1
                // 
                this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
                this.richTextBox1.Enabled = true;
                this.richTextBox1.Location = new System.Drawing.Point(264, 196);
                this.richTextBox1.ReadOnly = true;
                this.richTextBox1.ShortcutsEnabled = false;
                this.richTextBox1.Size = new System.Drawing.Size(280, 112);
                this.richTextBox1.TabStop = false;
                this.richTextBox1.Enter += new System.EventHandler(this.RichTextBox1_Enter);
                // 
                // checkBoxDoNotShow
                // 
                this.checkBoxDoNotShow.Visible = false;
                // 
                // textBoxWelcomeText
                // 
                this.textBoxWelcomeText.BackColor = System.Drawing.SystemColors.ControlLightLight;
                this.textBoxWelcomeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.textBoxWelcomeText.Location = new System.Drawing.Point(13, 13);
                this.textBoxWelcomeText.Size = new System.Drawing.Size(531, 305);
                // 
                // m_titleLabel
                // 
                this.m_titleLabel.Visible = false;
                // 
                // m_watermarkPicture
                // 
                this.m_watermarkPicture.Visible = false;
                // 
                // dummyLabel
                // 
                this.dummyLabel.AutoSize = true;
                this.dummyLabel.Location = new System.Drawing.Point(427, 315);
                this.dummyLabel.Name = "dummyLabel";
                this.dummyLabel.Size = new System.Drawing.Size(35, 13);
                this.dummyLabel.TabIndex = 5;
                this.dummyLabel.Text = "label1";
                this.dummyLabel.UseMnemonic = false;
                // 
                // TBConversionSummaryPage
                // 
                this.Controls.Add(this.dummyLabel);
                this.Name = "TBConversionSummaryPage";
                this.Load += new System.EventHandler(this.summaryPage_Load);
                this.Controls.SetChildIndex(this.dummyLabel, 0);
                this.Controls.SetChildIndex(this.textBoxWelcomeText, 0);
                this.Controls.SetChildIndex(this.checkBoxDoNotShow, 0);
                this.Controls.SetChildIndex(this.richTextBox1, 0);
                this.Controls.SetChildIndex(this.m_titleLabel, 0);
                this.Controls.SetChildIndex(this.m_watermarkPicture, 0);
                ((System.ComponentModel.ISupportInitialize)(this.m_watermarkPicture)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
            catch(Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        #endregion

    }
}

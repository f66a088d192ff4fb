/*
 * Shows the first page of the conversion wizard as a read-only rich-text welcome that fills the
 * page. When the page loads, it finds its parent wizard, hides the inherited watermark, title,
 * checkbox and plain text box, and asks the wizard to fill the rich text box from resources. When
 * the page becomes active, only Next is enabled and the banner text is set. The other wizard
 * callbacks pass straight to the base page and trace any exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SMS.Windows.Forms;
using Galdalin.Wizard.Lib;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TB.Conversion.Wizard
{
    /// <summary>
    /// The inherited controls used here (m_watermarkPicture, m_titleLabel, checkBoxDoNotShow,
    /// textBoxWelcomeText, richTextBox1) are declared by GaldalinExteriorWizardPage.
    /// </summary>
    public class TBConversionWelcomePage : GaldalinExteriorWizardPage
    {
        /// <summary>
        /// Set in welcomePage_Load from Parent, so it is null until the page is parented to a
        /// TBConversionWizard and loaded.
        /// </summary>
        private TBConversionWizard wizard;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A focus sink with empty text, so richTextBox1 can pass focus away without showing
        /// anything.
        /// </summary>
        private System.Windows.Forms.Label dummyLabel;
        
        public TBConversionWelcomePage()
        {
            InitializeComponent();
        }

        private void welcomePage_Load(object sender, EventArgs e)
        {
            try
            {
                // Works only after TBConversionWizard.wizard_Load has made this page a child.
                // Otherwise wizard is null, the call below throws, and the catch swallows it with
                // the rich text box left empty.
                wizard = Parent as TBConversionWizard;
                this.m_watermarkPicture.Visible = false;
                this.m_titleLabel.Visible = false;
                checkBoxDoNotShow.Visible = false;
                textBoxWelcomeText.Visible = false;
                richTextBox1.Visible = true;

                this.dummyLabel.Text = String.Empty;

                String fileTextContents = String.Empty;
                Point startPoint = new Point(0, 0);
                // Moves the text box from its designer placement to the page origin and sizes it
                // to the whole page.
                this.richTextBox1.Location = startPoint;
                this.richTextBox1.Size = this.Size;
                wizard.LoadDataForRtfCtrl(ref richTextBox1, "STR_RTF_WELCOME");
            }
            catch (Exception ex)
            {
                String str = ex.Message;
            }
        }

        private void RichTextBox1_Enter(object sender, EventArgs e)
        {
            try
            {
                // Passing focus on means the read-only rich text never keeps the caret or keyboard
                // input.
                this.dummyLabel.Focus();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override bool OnSetActive()
        {
            bool retVal = false;

            try
            {
                // If the base page refuses activation, the method returns false without touching
                // the buttons or the banner.
                if (base.OnSetActive())
                {
                    base.Wizard.SetWizardButtons(WizardButton.Next);
                    (base.Wizard as Galdalin.Wizard.Lib.GaldalinWizardForm).BannerText = TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString("STR_WELCOME_BANNER");
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retVal;
        }

        protected override bool OnKillActive()
        {
            bool retVal = false;

            try
            {
                retVal = base.OnKillActive();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retVal;
        }

        protected override string OnWizardNext()
        {
            string nextpage = string.Empty;

            try
            {
                nextpage = base.OnWizardNext();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return nextpage;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The designer leaves richTextBox1 hidden at a small placeholder size. welcomePage_Load
        /// shows it and makes it fill the page. Each SetChildIndex(…, 0) moves its control to the
        /// front, so the last one called, m_watermarkPicture, ends up on top.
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
                this.richTextBox1.Location = new System.Drawing.Point(466, 55);
                this.richTextBox1.ReadOnly = true;
                this.richTextBox1.ShortcutsEnabled = false;
                this.richTextBox1.Size = new System.Drawing.Size(98, 86);
                this.richTextBox1.TabStop = false;
                this.richTextBox1.Text = "Line 1";
                this.richTextBox1.Visible = false;
                this.richTextBox1.Enter += new System.EventHandler(this.RichTextBox1_Enter);
                // 
                // textBoxWelcomeText
                // 
                this.textBoxWelcomeText.BackColor = System.Drawing.SystemColors.ControlLightLight;
                this.textBoxWelcomeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.textBoxWelcomeText.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.textBoxWelcomeText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
                this.textBoxWelcomeText.Location = new System.Drawing.Point(12, 13);
                this.textBoxWelcomeText.ReadOnly = true;
                this.textBoxWelcomeText.Size = new System.Drawing.Size(535, 304);
                this.textBoxWelcomeText.Text = "Testing the lines.......";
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
                this.dummyLabel.Location = new System.Drawing.Point(441, 313);
                this.dummyLabel.Name = "dummyLabel";
                this.dummyLabel.Size = new System.Drawing.Size(35, 13);
                this.dummyLabel.TabIndex = 5;
                this.dummyLabel.Text = "label1";
                this.dummyLabel.UseMnemonic = false;
                //
                // TBConversionWelcomePage
                // 
                this.Controls.Add(this.dummyLabel);
                this.Name = "TBConversionWelcomePage";
                this.Load += new System.EventHandler(this.welcomePage_Load);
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}

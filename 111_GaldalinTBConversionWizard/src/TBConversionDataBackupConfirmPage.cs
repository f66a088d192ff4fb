using System;
using System.Windows.Forms;

using SMS.Windows.Forms;
using Galdalin.Wizard.Lib;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TB.Conversion.Wizard
{
    /// <summary>
    /// The second page (TBConversionWizard lists it, the tree does not hold it): shows the backup advice
    /// (STR_RTF_BACKUP_CONFIRM) and lets the user go on only once the check box says the advice was read
    /// (STR_BINDER_DATA_BACKUP_PAGE_READ_WARNING); Next without it shows STR_BINDER_DATA_BACKUP_PAGE_NOT_READ_WARNING
    /// and stays on the page.
    /// </summary>
    public class TBConversionDataBackupConfirmPage : GaldalinInteriorWizardPage
    {
        private TBConversionWizard wizard;
        private RichTextBox richTextBox1;
        private CheckBox checkBox_Read;

        public TBConversionDataBackupConfirmPage()
        {
            richTextBox1 = new RichTextBox { Location = new System.Drawing.Point(20, 80), Size = new System.Drawing.Size(580, 230), ReadOnly = true, TabStop = false, BackColor = System.Drawing.SystemColors.Control };
            checkBox_Read = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(20, 320), Name = "checkBox_Read" };
            Controls.Add(richTextBox1);
            Controls.Add(checkBox_Read);
            Name = "TBConversionDataBackupConfirmPage";
            Load += TBConversionDataBackupConfirmPage_Load;
        }

        private void TBConversionDataBackupConfirmPage_Load(object sender, EventArgs e)
        {
            try
            {
                // If Parent is not a TBConversionWizard, wizard is null and the rich text call
                // below throws. The catch logs it, which leaves the check box labelled and the
                // rich text box empty.
                wizard = Parent as TBConversionWizard;
                checkBox_Read.Text = Properties.Resources.STR_BINDER_DATA_BACKUP_PAGE_READ_WARNING;
                // The text box is passed by ref, so the field may refer to a different control
                // after this call.
                wizard.LoadDataForRtfCtrl(ref richTextBox1, "STR_RTF_BACKUP_CONFIRM");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override bool OnSetActive()
        {
            try
            {
                // The base page is asked first. Buttons and banner are set only once it agrees to
                // activate.
                if (!base.OnSetActive())
                    return false;
                Wizard.SetWizardButtons(WizardButton.Back | WizardButton.Next);
                (Wizard as GaldalinWizardForm).BannerText = Properties.Resources.STR_BINDER_DATA_BACKUP_PAGE_BANNER;
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // A failure while activating reports the page as not activatable.
            return false;
        }

        protected override string OnWizardNext()
        {
            try
            {
                // Returning this page's own Name keeps the wizard here. base.OnWizardNext is
                // reached only when the box is checked.
                if (!checkBox_Read.Checked)
                {
                    MessageBox.Show(Properties.Resources.STR_BINDER_DATA_BACKUP_PAGE_NOT_READ_WARNING, Properties.Resources.STR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return this.Name;
                }
                return base.OnWizardNext();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An exception also keeps the user on this page rather than moving on.
            return this.Name;
        }
    }
}

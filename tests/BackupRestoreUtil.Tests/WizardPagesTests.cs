using System.Windows.Forms;
using MELRILIX.BackupRestoreUtil;
using Xunit;

namespace BackupRestoreUtil.Tests
{
    public class WizardPagesTests
    {
        // Job: the wizard builds its pages (as its constructor does, before it looks for the office server),
        // each from its own resources under the heading every page shares; the second page starts on backup.
        [Fact]
        public void The_wizard_pages_are_built_from_their_resources()
        {
            var pages = new BRWizardPage[] { new FirstPage(), new BRWarningPage(), new SecondPage(), new ConfirmPage(), new StatusPage(), new SelectIndividualBindersPage(), new SummaryPage(), new ValidationPage() };
            try
            {
                foreach (var page in pages)
                    Assert.Equal(new System.Drawing.Size(680, 430), page.Size);
                Assert.True(((RadioButton)pages[2].Controls.Find("rBtnBackup", true)[0]).Checked);
            }
            finally
            {
                foreach (var page in pages) page.Dispose();
            }
        }
    }
}

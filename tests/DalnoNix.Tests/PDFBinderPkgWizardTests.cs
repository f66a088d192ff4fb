using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SMS.Windows.Forms;
using Xunit;

namespace DalnoNix.Tests
{
    public class PDFBinderPkgWizardTests
    {
        private const string BinderXml =
            "<binderInfo><binderPropertiesInfo><generalProperties binderID='B-1' binderName='Audit 2026' clientID='C-1' clientName='Acme'/></binderPropertiesInfo>" +
            "<documentsList><document ID='{11111111-1111-1111-1111-111111111111}' Name='Cash' Index='A-1' Type='2' TabID='' Ext='docx'/></documentsList>" +
            "<specialTabsList/><otherBinderInfo><kcRelated isKCBinder='false' kcBinderID=''/></otherBinderInfo></binderInfo>";

        // Runs the wizard on its own UI thread (bounded in time) up to the package options page.
        private static void OnOptionsPage(Action<PDFBinderPkgWizard, Control> act)
        {
            Exception failure = null;
            var ui = new Thread(() =>
            {
                try
                {
                    using (var wizard = new PDFBinderPkgWizard())
                    {
                        wizard.DataManager.BinderInfoXML = BinderXml;
                        wizard.DataManager.Initialize();
                        wizard.Show();
                        wizard.PressButton(WizardButton.Next);
                        wizard.PressButton(WizardButton.Next);
                        act(wizard, wizard.PagesList[2]);
                        wizard.Close();
                    }
                }
                catch (Exception ex) { failure = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(30000), "the wizard did not close");
            Assert.Null(failure);
        }

        // The wizard's pages come in their order (index view, workpapers, package and workpaper options, summary);
        // the options chosen on the third page reach the data manager that the portfolio engine reads, and the
        // summary values: the package is a zip file and no password shows as "None".
        [Fact]
        public void PackageOptionsPageFeedsTheEngineAndTheSummary()
        {
            OnOptionsPage((wizard, page) =>
            {
                Assert.Equal(new[] { typeof(PDFBinderIndexViewOptions), typeof(PDFBinderSelectWorkpapersPage), typeof(PDFBinderPackageAndWorkpaperOptions), typeof(PDFBinderPackageSummaryPage) },
                    wizard.PagesList.Select(p => p.GetType()));
                Assert.Equal(2, wizard.SelectedIndex);

                page.Controls["textBox_FileName"].Text = @"C:\Portfolios\Audit 2026";
                ((CheckedListBox)page.Controls["checkedListBox_WPOptions"]).SetItemChecked(2, true);
                wizard.PressButton(WizardButton.Next);

                Assert.Equal(3, wizard.SelectedIndex);
                PortfolioDataManager data = wizard.DataManager;
                Assert.Equal(new object[] { eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_REFRESH_WORKPAPERS, eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_INCLUDE_TICKMARK, eBinderAndWorkpaperOptions.eCTRL_CHECKBOX_INCLUDE_CUSTOM_SHEETS },
                    data.WPOptionList.Select(o => o.EnumObject));
                Assert.Equal(new[] { false, false, true }, data.WPOptionList.Select(o => o.ItemChecked));
                Assert.Equal(@"C:\Portfolios\Audit 2026.zip", data.Binder.PortfolioPackageName);
                Assert.Null(data.Password);
                Assert.Equal("Include custom sheets", data.SummaryValuesDictionary["WorkpaperOptionsValue"]);
                Assert.Equal("None", data.SummaryValuesDictionary["PasswordValue"]);
                Assert.Equal("A-1 Cash", data.SummaryValuesDictionary["WorkpaperListValue"]);
            });
        }

        // Next stays off until a package file is named; a name that has an extension keeps it, and a password given
        // is kept for the zip.
        [Fact]
        public void NextNeedsAPackageFileName()
        {
            OnOptionsPage((wizard, page) =>
            {
                Button next = wizard.Controls.OfType<Button>().Single(b => b.Text == "&Next >");
                Assert.False(next.Enabled);
                page.Controls["textBox_FileName"].Text = "  ";
                Assert.False(next.Enabled);
                page.Controls["textBox_FileName"].Text = "audit.pkg";
                Assert.True(next.Enabled);
                page.Controls["textBox_Password"].Text = "s3cret";
                wizard.PressButton(WizardButton.Next);

                Assert.Equal("audit.pkg", wizard.DataManager.Binder.PortfolioPackageName);
                Assert.Equal("s3cret", wizard.DataManager.Password);
            });
        }
    }
}

using System;
using System.IO;
using System.Linq;
using Galdalin.TB.Conversion.Wizard;
using Xunit;

namespace Galdalin.TB.Conversion.Wizard.Tests
{
    public class TBConversionTests
    {
        [Fact]
        public void An_old_trial_balance_gets_its_new_document_type_and_a_log_row_in_the_conversion_log()
        {
            // Each run gets a fresh name under the temp folder. The finally block clears the
            // static stream and deletes the file.
            var path = Path.Combine(Path.GetTempPath(), "Trial Balance Conversion Log_" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                var manager = new TBConvertMgr();
                var tb = new TBInfoObject { TBDocType = WorkPaperTypeEnum.CONSOLIDATED_TB_OLDMDBFORMAT };
                Assert.True(manager.IsOldTB(tb.TBDocType));
                Assert.Equal(WorkPaperTypeEnum.CONSOLIDATED_TB, manager.ConvertTBsDocTypeID(tb.TBDocType));

                Log.LogStream = new FileLogMsgStream(path);
                Assert.True(Log.LogInit());
                // The message's line break comes out as one space, so each entry stays on one
                // line.
                Assert.True(Log.LogTB("Failure", "Binder locked\r\nby JSMITH", "C1", "Client One", "cg", "B1", "Binder", "bg", "12/31/2019", "TB1", "Consolidated", "tg", 0, 1));

                var lines = File.ReadAllLines(path);
                // There is one header line and one entry, each with 19 pipe-separated fields.
                Assert.Equal(2, lines.Length);
                Assert.All(lines, l => Assert.Equal(19, l.Split('|').Length));
                var row = lines[1].Split('|');
                // The first four fields are empty, followed by status, message and client id.
                Assert.Equal(new[] { "", "", "", "", "Failure", "Binder locked by JSMITH", "C1" }, row.Take(7));
                Assert.Equal(new[] { "0", "1" }, row.Skip(17));
            }
            finally
            {
                // Log.LogStream is static, and clearing it keeps later tests from writing to a
                // deleted file.
                Log.LogStream = null;
                File.Delete(path);
            }
        }

        [Fact]
        public void Only_the_four_old_mdb_trial_balance_types_are_converted()
        {
            var manager = new TBConvertMgr();
            var converted = new[] { WorkPaperTypeEnum.SINGLE_COMPANY_TB, WorkPaperTypeEnum.CONSOLIDATED_TB, WorkPaperTypeEnum.FUNDED_TB, WorkPaperTypeEnum.WRITEUP_TB };
            foreach (WorkPaperTypeEnum type in Enum.GetValues(typeof(WorkPaperTypeEnum)))
            {
                // Values 5 to 8 are the old MDB types and map in order onto converted; e.g. 6
                // gives converted[1], CONSOLIDATED_TB. All other types map to themselves.
                var old = (int)type >= 5 && (int)type <= 8;
                Assert.Equal(old, manager.IsOldTB(type));
                Assert.Equal(old ? converted[(int)type - 5] : type, manager.ConvertTBsDocTypeID(type));
            }
        }

        [Fact]
        public void The_log_drops_entries_without_a_stream_and_a_stream_opens_once()
        {
            Log.LogStream = null;
            Assert.False(Log.WriteEntry("dropped"));

            var path = Path.Combine(Path.GetTempPath(), "tbcw-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                var stream = new FileLogStream(path);
                // Writing or closing needs an open stream, and a second Open fails while the
                // stream is open. Reopening appends rather than overwriting.
                Assert.False(stream.WriteLine("not open"));
                Assert.False(stream.Close());
                Assert.True(stream.Open());
                Assert.False(stream.Open());
                Assert.True(stream.WriteLine("first"));
                Assert.True(stream.Close());
                Assert.True(stream.Open());
                Assert.True(stream.WriteLine("second"));
                Assert.True(stream.Close());
                Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The wizard opens on its welcome page with the page's text and banner; Cancel stands in the button row
        // beside Next, below the banner.
        [Fact]
        public void The_wizard_opens_on_its_welcome_page_with_text_and_its_buttons_in_one_row()
        {
            using (var wizard = new TBConversionWizard())
            {
                wizard.Show();
                // DoEvents lets the shown form lay out its controls before their positions are
                // read.
                System.Windows.Forms.Application.DoEvents();

                Assert.Equal("Welcome", wizard.BannerText);
                var welcome = wizard.PagesList[0].Controls.OfType<System.Windows.Forms.RichTextBox>().Single();
                Assert.Contains("Trial Balance Conversion Wizard", welcome.Text);
                var buttons = wizard.Controls.OfType<System.Windows.Forms.Button>().ToList();
                var nextButton = buttons.Single(b => b.Text == "&Next >");
                var cancel = buttons.Single(b => b.Text == "Cancel");
                Assert.Equal(nextButton.Top, cancel.Top);
                Assert.True(cancel.Left > nextButton.Right);
                wizard.Close();
            }
        }

        // A refused login names its reason in the stop box (DisplayAuthenticationErrorMessage looks the text up by these keys).
        [Theory]
        [InlineData("STR_ERR_LOGIN_INVALID_USER_NAME")]
        [InlineData("STR_ERR_LOGIN_INVALID_ADMIN_CREDENTIALS")]
        [InlineData("STR_ERR_LOGIN_UNKNOWN_ERROR")]
        public void Each_login_refusal_has_its_message(string key)
        {
            // Only presence is checked: each key must resolve to non-empty text.
            Assert.False(string.IsNullOrEmpty(Galdalin.TB.Conversion.Wizard.Properties.Resources.ResourceManager.GetString(key)));
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Support;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    public class SupportNoticeTests
    {
        private sealed class Capture : IDisplaySupportNotice
        {
            public ISupportNotice Notice;
            public void DisplaySupportNotice(ISupportNotice notice, Action<ISupportNotice> onSubmit) { Notice = notice; }
        }

        // A failed call's exception is shown through the support notice: the embedded notices file (checked against
        // the embedded schema) gives the unexpected-error text, the support code names the error, and the notice form
        // opens with them (its icon, pictures and caption come from the part's resources).
        [Fact]
        public void AnUnexpectedErrorOpensTheNoticeWithItsTextAndSupportCode()
        {
            var capture = new Capture();
            SupportNoticeRouter.Create(SupportXmlLoader.LoadFromDefaultResource(), n => { }, null, capture)
                .HandleException(new InvalidOperationException("failed"), 0);

            Assert.Equal("An unexpected error occurred.", capture.Notice.Summary);
            Assert.False(string.IsNullOrEmpty(capture.Notice.SupportCode));

            using (var form = new SupportNoticeForm(capture.Notice, n => { }))
            {
                form.Show();
                var texts = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Where(c => c.Visible).Select(c => c.Text).ToList();
                Assert.Equal("Engagement", form.Text);
                Assert.Contains("An unexpected error occurred.", texts);
                Assert.Contains("Support code: " + capture.Notice.SupportCode, texts);
                form.Close();
            }
        }
    }
}

using System;
using System.Windows.Forms;
using Galdalin.TorreZa.StandAlone;
using Xunit;

namespace Galdalin.TorreZa.Word.Tests
{
    /// <summary>The stand-alone client information and sign-off settings dialogs open from their resources.</summary>
    public class StandAloneDialogsTests
    {
        private static Control Find(Form form, string name) { return form.Controls.Find(name, true)[0]; }

        // A folder's client name and dates fill the dialog: each date picker leaves its blank format (a date not yet
        // chosen) for the date format, and OK turns on once all three entries are there.
        [Fact]
        public void ClientInfoDialogShowsTheClientAndEnablesOk()
        {
            var info = new ClientInfo { FolderName = Environment.CurrentDirectory, ClientName = "Acme",
                                        ClientBeginDate = new DateTime(2023, 1, 1), ClientEndDate = new DateTime(2023, 12, 31) };
            using (var dialog = new ClientInfoUI(info, false))
            {
                dialog.Show();
                Application.DoEvents();
                Assert.Equal("Client Information", dialog.Text);
                Assert.Equal("Acme", Find(dialog, "textBoxClientName").Text);
                Assert.Equal("MM/dd/yyyy", ((DateTimePicker)Find(dialog, "dateTimePickerEnding")).CustomFormat);
                Assert.True(Find(dialog, "buttonOK").Enabled);
                Assert.Equal(dialog.ClientSize.Height, Find(dialog, "buttonPanel").Bottom);
                dialog.Close();
            }
        }

        [Fact]
        public void SignOffSettingsDialogShowsTheSettings()
        {
            var settings = new SignOffSettings { SignOffInitials = "AB", ShowDateWithNA = true };
            using (var dialog = new SignOffSettingsUI(settings))
            {
                dialog.Show();
                Application.DoEvents();
                Assert.Equal("Sign-Off Settings", dialog.Text);
                Assert.Equal("AB", Find(dialog, "txtSignOffInitials").Text);
                Assert.True(((CheckBox)Find(dialog, "chkShowDateWithNA")).Checked);
                Assert.True(dialog.ClientRectangle.Contains(Find(dialog, "btnHelp").Bounds));
                dialog.Close();
            }
        }
    }
}

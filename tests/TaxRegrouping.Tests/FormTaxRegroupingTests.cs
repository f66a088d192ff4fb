using System.Reflection;
using System.Windows.Forms;
using TaxRegrouping;
using Xunit;

namespace TaxRegrouping.Tests
{
    public class FormTaxRegroupingTests
    {
        private static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        // Reset clears the chosen trial balance and binder; an admin user goes back to the login choice with Client
        // disabled, a logged-in user keeps the locked login and gets an empty, enabled Client list. When both flags
        // are set the logged-in block runs last and leaves Client enabled.
        [Theory]
        [InlineData(true, false, true, false)]
        [InlineData(false, true, false, true)]
        [InlineData(true, true, true, true)]
        public void Reset_ReturnsToTheLoginOrClientChoiceByUserKind(bool isAdmin, bool isLoggedIn, bool loginReopened, bool clientEnabled)
        {
            Globals.IsAdminUser = isAdmin;
            Globals.IsLoggedIn = isLoggedIn;
            using (var form = new FormTaxRegrouping())
            {
                var login = Control<ComboBox>(form, "comboBoxLogin");
                var client = Control<ComboBox>(form, "comboBoxClient");
                var binder = Control<ComboBox>(form, "comboBoxBinder");
                login.Items.Add("JSMITH");
                login.Enabled = false;
                client.Items.Add("Client A");
                client.Enabled = false;
                binder.Items.Add("Binder 1");
                binder.Enabled = true;

                typeof(FormTaxRegrouping).GetMethod("buttonReset_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, System.EventArgs.Empty });

                Assert.False(binder.Enabled);
                Assert.Empty(binder.Items);
                Assert.Equal(loginReopened, login.Enabled);
                Assert.Equal(loginReopened ? 0 : 1, login.Items.Count);
                Assert.Equal(clientEnabled, client.Enabled);
                Assert.Empty(client.Items);
            }
        }
    }
}

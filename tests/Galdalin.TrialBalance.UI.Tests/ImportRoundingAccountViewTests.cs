using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.Import;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class ImportRoundingAccountViewTests
    {
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // The button's click as the user makes it. The dialog is not shown: its Load reads the product's icon
        // resource, which the tree does not hold, and Mono closes a form whose Load throws.
        private static void Click(Button button) =>
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(button, new object[] { System.EventArgs.Empty });

        [Fact]
        public void New_rounding_account_is_accepted_only_when_complete_valid_and_not_already_in_the_trial_balance()
        {
            using (var view = new ImportRoundingAccountView(number => number == "9999"))
            {
                var ok = Find<Button>(view, "_okButton");
                var number = Find<TextBox>(view, "_accountNumberTextBox");
                var description = Find<TextBox>(view, "_descriptionTextBox");
                Assert.False(ok.Enabled);

                number.Text = "9999";
                description.Text = "   ";
                Assert.False(ok.Enabled);   // whitespace is no description
                description.Text = " Rounding ";
                Assert.True(ok.Enabled);

                // 9999 is already an account: the user is told so (the box is closed as the user would) and the
                // dialog stays open.
                var told = false;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != view).ToList()) { told = true; box.Close(); }
                    };
                    timer.Start();
                    Click(ok);
                }
                Assert.True(told);
                Assert.Equal(DialogResult.None, view.DialogResult);

                number.Text = " 9990 ";
                Click(ok);
                Assert.Equal(DialogResult.OK, view.DialogResult);
                Assert.Equal("9990", view.AccountNumber);
                Assert.Equal("Rounding", view.Description);
            }
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Views;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class CustomSheetNameOrchestratorTests
    {
        // Runs the rename dialog as 085's sheet rename does, while a timer on the dialog's message loop plays the user:
        // types the name and presses OK or Cancel (after 100 ticks it closes every open form, so the test cannot hang).
        private static CustomSheetNameOrchestrator Rename(string sheetName, string typed, bool ok)
        {
            var orchestrator = new CustomSheetNameOrchestrator(null);
            var ticks = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var view = Application.OpenForms.OfType<CustomSheetNameView>().FirstOrDefault(f => f.Visible);
                    if (view != null)
                    {
                        timer.Stop();
                        view.SheetName = typed;
                        ((Button)(ok ? view.AcceptButton : view.CancelButton)).PerformClick();
                    }
                    else if (++ticks > 100)
                    {
                        timer.Stop();
                        foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
                    }
                };
                timer.Start();
                orchestrator.Run(sheetName);
            }
            return orchestrator;
        }

        [Fact]
        public void A_sheet_name_counts_as_changed_only_when_confirmed_and_different_by_case_sensitive_comparison()
        {
            var renamed = Rename("Sheet1", "sheet1", ok: true);
            Assert.True(renamed.Changed);
            Assert.Equal("sheet1", renamed.SheetName);

            var unchanged = Rename("Sheet1", "Sheet1", ok: true);
            Assert.False(unchanged.Changed);
            Assert.Equal("Sheet1", unchanged.SheetName);

            var cancelled = Rename("Sheet1", "Totals", ok: false);
            Assert.False(cancelled.Changed);
            Assert.Equal("Sheet1", cancelled.SheetName);   // the input is echoed back
        }
    }
}

using System.Data;
using System.Drawing;
using Galdalin.TrialBalance.UI.MVP.Views;
using Infragistics.Win;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TBLinkDrillDownViewTests
    {
        // The TB link drill-down: the presenter hands the view the link's accounts with their subtotal and total rows;
        // the view binds them to its grid, right-aligns the amounts and shades only the subtotal and total rows.
        [Fact]
        public void Drill_down_shows_the_linked_accounts_and_shades_only_the_subtotal_and_total_rows()
        {
            var table = new DataTable();
            foreach (var column in new[] { "TB Name", "Account", "Description", "Balance Type", "Amount" }) table.Columns.Add(column);
            table.Rows.Add("Current", "1000", "Cash", "Final", "10.00");
            table.Rows.Add("Subtotal : ", "", "", "", "10.00");
            table.Rows.Add("Total : ", "", "", "", "10.00");

            using (var view = new TBLinkDrillDownView())
            {
                view.TBLinkDrillDownDataSource = table;
                var rows = view._grid.Rows;

                Assert.Equal(3, rows.Count);
                Assert.Equal("Cash", rows[0].Cells[2].Text);
                Assert.Equal(HAlign.Right, rows[0].Cells[4].Appearance.TextHAlign);
                Assert.NotEqual(Color.FromArgb(169, 169, 169), rows[0].Appearance.BackColor);
                Assert.Equal(DefaultableBoolean.Default, rows[0].Cells[0].Appearance.FontData.Bold);
                foreach (var i in new[] { 1, 2 })
                {
                    Assert.Equal(Color.FromArgb(169, 169, 169), rows[i].Appearance.BackColor);
                    Assert.Equal(DefaultableBoolean.True, rows[i].Cells[0].Appearance.FontData.Bold);
                    Assert.Equal(HAlign.Right, rows[i].Cells[0].Appearance.TextHAlign);
                }
            }
        }
    }
}

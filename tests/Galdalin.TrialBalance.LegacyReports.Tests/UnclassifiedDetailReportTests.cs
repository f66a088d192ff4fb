using System.Reflection;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.LegacyReports.Tests
{
    public class UnclassifiedDetailReportTests
    {
        // The unclassified detail report hands each row's level to 019's TBLink factory as a TBLinkType: group totals,
        // subgroup totals, account rows and "Subgroup: None" rows each get the link of their kind, under the names
        // TBLink writes into its XML.
        [Theory]
        [InlineData(LegacyTBLinkType.tbtMatrixGroupOfGroupsFromGlobal, "Group")]
        [InlineData(LegacyTBLinkType.tbtMatrixGroupOfAccounts, "Subgroup")]
        [InlineData(LegacyTBLinkType.tbtMatrixAccount, "Account")]
        [InlineData(LegacyTBLinkType.tbtGlobalMatrix, "GroupSubgroupNone")]
        public void RowLevels_MakeTheLinksOfTheirKind(LegacyTBLinkType level, string linkName)
        {
            var binder = new BinderEntity(null, (BinderGuid)System.Guid.NewGuid().ToString(), null, null, null, null, null);
            ITBLink link = TBLinkFactory.CreateTBLink((TBLinkType)(int)level, binder);
            Assert.Equal(linkName, link.LinkType.ToString("F"));
        }

        // A report with no detail rows (the area ends at row 10) gets its totals row on row 14, as an empty pivot
        // does: the -4 marker, 9999 and "Total" labels go on the same row as its colouring, and that row is shown.
        [Fact]
        public void SumTotal_PutsTheWholeTotalsRowOnRow14WhenTheAreaEndsHigh()
        {
            var grid = new FakeExcelGrid();
            LegacyReportsGlobalVariables.oxlAPP = grid.Application;
            var report = new LegacyUnclassifiedDetailReport(() => null);
            const BindingFlags member = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(LegacyUnclassifiedDetailReport).GetField("_sheet1Bottom", member).SetValue(report, 10);
            typeof(LegacyUnclassifiedDetailReport).GetField("_sheet1Left", member).SetValue(report, 5);
            typeof(LegacyUnclassifiedDetailReport).GetField("_iNumberOfColumns", member).SetValue(report, 2);

            typeof(LegacyUnclassifiedDetailReport).GetMethod("SumTotal", member).Invoke(report, new object[] { 1 });

            Assert.Equal("-4", grid[14, 1]);
            Assert.Equal("Total", grid[14, 5]);
            Assert.Equal(11, grid[14, 1, "Interior.ColorIndex"]);
            Assert.Null(grid[12, 5]);
            Assert.Empty(grid.HiddenRows);
        }
    }
}

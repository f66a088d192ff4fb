using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.UI;
using Galdalin.TrialBalance.Reports.UI.Tabs;
using Xunit;

public class ReportSetupTests
{
    // Job: the setup's choices pick the report definition the engine renders.
    [Fact]
    public void ClassifiedGroupSummaryOfAStandardTrialBalanceNamesItsDefinition()
    {
        var report = new ReportInfo("binder", "fileroom");
        report.ReportGroup.SummaryType = 1;
        report.ReportGroup.Classified = CheckState.Checked;

        Assert.Equal("TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP", report.GetReportDefinitionName());
    }

    [Fact]
    public void FundTrialBalanceDefinitionFollowsTheFundLayoutAndSelection()
    {
        var report = new ReportInfo("binder", "fileroom") { IsFundTB = true };
        report.ReportGroup.SummaryType = 3;
        Assert.Equal("TRIAL BALANCE UNCLASSIFIED DETAIL", report.GetReportDefinitionName()); // rows, no fund chosen
        report.ReportFunds.DisplayFunds = 2;
        Assert.Equal(string.Empty, report.GetReportDefinitionName()); // columns need chosen funds
        report.ReportFunds.ListFunds.Add(7);
        Assert.Equal("TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN", report.GetReportDefinitionName());
        report.ReportFunds.DisplayFunds = 1;
        Assert.Equal("TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND", report.GetReportDefinitionName());

        var view = new ReportInfo("binder", "fileroom", "MY VIEW", WorkpaperTypeInFund.TrialBalanceView) { IsFundTB = true };
        Assert.Equal("MY VIEW", view.GetReportDefinitionName()); // a view keeps its own definition
    }

    // Job: the JE report setup picks its layout; the first sort chosen wins.
    [Fact]
    public void JournalEntryReportLayoutFollowsItsSortAndTrialBalance()
    {
        var je = new JEReportInfo("binder", "fileroom", WorkpaperTypeInFund.rdlgJE) { SortByJEType = true, SortByFund = true };
        Assert.Equal("JOURNAL ENTRY REPORT BY TYPE", je.GetReportDefinitionName());
        je.SortByJEType = false;
        Assert.Equal("JOURNAL ENTRY REPORT BY FUND", je.GetReportDefinitionName());
        je.SortByFund = false;
        Assert.Equal("NON FUND JOURNAL ENTRY REPORT BY TYPE ONLY", je.GetReportDefinitionName());

        Assert.Equal(string.Empty, new JEReportInfo("binder", "fileroom", WorkpaperTypeInFund.TBReport).GetReportDefinitionName());
    }

    // Job: a JE report loaded with a summary type builds its workpapers from its chosen types as any other does
    // (none chosen here, so none built) rather than failing on a missing type list.
    [Fact]
    public void SummaryJournalEntryReportBuildsItsWorkpapersFromItsChosenTypes()
    {
        var je = new JEReportInfo("binder", "fileroom", WorkpaperTypeInFund.rdlgJE) { SummaryJEType = 1 };

        Assert.Empty(je.GetXML());
    }

    // Job: the balance columns a report asks the engine for.
    [Fact]
    public void BalanceTypeListReadsDistinctBalanceColumnsOfTheLayout()
    {
        var rows = XElement.Parse(@"<c>
            <selection binding='3' viewid='1'/><selection binding='5' viewid='1'/><selection binding='3' viewid='1'/>
            <selection binding='4@' viewid='1'/><selection binding='#1' viewid='1'/><selection binding='6'/></c>").Elements();
        Assert.Equal(new[] { 3, 5 }, UserColumn.GetBalanceTypeList(1, rows));

        var columns = XElement.Parse(@"<c>
            <selection balancetypeintid='9'/><selection balancetypeintid='101' tag='variance'/><selection balancetypeintid='8'/></c>").Elements();
        Assert.Equal(new[] { 9, 8 }, UserColumn.GetBalanceTypeList(2, columns));
        Assert.Empty(UserColumn.GetBalanceTypeList(3, columns));
    }

    [Fact]
    public void FundSelectionKeepsEachLevelApart()
    {
        var selected = new[] { "A;1", "F1;3", "T|S1;2", "C ;1", "B; 1", "D" };

        Assert.Equal("A,C", UserColumn.GetFundTypeParamInString(selected));
        Assert.Equal("S1", UserColumn.GetSubFundParamInString(selected));
        Assert.Equal("F1", UserColumn.GetFundParamInString(selected));
    }

    // Job: the fund page's Select All and Unselect All set the funds the report takes; a saved empty selection checks none.
    [Fact]
    public void FundPageSelectAllAndUnselectAllSetTheReportFunds()
    {
        var funds = new FundsInfo();
        using (var form = new Form())
        using (var page = new FundsControl(funds, null, false))
        {
            form.Controls.Add(page);
            var root = new TreeNode("All fund types, fund subtypes and funds");
            var fundType = new TreeNode("10 General") { Tag = "10:1:4" };
            fundType.Nodes.Add(new TreeNode("G1 Operating") { Tag = "G1:3:88" });
            fundType.Nodes.Add(new TreeNode("G2 Capital") { Tag = "G2:3:89" });
            root.Nodes.Add(fundType);
            ((TreeView)page.Controls.Find("tvFunds", true)[0]).Nodes.Add(root);
            form.Show();

            ((Button)page.Controls.Find("btnSelectAll", true)[0]).PerformClick();
            Assert.Equal(new[] { 88, 89 }, funds.ListFunds.OrderBy(id => id));
            Assert.Equal("All", funds.SelectedTreeViewData);

            ((Button)page.Controls.Find("btnDeselectAll", true)[0]).PerformClick();
            Assert.Empty(funds.ListFunds);
            Assert.Equal(string.Empty, funds.SelectedTreeViewData);

            page.SetFundTreeView(funds.SelectedTreeViewData);
            Assert.False(root.Checked);
            Assert.False(fundType.Checked);
        }
    }

    // What the settings page enables: totals are forced on even where the box is locked; references are cleared.
    [Fact]
    public void SettingsPageForcesTotalsOnAndClearsWorkpaperReferences()
    {
        var settings = new SettingsInfo { ShowWPRef = CheckState.Checked, IncludeSum = CheckState.Unchecked };
        using (var page = new SettingsControl(settings))
        {
            page.EnableIncludeSum(false);
            page.EnableShowWPRef(true);

            Assert.Equal(CheckState.Checked, settings.IncludeSum);
            Assert.False(page.ckbxIncludeSum.Enabled);
            Assert.Equal(CheckState.Unchecked, settings.ShowWPRef);
        }
    }
}

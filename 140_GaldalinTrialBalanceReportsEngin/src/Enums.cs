// The enums 140's worksheet code names but that stand nowhere in the tree.
using Galdalin.TrialBalance.Reports.Engine.Data;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    /// <summary>
    /// The fund level 140 asks 007's ReportsDAL.GetFundIndex for: 007's FundLevel under the names the worksheet code
    /// uses.
    /// </summary>
    public enum SearchList
    {
        FundType = FundLevel.FundType,
        SubFund = FundLevel.FundSubType,
        Fund = FundLevel.Fund
    }

    /// <summary>
    /// The "fund layout" report parameter; 2 builds the columns from the fund rows, as 034's ParameterHelper reads it.
    /// </summary>
    public enum eFundsLayout
    {
        FundsReportingRow = 2
    }
}

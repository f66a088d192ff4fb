// Enums 103's legacy reports name (and cast to int to compare with sheet rows, column codes and levels) that the
// tree declares and numbers nowhere. Numbered here from 1 in the order the members are named, colliding with no
// other member of the same enum; where the code shows an order (eLP's ELP_BalanceSheetBC..ELP_ProfitLossBC range,
// GroupingLevel's "below group level" test, the Grouping table's levels 1 and 2) the numbers keep it.
namespace Galdalin.TrialBalance.LegacyReports
{
    /// <summary>The level of a row in an unclassified subgroup report (group, account group, account subgroup, unclassified subgroup).</summary>
    public enum GroupingLevel
    {
        GroupLevel = 1,
        AccountGroupLevel = 2,
        AccountSubGroupLevel = 3,
        UnclassifiedSubGroupLevel = 4
    }

    /// <summary>The periods an unclassified detail report compares.</summary>
    public enum ReportSourceType
    {
        Current_Month = 1,
        Prior_Month = 2,
        Month_YTD = 3,
        Current_VS_Last = 4,
        Current_VS_Last_Last = 5,
        Current_VS_Last_VS_Last_Last = 6
    }

    /// <summary>The line drawn under a total row (nUnderline).</summary>
    public enum CellBorderLine
    {
        Underline = 1,
        BottomBorder = 2,
        DoubleBottomBorder = 3,
        TopBottomBorder = 4
    }

    /// <summary>Lead sheet types; the balance sheet to profit and loss range is tested as one.</summary>
    public enum eLP
    {
        ELP_BalanceSheetBC = 1,
        ELP_SOFP_360 = 2,
        ELP_ProfitLossBC = 3
    }

    /// <summary>The classified report kinds.</summary>
    public enum ReportType
    {
        ClassifiedADJUSTED = 1,
        ClassifiedADS = 2,
        ClassifiedCLIENT = 3,
        ClassifiedTBTOTALS = 4,
        ClassifiedWorkpapers = 5
    }

    /// <summary>The working paper sheets (trial balance, lead sheet).</summary>
    public enum eWorkingPaperSheets
    {
        TB = 1,
        LS = 2
    }

    /// <summary>The formula cell kinds of a report header (CellInfo.ColumnType).</summary>
    public enum CellTypeEnum
    {
        IN_FORMULA = 1,
        AU_FORMULA = 2
    }

    /// <summary>The fixed row and column positions of the classified detail sheet.</summary>
    public enum LegacyClassifiedDetailSheetSectionsEnum
    {
        ContentCells = 1,
        BalanceColumDataLowebound = 2
    }

    public enum LegacyClassifiedDetailSheetAllEnum
    {
        Row_1_ColumnsHeader = 1
    }

    /// <summary>The workpaper reference columns (current, current adjusted).</summary>
    public enum ExWpRefType
    {
        ExWpRefTypeCurrent = 1,
        // The siblings read the same procedure's current year as column 3 where the type asks for it
        // (LegacyClassifiedDetailReport's CalcTAGQueryValue, LegacyGeneralLedgerReport's GetCurrentBalance).
        ExWpRefTypeCurrentAdjusted = 3
    }

    /// <summary>
    /// The trial balance type (mTbType, TrialBalance.TrialBalanceTypeIntID) on which the current column is read as
    /// its adjusted counterpart: the siblings switch column 1 to 3 for type 0.
    /// </summary>
    public enum TbType
    {
        TbTypePreadjusted = 0
    }

    /// <summary>
    /// The VB6 type library's link types (tbt*) by which LegacyUnclassifiedDetailReport names its row levels and
    /// matrix types; the converted code qualified them with 019's TBLinkType, which keeps its own names (TBLink
    /// writes them into its XML). The levels are cast to 019's TBLinkType for the link, so they carry its numbers:
    /// account rows 3 (Account), subgroup totals 2 (Subgroup: their key column is written after the link, hence
    /// the fall back to the key given), group totals 1 (Group), "Subgroup: None" rows 5 (GroupSubgroupNone). The
    /// matrix types are 6 and 7, as LegacyUnclassifiedSubgroupReport tests iType in the same branches.
    /// </summary>
    public enum LegacyTBLinkType
    {
        tbtMatrixGroupOfGroupsFromGlobal = 1,
        tbtMatrixGroupOfAccounts = 2,
        tbtMatrixAccount = 3,
        tbtGlobalMatrix = 5,
        tbtMatrixGlobal = 6,
        tbtMatrixGlobalAccounts = 7
    }

    /// <summary>The kinds of row a report's grouping writes.</summary>
    public enum ReportGroupAndTotalLine
    {
        _Class = 1,
        TotalLine = 2
    }
}

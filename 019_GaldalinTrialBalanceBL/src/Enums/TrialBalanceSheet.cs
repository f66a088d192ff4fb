using Galdalin.CommonLibrary.Enums;

namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// Sheet kinds; the string code is the sheet name.
  /// </summary>
  public enum TrialBalanceSheet
  {
    [EnumStringCode ("Account Detail")] AccountDetail = 1,
    [EnumStringCode ("Account Group Summary")] AccountGroupSummary = 2,
    [EnumStringCode ("Account Sub-Group Summary")] AccountSubgroupSummary = 3,
    [EnumStringCode ("Fund Group Summary")] FundGroupSummary = 4,
    [EnumStringCode ("Fund Sub-Group Summary")] FundSubgroupSummary = 5,
    [EnumStringCode ("Parameter")] FundParameterHiddenSheet = 6,
    // Aliases by which 037's trial balance workbook names the summary sheets and the first fund sheet; they carry the
    // same sheet names, so a value's name resolves to its sheet name whichever of its names ToString gives.
    [EnumStringCode ("Account Group Summary")] GroupSummary = AccountGroupSummary,
    [EnumStringCode ("Account Sub-Group Summary")] SubgroupSummary = AccountSubgroupSummary,
    [EnumStringCode ("Fund Group Summary")] FundName1 = FundGroupSummary,
    // Alias by which 085's trial balance edit mode names the account detail sheet.
    [EnumStringCode ("Account Detail")] TrialBalanceDetail = AccountDetail,
  }
}

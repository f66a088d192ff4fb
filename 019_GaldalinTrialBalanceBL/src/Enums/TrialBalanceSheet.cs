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
  }
}

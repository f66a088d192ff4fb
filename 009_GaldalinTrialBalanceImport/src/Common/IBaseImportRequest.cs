/*
 * Read-only settings shared by the import requests: the target SQL machine and trial balance,
 * append mode, tax and grouping list conversion, prior periods, balance type, rounding and the
 * client file path. The tax grouping fields come from ITaxGroupingImportRequest.
 */
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.Common
{
  public interface IBaseImportRequest : ITaxGroupingImportRequest
  {
    string SqlComputerName { get; }
    bool IsCentral { get; }
    bool Append { get; }
    TrialBalanceGuid TrialBalanceGuid { get; }
    List<string> ConvertNontaxGroupingLists { get; }
    bool ConvertTaxCodes { get; }
    string MapToEngagementGroupingListName { get; }
    string TaxVendorName { get; }
    int PriorPeriods { get; }
    string BalanceType { get; }
    bool IsRounding { get; }
    string RoundingAccountId { get; }
    string RoundingAccountDescription { get; }
    int RoundingDegree { get; }
    string ClientFilePath { get; }
  }
}

/*
 * Write-only setters for the base request settings. TaxVendorType, TaxEntityType and TaxYear are
 * set here directly, while the read side gets them from ITaxGroupingImportRequest. There are no
 * setters for TrialBalanceGuid, IsRounding or ConvertNontaxGroupingLists.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.Common
{
  public interface IConfigureBaseImportRequest
  {
    string SqlComputerName { set; }
    bool IsCentral { set; }
    bool Append { set; }
    TaxVendorType TaxVendorType { set; }
    bool ConvertTaxCodes { set; }
    TaxType TaxEntityType { set; }
    string MapToEngagementGroupingListName { set; }
    string TaxVendorName { set; }
    int TaxYear { set; }
    int PriorPeriods { set; }
    string BalanceType { set; }
    string RoundingAccountId { set; }
    string RoundingAccountDescription { set; }
    int RoundingDegree { set; }
    string ClientFilePath { set; }
  }
}

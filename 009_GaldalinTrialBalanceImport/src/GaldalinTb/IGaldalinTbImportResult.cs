/*
 * Outcome of a trial balance file import: the client path, conversion flags, tax vendor, entity
 * type, counts of invalid accounts and unmapped classifications, the last period and the
 * underscore flag. Only the two grouping names are settable.
 */
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  public interface IGaldalinTbImportResult : IBaseImportResult
  {
    string ClientFilePath { get; }
    bool ConvertLeadsAndClassifications { get; }
    bool ConvertTaxCodes { get; }
    string EngagementTbName { get; }
    int InvalidAccountsCount { get; }
    bool IsUnderScoreApplied { get; }
    string LastPeriod { get; }
    string LeadSubLeadGroupName { set; get; }
    string TaxEntityType { get; }
    string TaxGroupingListName { set; get; }
    string TaxVendorName { get; }
    int UnMappedClassCount { get; }
  }
}

/*
 * Tax grouping part of a request: entity type, vendor, tax year, grouping list name and the IsGifi
 * flag.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.Groupings
{
    public interface ITaxGroupingImportRequest
    {
        TaxType TaxEntityType { get; }
        TaxVendorType TaxVendorType { get; }
        int TaxYear { get; }
        string TaxGroupingListName { get; }
        bool IsGifi { get; }
    }
}

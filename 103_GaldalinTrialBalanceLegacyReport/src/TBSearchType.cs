// TBSearchType: the search result types (TBSearchResult.Type) of a "Columns" search; declared nowhere in the tree.
// ProcessWPRefInColumn of the sibling reports writes the work-paper references into the columns whose search result
// has Type 5 (103's DbColumnType.WpRefColumnType), where LegacyUnclassifiedSummaryReport.PopulateDetails.cs names tbsTypeColumnAmount.
namespace Galdalin.TrialBalance.LegacyReports
{
    public enum TBSearchType
    {
        tbsTypeColumnAmount = 5
    }
}

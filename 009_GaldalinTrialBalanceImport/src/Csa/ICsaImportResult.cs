/*
 * CSA import outcome: the account count, rounding text, the tax grouping list name, grouping list
 * name pairs and an AccGrpName value.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.Csa
{
    public interface ICsaImportResult : IBaseImportResult, IRoundingImportResult
    {
        string TaxGroupingListName { get; set; }
        List<GroupingListNamePair> GroupingListNamePairs { set; get; }
        string AccGrpName { get; set; }
    }
}

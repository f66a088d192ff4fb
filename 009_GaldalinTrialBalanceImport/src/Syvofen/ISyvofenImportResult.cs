/*
 * SyvoFen import outcome: the account count, rounding text, the tax grouping list name and
 * grouping list name pairs, the same as the CSA result without AccGrpName.
 */
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Csa;
using Galdalin.TrialBalance.Import.Groupings;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    public interface ISyvofenImportResult : IBaseImportResult, IRoundingImportResult
    {
        string TaxGroupingListName { get; set; }
        List<GroupingListNamePair> GroupingListNamePairs { set; get; }
    }
}

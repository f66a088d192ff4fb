/*
 * Holds the outcome of an import as settable properties behind ICsaImportResult: grouping list
 * names, the account grouping name, rounding account details and amount, and the number of
 * accounts imported.
 */
#region

using System.Collections.Generic;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;

#endregion

namespace Galdalin.TrialBalance.Import.Csa {
    public class CsaImportResult : ICsaImportResult {
        public string TaxGroupingListName { get; set; }
        public List<GroupingListNamePair> GroupingListNamePairs { get; set; }
        public string AccGrpName { get; set; }
        public string RoundingAccountNumber { get; set; }
        public string RoundingAccountDescription { get; set; }
        public string RoundingAmount { get; set; }
        public int NumberOfAccountsImported { get; set; }
    }
}

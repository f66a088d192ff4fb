/*
 * Plain property bag holding one named link formula of a trial balance, identified by the trial
 * balance and formula ids, with no logic.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Trial balance Link formula data model
    /// </summary>
    public class TrialBalanceLinkFormulaDataModel
    {
        public long TrialBalanceIntId { get; set; }

        public int FormulaIntId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Kept as a plain string that nothing here parses or validates.
        /// </summary>
        public string Formula { get; set; }

        public DateTime LastUpdatedDtTm { get; set; }
    }
}

/*
 * Plain settable request that carries a binder, a consolidated document id and a count of prior
 * periods.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedSumBalanceOfPriorYearsRequest
    {

        #region Properties
        public BinderGuid BinderGuid { get; set; }

        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }

        /// <summary>
        /// Declared as short, and nothing here rejects zero or negative counts.
        /// </summary>
        public short NumberOfPriorPeriods { get; set; }
        #endregion


    }
}

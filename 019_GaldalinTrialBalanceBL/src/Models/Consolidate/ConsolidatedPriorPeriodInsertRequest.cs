/*
 * Carries what is needed to add a prior period to a consolidated trial balance: the binder, the
 * consolidated document and the period number.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedPriorPeriodInsertRequest
    {
        #region Property

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public short PriorPeriodNo { get; set; }

        #endregion
    }
}

/*
 * Carries the binder and consolidated document identifiers that the handler uses to find the trial
 * balance receiving the column.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedAddM3BookedBalanceColumnRequest
    {
        #region Public Properties

        public BinderGuid BinderGuid { get; set; }

        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }

        #endregion Public Properties
    }
}

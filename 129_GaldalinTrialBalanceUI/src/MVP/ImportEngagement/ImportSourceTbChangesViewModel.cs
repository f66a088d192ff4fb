/*
 * Carries the trial balances offered for a binder, the selected one, and whether OK is enabled.
 * ToString prints the list through List's own ToString, which gives its type name rather than its
 * items.
 */
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
	public class ImportSourceTbChangesViewModel
    {
        public BinderGuid BinderGuid { get; set; }

        public List<TrialBalanceViewModel> TrialBalances { get; set; }

        public TrialBalanceViewModel SelectedTrialBalance { get; set; }

        public bool EnableOk { get; set; }

        public override string ToString()
        {
            return $"BinderGuid: {BinderGuid}, TrialBalances: {TrialBalances}, SelectedTrialBalance: {SelectedTrialBalance}, EnableOk: {EnableOk}";
        }
    }
}

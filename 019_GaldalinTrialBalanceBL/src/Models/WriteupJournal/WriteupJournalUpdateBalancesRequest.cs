/*
 * Input for the balance update handler: the binder, the trial balance, the account ids to
 * recompute, and optional period dates that replace the binder's own when set.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Infrastructure.Requests;

using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalUpdateBalancesRequest
    {
        public BinderGuid BinderGuid { get; set; }

        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        public DateTime? OverrideCurrentPeriodBeginDate { get; set; }

        public DateTime? OverrideCurrentPeriodEndDate { get; set; }

        public List<int> AccountIds { get; set; }
    }
}

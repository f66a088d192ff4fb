/*
 * Data carrier for saving writeup journal options: it names the binder and trial balance, a
 * journal type id, the chosen account, date and reference settings, and a specific date.
 */
using System;

using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;


namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalOptionsSaveRequest
    {
        public BinderGuid BinderGuid { get; set; }

        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        public int JournalTypeId { get; set; }

        public WriteupOptionsSettings.Account AccountSetting { get; set; }

        public WriteupOptionsSettings.Date DateSetting { get; set; }

        public WriteupOptionsSettings.Reference ReferenceSetting { get; set; }

        public DateTime SpecificDate { get; set; }
    }
}

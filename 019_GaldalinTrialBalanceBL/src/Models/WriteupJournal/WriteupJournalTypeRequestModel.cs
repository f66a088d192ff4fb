/*
 * Carries a write-up journal type's binder and trial balance keys, its optional id, abbreviation
 * and description into validation.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalTypeRequestModel
    {
        public BinderGuid BinderGuid { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public int? JournalTypeId { get; set; }
        public string Abbreviation { get; set; }
        public string Description { get; set; }
    }
}

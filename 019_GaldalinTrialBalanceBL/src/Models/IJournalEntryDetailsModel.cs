/*
 * Holds a trial balance, a journal entry and its type, a read-only flag and a base link for
 * journal entry details. QuickLinkUpdateCheckCriteria returns a bool, and BinderGuid has only a
 * getter.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface IJournalEntryDetailsModel : System.IDisposable
    {
        BinderGuid BinderGuid { get; }
        ITrialBalanceEntity TrialBalance { get; set; }
        bool IsTrialBalanceReadOnly { get; set; }

        IJournalEntryEntity JournalEntry { get; set; }
        IJournalEntryTypeEntity JournalEntryType { get; set; }
        string BaseLink { get; set; }
        bool QuickLinkUpdateCheckCriteria();
    }
}

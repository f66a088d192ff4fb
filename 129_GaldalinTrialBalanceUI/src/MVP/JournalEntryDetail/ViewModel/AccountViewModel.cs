/*
 * Copies an account entity's integer id, character number and description into a plain object with
 * settable properties that the journal entry details screen can display.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel
{
    public class AccountViewModel
    {
        public AccountViewModel(IAccountEntity account)
        {
            Id = account.AccountIntId;
            Number = account.AccountCharNo;
            Description = account.Description;
        }

        public int Id { get; set; }

        public string Number { get; set; }

        public string Description { get; set; }
    }
}

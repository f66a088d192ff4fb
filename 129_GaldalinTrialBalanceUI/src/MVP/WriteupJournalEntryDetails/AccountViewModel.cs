/*
 * Carries one account's id, number, description and display name as settable properties, with no
 * logic.
 */
namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class AccountViewModel
    {
        public int Id { get; set; }
        public string AccountNumber { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
    }
}

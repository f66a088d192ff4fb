// The localizer's form and item ids and the help topic of the journal entry summary dialog (JournalEntrySummaryView):
// numbered nowhere in the tree (nor is the forms resource they index), so they take numbers from 22100 on, which
// collide with no other id.
namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary
{
    internal static class FormTopid
    {
        public const int ProposedJournalEntries = 22100; // numbered nowhere in the tree
    }

    internal static class ControlTopid
    {
        // numbered nowhere in the tree
        public const int ProposedJournalEntries_Title = 22101;
        public const int ProposedJournalEntries_TrialBalanceLabel = 22102;
        public const int ProposedJournalEntries_NewButton = 22103;
        public const int ProposedJournalEntries_OpenButton = 22104;
        public const int ProposedJournalEntries_DeleteButton = 22105;
        public const int ProposedJournalEntries_CloseButton = 22106;
        public const int ProposedJournalEntries_HelpButton = 22107;
    }

    internal enum FormHelpTopid
    {
        ProposedJournalEntries = 22108 // numbered nowhere in the tree
    }
}

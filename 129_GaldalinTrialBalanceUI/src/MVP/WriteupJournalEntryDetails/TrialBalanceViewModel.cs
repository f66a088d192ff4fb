/*
 * Carries a trial balance's workpaper and trial balance identifiers, name, index, display name and
 * read-only flag as settable properties, with no logic.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class TrialBalanceViewModel
    {
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public string Name { get; set; }
        public string Index { get; set; }
        public string DisplayName { get; set; }
        public bool IsReadOnly { get; set; }
    }
}

// The legacy write-up report create dialog's view models: their source is not in the tree. Built from what its
// presenter fills in and its view binds (the combos show Name).
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    /// <summary>One trial balance of the trial balance combo.</summary>
    public class TrialBalanceViewModel
    {
        public string Name { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public TrialBalanceGuid TrialBalanceGuid { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>One write-up journal type of the journal type list.</summary>
    public class WriteupJournalTypeViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }

        public override string ToString() => Name;
    }
}

// JournalEntryTypeIntId: journal entry type ids, named by 019's consolidation queries; declared nowhere in the tree.
// M3 is 8, the type 019's M3JournalEntryHeader creates its M3 journal entries with.
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
    public enum JournalEntryTypeIntId
    {
        M3 = 8
    }
}

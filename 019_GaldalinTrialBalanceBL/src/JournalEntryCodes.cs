// Codes that 019's GroupEntity (M3 temporary/permanent balances) and TaxEntityNumberModel name; their source is not in
// the tree. The numbers are the tree's own: SubgroupEntity computes the same balances from journal entries of type 8
// with line M3 types 1 (temporary) and 2 (permanent) (as the M3Type enum numbers them), and the tax entity numbers
// are those of 117's TaxType (None 0, CCorp 1, SCorp 2, Partnership 3).
namespace Galdalin.TrialBalance.BL.Entities
{
    /// <summary>Journal entry type ids (JournalEntryTypeIntId).</summary>
    public enum JournalEntryType
    {
        RJ = 8,
        // Named by 129's journal entry summary (the closing entries, shown with a paper clip) and numbered nowhere in
        // the tree (117's GlobalConstants.JournalEntryType numbers the user and system types, none of them closing):
        // 22100 collides with no other.
        Closing = 22100
    }

    /// <summary>The M3 type of a journal entry line (its raw short M3Type).</summary>
    public static class NetDepTransaction
    {
        public const short Temporary = 1;
        public const short Permanent = 2;
    }
}

namespace Galdalin.TrialBalance.BL.Models
{
    /// <summary>Tax entity numbers of a grouping list.</summary>
    public enum enumTaxEntityNumber
    {
        NotTax = 0,
        Ccorp = 1,
        Scorp = 2,
        Partnership = 3
    }
}

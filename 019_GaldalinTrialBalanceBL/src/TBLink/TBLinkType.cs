/*
 * Link kinds, with Invalid at -1000, far outside the -2 to 5 range that the valid kinds use.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public enum TBLinkType
    {
        Invalid = -1000,

        AccountType = -2,

        AccountClass = -1,

        RatioClass = 0,

        Group = 1,

        Subgroup = 2,

        Account = 3,

        JournalEntryDetail = 4,

        GroupSubgroupNone = 5
    }
}

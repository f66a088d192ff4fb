/*
 * Kinds of column, such as index, description, balance, journal entry and variance columns.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public enum ColumnType
    {
        Index,

        Description,

        Balance,

        JournalEntry,

        Variance,

        WorkpaperReference,
        Consolidated
    }
}

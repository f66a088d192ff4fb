namespace Galdalin.TrialBalance.BL.Enums
{
    /// <summary>
    /// Kind of content a column holds.
    /// </summary>
    public enum BalanceTypeCategory
    {
        Index,
        Description,
        Balance,
        JournalEntry,
        Variance,
        WorkpaperReference,
        Consolidated,
    }
}

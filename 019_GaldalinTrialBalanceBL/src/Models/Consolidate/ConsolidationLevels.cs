namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    /// Unknown is the default zero value, so an unset level reads as Unknown.
    /// </summary>
    public enum ConsolidationLevels
    {
        Unknown,
        Group,
        Subgroup,
        Account,
        // Named by 037 (a consolidation whose subsidiaries are whole clients) and numbered nowhere in the tree: it takes
        // the next number, which collides with no other.
        Client
    }
}

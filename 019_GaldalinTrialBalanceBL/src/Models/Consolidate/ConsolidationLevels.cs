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
        Client,
        // Named by 129's consolidate dialog (the level a subsidiary with no override of its own takes) and numbered
        // nowhere in the tree: 5 collides with no other.
        Full = 5,
        // Aliases by which 129's consolidate dialog names the levels above.
        BasedOnGroups = Group,
        BasedOnSubgroups = Subgroup,
        BasedOnAccountsDetail = Account
    }
}

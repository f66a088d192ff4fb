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
        Account
    }
}

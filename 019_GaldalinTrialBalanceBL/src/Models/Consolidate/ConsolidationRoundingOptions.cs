namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    /// Backed by short; None is 0, then One up to Thousand are 1 to 4 in declared order.
    /// </summary>
    public enum ConsolidationRoundingOptions : short
    {
        None,
        One,
        Ten,
        Hundred,
        Thousand
    }
}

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
        Thousand,
        // Named by ConsolidateRequestHandler's validation and numbered nowhere in the tree: each takes a number that
        // collides with no other.
        Zero = 5,
        Millions = 6,
        // Aliases by which ConsolidateRequestHandler names the options above.
        NoRounding = None,
        Ones = One,
        Thousands = Thousand,
        // Aliases by which 129's consolidate dialog names the options above.
        OneHundred = Hundred,
        OneThousand = Thousand,
        LeaveUnchanged = None
    }
}

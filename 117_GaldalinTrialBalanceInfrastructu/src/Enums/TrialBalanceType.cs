namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Trial balance type index must not change!
	/// </summary>
    public enum TrialBalanceType
    {
        /// <summary>
        /// Standard is 0, so a zero default reads as Standard, not Undefined.
        /// </summary>
        Undefined = -1,
        Standard = 0,
        Consolidated = 1,
        WriteUp = 2,
        Fund = 3,
        // Named by 019 and numbered nowhere in the tree: each takes a number that collides with no other member.
        ESTB = 4,
        OneColumnVersion = 5,
        ThreeColumnVersion = 6,
        ThreeColumnVersionWithPriorYears = 7,
        Prepared = 8,
        Excel = 9,
        Approved = 10,
        DetailTrialBalance = 11,
        TaxTrialBalance = 12,
        // Named by 136's account API and numbered nowhere in the tree: a number that collides with no other member.
        CurrentYear = 13,
        // Aliases by which 019 names the trial balance types.
        Regular = Standard,
        Writeup = WriteUp,
        Consolidation = Consolidated,
        Invalid = Undefined,
        Consol = Consolidated,
        StandardTrialBalance = Standard,
        // Named by 129's consolidate dialog and numbered nowhere in the tree: 14 collides with no other member.
        ReviewTrialBalance = 14,
        // Named by 009's accounts grid helper (which balance column of the import grid a type reads) and numbered
        // nowhere in the tree: 15 and 16 collide with no other member.
        AccountBalance = 15,
        AccountBalanceUnadjusted = 16
    }
}

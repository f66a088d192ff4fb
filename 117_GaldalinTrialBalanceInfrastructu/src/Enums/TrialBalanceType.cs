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
        Fund = 3
    }
}

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Rounding level index must not change!
	/// </summary>
	public enum RoundingLevel
	{
		/// <summary>
		/// Each value is the rounding unit itself, e.g. Thousands = 1000; None is 0 rather than 1.
		/// </summary>
		None = 0, 
		Ones = 1, 
		Tens = 10, 
		Hundreds = 100, 
		Thousands = 1000,
		// Aliases by which 009's import wizard names the levels above.
		Unit = Ones,
		Ten = Tens,
		Hundred = Hundreds,
		Thousand = Thousands
	}
}

using System;

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Tax Type Index must not change!
  /// <remarks>If you add elements, also change SetupOptions.GetTaxTypeFromCode</remarks>
	/// </summary>
	public enum TaxType : short
	{
		/// <summary>
		/// Backed by short; values jump from 5 to 11 and 102, so the codes are not a contiguous
		/// range.
		/// </summary>
		None = 0, 
		CCorp = 1, 
		SCorp = 2, 
		Partnership = 3, 
		NotForProfit = 4, 
    Individual = 5, 
    Gifi11 = 11, 
    Gifi102 = 102
	}
}

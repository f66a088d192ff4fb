namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Balance type index must not change!<br/>
  /// but will resolve mapping problems from table to constant
	/// </summary>
	public enum BalanceTypeIndex
	{
		/// <summary>
		/// Only odd numbers are used; the values are stored codes and must match the table mapping,
		/// not run sequentially.
		/// </summary>
		Beginning = 1, 
		Unadjusted = 3, 
		Adjusted = 5, 
		Final = 7, 
		FederalTax = 9, 
		StateTax = 11
	}
}

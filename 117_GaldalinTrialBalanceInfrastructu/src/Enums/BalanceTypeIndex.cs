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
		StateTax = 11,
		// Named by 009's GaldalinTb balance getter (the write-up column of later periods) and numbered nowhere in the tree:
		// 13, the next odd number, collides with no other.
		CurrentAfterReclass = 13,
		// Aliases by which 009's GaldalinTb balance getter names the columns above: the editable unadjusted balance, then
		// the balance after adjusting (AJE), reclassifying (RJE) and tax (TJE) entries.
		CurrentEditable = Unadjusted,
		Aje = Adjusted,
		AjeRje = Final,
		AjeRjeTje = FederalTax
	}
}

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Tax country must not change!<br/>
  /// will resolve mapping problems from table to constant
	/// </summary>
	public enum TaxCountry
	{
		/// <summary>
		/// UnitedStates is 0, so an unset field reads as UnitedStates.
		/// </summary>
		UnitedStates = 0, 
		Canada = 1, 
		Australia = 2,
		// Numbered nowhere in the tree (named by 019's tax grouping update): each takes a number that collides with no other.
		NewZealand = 3,
		Spain = 4,
		// Aliases by which 019 names the countries above.
		US = UnitedStates,
		Usa = UnitedStates,
		CA = Canada
	}
}

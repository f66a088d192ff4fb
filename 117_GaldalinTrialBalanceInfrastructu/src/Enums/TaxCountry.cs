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
		Australia = 2
	}
}

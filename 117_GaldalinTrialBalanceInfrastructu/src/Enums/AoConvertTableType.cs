namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Ao convert table type index must not change!
	/// </summary>
	public enum AoConvertTableType
	{
		/// <summary>
		/// Zero is TaxConversion, so an unset field selects tax conversion.
		/// </summary>
		TaxConversion = 0, 
		ClassificationConversion = 1
	}
}

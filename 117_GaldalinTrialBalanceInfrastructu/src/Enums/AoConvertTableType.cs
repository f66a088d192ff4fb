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
		ClassificationConversion = 1,
		// Numbered nowhere in the tree (named by 107's AoConvertDataQueries and 019): each takes a number that collides
		// with no other.
		Class = 2,
		General = 3,
		TaxClassifications = 4,
		TaxGroupingAndCoding = 5,
		// Aliases by which 009 names the table types 107 parses: XXX_CLASS tables (Class) and the others (General).
		Classification = Class,
		TaxGrouping = General
	}
}

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// GaldalinTbTaxConverter index must not change!
	/// </summary>
	public enum GaldalinTbTaxConverterIndex
	{
		/// <summary>
		/// The digit suffix repeats each value, so a name change must keep the matching number.
		/// </summary>
		None0 = 0, 
		Melrilix1 = 1, 
		GoSystem2 = 2, 
		Lacerte3 = 3, 
		Other4 = 4,
		// Numbered nowhere in the tree (named by 107's AoConvertDataQueries and 019): each takes a number that collides
		// with no other.
		ProSystem2007andHighter = 5,
		// Aliases by which 107 names the converters above.
		None = None0,
		Lacerte = Lacerte3,
		Others = Other4,
		// Alias by which 009 names the converter index of the tax grouping tables, which 107 parses as none.
		GaldalinTbTaxConverterIndex_VD = None0
	}
}

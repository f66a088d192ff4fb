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
		Other4 = 4
	}
}

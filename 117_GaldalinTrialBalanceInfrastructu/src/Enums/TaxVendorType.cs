namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Tax vendor type index must not change!
	/// </summary>
	public enum TaxVendorType : short
	{
		/// <summary>
		/// Number suffixes differ from GaldalinTbTaxConverterIndex for the same vendor, so never
		/// cast one enum to the other.
		/// </summary>
		None = 0, 
		Lacerte1 = 1, 
		Melrilix2 = 2, 
		GoSystem3 = 3, 
		Gifi4 = 4, 
		Australia5 = 5, 
		UltraTax6 = 6
	}
}

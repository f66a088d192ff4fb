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
		UltraTax6 = 6,
		// Numbered nowhere in the tree (named by 107's AoConvertDataQueries and 019): each takes a number that collides
		// with no other.
		ProSystem = 7,
		Other = 8,
		GIFI2006 = 9,
		UsFederal = 10,
		CanadaFederal = 11,
		Oficinavirtual = 12,
		MondFerrier = 13,
		// Aliases by which 107 and 019 name the vendors above.
		Lacerte = Lacerte1,
		UltraTax = UltraTax6,
		// Named by 009 and numbered nowhere in the tree: each takes a number that collides with no other (Unique is the
		// vendor code 009 writes for tax groups; TaxVendor_SyvoFen is the vendor of Canadian GIFI groupings).
		Unique = 14,
		TaxVendor_SyvoFen = 15,
		// Aliases by which 009 names the vendors above (UltraTax is Thomson's).
		Melrilix = Melrilix2,
		Thomson = UltraTax6,
		TaxVendor_Unspecified = None,
		Unknown = None
	}
}

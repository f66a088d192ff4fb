using System;

namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Tax Type Index must not change!
  /// <remarks>If you add elements, also change SetupOptions.GetTaxTypeFromCode</remarks>
	/// </summary>
	public enum TaxType : short
	{
		/// <summary>
		/// Backed by short; values jump from 5 to 11 and 102, so the codes are not a contiguous
		/// range.
		/// </summary>
		None = 0, 
		CCorp = 1, 
		SCorp = 2, 
		Partnership = 3, 
		NotForProfit = 4, 
    Individual = 5, 
    Gifi11 = 11, 
    Gifi102 = 102,
    // Tax types that 019's AOPTX names and the tree numbers nowhere: each takes a number that collides with no other.
    USATax = 6,
    FastTax = 7,
    LacerteTax = 8,
    Canada = 9,
    Aus_NotForProfit = 10,
    Aus_SuperFund = 12,
    CDN_Income = 13,
    // Alias by which 019 names the non-tax type.
    NonTax = None,
    Partner = Partnership,
    // Named by 009 (Canadian GIFI groupings) and numbered nowhere in the tree: 14 collides with no other.
    CA_Tax_GIFI = 14,
    // Alias by which 009 names the unspecified type.
    Tax_Unspecified = None,
    // Named by 129's tax groupings (the types whose rental properties take their own properties) and numbered nowhere
    // in the tree: 15 to 17 collide with no other.
    Farm = 15,
    FarmAux = 16,
    NonFarmRental = 17,
    // The tax entity types by which 129's tax groupings dialog shows or hides its tabs, numbered nowhere in the tree:
    // 22012 to 22015 collide with no other.
    Rentals = 22012,
    Farms = 22013,
    BusLive = 22014,
    CapitalDispositionLandUsethisfortypewithnoEntities = 22015
	}
}

/*
 * Contract walking tax data from the top down: all vendors, a vendor's years, and a vendor year's
 * tax lines and option codes.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Queries
{
	public interface IAoptxQueries
	{
		List<ITaxVendorEntity> GetAllTaxVendors();
		List<ITaxVendorYearEntity> GetAllAoptxVendorYears(ITaxVendorEntity vendor);
		List<ITaxLineEntity> GetAllTaxLines(ITaxVendorYearEntity vendorYear);
		List<ITaxOptionCodeEntity> GetAllTaxOptionCodes(ITaxVendorYearEntity vendorYear);
	}
}

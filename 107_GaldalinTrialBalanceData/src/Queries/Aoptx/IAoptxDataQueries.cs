/*
 * Reads tax data step by step: vendors, then the years of one vendor, then the tax lines and
 * option codes for one vendor year.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.Data.Queries.Aoptx
{
    public interface IAoptxDataQueries
    {
        List<TaxVendorDataModel> GetAllAoptxVendors();

        List<TaxVendorYearDataModel> GetAllAoptxVendorYears(TaxVendorDataModel vendor);

        List<TaxLineDataModel> GetAllTaxLines(TaxVendorYearDataModel vendorYear);

        List<TaxOptionCodeDataModel> GetAllTaxOptionCodes(TaxVendorYearDataModel vendorYear);

    }
}

/*
 * Builds display names for a tax grouping from a tax year, a tax entity type and a tax vendor
 * type, taken either directly or from an import request. All four request overloads read those
 * three values and pass them to the integer overload of GetShortName. The entity text comes from
 * TaxEntityHelper, the vendor text from TaxVendorShortName, and the integer GetLongName also sends
 * the year through TaxYearHelper.
 */
using System;
using Galdalin.TrialBalance.BL.DomainModel;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class TaxGroupingName
    {
        internal static string GetShortName(ITaxGroupingImportRequest request)
        {
            try
            {
                return TaxGroupingName.GetShortName(request.TaxYear, request.TaxEntityType, request.TaxVendorType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static string GetShortName(IBaseImportRequest request)
        {
            try {
                return TaxGroupingName.GetShortName(request.TaxYear, request.TaxEntityType, request.TaxVendorType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The year is written unchanged, followed by a space, the entity short name, a hyphen with
        /// no spaces and the vendor name. For example, ProSystem with 2021 gives "2021 ", then the
        /// entity short name, then "-ProSystem fx".
        /// </summary>
        internal static string GetShortName(int taxYear, TaxType taxEntityType, TaxVendorType taxVendorType)
        {
            try {
                return string.Format("{0} {1}-{2}", taxYear, TaxEntityHelper.GetTaxEntityShortName(taxEntityType), TaxVendorShortName.GetTaxVendorShortName(taxVendorType));
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static string GetLongName(ITaxGroupingImportRequest request)
        {
            try
            {
                return TaxGroupingName.GetShortName(request.TaxYear, request.TaxEntityType, request.TaxVendorType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static string GetLongName(IBaseImportRequest request)
        {
            try
            {
                return TaxGroupingName.GetShortName(request.TaxYear, request.TaxEntityType, request.TaxVendorType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This differs from the short form in three ways. The year goes through TaxYearHelper, so
        /// it is blank unless the vendor is ProSystem and the year is 2002 or later. The entity
        /// uses its long name, and " - " with spaces separates the vendor.
        /// </summary>
        internal static string GetLongName(int taxYear, TaxType taxEntityType, TaxVendorType taxVendorType)
        {
            try {
                return string.Format("{0} {1} - {2}", TaxYearHelper.GetDisplayableTaxYear(taxVendorType, taxYear), TaxEntityHelper.GetTaxEntityLongName(taxEntityType), TaxVendorShortName.GetTaxVendorShortName(taxVendorType));
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

/*
 * Decides whether a tax year appears in a tax grouping's long name.
 */
using System;
using Galdalin.TrialBalance.BL.DomainModel;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Import.Groupings;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class TaxYearHelper
    {
        internal static string GetDisplayableTaxYear(TaxVendorType taxVendorType, int taxYear)
        {
            string val;
            try {
                // The year is shown only for ProSystem from 2002 onward. ProSystem with 2001, or
                // Lacerte with 2021, both give an empty string.
                val = (taxVendorType == TaxVendorType.ProSystem && taxYear >= 2002) ? taxYear.ToString() : string.Empty;
                return val;
            } catch (Exception) {
                val = string.Empty;
                return val;
            }
        }
    }
}

/*
 * Maps a TaxVendorType to the vendor text used in tax grouping names, and falls back to a fixed
 * label for any vendor type it does not list.
 */
using System;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.DomainModel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class TaxVendorShortName
    {
        internal const string ProsystemFx = "ProSystem fx";
        internal const string ProsystemFxTax = "ProSystem fx Tax";
        internal const string Lacerte = "Lacerte";
        internal const string GoSystem = "GoSystem";
        internal const string GoSystemTax = "GoSystem Tax";
        internal const string Other = "Other";

        public static string GetTaxVendorShortName(TaxVendorType taxVendorType)
        {
            string val;
            try {
                // Only three enum values get their own name. GoSystem3 maps to "GoSystem", and
                // every value not named here, including ones with similar names, gets "Other".
                switch (taxVendorType) {
                case TaxVendorType.ProSystem:
                    val = ProsystemFx;
                    break;
                case TaxVendorType.GoSystem3:
                    val = GoSystem;
                    break;
                case TaxVendorType.Lacerte:
                    val = Lacerte;
                    break;
                default:
                    val = Other;
                    break;
                }
                return val;
            } catch (Exception) {
                throw;
            }
        }
    }
}

/*
 * Maps a tax entity type to short and long display names, so SCorp gives "S-Corp" and "S-Corp Tax
 * Codes 1120S".
 */
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class TaxEntityHelper {
        public static string GetTaxEntityShortName(TaxType taxEntityType) {
            switch (taxEntityType) {
                case TaxType.CCorp:
                    return "C-Corp";
                case TaxType.SCorp:
                    return "S-Corp";
                case TaxType.Partnership:
                    return "Partnership";
                case TaxType.NotForProfit:
                    return "Exempt Org";
                // Any other TaxType value gets an empty string rather than an error, so callers
                // must handle a blank name.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Long names add the tax code form number to the category, and NotForProfit is labelled
        /// "Non-Profit" here but "Exempt Org" in the short name.
        /// </summary>
        public static string GetTaxEntityLongName(TaxType taxEntityType) {
            switch (taxEntityType)
            {
                case TaxType.CCorp:
                    return "C-Corp Tax Codes 1120";
                case TaxType.SCorp:
                    return "S-Corp Tax Codes 1120S";
                case TaxType.Partnership:
                    return "Partnership Tax Codes 1065";
                case TaxType.NotForProfit:
                    return "Non-Profit Tax Codes 990";
                default:
                    return string.Empty;
            }
        }
    }
}

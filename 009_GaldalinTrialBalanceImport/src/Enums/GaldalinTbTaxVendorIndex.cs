/*
 * Vendor choices numbered from 5 after None0; each name ends with its value.
 */
namespace Galdalin.TrialBalance.Import.Enums
{
    public enum GaldalinTbTaxVendorIndex
    {
        None0,
        Melrilix5 = 5,
        GoSystem6,
        Lacerte7,
        Other8
    }
}

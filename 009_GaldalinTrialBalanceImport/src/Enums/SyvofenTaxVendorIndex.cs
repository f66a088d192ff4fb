/*
 * SyvoFen tax vendor choices, including Gifi4; each name ends with its value.
 */
namespace Galdalin.TrialBalance.Import.Enums
{
  public enum SyvofenTaxVendorIndex
  {
    None0,
    Melrilix1,
    GoSystem2,
    Lacerte3,
    Gifi4
  }
}

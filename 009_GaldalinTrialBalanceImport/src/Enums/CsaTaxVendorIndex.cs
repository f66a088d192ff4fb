/*
 * CSA tax vendor choices; each name ends with its implicit value.
 */
namespace Galdalin.TrialBalance.Import.Enums
{
  public enum CsaTaxVendorIndex
  {
    None0,
    Melrilix1,
    Lacerte2
  }
}

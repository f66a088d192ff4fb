/*
 * Values start at 1, so a default zero matches none of them.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public enum TaxGroupingUpdateAccountClassOption
    {
        None = 1,
        Empty,
        All
    }
}

/*
 * Adds the link that SumTbLink returns to the base formula and value.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface ITBLinksSum : ITBLinkBase
    {
        ITBLink SumTbLink { get; }
    }
}

/*
 * The formula text and computed value shared by single links and link sums.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface ITBLinkBase
    {
        string Formula { get; }

        object Value { get; }
    }
}

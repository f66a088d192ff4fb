/*
 * Exposes, read-only, the grouping id and account id a rounding result refers to.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IHaveRoundAccountResults
    {
        int GroupingId { get; }
        int AccountId { get; }

    }
}

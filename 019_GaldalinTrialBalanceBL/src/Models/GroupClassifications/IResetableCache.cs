/*
 * Single Reset member, letting a caller clear a cache on demand.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IResetableCache
    {
        void Reset();
    }
}

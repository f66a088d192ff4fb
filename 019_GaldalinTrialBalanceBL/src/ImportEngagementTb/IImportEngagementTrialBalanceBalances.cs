/*
 * Runs an engagement trial-balance import for one request model and returns nothing to the caller.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public interface IImportEngagementTrialBalanceBalances
    {
        void Import(ImportEngagementRequestModel request);
    }
}

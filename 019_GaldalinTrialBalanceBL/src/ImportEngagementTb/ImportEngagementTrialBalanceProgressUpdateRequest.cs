/*
 * Carries a single progress percentage for an import engagement trial balance update.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementTrialBalanceProgressUpdateRequest
    {
        public int Percent;
    }
}

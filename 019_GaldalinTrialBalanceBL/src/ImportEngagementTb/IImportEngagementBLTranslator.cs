/*
 * Builds the request the source-change check takes, from either saved document properties or a
 * live import request. It also creates destination document properties from a request and its
 * balance-difference results.
 */
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public interface IImportEngagementBLTranslator
    {
        CheckForSourceChangesRequest ToCheckForSourceChangesRequest(
            ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties);   

        /// <summary>
        /// Overload of the call above, so the change check gets one request type whichever input
        /// the caller holds.
        /// </summary>
        CheckForSourceChangesRequest ToCheckForSourceChangesRequest(ImportEngagementRequestModel request);

        void CreateDestinationDocumentProperties(ImportEngagementRequestModel request, TrialBalanceBalancesDifferenceResults trialBalanceBalancesResult);
    }
}

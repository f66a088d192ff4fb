/*
 * Declares one void Handle overload per engagement import request: account balance info for one or
 * many, prior period balance info, and ASCII imports of current and prior periods.
 */
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IImportEngagementTbQueries
    {
        void Handle(GetImportTbAccountBalanceInfoMultiDataRequest request);

        void Handle(GetImportTbAccountBalanceInfoDataRequest dataRequest);

        void Handle(GetImportTbPriorPeriodAccountBalanceInfoDataRequest dataRequest);

        void Handle(AsciiImportFromEngagementDataRequest request);

        void Handle(AsciiImportPriorPeriodFromEngagementDataRequest request);
    }
}

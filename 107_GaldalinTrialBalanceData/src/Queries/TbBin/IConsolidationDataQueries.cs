/*
 * Consolidation operations on a trial balance. These include managing subsidiaries, staging data
 * in temp tables, computing balance deltas and rounding account balances, and deleting
 * preconsolidated and consolidated data by prior period or range. The consolidation run itself is
 * also here. Most members take a dedicated request object.
 */
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Data.Requests;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IConsolidationDataQueries
    {
        List<ConsolidationDataModel> GetAll(TrialBalanceDataModel trialBalance);

        void DeleteSubsidiaries(ConsolidationDataModel model);

        void InsertSubsidiary(ConsolidationDataModel model);

        void DeleteSubsidiary(ConsolidationDataModel model);

        void ProcessSubsidiaryPriorPeriodsAndColumns(ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest request);

        /// <summary>
        /// Paired with DropAccountDeltaTempTables, which takes its own drop request type.
        /// </summary>
        void SetupAccountDeltaTempTables(ConsolidatedAccountDeltaCreateTempTablesDataRequest dataRequest);

        void DropAccountDeltaTempTables(ConsolidatedAccountDeltaDropTempTablesDataRequest dataRequest);

        void GetDynaLinkUpdatedAndInsertedTempGroupings(
            ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest dataRequest);

        void GetDynaLinkTempBalanceDeltas(ConsolidatedDynaLinkGetBalanceDeltaDataRequest dataRequest);

        /// <summary>
        /// Deletes for one prior period. PreconsolAndConsulRangeDelete takes a range request
        /// instead.
        /// </summary>
        void PreconsolAndConsulDelete(ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest dataRequest);

        void PreconsolAndConsulRangeDelete(ConsolidatedPreconsolAndConsulRangeDeleteDataRequest dataRequest);

        void ConsolidateCalculateBalance(ConsolidatedCalculateBalanceDataRequest dataRequest);

        void CalculateSubsidiaryAccountBalance(ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest dataRequest);

        void CalculateRoundAccountBalance(ConsolidatedCalculateRoundingAccountBalanceDataRequest dataRequest);

        void DeleteSubsidiaryBalances(TrialBalanceDataModel model);

        void SetCurrentColumnBalanceToZero(ColumnDataModel model);

        void AddDataToConsolidationTempTables(ConsolidatedConsolidateDataRequest request);

        /// <summary>
        /// Create, add data, drop, SynchronizeClasses and Consolidate all take the same
        /// ConsolidatedConsolidateDataRequest type, so one request object can be passed through
        /// each of them.
        /// </summary>
        void CreateConsolidationTempTables(ConsolidatedConsolidateDataRequest request);

        void DropConsolidationTempTables(ConsolidatedConsolidateDataRequest request);

        void SynchronizeClasses(ConsolidatedConsolidateDataRequest request);

        void Consolidate(ConsolidatedConsolidateDataRequest request);
    }
}

/*
 * Declares contracts only: a COM-visible entry point that takes trial balance GUIDs and a
 * direction, plus admin and bin data-access interfaces. Their signatures chain together: the admin
 * layer turns a GUID into a numeric id and a bin database name, and GetBinDalByDatabaseName
 * returns the bin layer whose methods take that id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Sync
{
    /// <summary>
    /// The fixed GUID is the COM interface identifier, and COM clients bind to it, so changing it
    /// breaks them.
    /// </summary>
    [Guid("7B1DEDA3-09A8-434c-8635-A275C5247012")]
    [ComVisible(true)]
    public interface IGaldalinTBSync
    {
        void CreateLocalDataAccessLayer(
            string computerName,
            bool isLocal);

        void CreateRemoteDataAccessLayer(
            string computerName,
            bool isLocal);

        void CreateRemoteDataAccessLayerXml(
            string xmlPath);

        bool Connect(
            out string error);

        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();

        bool InTransaction();

        void DeleteTrialBalance(
            string trialBalanceGuid,
            bool isLocal);

        bool UpdateSyncVersion(
            string trialBalanceGuid,
            bool isLocal);

        bool SyncSingleTrialBalance(
            string localTrialbalanceGuid,
            string remoteTrialbalanceGuid,
            int direction,
            out string error);

        void UpdateTBLocalBin611To70(
            string sourceXml,
            string targetXml);

        void UpdateTBLocalBin71To72(
            string sourceXml);

        /// <summary>
        /// Declared here rather than inherited from IDisposable, so COM callers see it as an
        /// ordinary interface method.
        /// </summary>
        void Dispose();
    }
}

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
    public interface ITbAdminDataAccessLayer : 
        Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer.IDataAccessLayer, IDisposable
    {
        bool CheckMinimumVersionsForSync(out string errorMessage);
        void CreateTrialBalanceAdminRecord(string trialbalanceGuid);
        void DeleteTrialBalanceAdminRecords(string trialbalanceGuid);
        /// <summary>
        /// Both results come back through out parameters, and the id feeds the long-keyed methods
        /// of ITbBinDataAccessLayer.
        /// </summary>
        void GetTrialBalanceInfo(string trialbalanceGuid, out long trialbalanceId, out string binDbName);
        int GetSyncVersion(string trialbalanceGuid);
        bool UpdateSyncVersion(string trialbalanceGuid);
        ITbBinDataAccessLayer GetBinDalByDatabaseName(string databaseName);
    }
}

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
    /// <summary>
    /// Both data-access interfaces extend IDisposable, so the caller that obtains an instance owns
    /// its disposal.
    /// </summary>
    public interface ITbBinDataAccessLayer : Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer.IDataAccessLayer, IDisposable
    {
        bool CheckMinimumVersionsForSync(out string errorMessage);
        void CreateTriggerByPass();
        void DeleteTriggerByPass();
        void DeleteTrialBalanceBinRecords(long trialbalanceId);
        void CheckReferencialIntegrity(long trialbalanceId);
    }
}

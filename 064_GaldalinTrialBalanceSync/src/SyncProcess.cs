/*
 * Drives trial balance synchronisation between a local admin database and a remote admin store,
 * which is either SQL or an XML file, and exposes it to COM callers. Callers first create the
 * local data access layer and then the remote one, which requires the local one to exist. They
 * then call Connect, optionally BeginTransaction, then the delete, sync-version or
 * SyncSingleTrialBalance operations, then CommitTransaction or RollbackTransaction, and finally
 * Dispose. Bin data access layers are opened on first use per database name, cached in two
 * dictionaries, and enlisted in any open transaction. Public methods log exceptions through
 * GaldalinTrace and rethrow, except Connect(out error) and SyncSingleTrialBalance, which return
 * false with the message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Sync.DataAccessLayer;

namespace Galdalin.TrialBalance.Sync
{
    // COM clients reach this class through IGaldalinTBSync as its default interface, so members
    // they call must be on that interface.
    [ComVisible(true)]
    [Guid("84992321-0C38-4282-9DCA-1A2FC58609AF")]
    [ComDefaultInterface(typeof(IGaldalinTBSync))]
#pragma warning disable CA1704 // Identifiers should be spelled correctly
    public class SyncProcess : IGaldalinTBSync, IDisposable
#pragma warning restore CA1704 // Identifiers should be spelled correctly
    {
        /// <summary>
        /// Null until CreateLocalDataAccessLayer runs; Connect, the transaction methods and the
        /// remote factory dereference it, so calling them first fails with a NullReferenceException
        /// that is logged and rethrown.
        /// </summary>
        private ITbAdminDataAccessLayer _localAdminDal = null;

        /// <summary>
        /// May be the very same object as the local admin layer; every ReferenceEquals check below
        /// exists so that a shared instance is connected, enlisted, committed and disposed only
        /// once.
        /// </summary>
        private ITbAdminDataAccessLayer _remoteAdminDal = null;

        /// <summary>
        /// Connected bin layers keyed by bin database name; when the remote admin layer is shared
        /// with the local one, remote lookups are also served from here.
        /// </summary>
        private readonly Dictionary<string, ITbBinDataAccessLayer> _localBinDaLs;

        /// <summary>
        /// Stays empty while the remote admin layer is shared with the local one, because
        /// GetRemoteBinDal then delegates to the local cache.
        /// </summary>
        private readonly Dictionary<string, ITbBinDataAccessLayer> _remoteBinDaLs;

        /// <summary>
        /// Set by BeginTransaction and cleared by Commit or Rollback; bin layers opened while it is
        /// true join the transaction immediately.
        /// </summary>
        private bool _transactionStarted;

        /// <summary>
        /// Empty constructor required for COM Interop
        /// </summary>
        public SyncProcess()
        {
            // Both caches use the default string comparer, so bin database names that differ only
            // in case get separate entries and separate connections.
            _localBinDaLs = new Dictionary<string, ITbBinDataAccessLayer>();
            _remoteBinDaLs = new Dictionary<string, ITbBinDataAccessLayer>();
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // A shared remote layer is skipped here and released once by the local branch
                // below, avoiding a double Dispose.
                if (_remoteAdminDal is object && !ReferenceEquals(_remoteAdminDal, _localAdminDal))
                {
                    _remoteAdminDal.Dispose();
                    _remoteAdminDal = null;
                }

                if (_localAdminDal is object)
                {
                    _localAdminDal.Dispose();
                    _localAdminDal = null;
                }

                // If one bin layer throws during Dispose, the remaining ones and the Clear calls
                // are skipped, and the exception is logged and rethrown.
                foreach (var info in _localBinDaLs.Values)
                {
                    info.Dispose();
                }

                _localBinDaLs.Clear();

                foreach (var info in _remoteBinDaLs.Values)
                {
                    info.Dispose();
                }

                _remoteBinDaLs.Clear();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        #endregion

        #region Sync Members

        /// <summary>
        /// Reads the whole data set from sourceXml, adds a nullable Int32 FundIntID column to the
        /// Account table, and writes the result to targetXml; a missing Account table or an
        /// existing FundIntID column makes the call throw.
        /// </summary>
        public void UpdateTBLocalBin611To70(string sourceXml, string targetXml)
        {
            try
            {
                var existingData = new DataSet();
                existingData.ReadXml(sourceXml);

                existingData.Tables["Account"].Columns.Add("FundIntID", typeof(System.Int32));
                // Writing the schema inline keeps the new column and its type when the file is
                // read back.
                existingData.WriteXml(targetXml, XmlWriteMode.WriteSchema);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Upgrades either the single file or its numbered parts in place, adding JournalEntryLink
        /// to each JournalEntryDetail table found. For "bin.xml" the prefix is "bin" and the parts
        /// are "bin_1.xml", "bin_2.xml" and so on. If "bin.xml" itself exists it counts as index 1,
        /// so the next file read is "bin_2.xml"; otherwise reading starts at "bin_1.xml".
        /// </summary>
        public void UpdateTBLocalBin71To72(string sourceXml)
        {
            try
            {
                // Assumes a four-character extension such as ".xml"; a path shorter than four
                // characters makes Substring throw.
                var fileNamePrefix = sourceXml.Substring(0, sourceXml.Length - 4);
                var fileIndex = 1;
                if (File.Exists(sourceXml) || File.Exists($"{fileNamePrefix}_1.xml"))
                {
                    if (!File.Exists(sourceXml))
                    {
                        sourceXml = $"{fileNamePrefix}_1.xml";
                    }

                    // Processing stops at the first missing index, so a gap in the numbering
                    // leaves later parts untouched.
                    while (File.Exists(sourceXml))
                    {
                        var existingData = new DataSet();
                        existingData.ReadXml(sourceXml);

                        // Parts without a JournalEntryDetail table are not rewritten, but the loop
                        // still moves on to the next index.
                        if (existingData.Tables["JournalEntryDetail"] is object)
                        {
                            // The empty-string default fills the new column in existing rows,
                            // which lets the non-null rule hold for data written before the column
                            // existed.
                            var column = new DataColumn("JournalEntryLink", typeof(string)) {
                                AllowDBNull = false,
                                MaxLength = int.MaxValue,
                                DefaultValue = string.Empty
                            };

                            existingData.Tables["JournalEntryDetail"].Columns.Add(column);
                            // Overwrites the part it just read, so a part is changed only if the
                            // add succeeds; a part that already has the column makes Add throw.
                            existingData.WriteXml(sourceXml, XmlWriteMode.WriteSchema);
                        }

                        fileIndex++;
                        sourceXml = $"{fileNamePrefix}_{fileIndex}.xml";
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// The name is upper-cased because CreateRemoteDataAccessLayer compares the stored
        /// ComputerName against an upper-cased name to decide whether to share this instance.
        /// </summary>
        public void CreateLocalDataAccessLayer(string computerName, bool isLocal)
        {
            try
            {
                _localAdminDal = new SqlTbAdminDataAccessLayer(computerName.ToUpper(), isLocal);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public void CreateRemoteDataAccessLayer(string computerName, bool isLocal)
        {
            try
            {
                // Reuses the local layer when the computer matches and its database is the one
                // this isLocal flag targets. Example: local on "PC1" with database TB_LocalAdmin;
                // a call with ("pc1", true) shares it, while ("pc1", false) builds a new layer.
                if (_localAdminDal.ComputerName == computerName.ToUpper()
                    && ((isLocal && _localAdminDal.DatabaseName == "TB_LocalAdmin")
                    || (!isLocal && _localAdminDal.DatabaseName == "TB_CentralAdmin")))
                {
                    _remoteAdminDal = _localAdminDal;
                }
                else
                {
                    _remoteAdminDal = new SqlTbAdminDataAccessLayer(computerName.ToUpper(), isLocal);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// An XML-backed remote is never the same reference as the local layer, so remote bin
        /// layers for it always come from its own cache.
        /// </summary>
        public void CreateRemoteDataAccessLayerXml(string xmlPath)
        {
            try
            {
                _remoteAdminDal = new XmlTbAdminDataAccessLayer(xmlPath);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Returns the cached bin layer, or fetches it from the local admin layer, connects it,
        /// enlists it if a transaction is open, caches it, and then checks versions. Because
        /// caching happens before the check, a layer that fails the check is still released by
        /// Dispose, and a later request for the same name returns it without checking again.
        /// </summary>
        private ITbBinDataAccessLayer GetLocalBinDal(string binDbName)
        {
            try
            {
                if (_localBinDaLs.ContainsKey(binDbName))
                {
                    return _localBinDaLs[binDbName];
                }
                
                var binDal = _localAdminDal.GetBinDalByDatabaseName(binDbName);
                binDal.Connect();

                if (_transactionStarted)
                {
                    binDal.BeginTransaction();
                    // The trigger bypass set here is removed again by DeleteTriggerByPass in
                    // CommitTransaction.
                    binDal.CreateTriggerByPass();
                }

                _localBinDaLs.Add(binDbName, binDal);
                if (!binDal.CheckMinimumVersionsForSync(out string message))
                {
                    throw new NotSupportedException(message);
                }

                return binDal;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private ITbBinDataAccessLayer GetRemoteBinDal(string binDbName)
        {
            try
            {
                // With a shared admin layer, both sides use the same bin databases, so remote
                // requests reuse the local cache and its single connection per database.
                if (ReferenceEquals(_remoteAdminDal, _localAdminDal))
                {
                    return GetLocalBinDal(binDbName);
                }
                
                if (_remoteBinDaLs.ContainsKey(binDbName))
                {
                    return _remoteBinDaLs[binDbName];
                }
                
                var binDal = _remoteAdminDal.GetBinDalByDatabaseName(binDbName);
                binDal.Connect();

                if (_transactionStarted)
                {
                    binDal.BeginTransaction();
                    binDal.CreateTriggerByPass();
                }

                _remoteBinDaLs.Add(binDbName, binDal);
                
                if (!binDal.CheckMinimumVersionsForSync(out string message))
                {
                    throw new NotSupportedException(message);
                }

                return binDal;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Connects and version-checks the local side before the remote side; a failed check raises
        /// NotSupportedException carrying the check's message.
        /// </summary>
        public void Connect()
        {
            try
            {
                _localAdminDal.Connect();
                if (!_localAdminDal.CheckMinimumVersionsForSync(out string message))
                {
                    throw new NotSupportedException(message);
                }

                if (!ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.Connect();
                    if (!_remoteAdminDal.CheckMinimumVersionsForSync(out message))
                    {
                        throw new NotSupportedException(message);
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Non-throwing wrapper; a failure is logged once by Connect and again here, and is
        /// reported as false with the exception message.
        /// </summary>
        public bool Connect(out string error)
        {
            try
            {
                error = string.Empty;
                Connect();
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Enlists the admin layers first and then every bin layer cached so far; the flag is set
        /// only after all of them succeed.
        /// </summary>
        public void BeginTransaction()
        {
            try
            {
                _localAdminDal.BeginTransaction();
                if (!ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.BeginTransaction();
                }

                foreach (var adal in _localBinDaLs.Values)
                {
                    adal.BeginTransaction();
                    adal.CreateTriggerByPass();
                }
                
                foreach (var adal in _remoteBinDaLs.Values)
                {
                    adal.BeginTransaction();
                    adal.CreateTriggerByPass();
                }

                _transactionStarted = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Commits the remote bin layers, then the remote admin layer, then the local bin layers,
        /// and the local admin layer last. The trigger bypass is removed from each bin layer just
        /// before its commit. If a step throws, later steps do not run and the flag stays true.
        /// </summary>
        public void CommitTransaction()
        {
            try
            {
                foreach (var adal in _remoteBinDaLs.Values)
                {
                    adal.DeleteTriggerByPass();
                    adal.CommitTransaction();
                }

                if (!ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.CommitTransaction();
                }

                foreach (var adal in _localBinDaLs.Values)
                {
                    adal.DeleteTriggerByPass();
                    adal.CommitTransaction();
                }

                _localAdminDal.CommitTransaction();
                _transactionStarted = false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Rolls back the admin layers before the bin layers, with the local side first, and does
        /// not remove trigger bypasses.
        /// </summary>
        public void RollbackTransaction()
        {
            try
            {
                _localAdminDal.RollbackTransaction();
                if (!ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.RollbackTransaction();
                }

                foreach (var adal in _localBinDaLs.Values)
                {
                    adal.RollbackTransaction();
                }
                
                foreach (var adal in _remoteBinDaLs.Values)
                {
                    adal.RollbackTransaction();
                }

                _transactionStarted = false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Reports the flag only; it can remain true after a CommitTransaction that threw partway.
        /// </summary>
        public bool InTransaction()
        {
            try
            {
                return _transactionStarted;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Delete Trial Balance for Local and Central Admin
        /// </summary>
        /// <param name="trialBalanceGuid">TrialBalance GUID</param>
        /// <param name="isLocal">true for Local, false for Central</param>
        public void DeleteTrialBalance(string trialBalanceGuid, bool isLocal)
        {
            try
            {
                // An int id of 0 means the GUID is unknown on that side, and nothing is deleted.
                // Bin records go first because the admin record supplies the id and the bin
                // database name used to find them.
                if (isLocal)
                {
                    _localAdminDal.GetTrialBalanceInfo(trialBalanceGuid, 
                        out long tbIntId, out string tbDatabaseName);
                    if (tbIntId != 0)
                    {                    
                        GetLocalBinDal(tbDatabaseName).DeleteTrialBalanceBinRecords(tbIntId);
                        _localAdminDal.DeleteTrialBalanceAdminRecords(trialBalanceGuid);
                    }
                }
                else 
                {
                    _remoteAdminDal.GetTrialBalanceInfo(trialBalanceGuid, 
                        out long tbIntId, out string tbDatabaseName);
                    if (tbIntId != 0)
                    {
                        GetRemoteBinDal(tbDatabaseName).DeleteTrialBalanceBinRecords(tbIntId);
                        _remoteAdminDal.DeleteTrialBalanceAdminRecords(trialBalanceGuid);
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// isLocal picks which admin layer records the new sync version; its result is passed
        /// through unchanged.
        /// </summary>
        public bool UpdateSyncVersion(string trialBalanceGuid, bool isLocal)
        {
            try
            {
                if (!isLocal)
                {
                    return _remoteAdminDal.UpdateSyncVersion(trialBalanceGuid);
                }

                return _localAdminDal.UpdateSyncVersion(trialBalanceGuid);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Returns true only when it had to create the admin record because the lookup gave id 0,
        /// and false when the record already existed.
        /// </summary>
        private bool CreateTrialBalanceIfNotExists(string tbguid, bool isLocal)
        {
            try
            {
                if (isLocal)
                {
                    _localAdminDal.GetTrialBalanceInfo(tbguid, out long tbintid, out string _);
                    if (tbintid == 0)
                    {
                        _localAdminDal.CreateTrialBalanceAdminRecord(tbguid);
                        return true;
                    }
                }
                else 
                {
                    _remoteAdminDal.GetTrialBalanceInfo(tbguid, out long tbintid, out string _);
                    if (tbintid == 0)
                    {
                        _remoteAdminDal.CreateTrialBalanceAdminRecord(tbguid);
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// A positive direction copies local to remote, a negative one remote to local, and 0 lets
        /// the sync versions decide. Example: local version 5 and remote version 3 become direction
        /// 1. Equal versions leave direction at 0, so nothing is copied and true is returned.
        /// </summary>
        public bool SyncSingleTrialBalance(string localTrialbalanceGuid, string remoteTrialbalanceGuid,
            int direction, out string error)
        {
            try
            {
                error = string.Empty;
                
                if (direction == 0)
                {
                    var localSyncVersion = _localAdminDal.GetSyncVersion(localTrialbalanceGuid);
                    var remoteSyncVersion = _remoteAdminDal.GetSyncVersion(remoteTrialbalanceGuid);
                    if (localSyncVersion > remoteSyncVersion)
                    {
                        direction = 1;
                    }
                    else if (localSyncVersion < remoteSyncVersion)
                    {
                        direction = -1;
                    }
                }

                if (direction != 0)
                {
                    // Holds whether the target side's record was just created: the remote one for
                    // a positive direction, the local one for a negative direction.
                    var remoteTbCreated = direction > 0
                        ? CreateTrialBalanceIfNotExists(remoteTrialbalanceGuid, false)
                        : CreateTrialBalanceIfNotExists(localTrialbalanceGuid, true);

                    // Both lookups run after any creation so that a newly created record's int id
                    // and bin database name are available.
                    _localAdminDal.GetTrialBalanceInfo(localTrialbalanceGuid, 
                        out long localTbIntId, out string localTbDatabaseName);
                    _remoteAdminDal.GetTrialBalanceInfo(remoteTrialbalanceGuid, 
                        out long remoteTbIntId, out string remoteTbDatabaseName);

                    SyncTrialBalance syncTrialbalance;
                    // The side being copied from is passed first in both branches, so swapping
                    // sides only reorders the same arguments.
                    if (direction > 0)
                    {
                        syncTrialbalance = new SyncTrialBalance(_localAdminDal, 
                            GetLocalBinDal(localTbDatabaseName), _remoteAdminDal, 
                            GetRemoteBinDal(remoteTbDatabaseName), localTbIntId, remoteTbIntId, 
                            remoteTbCreated);
                    }
                    else
                    {
                        syncTrialbalance = new SyncTrialBalance(_remoteAdminDal, 
                            GetRemoteBinDal(remoteTbDatabaseName), _localAdminDal, 
                            GetLocalBinDal(localTbDatabaseName), remoteTbIntId, localTbIntId, 
                            remoteTbCreated);
                    }

                    syncTrialbalance.Execute();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures come back as false plus the message instead of an exception; no
                // rollback happens here, so any open transaction is left as it is.
                GaldalinTrace.WriteException(ex);
                error = ex.Message;
                return false;
            }
        }
        #endregion
    }
}

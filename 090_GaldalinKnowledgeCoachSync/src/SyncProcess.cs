using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.DataTypes;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;
using Galdalin.KnowledgeCoach.Sync.DataAccessLayer;

namespace Galdalin.KnowledgeCoach.Sync
{
    /// <summary>
    /// This is the class that implements the ISyncServiceForKCTitleImport interface, which
    /// is a service that is consumed during title synchronization.
    /// </summary> 
    [LogException]
    public class SyncProcess : IDisposable, ISyncServiceForKCTitleImport
    {
        #region DataMembers

        IKcContentDataAccessLayer _localContentDal;
        IKcContentDataAccessLayer _remoteContentDal;
        IKcAdminDataAccessLayer _localAdminDal;
        IKcAdminDataAccessLayer _remoteAdminDal;
        string _localComputerName;
        string _remoteComputerName;
        bool _localAdminDbNameIsLocal = true;
        bool _remoteAdminDbNameIsLocal = true;

        bool _connected = false;
        bool _inTransaction = false;

        readonly Dictionary<string, IKcBinDataAccessLayer> _localBinDals = new Dictionary<string, IKcBinDataAccessLayer>();
        readonly Dictionary<string, IKcBinDataAccessLayer> _remoteBinDals = new Dictionary<string, IKcBinDataAccessLayer>();

        #endregion
        
        #region Private/Protected Functions

        public void Dispose()
        {
            // The remote content layer can be the very object held as the local one (same
            // computer, no mock), so it is disposed only when it is a separate instance. Otherwise
            // the local block below would dispose it a second time.
            if (_remoteContentDal != null && !object.ReferenceEquals(_remoteContentDal, _localContentDal))
            {
                _remoteContentDal.Dispose();
                _remoteContentDal = null;
            }
        
            if (_localContentDal != null)
            {
                _localContentDal.Dispose();
                _localContentDal = null;
            }

            // The remote admin layer can also be the local one, set by GetAdminDal when both sides
            // name the same computer and database kind, so it is skipped here when shared.
            if (_remoteAdminDal != null && !object.ReferenceEquals(_remoteAdminDal, _localAdminDal))
            {
                _remoteAdminDal.Dispose();
                _remoteAdminDal = null;
            }

            if (_localAdminDal != null)
            {
                _localAdminDal.Dispose();
                _localAdminDal = null;
            }

            // Clear out all of our Bin DALs
            foreach (IKcBinDataAccessLayer binDal in _localBinDals.Values)
            {
                binDal.Dispose();
            }
            _localBinDals.Clear();

            foreach (IKcBinDataAccessLayer binDal in _remoteBinDals.Values)
            {
                binDal.Dispose();
            }
            _remoteBinDals.Clear();


            // use this to disable the finalizer for this class if we are called by the client
            GC.SuppressFinalize(this);
        }

        #endregion


        #region ISyncServiceForKCTitleImportInterface


        /// <summary>
        /// Creates the object to consume the ISyncServiceForKCTitleImport interface
        /// </summary>
        /// <returns>The object the consumes the ISyncServiceForKCTitleImport interface</returns>
        public ISyncServiceForKCTitleImport CreateSyncProcess()
        {
            // Each call returns a new, unconnected instance that holds none of this instance's
            // layers or state.
            return new SyncProcess();
        }


        /// <summary>
        /// Creates the data access layer that communicates with the local target database
        /// </summary>
        /// <param name="computerName">The name of the computer to access</param>
        /// <param name="isLocalOrCentral">Whether it is a local database or the central database</param>
        public void CreateLocalDataAccessLayer(string computerName, bool isLocalOrCentral)
        {
            // Only the first call takes effect, and later calls keep the first computer name and
            // database kind. The computer name must not be null.
            if (_localContentDal == null)
            {
                _localAdminDbNameIsLocal = isLocalOrCentral;

                // Cache our local computer name
                _localComputerName = computerName.ToUpper();

                _localContentDal = new SqlKcContentDataAccessLayer(_localComputerName);
            }
        }


        /// <summary>
        /// Creates the data access layer that communicates with the remote source database
        /// </summary>
        /// <param name="computerName">The name of the computer to access</param>
        /// <param name="isLocalOrCentral">Whether it is a local database or the central database</param>
        public void CreateRemoteDataAccessLayer(string computerName, bool isLocalOrCentral)
        {
            if (_remoteContentDal == null)
            {
                _remoteAdminDbNameIsLocal = isLocalOrCentral;

                // Cache our remote computer name
                _remoteComputerName = computerName.ToUpper();

                // Create the remote data access layer
                if (_remoteComputerName == _localComputerName)
                {
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCSyncContent_MockRemote", false))
                    {
                        // Used for testing to mock having a remote connection
                        _remoteContentDal = new SqlKcContentDataAccessLayer(_remoteComputerName, "KC_MOS");
                    }
                    else
                    {
                        // Sharing the instance is what makes Connect, the transactions, Dispose
                        // and the content sync treat the two sides as one database.
                        _remoteContentDal = _localContentDal;
                    }
                }
                else
                {
                    _remoteContentDal = new SqlKcContentDataAccessLayer(_remoteComputerName);
                }
            }
        }

        
        public void CreateRemoteDataAccessLayerXml(string xmlPath)
        {
            // The XML source supplies both the content and the admin layer. It is ignored if a
            // remote content layer already exists.
            if (_remoteContentDal == null)
            {
                _remoteContentDal = new XmlKcContentDataAccessLayer(xmlPath);
                _remoteAdminDal = new XmlKcAdminDataAccessLayer(xmlPath);
            }
        }


        IKcContentDataAccessLayer GetContentDal(bool isLocal)
        {
            if (isLocal)
            {
                return _localContentDal;
            }
            else
            {
                return _remoteContentDal;
            }
        }


        IKcAdminDataAccessLayer CreateAdminDataAccessLayer(string computerName, bool isLocalOrCentral)
        {
            string error = string.Empty;

            IKcAdminDataAccessLayer adminDAL = new SqlKcAdminDataAccessLayer(computerName, isLocalOrCentral);
           
            // The layer connects and checks versions before it is handed out or cached. A version
            // mismatch throws NotSupportedException, and no field is assigned when that happens.
            adminDAL.Connect();

            // Check that we match up on Kc, data bases versions
            if (!adminDAL.CheckMinimumVersionsForSync(out error))
            {
                throw new NotSupportedException(error);            
            }

            // If there is a current transaction then this also needs to be opened
            if (_inTransaction)
            {
                adminDAL.BeginTransaction();
            }

            return adminDAL;            
        }


        IKcAdminDataAccessLayer GetAdminDal(bool isLocal)
        {
            IKcAdminDataAccessLayer adminDal = null;
            
            if (isLocal)
            {
                if (_localAdminDal == null)
                {
                    _localAdminDal = this.CreateAdminDataAccessLayer(_localComputerName, _localAdminDbNameIsLocal);
                }
                
                adminDal = _localAdminDal;
            }
            else
            {
                if (_remoteAdminDal == null)
                {
                    // Same computer and same local/central choice means the same admin database,
                    // so the local layer is reused. Sharing one connection keeps both sides inside
                    // one transaction, and the reference checks in Begin, Commit and Rollback then
                    // skip the remote call.
                    if (_localAdminDbNameIsLocal == _remoteAdminDbNameIsLocal && _localComputerName == _remoteComputerName)
                    {
                        // This recursive call builds the local admin layer if it does not exist
                        // yet, so the remote side never opens a second connection to that
                        // database.
                        _remoteAdminDal = this.GetAdminDal(true);
                    }
                    else
                    {
                        _remoteAdminDal = this.CreateAdminDataAccessLayer(_remoteComputerName, _remoteAdminDbNameIsLocal);
                    }
                }

                adminDal = _remoteAdminDal;
            }

            return adminDal;
        }


        IKcBinDataAccessLayer CreateBinDataAccessLayer(IKcAdminDataAccessLayer adminDal, string binDatabaseName)
        {
            string error = string.Empty;

            IKcBinDataAccessLayer binDal = adminDal.GetBinDalByDatabaseName(binDatabaseName);

            binDal.Connect();

            // Check that we match up on Kc, data bases versions
            if (!binDal.CheckMinimumVersionsForSync(out error))
            {
                throw new NotSupportedException(error);
            }

            // If there is a current transaction then this also needs to be opened
            if (_inTransaction)
            {
                binDal.BeginTransaction();
            }

            return binDal;
        }


        IKcBinDataAccessLayer GetBinDal(Guid binder, bool isLocal)
        {
            string binDatabaseName = this.GetAdminDal(isLocal).GetBinDatabaseNameForBinder(binder);

            // A null or empty name means the admin database has no bin database for this binder
            // yet. Callers treat null as "binder does not exist".
            if (string.IsNullOrEmpty(binDatabaseName))
            {
                return null;
            }

            Dictionary<string, IKcBinDataAccessLayer> binDals;

            // This is the same sameness test as in GetAdminDal. When it holds, remote binders
            // share the local cache keyed by bin database name, so one database gets one layer and
            // one transaction. Example: if both sides map their binders to the same bin database
            // name, a single cached layer serves both.
            if (isLocal || (_localAdminDbNameIsLocal == _remoteAdminDbNameIsLocal && _localComputerName == _remoteComputerName))
            {
                binDals = _localBinDals;
            }
            else
            {
                binDals = _remoteBinDals;
            }

            IKcBinDataAccessLayer binDal;
            // The cache is keyed by database name, not by binder, so many binders that live in one
            // bin database share a single connection.
            if (binDals.ContainsKey(binDatabaseName))
            {
                binDal = binDals[binDatabaseName];
            }
            else
            {
                // A new layer joins the current transaction inside CreateBinDataAccessLayer. That
                // keeps layers created mid-transaction covered by the later commit or rollback.
                binDal = CreateBinDataAccessLayer(this.GetAdminDal(isLocal), binDatabaseName);
                binDals.Add(binDatabaseName, binDal);
            }
            
            return binDal;
        }


        /// <summary>
        /// Makes sure we have a connection to the local and remote database if needed
        /// </summary>
        public void Connect()
        {
            // If we are already connected then do nothing
            if (!_connected)
            {
                // Always connect on the local data access layer
                _localContentDal.Connect();

                // Check that we match up on Kc, data bases versions
                string error;
                if (!_localContentDal.CheckMinimumVersionsForSync(out error))
                {
                    throw new NotSupportedException(error);
                }

                // Only connect on the remote if the remote is actually different - this
                // way we can share a connection if it is just doing a local sync.  
                if (_remoteContentDal != null && !object.ReferenceEquals(_localContentDal, _remoteContentDal))
                {
                    _remoteContentDal.Connect();

                    // Check that we match up on Kc, data bases versions
                    if (!_remoteContentDal.CheckMinimumVersionsForSync(out error))
                    {
                        throw new NotSupportedException(error);
                    }
                }
                
                // This is set only after every check has passed. A version mismatch throws before
                // it, and the next Connect call tries again.
                _connected = true;
            }
        }


        /// <summary>
        /// Begins a transaction against the database
        /// </summary>
        public void BeginTransaction()
        {
            // If we are already in a transaction then do nothing
            if (!_inTransaction)
            {
                // We always use transactions on the local connection
                _localContentDal.BeginTransaction();

                // Only do a transaction if the connections are different - this way 
                // we can share a transaction if it is just doing a local sync
                if (_remoteContentDal != null && !object.ReferenceEquals(_localContentDal, _remoteContentDal))
                {
                    _remoteContentDal.BeginTransaction();
                }

                // Do the same for the admin database
                if (_localAdminDal != null)
                {
                    _localAdminDal.BeginTransaction();
                }

                if (_remoteAdminDal != null && !object.ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.BeginTransaction();
                }

                // And bin databases
                foreach (IKcBinDataAccessLayer binDal in _localBinDals.Values)
                {
                    binDal.BeginTransaction();
                }

                foreach (IKcBinDataAccessLayer binDal in _remoteBinDals.Values)
                {
                    binDal.BeginTransaction();
                }

                _inTransaction = true;
            }
        }


        /// <summary>
        /// Commits our transaction against the database
        /// </summary>
        public void CommitTransaction()
        {
            // Make sure that we are in a transaction 
            if (_inTransaction)
            {
                // Commit goes through content, admin and then bin layers one by one. If one fails,
                // the layers committed before it stay committed and _inTransaction stays true.
                _localContentDal.CommitTransaction();

                if (_remoteContentDal != null && !object.ReferenceEquals(_localContentDal, _remoteContentDal))
                {
                    _remoteContentDal.CommitTransaction();
                }

                if (_localAdminDal != null)
                {
                    _localAdminDal.CommitTransaction();
                }

                if (_remoteAdminDal != null && !object.ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.CommitTransaction();
                }

                // And bin databases
                foreach (IKcBinDataAccessLayer binDal in _localBinDals.Values)
                {
                    binDal.CommitTransaction();
                }

                foreach (IKcBinDataAccessLayer binDal in _remoteBinDals.Values)
                {
                    binDal.CommitTransaction();
                }

                _inTransaction = false;
            }
        }


        /// <summary>
        /// Rolls back our transaction against the database
        /// </summary>
        public void RollbackTransaction()
        {
            // Make sure that we are in a transaction 
            if (_inTransaction)
            {
                // Rollback visits the layers in the same order as commit, skipping shared remote
                // layers so no layer is rolled back twice.
                _localContentDal.RollbackTransaction();

                if (_remoteContentDal != null && !object.ReferenceEquals(_localContentDal, _remoteContentDal))
                {
                    _remoteContentDal.RollbackTransaction();
                }


                if (_localAdminDal != null)
                {
                    _localAdminDal.RollbackTransaction();
                }

                if (_remoteAdminDal != null && !object.ReferenceEquals(_localAdminDal, _remoteAdminDal))
                {
                    _remoteAdminDal.RollbackTransaction();
                }

                // And bin databases
                foreach (IKcBinDataAccessLayer binDal in _localBinDals.Values)
                {
                    binDal.RollbackTransaction();
                }

                foreach (IKcBinDataAccessLayer binDal in _remoteBinDals.Values)
                {
                    binDal.RollbackTransaction();
                }

                _inTransaction = false;
            }
        }


        /// <summary>
        /// Gets whether we are currently in a transaction
        /// </summary>
        /// <returns>True if we are in a transaction, false otherwise</returns>
        public bool InTransaction()
        {
            return _inTransaction;
        }


        /// <summary>
        /// Syncs the primary title version for the specified local and remote binders
        /// </summary>
        /// <param name="localBinder">The local binder to sync the primary title for</param>
        /// <param name="remoteBinder">The remote binder to sync the primary title for</param>
        public void SyncTitleVersion(Guid localBinder, Guid remoteBinder)
        {
            IKcBinDataAccessLayer localBinDal = GetBinDal(localBinder, true);
            // The sync happens only when both binders have a bin database. Otherwise the call does
            // nothing.
            if (localBinDal != null)
            {
                IKcBinDataAccessLayer remoteBinDal = GetBinDal(remoteBinder, false);
                if (remoteBinDal != null)
                { 
                    Guid localTitleVersion = localBinDal.GetPrimaryTitleVersionId(localBinder);
                    Guid remoteTitleVersion = remoteBinDal.GetPrimaryTitleVersionId(remoteBinder);

                    // If they are different then determine which is an ancestor of the other
                    // and use that ancestor
                    if (localTitleVersion != remoteTitleVersion)
                    {
                        // See whether the local title version is an ancestor
                        if (_localContentDal.IsTitleVersionAncestorOfTitleVersion(localTitleVersion, remoteTitleVersion))
                        {
                            // Overwrite the remote title version to make it be the local title version
                            remoteBinDal.SetPrimaryTitleVersionId(remoteBinder, localTitleVersion);
                        }
                        else if (_remoteContentDal.IsTitleVersionAncestorOfTitleVersion(remoteTitleVersion, localTitleVersion))
                        {
                            // Overwrite the local title version to make it be the remote title version
                            localBinDal.SetPrimaryTitleVersionId(localBinder, remoteTitleVersion);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Performs a delete operation on the specified binder if it exists and also deletes any admin records
        /// </summary>
        /// <param name="binder">The binder to delete</param>
        /// <param name="isLocal">Whether it is the local or a remote binder</param>
        public void DeleteBinder(Guid binder, bool isLocal)
        {
            IKcBinDataAccessLayer binDal = this.GetBinDal(binder, isLocal);

            if (binDal != null)
            {
                binDal.DeleteBinder(binder);
            }

            // The admin record is deleted even when the binder has no bin database, so records
            // with no bin data are still cleaned up.
            this.GetAdminDal(isLocal).DeleteBinderAdminRecord(binder);
        }


        /// <summary>
        /// Performs a delete operation on the specified workpaper if it exists and also deletes any admin records
        /// </summary>
        /// <param name="workpaper">The workpaper to delete</param>
        /// <param name="binder">The binder containing the workpaper to delete</param>
        /// <param name="isLocal">Whether it is the local or a remote binder / workapaper</param>
        public void DeleteWorkpaper(Guid workpaper, Guid binder, bool isLocal)
        {
            IKcBinDataAccessLayer binDal = this.GetBinDal(binder, isLocal);

            if (binDal != null)
            {
                bool noMoreWorkpapers;
                binDal.DeleteWorkpaper(binder, workpaper, out noMoreWorkpapers);

                // If there are no more workpapers in the binder we need to delete the binder
                if (noMoreWorkpapers)
                {
                    this.DeleteBinder(binder, isLocal);
                }
            }
        }


        /// <summary>
        /// Synchronizes the version of the specified workpaper
        /// </summary>
        /// <param name="binder">The workpaper's binder to update the version for</param>
        /// <param name="workpaper">The workpaper to update the version for</param>
        /// <param name="isLocal">Whether it is the local or a remote binder / workpaper</param>
        public bool UpdateSyncVersion(Guid binder, Guid workpaper, bool isLocal)
        {
            IKcBinDataAccessLayer binDal = GetBinDal(binder, isLocal);

            if (binDal != null)
            {
                return binDal.UpdateSyncVersion(binder, workpaper);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Gets whether any new content exists since our local is last synchronization to 
        /// our remote
        /// </summary>
        public bool DoesNewContentExist()
        {
            // If we are using the same DAL for both sides then we don't need to do anything else
            if (object.ReferenceEquals(_localContentDal, _remoteContentDal))
            {
                return false;
            }

            // Create an instance of the content sync library that will return whether new content exists
            SyncContentLibrary lib = new SyncContentLibrary(_remoteContentDal, _localContentDal, this);
            lib.TitleVersionPackage = false;
            lib.BackgroundWorker = null;
            lib.ProgressBar = null;

            return lib.DoesNewContentExist();
        }


        public void SyncContentLibrary()
        {
            this.SyncContentLibrary(false, null, null);
        }

        public void SyncContentLibrary(bool bTitleVersionPackage, System.ComponentModel.BackgroundWorker bgw, Galdalin.CommonControls.ProgressBarUserControl progressBar)
        {
            // If we are using the same DAL for both sides then we don't need to do anything
            if (object.ReferenceEquals(_localContentDal, _remoteContentDal))
            {
                return;
            }

            // Create an instance of the content sync library and just ask it to execute
            SyncContentLibrary lib = new SyncContentLibrary(_remoteContentDal, _localContentDal, this);
            lib.TitleVersionPackage = bTitleVersionPackage;
            lib.BackgroundWorker = bgw;
            lib.ProgressBar = progressBar;
            
            lib.Execute();
        }


        public void SyncContentLibraryForBinder(Guid localBinder, Guid remoteBinder)
        {
            // If we are using the same DAL for both sides then we don't need to do anything
            if (object.ReferenceEquals(_localContentDal, _remoteContentDal))
            {
                return;
            }

            // Create an instance of the content sync library and just ask it to execute for the two specified binders
            SyncContentLibrary lib = new SyncContentLibrary(_remoteContentDal, _localContentDal, this);
            lib.TitleVersionPackage = false;
            lib.BackgroundWorker = null;
            lib.ProgressBar = null;

            // Either bin layer can be null when that binder has no bin database. They are passed
            // on as they are.
            IKcBinDataAccessLayer localBinDal = this.GetBinDal(localBinder, true);
            IKcBinDataAccessLayer remoteBinDal = this.GetBinDal(remoteBinder, false);

            lib.ExecuteForBinder(localBinder, localBinDal, remoteBinder, remoteBinDal);
        }


        /// <summary>
        /// Creates the specified binder if it doesn't exist
        /// </summary>
        /// <param name="binder">The binder to create</param>
        /// <param name="otherbinder">The binder to get the primary title version from if it exists</param>
        /// <param name="isLocal">Whether it is a local or remote binder being created</param>
        /// <returns>An IKcBinDataAccessLayer instance for the binder pointing to the user database</returns>
        IKcBinDataAccessLayer CreateBinderIfNotExists(Guid binder, Guid otherbinder, bool isLocal)
        {
            IKcBinDataAccessLayer binDal = this.GetBinDal(binder, isLocal);
            if (binDal != null)
            {
                return binDal;
            }

            // If the other side has no binder, the new binder is created with Guid.Empty as its
            // primary title version.
            Guid primaryTitleVersionId = Guid.Empty;
            // The other binder is looked up on the opposite side, since !isLocal flips local and
            // remote.
            IKcBinDataAccessLayer bin2Dal = this.GetBinDal(otherbinder, !isLocal);
            if (bin2Dal != null)
            {
                primaryTitleVersionId = bin2Dal.GetPrimaryTitleVersionId(otherbinder);
            }

            // Create the administration record for the binder
            this.GetAdminDal(isLocal).CreateBinderAdminRecord(binder);


            // Binder record will be created in bin database after the teammate context has been set. 
            // Get Bin DAL again here to get reference to the correct bin database after the teammate context has been set, because the teammate context
            // is what determines which bin database is being used.
            binDal = this.GetBinDal(binder, isLocal);
            // CreateBinder is called on a layer that is not checked for null. The admin record
            // created above has to resolve to a bin database name.
            binDal.CreateBinder(binder, primaryTitleVersionId);

            return binDal;
        }


        public void GetWorkpaperTitleInformation(Guid binder, Guid workpaper, bool isLocal, out string titleName, out string titleVersion)
        {
            titleName = string.Empty;
            titleVersion = string.Empty;

            IKcBinDataAccessLayer binDal = this.GetBinDal(binder, isLocal);

            if (binDal != null)
            {
                Guid titleversion = binDal.GetWorkpaperTitleVersionId(binder, workpaper);

                // Guid.Empty means the workpaper has no title version, and the out values stay as
                // empty strings.
                if (titleversion != Guid.Empty)
                { 
                    this.GetContentDal(isLocal).GetTitleInformation(titleversion, out titleName, out titleVersion);
                }
            }
            GaldalinTrace.WriteLine("Title Name: " + titleName);
            GaldalinTrace.WriteLine("Title Version: " + titleVersion);
        }


        /// <summary>
        /// Determines if an instance of the specified source workpaper exists in the target binder
        /// </summary>
        /// <param name="sourceWorkpaper">The workpaper to look for</param>
        /// <param name="sourceBinder">The source binder instance</param>
        /// <param name="targetBinder">The remote binder to check</param>
        /// <param name="isLocal">Whether the specified workpaper is local or remote</param>
        /// <param name="targetWorkpaper">The equivalent of the workpaper in the target</param>
        /// <returns>Whether the target exists or not</returns>
        public bool DoesWorkpaperInstanceExist(Guid sourceWorkpaper, Guid sourceBinder, Guid targetBinder, bool isLocal, out Guid targetWorkpaper)
        {
            // The output is Guid.Empty whenever either binder has no bin database.
            targetWorkpaper = Guid.Empty;

            // Retrieve the DALs for the source and target
            IKcBinDataAccessLayer sourceBinDal = this.GetBinDal(sourceBinder, isLocal);
            if (sourceBinDal == null)
            {
                return false;
            }

            IKcBinDataAccessLayer targetBinDal = this.GetBinDal(targetBinder, !isLocal);
            if (targetBinDal == null)
            {
                return false;
            }


            // Get all of the workpaper instance information we can about the source
            Guid titleVersionId;
            string path;
            string filename;
            string checksum;
            sourceBinDal.GetWorkpaperInstanceInformation(sourceBinder, sourceWorkpaper, out titleVersionId, out path, out filename, out checksum);

            // See if an instance exists using the helper method on the target bin
            return targetBinDal.DoesWorkpaperInstanceExist(this.GetContentDal(!isLocal), targetBinder, titleVersionId, path, filename, checksum, out targetWorkpaper);            
        }


        public void SyncSingleWorkpaper(Guid workpaper, Guid localBinder, Guid remoteBinder, int direction)
        {
            // Create the local and remote binders if they don't exist
            IKcBinDataAccessLayer localBinDal = this.CreateBinderIfNotExists(localBinder, remoteBinder, true);
            // The binders are created local first, then remote, each taking its primary title
            // version from the other side if that side already exists.
            IKcBinDataAccessLayer remoteBinDal = this.CreateBinderIfNotExists(remoteBinder, localBinder, false);

            // For the specified workpaper if no direction is given we need to determine the direction on which
            // has the highest last sync version
            if (direction == 0)
            {
                int localSyncVersion = localBinDal.GetSyncVersion(localBinder, workpaper);
                int remoteSyncVersion = remoteBinDal.GetSyncVersion(remoteBinder, workpaper);

                // The side with the highest sync version wins
                if (localSyncVersion > remoteSyncVersion)
                {
                    direction = 1;
                }
                else if (localSyncVersion < remoteSyncVersion)
                {
                    direction = -1;
                }
            }

            // If we have a direction we can do the sync
            if (direction != 0)
            {
                // For a positive direction the local layer and binder are passed first. For a
                // negative direction the remote ones are passed first. Only the sign of direction
                // matters.
                SyncWorkpaper syncWorkpaper = direction > 0 ?
                    new SyncWorkpaper(localBinDal, remoteBinDal, workpaper, localBinder, remoteBinder) :
                    new SyncWorkpaper(remoteBinDal, localBinDal, workpaper, remoteBinder, localBinder);

                syncWorkpaper.Execute();
            }
        }

        #endregion
    }
}

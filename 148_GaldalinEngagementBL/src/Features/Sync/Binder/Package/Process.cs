/*
 * Synchronizes a binder with a package, a file-based remote side, on top of the base binder
 * process. Validate checks database versions, product, firm, file rooms, binder finalization and
 * rights, writing the package's property table first when CreateOrReceive is set. Init upgrades an
 * old package schema to the minimum supported one. Lock takes a write lock on the local binder
 * plus a lock file beside the package. PostExecute_WriteLog appends an HTML report to the binder
 * folder, and the flags set along the way (DifferentFirm, ReceiveOnly, LocalReplaceBinder,
 * _writeLog) carry decisions from the earlier steps to the later ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ApplicationBlocks.Data;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Conversion;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Conversion.Mappings;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Operations;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Conversion;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Helpers;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package
{
    /// <summary>
    /// Package flavour of the binder sync process; Init casts the remote admin and bin layers to
    /// PackageWmAdminDataAccessLayer and PackageWmBinDataAccessLayer, so it needs package-backed
    /// layers.
    /// </summary>
    public class Process : Binder.Process
    {
        #region Fields

        /// <summary>
        /// Lock file created by Lock next to the package; Dispose releases it.
        /// </summary>
        private LockFile _packageLock;

        /// <summary>
        /// Same Parameters object handed to the base constructor, kept here with its package-only
        /// members such as CreateOrReceive, DifferentFirm, SampleBinderPackage, PackagePath and
        /// ReceiveOnly.
        /// </summary>
        protected readonly Parameters _packageParameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a BinderOperationController from the queue container, a new
        /// WorkpaperOperationControllerFactory, the parameters and the status sink, then chains to
        /// the constructor that takes a ready controller.
        /// </summary>
        public Process(
            IWmAdminDataAccessLayer localDataAccessLayer,
            IWmAdminDataAccessLayer remoteDataAccessLayer,
            Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
            Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
            IFileAccessLayer localFileAccessLayer,
            IFileAccessLayer remoteFileAccessLayer,
            IValidation validation,
            Binder.Patterns.IPatternFactory patternFactory,
            Events.IEventFactory eventFactory,
            IEventWirer eventWirer,
            IOperationQueueContainer operationQueueContainer,
            IStatusSink statusSink,
            IConflictHandler conflictHandler,
            Parameters parameters,
            IProcessContainer processContainer
            )
            : this(
                localDataAccessLayer,
                remoteDataAccessLayer,
                kcSyncProcess,
                tbSyncProcess,
                localFileAccessLayer,
                remoteFileAccessLayer,
                validation,
                patternFactory,
                eventFactory,
                eventWirer,
                new Operations.BinderOperationController(
                    operationQueueContainer,
                    new WorkpaperOperationControllerFactory(),
                    parameters,
                    statusSink
                    ),
                statusSink,
                conflictHandler,
                parameters,
                processContainer)
        {
        }

        /// <summary>
        /// Takes an already built operation controller, so a caller can supply its own
        /// implementation of IBinderOperationController.
        /// </summary>
        public Process(
            IWmAdminDataAccessLayer localDataAccessLayer,
            IWmAdminDataAccessLayer remoteDataAccessLayer,
            Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
            Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
            IFileAccessLayer localFileAccessLayer,
            IFileAccessLayer remoteFileAccessLayer,
            IValidation validation,
            Binder.Patterns.IPatternFactory patternFactory,
            Events.IEventFactory eventFactory,
            IEventWirer eventWirer,
            IBinderOperationController binderOperationController,
            IStatusSink statusSink,
            IConflictHandler conflictHandler,
            Parameters parameters,
            IProcessContainer processContainer
            )
            : base(
                localDataAccessLayer,
                remoteDataAccessLayer,
                kcSyncProcess,
                tbSyncProcess,
                localFileAccessLayer,
                remoteFileAccessLayer,
                validation,
                patternFactory,
                eventFactory,
                eventWirer,
                binderOperationController,
                statusSink,
                conflictHandler,
                parameters,
                processContainer)
        {
            this._packageParameters = parameters;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Written to PKG_TYPE through PackageType and passed by Lock as the lock type of the local
        /// binder.
        /// </summary>
        private const int BinderPackageType = 8;

        /// <summary>
        /// Derived processes override this to change the PKG_TYPE value written by
        /// CreatePropertySrs; Lock still passes the constant.
        /// </summary>
        protected virtual int PackageType => BinderPackageType;

        #endregion

        #region Methods

        #region Lifetime

        public override void Dispose()
        {
            // Null-conditional because Lock creates no package lock when CreateOrReceive is set or
            // when it fails first; nulling the field makes a second Dispose skip it.
            _packageLock?.Dispose();
            _packageLock = null;

            base.Dispose();
        }

        #endregion

        #region Validation

        /// <summary>
        /// create the property.srs file
        /// </summary>
        protected void CreatePropertySrs()
        {
            // Builds a one-row "property" table describing the package and saves it to the remote
            // layer under that table name; Init later reads the same table back.
            DataTable dtProperty = new DataTable("property");
            dtProperty.Columns.Add("PKG_TYPE", typeof(System.Int32));
            dtProperty.Columns.Add("binderversion", typeof(string));
            dtProperty.Columns.Add("fileroomversion", typeof(string));
            dtProperty.Columns.Add("productid", typeof(System.Int32));
            dtProperty.Columns.Add("firmguid", typeof(System.Guid));
            dtProperty.Columns.Add("binderguid", typeof(System.Guid));
            dtProperty.Columns.Add("selected_all", typeof(System.Int32));
            dtProperty.Columns.Add("SchemaVersion", typeof(string));
            dtProperty.AcceptChanges();
            DataRow row = dtProperty.NewRow();
            row["PKG_TYPE"] = PackageType;
            row["binderversion"] = _localDataAccessLayer.GetBinDatabaseVersion();
            row["fileroomversion"] = _localDataAccessLayer.GetDatabaseVersion();
            // Int32.Parse throws a FormatException if Localization.ProductId is not an integer
            // string.
            row["productid"] = Int32.Parse(Localization.ProductId);
            row["firmguid"] = _localDataAccessLayer.GetFirmGuid();
            row["binderguid"] = (Guid)_parameters.BinderGuid;
            row["selected_all"] = _parameters.IsAllWorkpapersSelected ? 1 : 0;
            // SchemaVersion gets the same value as fileroomversion, the local database version.
            row["SchemaVersion"] = _localDataAccessLayer.GetDatabaseVersion();
            dtProperty.Rows.Add(row);
            _remoteDataAccessLayer.SaveChanges(dtProperty.TableName, dtProperty);            
        }

        protected override void Validate()
        {
            // The property table is written before any version check runs against the remote side.
            if (_packageParameters.CreateOrReceive)
            {
                CreatePropertySrs();
            }

            // The local check sits outside the try block, so a local failure propagates without
            // setting ConversionNeeded.
            _validation.ValidateDatabaseVersion(_localDataAccessLayer);

            // Any failure of the remote checks sets ConversionNeeded and is rethrown with its
            // message only. For example, local "5.1" against package "5.0" throws "Package version
            // 5.0 is different from database version [5.1]."
            try
            {
                _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);
                var localVersion = _localDataAccessLayer.GetDatabaseVersion();
                var remoteVersion = _remoteDataAccessLayer.GetDatabaseVersion();
                if (remoteVersion != localVersion)
                {
                    throw new Exception(
                        $"Package version {remoteVersion} is different from database version [{localVersion}].");
                }
            }
            catch (Exception e)
            {
                _statusSink.ConversionNeeded = true;
                throw new Exception(e.Message);
            }

            // The product check can be switched off by a setting; any failure from it is replaced
            // by the different-locale message.
            if (!Settings.PackageProductCheckDisabled)
            {
                try
                {
                    _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
                }
                catch (Exception)
                {
                    throw new Exception(Resources.SyncFailedBinderPackageIsFromADifferentLocale);
                }
            }

            // Only a DisplayableException counts as a firm mismatch; other exception types from
            // ValidateFirm propagate.
            try
            {
                _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);
            }
            catch (DisplayableException)
            {
                // For a sample package the short-circuit skips the prompt, so it goes straight to
                // InitPackageFromDifferentFirm; otherwise No cancels and Yes continues.
                if (!_packageParameters.SampleBinderPackage &&
                    (DialogResult.No == AppMessageBox.ShowYesNo(Resources.PackageFromDifferentFirmWishToContinue, MessageBoxIcon.Exclamation)))
                {
                    throw new SyncCancelledException(Resources.ReceiveBinderPackageCancelled);
                }
                else
                {
                    InitPackageFromDifferentFirm();
                }
            }

            // The local file room goes through the base check; the remote one is the package, so
            // it only gets placeholder values.
            ValidateFileRoom(true);
            ValidateFileRoom(false);

            // ValidateRights runs after the firm check, so it sees the DifferentFirm flag that
            // InitPackageFromDifferentFirm may have set.
            ValidateBinder();

            ValidateRights();
        }

        /// <summary>
        /// Marks the package as coming from another firm and trims the table lists, so that no
        /// admin table and none of the team, staff-assignment, sign-off or client-group tables are
        /// synced.
        /// </summary>
        private void InitPackageFromDifferentFirm()
        {
            _packageParameters.DifferentFirm = true;

            _adminTablesToSync.Clear();
            _sharedBinderAdminTablesToSync.Remove("Binder_Team");
            _sharedBinderAdminTablesToSync.Remove("Binder_Staff_Assigned");
            _sharedBinderAdminTablesToSync.Remove("Binder_Staff_AltRightsGroup");
            _sharedBinderAdminTablesToSync.Remove("Binder_Staff_SignOff");
            _sharedBinderAdminTablesToSync.Remove("Client_ClientGroup");
            _clientAdminTablesToPrepareForSync.Remove("Client_ClientGroup");            
        }

        protected override void ValidateFileRoom(bool local)
        {
            if (local)
            {
                base.ValidateFileRoom(true);
                return;
            }

            // remote
            _parameters.RemoteStaffGuid = (StaffGuid)Guid.Empty;
            _parameters.RemoteIsLocalFileRoom = false;
            _parameters.RemoteIsShared = false;
            _parameters.RemoteStaffName = String.Empty;
            _parameters.RemoteFileRoomName = "Package";
        }

        /// <summary>
        /// Reads the finalized flags and finalize versions of both binders into fields and compares
        /// them, cancelling or changing the sync plan from the result.
        /// </summary>
        protected override void ValidateBinderFinalizationStatus(DataRow localBinder, DataRow remoteBinder)
        {
            // this method causes a sync cancel by throwing a SyncCancelledException

            _localFinalized = _localDataAccessLayer.IsBinderFinalized(localBinder);
            _remoteFinalized = _remoteDataAccessLayer.IsBinderFinalized(remoteBinder);
            _localFinalizeVersion = _localDataAccessLayer.GetBinderFinalizeVersion(localBinder);
            _remoteFinalizeVersion = _remoteDataAccessLayer.GetBinderFinalizeVersion(remoteBinder);
            // comp > 0 means the local finalize version is newer, comp < 0 means the package's is
            // newer, and 0 means they match.
            int comp = _localFinalizeVersion.CompareTo(_remoteFinalizeVersion);


            // A partial package is refused when either side is finalized or when both binders
            // exist with different finalize versions; e.g. IsAllWorkpapersSelected false and the
            // local binder finalized cancels here.
            if (!_parameters.IsAllWorkpapersSelected
                && (_localFinalized || _remoteFinalized || (_localBinderExists && _remoteBinderExists && (comp != 0))))
            {
                throw new SyncCancelledException(Resources.SyncCancelledFullPackageRequiredWhenBinderFinalized);
            }

            // Matching versions with both sides finalized leave nothing to sync, so the sync is
            // cancelled without a log.
            if (comp == 0)
            {
                if (_localFinalized && _remoteFinalized)
                {
                    _writeLog = false; // no log needed when the local binder and the package are both finalized
                    throw new SyncCancelledException(Resources.SyncCancelledPackageAndBinderAreFinalized);
                }
            }
            else
            {
                // Differing versions are acted on only when both binders exist; otherwise this
                // method does nothing more.
                if (_localBinderExists && _remoteBinderExists)
                {
                    // A local binder newer than the package always cancels. The message uses
                    // "index - name" for client and binder, or the name alone when the index is
                    // empty, followed by the period end date if one is set.
                    if (comp > 0)
                    {
                        string clientInfo = _localDataAccessLayer.GetClientIndex(_parameters.ClientGuid);
                        string clientName = _localDataAccessLayer.GetClientName(_parameters.ClientGuid);
                        string binderInfo = _localDataAccessLayer.GetBinderIndex(localBinder);
                        string binderName = _localDataAccessLayer.GetBinderName(localBinder);
                        DateTime? binderPeriodEnd = _localDataAccessLayer.GetBinderEndDate(localBinder);
                        string binderInfoMessage = $"{(string.IsNullOrEmpty(clientInfo) ? clientName : $"{clientInfo} - {clientName}")}" +
                                                   $"{(string.IsNullOrEmpty(binderInfo) ? binderName : $"{binderInfo} - {binderName}")}" +
                                                   $"{(binderPeriodEnd == null ? string.Empty : binderPeriodEnd.Value.ToShortDateString())}";

                        // The finalized variant of the message is chosen when the local binder is
                        // finalized.
                        throw new SyncCancelledException(string.Format(_localFinalized
                            ? Resources.SyncCancelledLocalBinderIsNewerThanPackageAndFinalized
                            : Resources.SyncCancelledLocalBinderIsNewerThanPackage, binderInfoMessage));
                    }
                    else if (comp < 0)
                    {
                        // A newer package needs the user's consent; Yes sets LocalReplaceBinder
                        // and empties the workpaper check-in and check-out lists, any other answer
                        // cancels.
                        if (DialogResult.Yes != AppMessageBox.ShowYesNo(Resources.BinderPackageIsNewerThanLocalBinderAndFinalized, MessageBoxIcon.Exclamation))
                        {
                            throw new SyncCancelledException(Resources.SyncCancelled);
                        }
                        _parameters.LocalReplaceBinder = true;
                        _parameters.CheckInWorkpapers.Clear();
                        _parameters.CheckOutWorkpapers.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when neither DifferentFirm nor CreateOrReceive is set. The receive-package
        /// right and the binder assignment each pass if either the local or the package database
        /// grants them.
        /// </summary>
        protected virtual void ValidateRights()
        {
            if (!_packageParameters.DifferentFirm && !_packageParameters.CreateOrReceive)
            {
                if ((!_localDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid, FunctionalRightCategory.Binder, FunctionalRights.BinderReceivePackage)) &&
                    (!_remoteDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid, FunctionalRightCategory.Binder, FunctionalRights.BinderReceivePackage)))
                {
                    throw new Exception(Resources.NoRightsToReceiveBinderPackage);
                }
                if (!_localDataAccessLayer.IsStaffAssignedToBinder(_parameters.LocalStaffGuid, _parameters.BinderGuid) &&
                    !_remoteDataAccessLayer.IsStaffAssignedToBinder(_parameters.LocalStaffGuid, _parameters.BinderGuid))
                {
                    throw new Exception(Resources.NotAssignedToBinder);
                }
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Runs the base initialization, then makes sure the package schema is at least the minimum
        /// supported by Wm_Admin_Sync.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            #region Ensure that both sides have a readable schema

            PackageWmAdminDataAccessLayer wmAdminDataAccessLayer = (PackageWmAdminDataAccessLayer)_remoteDataAccessLayer;
            DataTable propertyDt = wmAdminDataAccessLayer.GetData("property", null);
            if (!propertyDt.Columns.Contains("SchemaVersion"))
            {
                propertyDt.Columns.Add("SchemaVersion", typeof(System.String));
                propertyDt.Rows[0]["SchemaVersion"] = "0.0.0.0";
            }
            // new Version throws if the stored text is not a valid version string.
            Version packageSchemaVersion = new Version(propertyDt.Rows[0]["SchemaVersion"].ToString());
            Version supportedSchemaVersion = VersionCompatibilitySpecs.Instance["Wm_Admin_Sync"].MinimumSupported;
            // The upgrade runs only when the package schema is older than the minimum supported;
            // the new version is written back to property.srs only after every table is upgraded,
            // so a later Init on the same package skips the table upgrades only once they are done.
            if (packageSchemaVersion < supportedSchemaVersion)
            {
                //update schema for tables in the wm_admin database
                List<string> adminSyncTableNames = new List<string>();
                adminSyncTableNames.AddRange(_adminTablesToSync);
                adminSyncTableNames.AddRange(_binderAdminTablesToSync);
                adminSyncTableNames.AddRange(_sharedBinderAdminTablesToSync);

                // A table name may carry a sub-table part after the delimiter; only the part
                // before it is kept, and Distinct upgrades each base table once. A name made only
                // of delimiters would leave no entries and First would throw.
                foreach (string tableName in adminSyncTableNames
                                                    .Select(tn => tn.Split(Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First())
                                                    .Distinct())
                {
                    // The local admin layer serves as the schema reference for the package table.
                    wmAdminDataAccessLayer.UpdateSchema(_localDataAccessLayer, tableName);
                }

                //update schema for tables in the wm_bin database (stored in the remote bin dataaccess layer)
                PackageWmBinDataAccessLayer wmBinDataAccessLayer = (PackageWmBinDataAccessLayer)_remoteBinDataAccessLayer;
                List<string> binSyncTableNames = new List<string>();
                binSyncTableNames.AddRange(_binderBinTablesToSync);
                binSyncTableNames.Add("Doc");

                foreach (string tableName in binSyncTableNames
                                                .Select(tn => tn.Split(Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First())
                                                .Distinct())
                {
                    wmBinDataAccessLayer.UpdateSchema(_localBinDataAccessLayer, tableName);
                }

                propertyDt.Rows[0]["SchemaVersion"] = supportedSchemaVersion;
                propertyDt.AcceptChanges();
                // Written straight to property.srs under the package's XmlPath rather than through
                // SaveChanges.
                propertyDt.WriteRecordsetXml(Path.Combine(wmAdminDataAccessLayer.XmlPath, "property.srs"));
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Locks are taken only when CreateOrReceive is not set.
        /// </summary>
        protected override void Lock()
        {
            if (!_packageParameters.CreateOrReceive)
            {
                _localBinderLock = new ResourceLock();
                // Write lock on the local binder; on failure a null LockException means another
                // user holds the binder, so SyncBinderInUseException reports its owner, computer
                // and access, and otherwise the lock error message is rethrown.
                _localBinderLock.LockBinder(_localDataAccessLayer.ComputerName, _parameters.LocalFileRoomGuid, _parameters.BinderGuid,
                                        _parameters.LocalStaffName, BinderPackageType, AccessType.Write);
                if (!_localBinderLock.Locked)
                {
                    throw _localBinderLock.LockException == null
                              ? new SyncBinderInUseException(_localBinderLock.Owner, _localBinderLock.OwnerComputer,
                                                             _localBinderLock.Access, _localBinderLock.ShareAccess)
                              : new Exception(_localBinderLock.LockException.Message);
                }

                // The lock file name appends ".LCK" to the full package path, e.g. "B.pkg" gives
                // "B.pkg.LCK".
                _packageLock = new LockFile(_packageParameters.PackagePath + ".LCK"); // always in the same directory as the package
                // If the package cannot be locked, the user may cancel or continue with
                // ReceiveOnly set; the LockFile object is kept either way, so Dispose still
                // releases it.
                if (!_packageLock.Lock())
                {
                    if (DialogResult.OK != AppMessageBox.ShowOKCancel(Resources.ReceivePackageWithoutUpdatingIt, null, MessageBoxIcon.Exclamation))
                    {
                        throw new SyncCancelledException(Resources.SyncCancelledReceivePackage);
                    }
                    else
                    {
                        _packageParameters.ReceiveOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Skips logging when _writeLog is false, as set when package and binder are both
        /// finalized. Otherwise it builds the header, source, target, status and workpaper
        /// controller sections and appends them to SYNCDetail.html in the local binder folder.
        /// </summary>
        protected override void PostExecute_WriteLog(Exception e = null)
        {
            try
            {
                if (_writeLog)
                {
                    StringBuilder logBinDetailContent = new StringBuilder();
                    // The sync GUID uses the "B" (braced) format, the operation label follows
                    // CreateOrReceive, and the time is UTC in general "G" format.
                    logBinDetailContent.AppendFormat(Resources.SyncLogBinderHeader,
                                        _parameters.SyncGuid.ToString("B"),
                                        _packageParameters.CreateOrReceive ? Resources.SyncLogCreatePackage : Resources.SyncLogReceivePackage,
                                        DateTime.UtcNow.ToString("G"),
                                        System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion,
                                        Environment.OSVersion.VersionString,
                                        _parameters.BinderGuid);
                    logBinDetailContent.AppendFormat(Resources.SyncLogBinderFromInfo,
                                        _parameters.LocalComputerName,
                                        _localDataAccessLayer.GetServerVersion(),
                                        _parameters.LocalFileRoomGuid,
                                        _parameters.LocalBinderPath,
                                        _parameters.LocalStaffGuid,
                                        _parameters.LocalStaffName);
                    logBinDetailContent.AppendFormat(Resources.SyncLogBinderToPackageInfo,
                        _packageParameters.PackagePath);

                    // Sections are appended in a fixed order: status, then failed, stopped and
                    // successful workpaper controllers.
                    PostExecute_WriteLogStatus(logBinDetailContent);

                    PostExecute_WriteLogFailedWorkpaperControllers(logBinDetailContent);

                    PostExecute_WriteLogStoppedWorkpaperControllers(logBinDetailContent);

                    PostExecute_WriteLogSuccessfulWorkpaperControllers(logBinDetailContent);

                    //write to the binder dir, as that is how they know what they got
                    _localFileAccessLayer.FileAppend(Path.Combine(_parameters.LocalBinderPath, "SYNCDetail.html"),
                                                     logBinDetailContent.ToString());
                }
            }
            catch (Exception)
            {
                //don't let this whole thing blowup
            }
        }

        #endregion
    }
}

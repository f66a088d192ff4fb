/*
 * Backs up or restores a binder by synchronizing a local database with a package database. When
 * CreateOrReceive is true the run is a backup; otherwise it is a restore. Validate checks the
 * following in a fixed order: it prepares the package when creating, checks that both database
 * versions are valid and equal, checks the product unless disabled, then checks the firm and both
 * file rooms, then calls ValidateBinder and ValidateRights. ValidateBinder records which side
 * holds the binder, the client and the finalize state in fields inherited from Process.
 * PostExecute_WriteLog appends an HTML report in the local binder folder.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Caching;
using Galdalin.CommonLibrary.Infrastructure.Extensions;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package
{
    /// <summary>
    /// Class that is responsible to synchronize a LocalBinder with a PackageBinder to backup
    /// </summary>
    public class BackupProcess : Process
    {
        #region Constants
        /// <summary>
        /// Returned by the PackageType override so the base Process knows which kind of package it
        /// works with.
        /// </summary>
        private const int BinderBackupPackageType = 18;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of package that is necessary to create
        /// </summary>
        protected override int PackageType => BinderBackupPackageType;
        #endregion

        #region Constructor
        /// <summary>
        /// Passes every dependency unchanged to the base Process; the only backup-specific setup is
        /// the extra table registered below.
        /// </summary>
        public BackupProcess(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
            Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess, Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess, IFileAccessLayer localFileAccessLayer,
            IFileAccessLayer remoteFileAccessLayer, IValidation validation, IPatternFactory patternFactory, Events.IEventFactory eventFactory,
            IEventWirer eventWirer, IOperationQueueContainer operationQueueContainer, IStatusSink statusSink, IConflictHandler conflictHandler,
            Parameters parameters, IProcessContainer processContainer) : base(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, tbSyncProcess, localFileAccessLayer,
            remoteFileAccessLayer, validation, patternFactory, eventFactory, eventWirer, operationQueueContainer, statusSink, conflictHandler, parameters, processContainer)
        {
            // SyncHist is copied like any other binder table, which is why
            // PostSyncBinderAdminInformation_BinderSyncHist is overridden to do nothing.
            _binderBinTablesToSync.Add("SyncHist");
        }
        #endregion

        #region Protected methods
        protected override void Validate()
        {
            #region Prepare

            //Add binder modification column if it doesn't exist
            if (_packageParameters.CreateOrReceive)
            {
                CreatePropertySrs();
            }

            #endregion

            #region Local Validation

            //Validate Local Database Version
            _validation.ValidateDatabaseVersion(_localDataAccessLayer);

            #endregion

            #region Remote Validation

            //Validate Database Version
            try
            {
                // Any failure in this try block, whether from ValidateDatabaseVersion or from the
                // equality check below, ends in the catch that sets ConversionNeeded.
                _validation.ValidateDatabaseVersion(_remoteDataAccessLayer);

                // Both versions are System.Version values, so != compares them by value; for
                // example, local 5.2 against package 5.3 throws.
                Version localDatabaseVersion = _localDataAccessLayer.GetDatabaseVersion();
                Version remoteDatabaseVersion = _remoteDataAccessLayer.GetDatabaseVersion();

                //check database version differenc between local and remote wmadmin databse
                if (remoteDatabaseVersion != localDatabaseVersion)
                {
                    throw new Exception(string.Format("Package version {0} is different from database version [{1}].", remoteDatabaseVersion, localDatabaseVersion));
                }
            }
            catch (Exception e)
            {
                // Tells the status sink that the package database needs converting before it can
                // be synchronized; only the message of the caught exception is kept.
                _statusSink.ConversionNeeded = true;
                throw new Exception(e.Message);
            }

            //Validate Database Product
            if (!Settings.PackageProductCheckDisabled)
            {
                // The message from ValidateDatabaseProduct is discarded, and the user sees the
                // different-locale message instead.
                try
                {
                    _validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
                }
                catch (Exception)
                {
                    //Different product validation
                    throw new Exception(Resources.SyncFailedBinderPackageIsFromADifferentLocale);
                }
            }

            //Validate Firm
            _validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);

            //Validate Filerooms
            ValidateFileRoom(true); //Local
            ValidateFileRoom(false); //Remote

            #endregion

            #region Binder Validation

            //Validate Binder
            ValidateBinder();

            //Validate Rights
            ValidateRights();

            #endregion
        }

        protected override void ValidateBinder()
        {
            //Get local and remote binder information
            DataRow localBinderInfo = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
            // Each side is looked up with its own file room Guid, because the binder may be stored
            // under different file rooms in the two databases.
            DataRow remoteBinderInfo = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);

            //Set the Sync properties as they're being used across the system to fill/update columns etc.
            _localBinderExists = localBinderInfo != null;
            _remoteBinderExists = remoteBinderInfo != null;

            //Validate if both Databases contain the binder information
            if (!_localBinderExists && !_remoteBinderExists)
            {
                //Binder not found
                throw new DisplayableException(Resources.BinderDoesntExist);
            }

            //If not a create or receive:
            //Validate if the local database already contains the binder that we're receiving
            if (!_packageParameters.CreateOrReceive && _localBinderExists)
            {
                // The user is only asked this on a restore that would overwrite a binder already
                // present locally.
                DialogResult dialogResult = AppMessageBox.ShowOKCancel(Resources.RestoreBinderLocalBinderExists, null, MessageBoxIcon.Asterisk);

                //Validate Replace prompt: cancel the sync unless the user confirmed.
                if (dialogResult != DialogResult.OK)
                {
                    throw new SyncCancelledException(Resources.SyncCancelled);
                }
                else
                {
                    // Records the user's consent so that later steps replace the existing local
                    // binder instead of treating it as a conflict.
                    _parameters.LocalReplaceBinder = true;
                }
            }

            //Get Client Guid
            _parameters.ClientGuid = (ClientGuid)((Guid?)localBinderInfo?["clnt"] ?? (Guid?)remoteBinderInfo?["clnt"] ?? Guid.Empty);

            //Check the binder finalize flag
            _localFinalized = _localDataAccessLayer.IsBinderFinalized(localBinderInfo);
            // Either row may be null here when the binder exists on only one side; the data access
            // layer receives that null as it is.
            _remoteFinalized = _remoteDataAccessLayer.IsBinderFinalized(remoteBinderInfo);

            //Check the binder finalize version
            _localFinalizeVersion = _localDataAccessLayer.GetBinderFinalizeVersion(localBinderInfo);
            _remoteFinalizeVersion = _remoteDataAccessLayer.GetBinderFinalizeVersion(remoteBinderInfo);
        }

        /// <summary>
        /// Rights are only checked on a restore into the same firm. There, the staff member must
        /// hold BinderRestore for this binder in at least one database. For example, the right
        /// present only in the package database is enough, and missing in both throws.
        /// </summary>
        protected override void ValidateRights()
        {
            //if restoring binder to ANOTHER Firm
            if (_packageParameters.DifferentFirm || _packageParameters.CreateOrReceive)
            {
                //authorized from anywhere
                return;
            }

            //if restoring to the same firm and doesn't have rights
            if (!_localDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid,
                FunctionalRightCategory.Binder, FunctionalRights.BinderRestore) && //check in local database
            !_remoteDataAccessLayer.IsAuthorized(_parameters.LocalStaffGuid, _parameters.BinderGuid,
                FunctionalRightCategory.Binder, FunctionalRights.BinderRestore)) //check in remote database
            {
                // Thrown as a plain Exception, unlike the DisplayableException used when the
                // binder is missing.
                throw new Exception(Resources.NoRightsToRestoreBinder);
            }
        }
        #endregion

        #region Subtypes
        /// <summary>
        /// Deliberately empty, because SyncHist rows come across with the binder tables registered
        /// in the constructor.
        /// </summary>
        protected override void PostSyncBinderAdminInformation_BinderSyncHist()
        {
            //It's a backup/restore, the SyncHist will be brought from the wmbin/wmadmin.
            return;
        }
        #endregion

        #region Logging
        protected override void PostExecute_WriteLog(Exception e = null)
        {
            try
            {
                // Returns without writing anything when logging is switched off.
                if (!_writeLog)
                {
                    return;
                }

                // The report goes into the local binder folder for both backup and restore.
                string logPackageFileName = Path.Combine(_parameters.LocalBinderPath, "SYNCDetail.html");
                StringBuilder sb = new StringBuilder();

                // Header fields: SyncGuid in "B" format (braced), a backup or restore label taken
                // from CreateOrReceive, the current UTC time in the general "G" format, this
                // executable's file version, the OS version and the binder Guid.
                sb.AppendFormat(Resources.SyncLogBinderHeader, _parameters.SyncGuid.ToString("B"),
                    _packageParameters.CreateOrReceive ? Resources.SyncLogBackupBinder : Resources.SyncLogRestoreBinder,
                    DateTime.UtcNow.ToString("G"), System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion,
                    Environment.OSVersion.VersionString, _parameters.BinderGuid);

                sb.AppendFormat(Resources.SyncLogBinderFromInfo, _parameters.LocalComputerName, _localDataAccessLayer.GetServerVersion(), _parameters.LocalFileRoomGuid,
                    _parameters.LocalBinderPath, _parameters.LocalStaffGuid, _parameters.LocalStaffName);

                // Records the package path as the other side of the sync.
                sb.AppendFormat(Resources.SyncLogBinderToBackupInfo, _packageParameters.PackagePath);

                // The status and workpaper controller sections follow in this order: status, then
                // failed, stopped and successful.
                PostExecute_WriteLogStatus(sb);
                PostExecute_WriteLogFailedWorkpaperControllers(sb);
                PostExecute_WriteLogStoppedWorkpaperControllers(sb);
                PostExecute_WriteLogSuccessfulWorkpaperControllers(sb);

                // The whole report is built first and written in a single FileAppend call.
                _localFileAccessLayer.FileAppend(logPackageFileName, sb.ToString());
            }
            catch (Exception)
            {
                // Any exception from building or writing the report is swallowed, so a logging
                // error does not change the outcome of the sync.
                return;
            }
        }
        #endregion
    }
}

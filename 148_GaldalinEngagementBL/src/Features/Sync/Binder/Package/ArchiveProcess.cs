/*
 * Runs a binder sync in package mode: on archive (CreateOrReceive true) it zips a finalized binder
 * from a central file room into a password-protected package and removes the local copy, and on
 * receive it brings a packaged binder back and marks it finalized. Validate checks the package
 * database against the local one when receiving, then resolves the local file room and the binder,
 * and fills the shared _parameters fields that the later steps read. InitBinDataAccessLayers
 * connects both bin databases and hands them to the event and pattern factories.
 * PostExecute_Binder acts only when no workpaper or KnowledgeCoach operation controller has failed
 * or stopped.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Operations;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.DataAccessLayer;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;
#pragma warning disable 1591

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package
{
	public class ArchiveProcess : Process
	{
		/// <summary>
		/// Returned by PackageType to identify binder archive packages.
		/// </summary>
		private const int BinderArchivePackageType = 21;
		/// <summary>
		/// Password passed to both DirectoryZip calls in PostExecute_Binder.
		/// </summary>
		private const string PackagePassword = "<package-password>";

		#region Constructors and destructor
		/// <summary>
		/// The binder operation controller is built here as an ArchiveBinderOperationController
		/// rather than taken from the caller.
		/// </summary>
		public ArchiveProcess(IWmAdminDataAccessLayer localDataAccessLayer, IWmAdminDataAccessLayer remoteDataAccessLayer,
			global::Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess, global::Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess,
			FileAccess.IFileAccessLayer localFileAccessLayer, FileAccess.IFileAccessLayer remoteFileAccessLayer,
			IValidation validation, IPatternFactory patternFactory, Events.IEventFactory eventFactory, IEventWirer eventWirer, IOperationQueueContainer operationQueueContainer,
			IStatusSink statusSink, IConflictHandler conflictHandler, Parameters parameters, IProcessContainer processContainer) : base(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, tbSyncProcess, localFileAccessLayer, remoteFileAccessLayer, validation, patternFactory, eventFactory, eventWirer,
			new ArchiveBinderOperationController(operationQueueContainer, new WorkpaperOperationControllerFactory(), parameters, statusSink), statusSink, conflictHandler, parameters, processContainer)
		{
			// Adds the sync history table to the bin tables that the base class syncs.
			_binderBinTablesToSync.Add("SyncHist");
		}
		#endregion

		#region Overriden members
		protected override int PackageType
		{
			get
			{
				return BinderArchivePackageType;
			}
		}

		/// <summary>
		/// A SyncPickNewCfrException, thrown by ValidateFileRoom when the file room is missing, is
		/// shown as a retry prompt at 100% with no time remaining instead of taking the base
		/// failure path.
		/// </summary>
		protected override void UpdateStatusFailed(Exception e)
		{
			if (e is SyncPickNewCfrException)
			{
				_statusSink.PercentComplete = 100;
				_statusSink.TimeRemaining = 0;
				_statusSink.Status = StatusType.PromptRetry;
				_statusSink.Description = e.Message;
				_statusSink.UpdateStatus();
			}
			else
			{
				base.UpdateStatusFailed(e);
			}
		}

		protected override void Validate()
		{
			if (_packageParameters.CreateOrReceive)
			{
				// Only archiving creates the property SRS.
				CreatePropertySrs();
			}

			_validation.ValidateDatabaseVersion(_localDataAccessLayer);

			// On receive, the package database must pass version, firm and product checks against
			// the local database.
			if (!_packageParameters.CreateOrReceive)
			{
				// Validate versions
				try
				{
					_validation.ValidateDatabaseVersion(_remoteDataAccessLayer);

					var localVersion = _localDataAccessLayer.GetDatabaseVersion();
					var remoteVersion = _remoteDataAccessLayer.GetDatabaseVersion();
					if (remoteVersion != localVersion)
					{
						throw new Exception($"Package version {remoteVersion} is different from database version [{localVersion}].");
					}
				}
				catch (Exception e)
				{
					// Any failure here, including a version mismatch, flags that a conversion is
					// needed before rethrowing as a plain Exception that keeps only the message.
					_statusSink.ConversionNeeded = true;
					throw new Exception(e.Message);
				}

				// Validate firms
				try
				{
					_validation.ValidateFirm(_localDataAccessLayer, _remoteDataAccessLayer, false);
				}
				catch (DisplayableException)
				{
					// Only a DisplayableException is replaced with the package-specific message;
					// other exceptions propagate unchanged.
					throw new Exception(Resources.ArchivePackageIsFromADifferentFirm);
				}

				// Validate data transfer
				try
				{
					_validation.ValidateDatabaseProduct(_localDataAccessLayer, _remoteDataAccessLayer);
				}
				catch (Exception)
				{
					// Any failure of the product check is reported as a locale mismatch.
					throw new Exception(Resources.SyncFailedBinderPackageIsFromADifferentLocale);
				}
			}

			// Validate binder
			ValidateFileRoom(true);
			// Both calls resolve the local file room; the false call first resets the remote
			// fields to package placeholders.
			ValidateFileRoom(false);
			ValidateBinder();
		}

		/// <summary>
		/// Whatever `local` is, the local file room is looked up and recorded, because a package
		/// has no file room of its own.
		/// </summary>
		protected override void ValidateFileRoom(bool local)
		{
			if (!local)
			{
				_parameters.RemoteStaffGuid = (StaffGuid)Guid.Empty;
                _parameters.RemoteIsLocalFileRoom = false;
                _parameters.RemoteIsShared = false;
				_parameters.RemoteStaffName = string.Empty;
				_parameters.RemoteFileRoomName = "Package";
			}

			var dataAccessLayer = _localDataAccessLayer;
			var fileRoomGuid = _parameters.LocalFileRoomGuid;

			var fileRoom = dataAccessLayer.GetFileRoom(fileRoomGuid);

			if (fileRoom == null)
			{
				// UpdateStatusFailed turns this exception into a retry prompt, so the user can
				// choose another file room.
				throw new SyncPickNewCfrException(Resources.ArchiveProcessCancelledCfrDoesNotExist);
			}

			// The file room must be on this server; the path returned through the out parameter
			// becomes LocalFileRoomPath.
			if (!dataAccessLayer.IsCentralFileRoomLocalToServer(fileRoomGuid, out string path))
			{
				throw new SyncCancelledException(Resources.ArchiveProcessCancelledCfrIsNotOnThisServer);
			}

			_parameters.LocalFileRoomPath = path;

			// Local staff fields are cleared, so a package run is not tied to any staff member.
			_parameters.LocalStaffGuid = (StaffGuid)Guid.Empty;
            _parameters.LocalIsLocalFileRoom = false;
			_parameters.LocalStaffName = string.Empty;
			_parameters.LocalFileRoomName = fileRoom["cfrname"].ToString();
        }

		protected override void ValidateBinder()
		{
			var localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
			var remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);
			// A local binder counts only when it belongs to the selected local file room, because
			// GetBinder may return a row whose lfrguid differs.
			_localBinderExists = localBinder != null && (Guid)localBinder["lfrguid"] == _parameters.LocalFileRoomGuid;
			_remoteBinderExists = remoteBinder != null;

			// At least one side must hold the binder for there to be anything to sync.
			if (!_localBinderExists && !_remoteBinderExists)
			{
				throw new DisplayableException(Resources.BinderDoesntExist);
			}

			// If is archive
			if (_packageParameters.CreateOrReceive)
			{
				// Archiving requires the local binder to be out of transition and finalized.
				if (_localDataAccessLayer.IsBinderInTransition(localBinder))
				{
					throw new SyncCancelledException(Resources.ArchiveCancelledBinderInTransition);
				}

				if (!_localDataAccessLayer.IsBinderFinalized(localBinder))
				{
					throw new SyncCancelledException(Resources.ArchiveCancelledBinderIsNotFinalized);
				}
			}
			// Else is unarchive
			else if (localBinder != null && !_localDataAccessLayer.IsBinderArchived(localBinder))
			{
				throw new SyncCancelledException(Resources.UnarchiveCancelledBinderIsNotArchived);
			}

			// Takes clnt from the local binder, then from the remote binder, and falls back to
			// Guid.Empty; for example, with no local row and a remote clnt of G, ClientGuid
			// becomes G.
			_parameters.ClientGuid = (ClientGuid)((Guid?)localBinder?["clnt"] ?? (Guid?)remoteBinder?["clnt"] ?? Guid.Empty);
		}
		#endregion

		#region Support methods
		protected override void InitBinDataAccessLayers()
		{
			// Archiving reads from the binder's own bin database, while receiving writes into the
			// default one; the package side always uses its default.
			_parameters.LocalWmBinDatabaseName = _packageParameters.CreateOrReceive
				? _localDataAccessLayer.GetBinDatabaseName(_parameters.LocalFileRoomGuid, _parameters.BinderGuid)
				: _localDataAccessLayer.GetDefaultBinDatabaseName();
			_localBinDataAccessLayer = _localDataAccessLayer.GetBinDataAccessLayer(_parameters.LocalWmBinDatabaseName);
			_localBinDataAccessLayer.Connect();
			_eventFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;
			_patternFactory.LocalBinDataAccessLayer = _localBinDataAccessLayer;

			_parameters.RemoteWmBinDatabaseName = _remoteDataAccessLayer.GetDefaultBinDatabaseName();
			_remoteBinDataAccessLayer = _remoteDataAccessLayer.GetBinDataAccessLayer(_parameters.RemoteWmBinDatabaseName);
			_remoteBinDataAccessLayer.Connect();
			_eventFactory.RemoteBinDataAccessLayer = _remoteBinDataAccessLayer;
			_patternFactory.RemoteBinDataAccessLayer = _remoteBinDataAccessLayer;

			// Versions are checked only after both connections are open.
			_validation.ValidateDatabaseVersion(_localBinDataAccessLayer);
			_validation.ValidateDatabaseVersion(_remoteBinDataAccessLayer);
		}
		#endregion

		#region Post execute
		protected override void PostSyncBinderAdminInformation_Binder()
		{
			base.PostSyncBinderAdminInformation_Binder();

			// After an unarchive, the archived fields are cleared on the local binder row.
			if (!_packageParameters.CreateOrReceive)
			{
				DataRow localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
				localBinder["archivedlocation"] = string.Empty;
				localBinder["archivedfilename"] = string.Empty;
				localBinder["archivedby"] = Guid.Empty;
				_localDataAccessLayer.SaveChanges("Binder", localBinder.Table);

				// A binder that already existed locally in ValidateBinder is registered again in
				// both the admin bin table and the bin database.
				if (_localBinderExists)
				{
					_localDataAccessLayer.InsertBinBinder(_parameters.LocalFileRoomGuid, _parameters.BinderGuid, _localBinDataAccessLayer);
					_localBinDataAccessLayer.InsertBinder(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
				}
			}
		}

		protected override void PostExecute_Binder()
		{
			// If any workpaper or KnowledgeCoach controller failed or stopped, no package is
			// written and the binder row is left unchanged.
			if (!_binderOperationController.WorkpaperOperationControllers.Any(woc => woc.IsFailed || woc.IsStopped)
			    && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed
			    && !_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped)
			{
				// Create or receive
				if (_packageParameters.CreateOrReceive)
				{
					// Create
					_localFileAccessLayer.FileDelete(_packageParameters.PackagePath);
					// If this machine is the local computer, the zip goes straight to PackagePath;
					// otherwise it is built in a temporary directory through the remote file
					// access layer and then uploaded.
					if (string.Compare(Environment.MachineName, _parameters.LocalComputerName, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						_localFileAccessLayer.DirectoryZip(_parameters.RemoteBinderPath, _packageParameters.PackagePath, PackagePassword);
					}
					else
					{
						using (SelfDeletingTempDirectory tempDirectory = new SelfDeletingTempDirectory())
						{
							string remotePackagePath = System.IO.Path.Combine(tempDirectory.Path, System.IO.Path.GetFileName(_packageParameters.PackagePath));
							_remoteFileAccessLayer.DirectoryZip(_parameters.RemoteBinderPath, remotePackagePath, PackagePassword);
							_localFileAccessLayer.FileUpload(remotePackagePath, _packageParameters.PackagePath);
						}
					}

					// Delete local binder
					PostExecute_Binder_DeleteLocalBinder();
				}
				// Unarchive
				else
				{
					DataRow localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
					DataRow remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);

					// Clears the SkipValidation bit and keeps the other dbflag bits.
					var dbFlag = (short)localBinder["dbflag"];
					localBinder["dbflag"] = dbFlag & ~((short)WmAdminDatabaseFlags.SkipValidation);

					localBinder["status"] = (long)Entities.Enums.BinderStatus.Finalized;
					// The finalize version comes from the package's binder row.
					localBinder["finalizeversion"] = remoteBinder["finalizeversion"];
					localBinder["archivedlocation"] = string.Empty;
					localBinder["archivedfilename"] = string.Empty;
					localBinder["archivedby"] = Guid.Empty;
					localBinder["lastchangeddate"] = DateTime.UtcNow;
					_localDataAccessLayer.SaveChanges("Binder", localBinder.Table);
				}
			}
		}

		/// <summary>
		/// The trial balances, the KnowledgeCoach binder, the binder row update and the bin
		/// information delete all share one transaction.
		/// </summary>
		private void PostExecute_Binder_DeleteLocalBinder()
		{
			try
			{
				BeginTransaction();
				foreach (TrialBalanceGuid trialBalanceGuid in _localBinDataAccessLayer.GetTrialBalanceGuids(_parameters.LocalFileRoomGuid, _parameters.BinderGuid))
				{
					_tbSyncProcess.DeleteTrialBalance(trialBalanceGuid, true);
				}

				if (_parameters.LocalKnowledgeCoachBinderGuid.IsValid)
				{
                    _kcSyncProcess.DeleteBinder(_parameters.LocalKnowledgeCoachBinderGuid, true);
				}

				DataRow localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
				var dbFlag = (short)localBinder["dbflag"];
				localBinder["dbflag"] = dbFlag & ~((short)WmAdminDatabaseFlags.SkipValidation);
				// Marks the binder as archived and records where the package was written and on
				// which computer.
				localBinder["status"] = (short)Entities.Enums.BinderStatus.Archived;
				localBinder["archivedlocation"] = _packageParameters.PackagePath;
				localBinder["archivedfilename"] = _parameters.LocalComputerName;
				localBinder["archivedby"] = _parameters.LocalStaffGuid.Guid;
				localBinder["dtarchived"] = DateTime.UtcNow;
				localBinder["lastchangeddate"] = DateTime.UtcNow;
				_localDataAccessLayer.SaveChanges("Binder", localBinder.Table);

				_localDataAccessLayer.DeleteBinderBinInformation(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);

				CommitTransaction();

				// The binder directory is deleted only after the commit, so a database failure
				// leaves the files in place.
				_localFileAccessLayer.DeleteDirectory(_parameters.LocalBinderPath, true);
			}
			catch (Exception)
			{
				// On any failure the transaction is rolled back and the original exception is
				// rethrown.
				RollbackTransaction();
				throw;
			}
		}

		/// <summary>
		/// Left empty, so package runs post no binder sync history.
		/// </summary>
		protected override void PostSyncBinderAdminInformation_BinderSyncHist()
		{
		}

		/// <summary>
		/// Left empty, so package runs write no log at this step.
		/// </summary>
		protected override void PostExecute_WriteLog(Exception e = null)
		{
		}
		#endregion
	}
}
#pragma warning restore 1591

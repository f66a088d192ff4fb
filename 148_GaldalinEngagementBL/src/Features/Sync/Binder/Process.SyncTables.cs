/*
 * Syncs binder tables one by one, reads workpaper rows for either side, and manages the
 * selected-workpapers temp table. A background thread runs the operation controller and then the
 * post-execute steps. These clear a dbflag bit on both binder rows and carry finalize state
 * across, then delete each side's SyncBAK folder and wait for both deletes. Completion handlers
 * and the waiting thread share the cleanup list as a lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder {
	public partial class Process {
		/// <summary>
		/// The patterns are built from the full table name, but the Table gets only the part before
		/// the first sub-table delimiter. A name made of a base, the delimiter and a suffix
		/// therefore syncs the base table with patterns keyed to the whole name.
		/// </summary>
		private void SyncTables(List<string> tables, IDataAccessLayer localDataAccessLayer, IDataAccessLayer remoteDataAccessLayer) {
			foreach(var tableName in tables) {
				UpdateStatus($"{Resources.SyncBinderTable}: {tableName}");

				var identifierPattern = _patternFactory.CreateIdentifierPattern(tableName);
				var comparisonPattern = _patternFactory.CreateComparisonPattern(tableName);
				var localPreservePattern = _patternFactory.CreatePreservePattern(tableName, _parameters.LocalFileRoomGuid);
				var remotePreservePattern = _patternFactory.CreatePreservePattern(tableName, _parameters.RemoteFileRoomGuid);
				var localSubsetPattern = _patternFactory.CreateSubsetPattern(tableName, _parameters.LocalFileRoomGuid);
				var remoteSubsetPattern = _patternFactory.CreateSubsetPattern(tableName, _parameters.RemoteFileRoomGuid);

				var table = new Table(
					tableName.Split(Sync.Constants.TableName.SubTableNameDelimiter, StringSplitOptions.RemoveEmptyEntries).First(),
					identifierPattern, comparisonPattern,
					localPreservePattern, remotePreservePattern,
					localSubsetPattern, remoteSubsetPattern,
					localDataAccessLayer, remoteDataAccessLayer
				);
				
				// Events are wired before Sync, so anything the table raises during the sync
				// reaches the wired handlers.
				_eventWirer.WireEvents(table);

				table.Sync(true, true, false, false);
			}
		}

		private DataTable GetAllWorkpapers(bool local) {
			var workpaperInfo = new DataTable();

			var binderGuid = _parameters.BinderGuid;
			var localOrRemoteFileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
			var localOrRemoteBinDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;

			var pattern = new SubsetPattern();
			// The local side is always filtered by file room. The remote side is filtered by file
			// room only when it is itself a local file room; otherwise only the binder guid
			// filters the Doc rows.
			if(local || _parameters.RemoteIsLocalFileRoom) {
				pattern.AddColumnValue("lfrguid", (Guid)localOrRemoteFileRoomGuid);
			}
			pattern.AddColumnValue("bid", (Guid)binderGuid);

			// A null result becomes an empty table, so callers can loop over Rows without a null
			// check.
			workpaperInfo = localOrRemoteBinDataAccessLayer.GetData("Doc", pattern, null, new List<string> { "did" }) ?? new DataTable();

			return workpaperInfo;
		}

		private DataTable GetSelectedWorkpapers(bool local) {
			var workpaperInfo = new DataTable();

			var localOrRemoteFileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
			var localOrRemoteBinDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
			// Unlike GetAllWorkpapers, the filter here comes from the factory's Doc subset pattern
			// for this side's file room.
			var preservePattern = _patternFactory.CreateSubsetPattern("Doc", localOrRemoteFileRoomGuid);
			workpaperInfo = localOrRemoteBinDataAccessLayer.GetData("Doc", preservePattern, null, new List<string> { "did" }) ?? new DataTable();

			return workpaperInfo;
		}

		private void CreateSelectedWorkpapersTempTable(List<WorkpaperGuid> workpaperGuids) {
			_localBinDataAccessLayer.CreateSelectedWorkpapersTempTable(workpaperGuids);
			// When both sides share one bin layer object, the temp table is created only once;
			// dropping below follows the same rule.
			if(_remoteBinDataAccessLayer != _localBinDataAccessLayer)
				_remoteBinDataAccessLayer.CreateSelectedWorkpapersTempTable(workpaperGuids);
		}

		private void DropSelectedWorkpapersTempTable() {
			_localBinDataAccessLayer.DropSelectedWorkpapersTempTable();
			if(_remoteBinDataAccessLayer != _localBinDataAccessLayer)
				_remoteBinDataAccessLayer.DropSelectedWorkpapersTempTable();
		}

		/// <summary>
		/// A failure in the controller or in any post-execute step is logged and reported as a
		/// failed status instead of propagating. The binder guid is removed from the process
		/// container in every case.
		/// </summary>
		private void BinderOperationsBackgroundThread() {
			try
			{
				_binderOperationController.Execute();

				PostExecute();
			}
			catch (Exception ex)
			{
				PostExecute_WriteLog(ex);

				UpdateStatusFailed(ex);
			}
			finally
			{
				_processContainer.Remove(_parameters.BinderGuid);
			}
		}

		/// <summary>
		/// The finished status is set only after all five steps return; an exception in any of them
		/// skips the remaining steps and reaches the catch in BinderOperationsBackgroundThread.
		/// </summary>
		private void PostExecute() {
			PostExecute_Binder();
			PostExecute_Cleanup();
			PostExecute_UpdateClientIndices();
			PostExecute_WriteLog(null);
			PostExecute_Refresh();

			UpdateStatusFinished();
		}

		protected virtual void PostExecute_Binder() {
			var controllers = _binderOperationController.WorkpaperOperationControllers;

			// If any workpaper controller or the Knowledge Coach controller failed or was stopped,
			// neither binder row is changed.
			if(controllers.Any(woc => woc.IsFailed || woc.IsStopped) || (_binderOperationController.KnowledgeCoachWorkpaperOperationController.IsFailed || _binderOperationController.KnowledgeCoachWorkpaperOperationController.IsStopped))
				return;

			var localBinder = _localDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.LocalFileRoomGuid);
			var localDbflag = (short)localBinder["dbflag"];
			// Clears bit 256 of dbflag; for example, 261 & ~256 = 5.
			localBinder["dbflag"] = localDbflag & ~256;

			if(_remoteFinalized) {
				// For example, a remote version of 2.0 against a local 1.0 sets the local status
				// to 1, sets its finalizeversion to 2.0 and moves lastchangeddate forward one
				// second.
				if(_remoteFinalizeVersion > _localFinalizeVersion || _parameters.LocalReplaceBinder) {
					localBinder["status"] = 1;
					localBinder["finalizeversion"] = _remoteFinalizeVersion;
					localBinder["lastchangeddate"] = ((DateTime)localBinder["lastchangeddate"]).Add(TimeSpan.FromSeconds(1));
				}
			}

			_localDataAccessLayer.SaveChanges("Binder", localBinder.Table);

			var remoteBinder = _remoteDataAccessLayer.GetBinder(_parameters.BinderGuid, _parameters.RemoteFileRoomGuid);
			var remoteDbflag = (short)remoteBinder["dbflag"];
			remoteBinder["dbflag"] = remoteDbflag & ~256;

			if(_localFinalized) {
				// This mirrors the local update, with the remote binder taking the local finalize
				// state.
				if(_localFinalizeVersion > _remoteFinalizeVersion || _parameters.RemoteReplaceBinder) {
					remoteBinder["status"] = 1;
					remoteBinder["finalizeversion"] = _localFinalizeVersion;
					remoteBinder["lastchangeddate"] = ((DateTime)remoteBinder["lastchangeddate"]).Add(TimeSpan.FromSeconds(1));
				}
			}

			_remoteDataAccessLayer.SaveChanges("Binder", remoteBinder.Table);
		}

		private void PostExecute_Cleanup() {
			UpdateStatus(96, "Removing temporary files");

			// The handle is created unsignalled before any operation is queued, so an early
			// completion has a handle to set.
			_cleanupFinished = new System.Threading.ManualResetEvent(false);
			
			_cleanUpOperations = new List<(IOperation Operation, IOperationQueue Queue)>() {
				(new FileDeleteDirectoryOperation {
					Directory = System.IO.Path.Combine(_parameters.LocalBinderPath, "SyncBAK"),
					Recursive = true,
					IgnoreFailure = true
				},
				_binderOperationController.LocalFileOperationQueue),

				(new FileDeleteDirectoryOperation {
					Directory = System.IO.Path.Combine(_parameters.RemoteBinderPath, "SyncBAK"),
					Recursive = true,
					IgnoreFailure = true
				},
				_binderOperationController.RemoteFileOperationQueue)
			};

			// The handler is attached before queueing, so a completion raised during Queue is not
			// missed.
			foreach((IOperation operation, IOperationQueue queue) in _cleanUpOperations) {
				operation.Completed += new EventHandler(PostExecute_CleanupOperationCompleted);
				queue.Queue(operation, true);
			}

			// This blocks the background thread until a completion handler finds every cleanup
			// operation Completed; if that never happens, the wait does not return.
			_cleanupFinished.WaitOne();

			// Disposal happens under the same lock the handler takes, so a late completion sees
			// null and skips Set.
			lock(_cleanUpOperations) {
				_cleanupFinished.Dispose();
				_cleanupFinished = null;
			}
		}

		private void PostExecute_CleanupOperationCompleted(object sender, EventArgs eventArgs) {
			lock(_cleanUpOperations) {
				if(_cleanupFinished != null) {
					// Each completion checks all the operations again, so the event is set by
					// whichever completion finds both of them Completed.
					if(_cleanUpOperations.All(cuo => cuo.Operation.Status == OperationStatus.Completed)) {
						_cleanupFinished.Set();
					}
				}
			}
		}
	}
}

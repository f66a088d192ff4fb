/*
 * Runs the binder's bin-level steps before and after a sync. For one side at a time, it applies
 * the workpaper assignments and flags read-write on doc results for workpapers checked out to that
 * side. It deletes conflict workpapers whose conflicts were decided, and fixes tabs and notes on
 * both sides. It asks the conflict handler to choose winners for undecided conflicts, then clears
 * the doc results.
 */
using System;
using System.Data;
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder {
	public partial class Process {
		/// <summary>
		/// One body serves both sides: each local-or-remote variable is this side's value, and each
		/// remote-or-local variable is the other side's value.
		/// </summary>
		private void PostSyncBinderBinInformation_Workpapers(bool local) {
			var localOrRemoteDataAccessLayer = local ? _localDataAccessLayer : _remoteDataAccessLayer;
			var localOrRemoteBinDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
			var localOrRemoteFileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
			var localOrRemoteStaffGuid = local ? _parameters.LocalStaffGuid : _parameters.RemoteStaffGuid;
			var remoteOrLocalFileRoomGuid = local ? _parameters.RemoteFileRoomGuid : _parameters.LocalFileRoomGuid;
			var remoteOrLocalStaffGuid = local ? _parameters.RemoteStaffGuid : _parameters.LocalStaffGuid;
			// For the remote side, the check-out and check-in lists are passed to
			// ProcessAssignments with their roles swapped.
			var localOrRemoteCheckOutWorkpapers = local ? _parameters.CheckOutWorkpapers : _parameters.CheckInWorkpapers;
			var localOrRemoteCheckInWorkpapers = local ? _parameters.CheckInWorkpapers : _parameters.CheckOutWorkpapers;

			localOrRemoteBinDataAccessLayer.ProcessAssignments(
				localOrRemoteFileRoomGuid, _parameters.BinderGuid, localOrRemoteStaffGuid,
				remoteOrLocalFileRoomGuid, remoteOrLocalStaffGuid,
				localOrRemoteCheckOutWorkpapers, localOrRemoteCheckInWorkpapers
			);

			//process set readwrite for local doc being checked in at remote
			if (localOrRemoteDataAccessLayer.IsLocalFileRoom) {
				var workpaperIfo = GetSelectedWorkpapers(local);
				foreach (DataRow dr in workpaperIfo.Rows) {
					var workpaperGuid = (WorkpaperGuid)(Guid)dr["did"];
					var workpaperType = (WorkpaperType)(short)dr["doctype"];
					// Bit 1 of dbflag marks a soft delete; for example, a dbflag of 5 gives 5 & 1
					// = 1, so that row counts as soft-deleted.
					var dbWasSoftDeleted = (((int)dr["dbflag"]) & 1) == 1;
					var checkOutLocation = (FileRoomGuid)(Guid)dr["checkoutlocation"];

					switch(workpaperType) {
						case WorkpaperType.Manual:
						case WorkpaperType.PlaceHolder:
							continue;
					}

					// Only workpapers that are checked out to this side's file room and not
					// soft-deleted get this side's read-write flag on their matching doc results.
					if(checkOutLocation == localOrRemoteFileRoomGuid && !dbWasSoftDeleted) {
						_parameters.DocResults
							.Where(d => d.WorkpaperGuid == workpaperGuid)
							.ToList()
							.ForEach(r => {
								if (local) {
									r.SetLocalReadWrite = true;
								} else {
									r.SetRemoteReadWrite = true;
								}
							});
					}
				}
			}
		}

		private void PostSyncBinderBinInformation_Workpapers_DelectDecidedConflicts() {
			// Collects only conflicts with a non-empty guid to delete and a Result of 1 or -1.
			// Other values are left alone, including -100, which ChooseConflictWinners passes to
			// the conflict handler.
			var workpaperGuidsToDelete = _parameters.ConflictDocResults
				.Where(c => c.ConflictWorkpaperGuidToDelete != null && !c.ConflictWorkpaperGuidToDelete.IsEmptyGuid && (c.Result == 1 || c.Result == -1))
				.Select(c => c.ConflictWorkpaperGuidToDelete)
				.ToList();

			// Deletion runs against the local bin layer only, and is skipped when no conflict
			// qualifies.
			if(workpaperGuidsToDelete.Any())
				_localBinDataAccessLayer.DeleteWorkpaperConflicts(_parameters.LocalFileRoomGuid, _parameters.BinderGuid, workpaperGuidsToDelete);
		}

		private void PreSyncBinderInformation_TabsAndNotes() {
			_localBinDataAccessLayer.SyncUpdateDbFlagAndVersionForTabsAndNotes(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
			_remoteBinDataAccessLayer.SyncUpdateDbFlagAndVersionForTabsAndNotes(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
		}

		private void PostSyncBinderBinInformation_TabsAndNotes() {
			_localBinDataAccessLayer.FixupTabStructure(_parameters.LocalFileRoomGuid, _parameters.BinderGuid);
			_remoteBinDataAccessLayer.FixupTabStructure(_parameters.RemoteFileRoomGuid, _parameters.BinderGuid);
		}

		private void PostSyncBinderBinInformation_ChooseConflictWinners()
		{
			if(!_parameters.IsExpressSync)
			{
				// Express syncs never call the conflict handler.
				if(_parameters.ConflictDocResults.Any(c => c.Result == -100))
				{
					var conflictDocResults = _parameters.ConflictDocResults.Where(c => c.Result == -100).ToList();
					var craOrWindow = _conflictHandler.ChooseWinners(_parameters.LocalFileRoomName, _parameters.RemoteFileRoomName, conflictDocResults);
					// A false return aborts the sync with SyncCancelledException, so DocResults is
					// not cleared on that path.
					if(!craOrWindow)
						throw new Exceptions.SyncCancelledException(Resources.SyncCancelled);
				}
			}
			
			_parameters.DocResults.Clear();
		}
	}
}

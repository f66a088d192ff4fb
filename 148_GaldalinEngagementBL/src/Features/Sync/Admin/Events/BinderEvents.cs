/*
 * Handles a binder whose central file room changed on one side of a sync, and removes a binder's
 * data from one side. BeforeRowUpdated compares the two rows on "lastchangeddatedestcfr". When the
 * result is 1 and their cfrid values differ, it cleans up the binder on the side chosen by
 * !e.Source, then points the row and that side's admin store at the new file room. CleanUpBinder
 * finds the binder's file room and opens its bin. It deletes trial balances, the knowledge coach
 * binder and the admin binder inside four open transactions, and only then deletes the binder
 * folder.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using Galdalin.CommonLibrary.Infrastructure.Extensions;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions;
using Galdalin.Engagement.Infrastructure.Guids;
using System.IO;
using Galdalin.Engagement.BL.Features.Sync.Events;
using IFileAccessLayer = Galdalin.Engagement.BL.Features.FileAccess.IFileAccessLayer;

namespace Galdalin.Engagement.BL.Features.Sync.Admin.Events
{
	[Trace]
	internal class BinderEvents : BaseEvents
	{
		private readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
		private readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;
		private readonly IFileAccessLayer _localFileAccessLayer;
		private readonly IFileAccessLayer _remoteFileAccessLayer;
		private readonly Galdalin.KnowledgeCoach.Sync.SyncProcess _kcSyncProcess;
		private readonly Galdalin.TrialBalance.Sync.SyncProcess _tbSyncProcess;

		public BinderEvents(
			IWmAdminDataAccessLayer localAdminDataAccessLayer,
			IWmAdminDataAccessLayer remoteAdminDataAccessLayer,
			IFileAccessLayer localFileAccessLayer,
			IFileAccessLayer remoteFileAccessLayer,
			Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess,
			Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess)
		{
			_localAdminDataAccessLayer = localAdminDataAccessLayer;
			_remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
			_localFileAccessLayer = localFileAccessLayer;
			_remoteFileAccessLayer = remoteFileAccessLayer;
			_kcSyncProcess = kcSyncProcess;
			_tbSyncProcess = tbSyncProcess;
		}

		public override void BeforeRowUpdated(object sender, RowChangeEventArgs e)
		{
			// When e.Source is false the roles swap: srcRow takes RowDestination and dstRow takes
			// RowSource.
			var srcRow = !e.Source
				? e.RowDestination
				: e.RowSource;
			var dstRow = e.Source
				? e.RowDestination
				: e.RowSource;

			var win = new ComparisonPatternNullableDate("lastchangeddatedestcfr")
				.DetermineWinner(srcRow, dstRow);

			// Only a result of 1 moves the binder; any other result leaves the row as the base
			// update handles it.
			if (win == 1)
			{
				var srcFr = (FileRoomGuid)srcRow["cfrid"].ToString();
				var dstFr = (FileRoomGuid)dstRow["cfrid"].ToString();

				if (srcFr != dstFr)
				{
					var binGuid = (BinderGuid)dstRow["bid"].ToString();
					// Passing false keeps the admin record, so only the binder's data and folder
					// go before it is repointed to srcFr.
					CleanUpBinder(binGuid, !e.Source, false);
					dstRow["lfrguid"] = (System.Guid)srcFr;
					
					(!e.Source ? _localAdminDataAccessLayer : _remoteAdminDataAccessLayer)
						.SetBinderFileRoom(binGuid, srcFr);
				}
			}
		}

		protected void CleanUpBinder(BinderGuid binderGuid, bool local, bool deleteAdminRecord)
		{
			var sourceFileRoomGuid = (FileRoomGuid)System.Guid.Empty;

			var admin = local
				? _localAdminDataAccessLayer
				: _remoteAdminDataAccessLayer;

			var fileAccess = local
				? _localFileAccessLayer
				: _remoteFileAccessLayer;

			var binderRow = admin.GetBinder(binderGuid, sourceFileRoomGuid);
			// A binder unknown to this side has nothing to clean.
			if (binderRow == null)
				return;

			// The binder's own lfrguid, not the empty guid used for the lookup, drives every later
			// call and the folder lookup.
			sourceFileRoomGuid = (FileRoomGuid)(System.Guid)binderRow["lfrguid"];

			string storeRoot;

			if (!admin.IsCentralFileRoomLocalToServer(sourceFileRoomGuid, out storeRoot))
			{
				//Supercase: if the admin record is on a remote server 
				//---->and the store root is on another remote server
				//we don't want to attempt to operate on the bid folder
				//on _this_ server.
				if (deleteAdminRecord)
				{
					//this will cascade to attachments & requests
					admin.DeleteBinderAdminRecord(binderGuid);
				}
				return;
			}

			IWmBinDataAccessLayer bin;

			try
			{
				bin = admin.GetBinDataAccessLayer(sourceFileRoomGuid, binderGuid);
			}
			catch (Exception ex)
			{
				// Only these two inner exceptions mean there is no bin to clean; the admin record
				// may still be deleted, and any other failure is rethrown.
				if (ex.InnerException is NoBinAssociatedWithBinderException
					|| ex.InnerException is BinderIsArchivedException)
				{
					if (deleteAdminRecord)
					{
						//this will cascade to attachments & requests
						admin.DeleteBinderAdminRecord(binderGuid);
					}
					return;
				}
				throw;
			}

			using (bin)
			{
				bin.Connect();
				// committed counts the commits done, in order admin, bin, trial balance, knowledge
				// coach. For example, if bin.CommitTransaction throws, committed is 1, so trial
				// balance, knowledge coach and bin roll back while the admin commit stands.
				var committed = 0;
				try
				{
					// All four transactions are opened before any delete, so a failed delete rolls
					// back all of them. They commit one by one: a failed commit rolls back only the
					// ones not yet committed, and those already committed stay.
					admin.BeginTransaction();
					bin.BeginTransaction();
					_tbSyncProcess.BeginTransaction();
					_kcSyncProcess.BeginTransaction();

					foreach (var tbGuid in bin.GetTrialBalanceGuids(sourceFileRoomGuid, binderGuid))
					{
						_tbSyncProcess.DeleteTrialBalance((string)tbGuid, local);
					}

					var kcBinderGuid = bin.GetKnowledgeCoachBinderGuid(sourceFileRoomGuid, binderGuid);

					if (kcBinderGuid != null)
					{
						_kcSyncProcess.DeleteBinder((System.Guid)kcBinderGuid, local);
					}

					// deleteAdminRecord decides whether the admin record goes with the binder
					// data.
					admin.DeleteBinder(sourceFileRoomGuid, binderGuid, deleteAdminRecord);

					admin.CommitTransaction();
					committed = 1;
					bin.CommitTransaction();
					committed = 2;
					_tbSyncProcess.CommitTransaction();
					committed = 3;
					_kcSyncProcess.CommitTransaction();
					committed = 4;

					// The folder is named by the binder guid under the store root reported by
					// IsCentralFileRoomLocalToServer.
					var bidFolderPath = Path.Combine(storeRoot, (string)binderGuid);

					try
					{
						// The data deletes are already committed at this point, so a failure here
						// is ignored rather than sent to the rollback handler.
						fileAccess.DeleteDirectory(bidFolderPath, true);
					}
					catch (Exception)
					{
					}
				}
				catch (Exception ex)
				{
					if (committed < 3)
						_tbSyncProcess.RollbackTransaction();
					if (committed < 4)
						_kcSyncProcess.RollbackTransaction();
					if (committed < 2)
						bin.RollbackTransaction();
					if (committed < 1)
						admin.RollbackTransaction();
					//If any part of the process failed, skip directory deletion
					throw;
				}
			}
		}
	}
}

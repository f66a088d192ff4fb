/*
 * Lets a running sync be stopped, and answers per-workpaper questions about recorded conflict
 * results. Stop marks the process as stopping, publishes the Stopping status through the status
 * sink, and then asks the binder operation controller to stop if one exists. Each of the three
 * conflict checks scans _parameters.ConflictDocResults for entries with the given workpaper GUID
 * and tests their result value. They return false when no entry matches, including when the list
 * is empty.
 */
using System;
using Galdalin.Engagement.BL.Logger;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Utils;
using Galdalin.Engagement.BL.Core;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Interfaces;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.File.Contract;
using Galdalin.Engagement.BL.Features.Sync.Operations.KC;
using Galdalin.Engagement.BL.Features.Sync.Operations.KC.Contract;
using Galdalin.Engagement.BL.Features.Sync.Operations.TB;
using Galdalin.Engagement.BL.Features.Sync.Operations.TB.Contract;
using Galdalin.Engagement.BL.Features.Sync.Operations.TB.Utils;
using Galdalin.Engagement.BL.Features.Sync.Operations.WINDOWS.BINDER;
using Galdalin.Engagement.Infrastructure.Exceptions;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.KnowledgeCoach.Sync.Syncros;
using Galdalin.TrialBalance.BL.Features.Sync;
using Galdalin.TrialBalance.BL.Features.Sync.Binder.Utils;
using Galdalin.TrialBalance.BL.Features.Sync.Utils;
using Galdalin.TrialBalance.Sync.Utils.Exceptions;
using Galdalin.CommonLibrary.Utils;
using Galdalin.Engagement.BL.Core.Helpers;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Licensing;
using Galdalin.Engagement.BL.Features.Sync.Binder.Helpers;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations.WorkpaperOperations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Comments.FileNotes;
using Galdalin.Engagement.BL.Features.Sync.Operations.Comments.SimpleComment;
using Galdalin.Engagement.BL.Features.Sync.Operations.Comments.SignOff;
using Galdalin.Engagement.BL.Features.Sync.Operations.Comments.WorkpaperHistory;
using Galdalin.Engagement.BL.Features.Sync.Operations.DocNotes;
using Galdalin.Engagement.BL.Features.Sync.Operations.DocNotesTo;
using Galdalin.Engagement.BL.Features.Sync.Operations.DotHistory;
using Galdalin.Engagement.BL.Features.Sync.Operations.DotSignOff;
using Galdalin.Engagement.BL.Features.Sync.Operations.Item.Contracts;
using Galdalin.Engagement.BL.Features.Sync.Operations.Workpaper;
using Galdalin.Engagement.BL.Logger.GRE;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Features.Sync.Utils.Log;
using Galdalin.TrialBalance.Services.Data;
using Galdalin.TrialBalance.Sync.Comparison.Utils;
using MergeStrategy = Galdalin.Engagement.BL.Entities.Enums.MergeStrategy;
using System.Linq;
using Galdalin.Engagement.BL.Features.Fff3000AppParameters;
using Galdalin.Engagement.BL.Core.FileRoomProvider;
using Galdalin.Engagement.BL.Core.Configuration;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids.Entities;
namespace Galdalin.Engagement.BL.Features.Sync.Binder {
    public partial class Process : IDisposable {
        #region Private methods
        
        #region Internal Methods
        /// <summary>
        /// Stop can be called before the operation controller is assigned. In that case only the
        /// flag and the status change.
        /// </summary>
        public void Stop()
        {
	        try
	        {
		        // The flag is set first, so the stop is recorded even if the status update or the
		        // controller call throws afterwards.
		        _stopStarted = true;

		        _statusSink.Status = SyncStatus.Stopping;
		        // UpdateStatus is called after Status is assigned, so the sink reports the new
		        // Stopping value rather than the previous one.
		        _statusSink.UpdateStatus();

		        _binderOperationController?.Stop();
            }
	        catch (Exception)
	        {
		        throw;
	        }
        }
        #endregion


        /// <summary>
        /// Returns true when any entry for w has a result other than Sent. For example, entries
        /// {Sent, OnlyFileOnRemote} give true, while {Sent} alone gives false.
        /// </summary>
        private bool HasUnsuccessfulConflict(WorkpaperGuid w) {
		        return _parameters.ConflictDocResults.Any(c =>
                        c.WorkpaperGuid == w &&
                        !(c.Result == ConflictDocResult.Sent));
	        }

	        /// <summary>
	        /// Returns true when any entry for w has a result other than OnlyFileOnRemote. A
	        /// workpaper whose entries are all OnlyFileOnRemote gives false.
	        /// </summary>
	        private bool HasUnmarkedConflict(WorkpaperGuid w) {
		        return _parameters.ConflictDocResults.Any(c =>
			        c.WorkpaperGuid == w &&
			        !(c.Result == ConflictDocResult.OnlyFileOnRemote));
	        }
	        /// <summary>
	        /// Returns true only if some entry for w is ConflictedFileRoomGreaterOnRemote or
	        /// ConflictedWorkpaperGreaterOnLocal. Entries that are only Sent or OnlyFileOnRemote
	        /// give false.
	        /// </summary>
	        private bool HasZeroOrSuccessConflict(WorkpaperGuid w) {
		        return _parameters.ConflictDocResults.Any(c =>
			        c.WorkpaperGuid == w &&
			        (c.Result == ConflictDocResult.ConflictedFileRoomGreaterOnRemote ||
			         c.Result ==
			         ConflictDocResult.ConflictedWorkpaperGreaterOnLocal));
	        }
        #endregion
    }
}

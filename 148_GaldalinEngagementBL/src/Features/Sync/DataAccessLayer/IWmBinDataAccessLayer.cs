/*
 * Declares the bin-database side of sync on top of IDataAccessLayer. Most methods are scoped by
 * FileRoomGuid and BinderGuid, and many add a WorkpaperGuid. They cover version checks, trial
 * balance and Knowledge Coach guid links, binder and document backups, deletion of workpaper
 * children and conflicts, assignments and current editors, tab structure, sync history, and a
 * temporary table of selected workpapers.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Binder.SyncGroup;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    public interface IWmBinDataAccessLayer : IDataAccessLayer
    {
        void CheckDatabaseVersionAgainstApplication();
        void CheckApplicationVersionAgainstDatabase();
        /// <summary>
        /// The list form returns the trial balance guids for the whole binder; the next method
        /// returns the one for a single workpaper.
        /// </summary>
        List < TrialBalanceGuid > GetTrialBalanceGuids(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        TrialBalanceGuid GetTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void DeleteTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void InsertTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, TrialBalanceGuid trialBalanceGuid);
        KnowledgeCoachBinderGuid GetKnowledgeCoachBinderGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void InsertOrDeleteKnowledgeCoachBinderGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, KnowledgeCoachBinderGuid knowledgeCoachBinderGuid);
        bool BackupBinderExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void DeleteBinderBackup(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        /// <summary>
        /// BackupDocExists, BackupDoc, CommitDoc and RollbackDoc each act on one workpaper;
        /// CommitDoc also takes a lastWriteTime.
        /// </summary>
        bool BackupDocExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void BackupDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void CommitDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, DateTime lastWriteTime);
        void RollbackDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void InsertBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void DeleteBinderBinInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        /// <summary>
        /// Overloaded for one workpaper or a list, so a batch can be handled in a single call.
        /// </summary>
        void DeleteWorkpaperChildren(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void DeleteWorkpaperChildren(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, List < WorkpaperGuid > workpaperGuids);
        void DeleteWorkpaperConflicts(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, List < WorkpaperGuid > conflictWorkpaperGuids);
        void SetBinderCentralFileroom(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, FileRoomGuid centralFileRoomGuid);
        /// <summary>
        /// dbFlag is a plain int whose values this interface does not define.
        /// </summary>
        void InsertDocHist(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, int dbFlag);
        /// <summary>
        /// PreProcessAssignments takes the workpapers giving current editor; ProcessAssignments
        /// takes that list again, plus those receiving it, the remote file room and the remote
        /// staff.
        /// </summary>
        void PreProcessAssignments(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid, FileRoomGuid centralFileRoomGuid, List < WorkpaperGuid > workpapersGivingCurrentEditor);
        void ProcessAssignments(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid, FileRoomGuid remoteFileRoomGuid, StaffGuid remoteStaffGuid, List < WorkpaperGuid > workpapersReceivingCurrentEditor, List < WorkpaperGuid > workpapersGivingCurrentEditor);
        void PreProcessCurrentEditorWorkpapers(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid);
        void SyncUpdateDbFlagAndVersionForTabsAndNotes(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        void FixupTabStructure(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
        /// <summary>
        /// Takes the sync guid, both file rooms, the binder, and two bool flags for the remote side
        /// and the initiating side.
        /// </summary>
        void InsertBinderSyncHist(Guid syncGuid, FileRoomGuid fileRoomGuid, BinderGuid binderGuid, FileRoomGuid remoteFileRoomGuid, bool remoteIsCfr, bool initiateSource);
        /// <summary>
        /// DropSelectedWorkpapersTempTable takes no arguments, so a layer can address only one such
        /// table at a time; pair each create with a drop.
        /// </summary>
        void CreateSelectedWorkpapersTempTable(List < WorkpaperGuid > selectedWorkpapers);
        void DropSelectedWorkpapersTempTable();
    }
}

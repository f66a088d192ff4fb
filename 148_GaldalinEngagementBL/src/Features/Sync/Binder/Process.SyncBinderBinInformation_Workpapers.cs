/*
 * Prepares and synchronizes a binder's workpaper ("Doc") records between the local and remote
 * bins. For each side in turn, the pre-sync step processes assignments. When that side is a local
 * file room that is not replacing its binder, it also groups the binder folder's files by the
 * braced GUID that starts their names. It then compares each checked-out workpaper's file times
 * with its stored LastSyncFileModifiedDate, inserts DocHist rows and updates dbflag bits, and
 * saves the Doc table. The Doc table is then synced; a newly appearing conflict aborts with
 * SyncWorkpaperConflictException, otherwise post-sync steps run for both sides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using PostSharp.Patterns.Model;

using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using static Galdalin.CommonLibrary.Infrastructure.Sync.Table;

using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Attributes.KnowledgeCoach.Sync;
using Galdalin.Engagement.Infrastructure.Attributes.TrialBalance.Sync;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
   public partial class Process
   {
      #region Section: Sync - BinderBinInformation - Workpapers
      /// <summary>
      /// Returns the newdocguid of the first local conflict copy, in newdocguid order, whose
      /// trantype 24 DocHist rows differ from the remote workpaper's on at most one side; returns
      /// an empty WorkpaperGuid when none qualify. result holds the last comparison made, so it can
      /// be non-null even when the empty GUID is returned, and stays null if no copy returned a
      /// DocHist table.
      /// </summary>
      [Log(AttributeExclude = true)]
      private WorkpaperGuid PreSyncBinderBinInformation_FindMatchingConflictWorkpaper(WorkpaperGuid workpaperGuid, out ComparisonPatternDocResult result)
      {
         result = null;

         var workpaperPattern = _patternFactory.CreateSubsetPattern("DocHist", _parameters.RemoteFileRoomGuid, workpaperGuid);
         workpaperPattern.AddColumnValue("trantype", 24);
         // The remote history and each conflict copy's history use the same trantype filter and
         // DocHistGuid ordering, so the two sides of the comparison are read alike.
         var workpaperDocHistSourceTable = _remoteBinDataAccessLayer.GetData("DocHist", workpaperPattern, orderByColumns: new List<string> { "DocHistGuid" });

         var conflictPattern = _patternFactory.CreateSubsetPattern("DocConflict", _parameters.LocalFileRoomGuid, workpaperGuid);

         foreach (DataRow dataRow in _localBinDataAccessLayer.GetData("DocConflict", conflictPattern, orderByColumns: new List<string> { "newdocguid" }).Rows)
         {
            var newDocGuid = (WorkpaperGuid)(Guid)dataRow["newdocguid"];
            // A separate data access layer is opened for each conflict copy, built from its
            // newdocguid and the local binder path; its pattern filters only on trantype.
            IDataAccessLayer conflictingWorkpaperDataAccessLayer = new ConflictWorkpaperDataAccessLayer(newDocGuid, _parameters.LocalBinderPath);
            var conflictingWorkpaperPattern = new SubsetPattern();
            conflictingWorkpaperPattern.AddColumnValue("trantype", 24);
            var conflictingWorkpaperDocHistDestinationTable = conflictingWorkpaperDataAccessLayer.GetData("DocHist", conflictingWorkpaperPattern, orderByColumns: new List<string> { "DocHistGuid" });
            // A null table skips that copy and leaves result unchanged.
            if (conflictingWorkpaperDocHistDestinationTable != null)
            {
               // The conflict copy is the destination and the remote history the source, matching
               // the two counts checked below.
               var doc = new ComparisonPatternDoc(conflictingWorkpaperDocHistDestinationTable, workpaperDocHistSourceTable, _patternFactory, _parameters)
               {
                  UpdateParametersWithResults = false
               };
               result = doc.GetResult(workpaperGuid);

               // A zero count on either side matches, e.g. destination 0 and source 3; only when
               // both counts are non-zero does the search move to the next copy.
               if (result.DestinationChangeCountNotInSource == 0 || result.SourceChangeCountNotInDestination == 0)
                  return newDocGuid;
            }
         }

         return (WorkpaperGuid)Guid.Empty;
      }

      /// <summary>
      /// Both sides run their pre-sync before the Doc table sync, so their dbflag and
      /// LastSyncFileModifiedDate changes are saved before rows move between bins.
      /// </summary>
      [Log(AttributeExclude = true)]
      private void SyncBinderBinInformation_Workpapers()
      {
         // Captured before any pre-sync step, so the exception below fires only when this pass
         // brings the first conflict; a sync that already had conflicts continues into post-sync.
         var previouslyHadSyncConflict = _parameters.ConflictDocResults.Any();

         PreSyncBinderBinInformation_Workpapers(local: true);
         PreSyncBinderBinInformation_Workpapers(local: false);
         SyncTables(new List<string> { "Doc" }, _localBinDataAccessLayer, _remoteBinDataAccessLayer);

         if (_parameters.ConflictDocResults.Any() && !previouslyHadSyncConflict)
            throw new SyncWorkpaperConflictException();

         PostSyncBinderBinInformation_Workpapers(local: true);
         PostSyncBinderBinInformation_Workpapers(local: false);

         PostSyncBinderBinInformation_Workpapers_DelectDecidedConflicts();
      }

      /// <summary>
      /// Assignments are processed for every call; the file checks, the Doc save and
      /// PreProcessCurrentEditorWorkpapers run only for a local file room that is not replacing its
      /// binder on that side.
      /// </summary>
      [Log(AttributeExclude = true)]
      private void PreSyncBinderBinInformation_Workpapers(bool local)
      {
         var adminDataAccessLayer = local ? _localDataAccessLayer : _remoteDataAccessLayer;
         var binDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
         var fileAccessLayer = local ? _localFileAccessLayer : _remoteFileAccessLayer;
         var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
         var staffGuid = local ? _parameters.LocalStaffGuid : _parameters.RemoteStaffGuid;
         var binderPath = local ? _parameters.LocalBinderPath : _parameters.RemoteBinderPath;
         // The local side uses CheckInWorkpapers and the remote side CheckOutWorkpapers.
         var checkedInWorkpapers = local ? _parameters.CheckInWorkpapers : _parameters.CheckOutWorkpapers;

         // Checkin and Transfer Workpapers
         binDataAccessLayer.PreProcessAssignments(fileRoomGuid, _parameters.BinderGuid, staffGuid, _parameters.CentralFileRoomGuid, checkedInWorkpapers);

         // Check for KC& TB files and either set or clear the indicator
         // Only applies when syncing in from the local machine
         if (!adminDataAccessLayer.IsLocalFileRoom || (local ? _parameters.LocalReplaceBinder : _parameters.RemoteReplaceBinder))
            return;

         // we will have 3 key potentional files we look for here,
         // although KC and TB have a directory of many files,
         // Markup(doc) files are a single file and top level.
         var fileList =
            fileAccessLayer
               .DirectoryList(binderPath)
               .Select(f =>
               {
                  // Matches a braced GUID, case-insensitively, alone or followed by a dot and any
                  // suffix, so both "{GUID}" and "{GUID}.XML" yield the GUID; names that do not
                  // match are grouped under the empty GUID key.
                  const string patternPath = @"^(?<workpaperGuid>[{][0-9A-F]{8}[-](?:[0-9A-F]{4}[-]){3}[0-9A-F]{12}[}])([\.]{1}.*)?$";
                  var match = Regex.Match(f.Name, patternPath, RegexOptions.IgnoreCase);
                  var workpaperGuidString = match.Success ? match.Groups["workpaperGuid"].Value : Guid.Empty.ToString("B");
                  return new { WorkpaperGuid = (WorkpaperGuid)workpaperGuidString, FileInformation = f };
               })
               .GroupBy(f => (Guid)f.WorkpaperGuid)
               .ToDictionary(g => g.Key, g => g.Select(f => f.FileInformation).ToList());
         // Only workpapers checked out to this side's file room and without dbflag bit 1 are
         // examined.
         var preSyncWorkpapers = GetSelectedWorkpapers(local);

         // It doesn't hurt to check every one - since,
         // if they have the file, then they have selected it for Knowledge Coach or Trial Balance.
         foreach (DataRow workpaper in preSyncWorkpapers
            .Rows
            .OfType<DataRow>()
            .Where(w => (Guid)w["checkoutlocation"] == fileRoomGuid)
            .Where(w => ((int)w["dbflag"] & 1) != 1))
         {
            var workpaperGuid = (WorkpaperGuid)(Guid)workpaper["did"];
            var workpaperType = (WorkpaperType)(short)workpaper["docType"];
            // A workpaper with no files gets an empty list, so the handlers see no matching file
            // instead of null.
            fileList.TryGetValue((Guid)workpaperGuid, out var files);
            files = files ?? new List<FileInformation>();

            // Four types share the trial balance handler; Knowledge Coach has its own, and all
            // others go to the generic one.
            switch (workpaperType)
            {
               case WorkpaperType.KnowledgeCoach:
                  PreSyncBinderBinInformation_Workpapers_KnowledgeCoach(local, workpaper, files);
                  break;
               case WorkpaperType.TrialBalance:
               case WorkpaperType.PartnerReview:
               case WorkpaperType.FinancialStatement:
               case WorkpaperType.EditorReturns:
                  PreSyncBinderBinInformation_Workpapers_TrialBalance(local, workpaper, files);
                  break;
               default:
                  PreSyncBinderBinInformation_Workpapers_Other(local, workpaper, files);
                  break;
            }
         }
         // Persists the dbflag and LastSyncFileModifiedDate values the handlers wrote into the
         // rows.
         binDataAccessLayer.SaveChanges("Doc", preSyncWorkpapers);
         binDataAccessLayer.PreProcessCurrentEditorWorkpapers(fileRoomGuid, _parameters.BinderGuid, staffGuid);
      }

        /// <summary>
        /// Bit 4 of dbflag marks a pending modification and is cleared here. DocHist flag 2 is set
        /// when the file fingerprint changed, and 4 when UpdateSyncVersion returned true. dbflag
        /// bits 2048 and 32768 follow whether a .XML and a .DUF file exist.
        /// </summary>
        [Log(AttributeExclude = true)]
        /// <summary>
        /// This is very similar to KC in checking for file and indicator settings and differs only in the invocation of the 
        /// kc specific file and dochist operations vs. the generic or tb types.
        /// </summary>
        private void PreSyncBinderBinInformation_Workpapers_TrialBalance(bool local , DataRow workpaper,
                                           List<FileInformation> files)
        {
            var binDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var workpaperGuid = (WorkpaperGuid)(Guid)workpaper["did"];
            var dbFlags = (int)workpaper["dbflag"];
            var currentIsModified = (dbFlags & 4) == 4;

            // it should be ok to just check and if it's there it should be ok to tb sync.
            var trialBalanceGuid = binDataAccessLayer.GetTrialBalanceGuid(fileRoomGuid, _parameters.BinderGuid, workpaperGuid);
            // Missing only when a trial balance GUID exists and UpdateSyncVersion returns true; an
            // empty GUID skips the call.
            var trialBalanceMissing = !trialBalanceGuid.IsEmptyGuid && _tbSyncProcess.UpdateSyncVersion((string)trialBalanceGuid, local);

            // Uppercased to compare with the uppercased extensions below; with an empty ee_fileext
            // the list holds an empty string, which also admits files without an extension, since
            // Path.GetExtension returns an empty string for them.
            var fileExtension = string.IsNullOrEmpty(workpaper["ee_fileext"].ToString()) ? string.Empty : $".{workpaper["ee_fileext"]}".ToUpper();
            var validTbFiles = new List<string> { ".XML", ".DUF", fileExtension };

            // The OADate of 1900-01-01 is 2.0, used as an offset when summing file times.
            var modifiedDate = new DateTime(1900, 1, 1, 0, 0, 0).ToOADate();


            var lastModified = ((DateTime)workpaper["LastSyncFileModifiedDate"]).ToOADate();
            var dirModified = 0D;
            // dirModified is a fingerprint, not a real time: the first file adds its OADate and
            // each later file its OADate minus 2.0. E.g. 45000.5 and 45001.25 give 90000.75, so a
            // change to any one file's time changes the sum; with no files it stays 0.
            var fileList = files
               .Where(f => validTbFiles.Contains(Path.GetExtension(f.Name)?.ToUpper()));

            //workpaper is modified if it has a kc file and, they modified when we stamped the LastSyncFileModifiedDate inforamtion
            foreach (var file in fileList)
               if (dirModified > 0)
                  dirModified += (file.LastWriteTimeUtc).ToOADate() - modifiedDate;
               else
                  dirModified = (file.LastWriteTimeUtc).ToOADate();
            // DateTime.FromOADate rounds to the millisecond, so the sum is rounded the same way as
            // the value stored in LastSyncFileModifiedDate and read back next time; without it an
            // unchanged folder could compare unequal.
            dirModified = DateTime.FromOADate(dirModified).ToOADate();


            // Exact equality: any difference from the stamped value counts as a change.
            var modifiedByUpdate = lastModified.CompareTo(dirModified) != 0;
            if (currentIsModified || trialBalanceMissing || modifiedByUpdate)
            {
                var kcModified = modifiedByUpdate ? 2 : 0;
                var kcMissing = trialBalanceMissing ? 4 : 0;
                var kcDocHistFlags = kcModified | kcMissing;
                binDataAccessLayer.InsertDocHist(fileRoomGuid, _parameters.BinderGuid, workpaperGuid, kcDocHistFlags);
            }

            // fileList is lazy, so each Any filters the files again.
            var xmlExists = fileList.Any(f => Path.GetExtension(f.Name)?.ToUpper() == ".XML");
            var dufExists = fileList.Any(f => Path.GetExtension(f.Name)?.ToUpper() == ".DUF");
            // Sets bit 2048 when a .XML exists and clears it otherwise; the XOR runs only when the
            // bit is set, so it acts as a clear.
            dbFlags = xmlExists ? dbFlags | 2048 : (dbFlags & 2048) == 2048 ? (dbFlags ^ 2048) : dbFlags;
            dbFlags = dufExists ? dbFlags | 32768 : (dbFlags & 32768) == 32768 ? (dbFlags ^ 32768) : dbFlags;
            // Clears the pending-modification bit now that it has been turned into a DocHist row.
            dbFlags = (dbFlags & 4) == 4 ? dbFlags ^ 4 : dbFlags;
            workpaper["LastSyncFileModifiedDate"] = DateTime.FromOADate(dirModified);
            workpaper["dbflag"] = dbFlags;
        }
      /// <summary>
      /// Unlike the trial balance path, only the first file whose extension matches ee_fileext
      /// counts and its time is used directly; no .XML or .DUF bits are touched. Missing is
      /// reported only when the side's Knowledge Coach binder GUID is not empty and
      /// UpdateSyncVersion returns true.
      /// </summary>
      [Log(AttributeExclude = true)]
        /// <summary>
        /// The part that differs from TB or is extra KC specific is invoking the kc sync which compares and updates
        /// the kc table workpaper information for lastsyncronized and modified setting and then performs the differential comparison.
        /// </summary>
        private void PreSyncBinderBinInformation_Workpapers_KnowledgeCoach(bool local, DataRow workpaper,
                                                List<FileInformation> files)
        {
            var binDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
            var kcBinderGuid = local ? _parameters.LocalKnowledgeCoachBinderGuid : _parameters.RemoteKnowledgeCoachBinderGuid;
            var workpaperGuid = (WorkpaperGuid)(Guid)workpaper["did"];
            var dbFlags = (int)workpaper["dbflag"];
            var currentIsModified = (dbFlags & 4) == 4;

            // treat KC for now as only a single file.
            var kcMissing = !kcBinderGuid.IsEmptyGuid && _kcSyncProcess.UpdateSyncVersion((Guid)kcBinderGuid, (Guid)workpaperGuid, local);

            // Not uppercased here; the filter below uppercases both sides.
            var fileExtension = string.IsNullOrEmpty(workpaper["ee_fileext"].ToString()) ? string.Empty : $".{workpaper["ee_fileext"]}";

            var lastModified = ((DateTime)workpaper["LastSyncFileModifiedDate"]).ToOADate();
            var fileList = files
               .Where(f => Path.GetExtension(f.Name)?.ToUpper() == fileExtension.ToUpper())
               .DefaultIfEmpty(new FileInformation { LastWriteTimeUtc = DateTime.FromOADate(0) });
            var kcDocModified = fileList.Select(f => f.LastWriteTimeUtc.ToOADate()).First();

            var modifiedByUpdate = lastModified.CompareTo(kcDocModified) != 0;
            if (currentIsModified || kcMissing || modifiedByUpdate)
            {
                var kcModified = modifiedByUpdate ? 2 : 0;
                var kcDocHistFlags = kcModified | (kcMissing ? 4 : 0);
                binDataAccessLayer.InsertDocHist(fileRoomGuid, _parameters.BinderGuid, workpaperGuid, kcDocHistFlags);
            }

            dbFlags = (dbFlags & 4) == 4 ? dbFlags ^ 4 : dbFlags;
            workpaper["LastSyncFileModifiedDate"] = DateTime.FromOADate(kcDocModified);
            workpaper["dbflag"] = dbFlags;
        }

      /// <summary>
      /// Manual and PlaceHolder types skip the file check, leaving kcDocModified 0 and
      /// modifiedByUpdate false, so only dbflag bit 4 inserts a DocHist row (flag 0), and their
      /// stamped date becomes OADate 0. Other types use the same first-matching-file test as
      /// Knowledge Coach, without a missing flag.
      /// </summary>
      [Log(AttributeExclude = true)]
      private void PreSyncBinderBinInformation_Workpapers_Other(bool local, DataRow workpaper, List<FileInformation> files)
      {
         var binDataAccessLayer = local ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
         var fileRoomGuid = local ? _parameters.LocalFileRoomGuid : _parameters.RemoteFileRoomGuid;
         var workpaperGuid = (WorkpaperGuid)(Guid)workpaper["did"];
         var workpaperType = (WorkpaperType)(short)workpaper["doctype"];
         var dbFlags = (int)workpaper["dbflag"];
         var currentIsModified = (dbFlags & 4) == 4;

         var kcDocModified = 0D;
         var modifiedByUpdate = false;

         switch (workpaperType)
         {
            case WorkpaperType.Manual:
               break;
            case WorkpaperType.PlaceHolder:
               break;
            default:
               var fileExtension = string.IsNullOrEmpty(workpaper["ee_fileext"].ToString()) ? string.Empty : $".{workpaper["ee_fileext"]}";
               var lastModified = ((DateTime)workpaper["LastSyncFileModifiedDate"]).ToOADate();
               var fileList = files
                        .Where(f => Path.GetExtension(f.Name)?.ToUpper() == fileExtension.ToUpper())
                        .DefaultIfEmpty(new FileInformation { LastWriteTimeUtc = DateTime.FromOADate(0) });
               kcDocModified = fileList.Select(f => f.LastWriteTimeUtc.ToOADate()).First();
               modifiedByUpdate = lastModified.CompareTo(kcDocModified) != 0;
               break;
         }

         if (currentIsModified || modifiedByUpdate)
         {
            // No missing flag exists on this path, so the DocHist flag is 2 or 0.
            var kcDocHistFlags = modifiedByUpdate ? 2 : 0;
            binDataAccessLayer.InsertDocHist(fileRoomGuid, _parameters.BinderGuid, workpaperGuid, kcDocHistFlags);
         }

         // Every type, including Manual and PlaceHolder, is stamped and has bit 4 cleared.
         dbFlags = (dbFlags & 4) == 4 ? dbFlags ^ 4 : dbFlags;
         workpaper["LastSyncFileModifiedDate"] = DateTime.FromOADate(kcDocModified);
         workpaper["dbflag"] = dbFlags;
      }

      #endregion Section: Sync - BinderBinInformation - Workpapers
   }
}

/*
 * Imports account balances from a source engagement trial balance into a destination trial
 * balance. Import first runs ValidateRequest, which shows confirmation dialogs and, when not
 * appending, breaks the destination link. It then locks the source binder and workpaper, builds
 * the balance differences, and saves and shows them. Finally it writes current and prior period
 * ASCII files into a temporary directory and hands each one to the data layer through request
 * sinks. LockSourceBinder and LockSourceWorkpaper store their locks in fields that Import picks up
 * right after each call, so each lock call must come before the matching using block. Progress is
 * reported along the way through UpdateProgressBar requests.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class EngagementTrialBalanceBalancesImporter : IImportEngagementTrialBalanceBalances
    {
        private IBuildDifferencesBetweenTrialBalanceBalances _diffBuilder;
        private ICheckSourceTrialBalancesForChanges _diffChecker;
        private IErrorHandler _errorHandler;
        private IWrapFileSystem _fileSystem;
        private IVerifyEntityGuids _guidVerifier;
        private IBuildImportEngagementTrialBalanceAsciiFile _importFileBuilder;
        private ILocalizer _localizer;
        private IImportEngagementQueries _queries;
        private IAccountDataQueries _accountDataQueries;
        private ITBQuickLinkUpdate _tbQuickLinkUpdate;
        private IImportEngagementBLTranslator _translator;
        /// <summary>
        /// Written by LockSourceBinder and LockSourceWorkpaper and read by Import straight after
        /// each call. They stay null when locking is skipped, and a using block over a null
        /// resource disposes nothing.
        /// </summary>
        private ResourceLock _binderLock;
        private ResourceLock _workpaperLock;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so every later call assumes all
        /// eleven are set.
        /// </summary>
        public EngagementTrialBalanceBalancesImporter(
          ITBQuickLinkUpdate tbQuickLinkUpdate,
          IImportEngagementQueries queries,
          IWrapFileSystem fileSystem,
          IBuildDifferencesBetweenTrialBalanceBalances diffBuilder,
          ICheckSourceTrialBalancesForChanges diffChecker,
          IBuildImportEngagementTrialBalanceAsciiFile importFileBuilder,
          IErrorHandler errorHandler,
          ILocalizer localizer,
          IVerifyEntityGuids guidVerifier,
          IImportEngagementBLTranslator translator,
          IAccountDataQueries accountDataQueries)
        {
            this._tbQuickLinkUpdate = tbQuickLinkUpdate;
            this._queries = queries;
            this._fileSystem = fileSystem;
            this._diffBuilder = diffBuilder;
            this._diffChecker = diffChecker;
            this._importFileBuilder = importFileBuilder;
            this._errorHandler = errorHandler;
            this._localizer = localizer;
            this._guidVerifier = guidVerifier;
            this._translator = translator;
            this._accountDataQueries = accountDataQueries;
        }

        /// <summary>
        /// Results.ImportOk is set to false only when validation fails. A lock failure, a Cancel
        /// from CheckCriteria, or a failed difference build returns without touching it, and it
        /// becomes true only after both period imports finish.
        /// </summary>
        public void Import(ImportEngagementRequestModel request)
        {
            if (!this.ValidateRequest(request))
            {
                request.Results.ImportOk = false;
            }
            else
            {
                // Reset before locking because LockSourceBinder returns true without assigning the
                // field when the binders match; a lock left over from an earlier Import would
                // otherwise be disposed a second time here.
                this._binderLock = null;
                if (!this.LockSourceBinder(request.DestinationBinderGuid, request.SourceBinderGuid))
                    return;
                using (ResourceLock binderLock = this._binderLock)
                {
                    this._workpaperLock = null;
                    if (this.LockSourceWorkpaper(request.SourceBinderGuid, request.SourceWorkpaperGuid))
                    {
                        using (ResourceLock workpaperLock = this._workpaperLock)
                        {
                            using (IContext instance = Context.Instance)
                            {
                                ITrialBalanceEntity trialBalance = instance.GetTrialBalance(request.DestinationBinderGuid, request.DestinationTrialBalanceGuid);
                                this._tbQuickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
                                this._errorHandler.DisplayMessageBox((MessageId)4560, MsgBoxStyle.Exclamation, "", this._localizer.GetMessage((MessageId)4030));
                                // A Cancel from the quick-link criteria check ends the import
                                // silently, after the locks were taken and before anything is
                                // deleted.
                                if (GlobalEnums.EnumMessageResult.Cancel != this._tbQuickLinkUpdate.CheckCriteria())
                                {
                                    // Without Append the destination is replaced, so every account
                                    // in its workpaper is deleted before any difference is built
                                    // or imported.
                                    if (!request.Append)
                                        this._queries.DeleteAllAccounts(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
                                    CheckForSourceChangesRequest sourceChangesRequest = this._translator.ToCheckForSourceChangesRequest(request);
                                    TrialBalanceBalancesDifferenceResults balancesDifference = this._diffBuilder.BuildDifferences(sourceChangesRequest);
                                    // Changes are saved only when the build worked, but they are
                                    // always shown so the user sees the outcome. The import then
                                    // stops before any file is written if the build failed.
                                    if (balancesDifference.Worked)
                                        this._diffChecker.SaveChanges(request.WindowHandle, balancesDifference);
                                    this._diffChecker.ShowChanges(request.WindowHandle, balancesDifference);
                                    if (!balancesDifference.Worked)
                                        return;
                                    this._translator.CreateDestinationDocumentProperties(request, balancesDifference);
                                    this.ImportSourceTrialBalance(request, balancesDifference);
                                    request.Results.ImportOk = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false at the first failing check, after showing its message. It has side
        /// effects: it asks the user for confirmation and, when not appending, sends the break
        /// request for the destination link. The results of the guid verifier calls are not read.
        /// </summary>
        private bool ValidateRequest(ImportEngagementRequestModel request)
        {
            if (EntityGuid.IsNullOrEmtpy(request.SourceClientGuid) || EntityGuid.IsNullOrEmtpy(request.SourceBinderGuid) || EntityGuid.IsNullOrEmtpy(request.SourceTrialBalanceGuid))
            {
                this._errorHandler.DisplayMessageBox((MessageId)4520, MsgBoxStyle.Information, "", this._localizer.GetMessage((MessageId)4030));
                return false;
            }
            this._guidVerifier.IsBinderGuid(request.DestinationBinderGuid);
            this._guidVerifier.IsTrialBalanceGuid(request.DestinationTrialBalanceGuid);
            this._guidVerifier.IsClientId(request.SourceClientGuid);
            this._guidVerifier.IsBinderGuid(request.SourceBinderGuid);
            this._guidVerifier.IsTrialBalanceGuid(request.SourceTrialBalanceGuid);
            this._guidVerifier.IsWorkpapaerGuid(request.SourceWorkpaperGuid);
            // With a YesNo style, 7 is the value of MsgBoxResult.No, so declining the replace
            // prompt (no Append) or the append prompt (with Append) cancels the import.
            if (!request.Append && this._errorHandler.DisplayMessageBox((MessageId)1468, MsgBoxStyle.Information | MsgBoxStyle.YesNo, "", this._localizer.GetMessage((MessageId)4030)) == 7)
                return false;
            if (request.Append && this._errorHandler.DisplayMessageBox((MessageId)1458, MsgBoxStyle.YesNo, "", this._localizer.GetMessage((MessageId)4030)) == 7)
                return false;
            // Each period column that is selected for import must have a source column id; a
            // missing id gets the same message as missing source guids.
            if (request.ImportCurrentPeriodColumn)
            {
                if (!request.SourceCurrentPeriodColumnId.HasValue)
                {
                    this._errorHandler.DisplayMessageBox((MessageId)4520, MsgBoxStyle.Information, "", this._localizer.GetMessage((MessageId)4030));
                    return false;
                }
            }
            if (request.ImportPriorPeriodColumn)
            {
                if (!request.SourcePriorPeriodColumnId.HasValue)
                {
                    this._errorHandler.DisplayMessageBox((MessageId)4520, MsgBoxStyle.Information, "", this._localizer.GetMessage((MessageId)4030));
                    return false;
                }
            }
            if (!request.Append)
            {
                // For a linked destination, any answer other than 6 (MsgBoxResult.Yes) cancels,
                // and the break request below is not sent.
                if (request.DestinationIsDynaLink && this._errorHandler.DisplayMessageBox((MessageId)4206, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo, "", this._localizer.GetMessage((MessageId)4030)) != 6)
                    return false;
                using (IContext instance = Context.Instance)
                {
                    ITrialBalanceEntity trialBalance = instance.GetTrialBalance(request.DestinationBinderGuid, request.DestinationTrialBalanceGuid);
                    // Sent before the remaining checks run, so a later Cancel or conflict still
                    // leaves this request already handled.
                    instance.RequestSink.Handle(new QuikLinkDynaLinkBreakRequest()
                    {
                        BinderGuid = request.DestinationBinderGuid,
                        WorkpaperGuid = trialBalance.WorkpaperGuid
                    });
                }
            }
            // Only the append path checks the criteria here; Import calls CheckCriteria again
            // after locking, on both paths.
            if (request.Append && this._tbQuickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.Cancel)
                return false;
            // The conflict check is made against the source binder and trial balance, but its
            // result is flagged as DestinationIsInConflict on the results.
            if (this._queries.IsWorkpaperContainConflict(request.SourceBinderGuid, request.SourceTrialBalanceGuid))
            {
                this._errorHandler.DisplayMessageBox((MessageId)4525, MsgBoxStyle.Exclamation, "", this._localizer.GetMessage((MessageId)4030));
                request.Results.DestinationIsInConflict = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each run gets its own directory, named with a fresh GUID under the user's document path.
        /// The finally block removes it even when an import step throws.
        /// </summary>
        private void ImportSourceTrialBalance(
          ImportEngagementRequestModel request,
          TrialBalanceBalancesDifferenceResults differenceResults)
        {
            string tempDirectory = string.Empty;
            try
            {
                tempDirectory = this._fileSystem.CombinePath(CurrentUserEntity.DocPath, GlobalFunctions.GenerateGUID());
                if (!this._fileSystem.DirectoryExists(tempDirectory))
                    this._fileSystem.CreateDirectory(tempDirectory);
                // Current periods run before prior periods; progress reaches 60 between the two
                // whatever the current-period step did.
                this.ImportCurrentPeriods(request, differenceResults, tempDirectory);
                this.UpdateProgressBar(60);
                this.ImportPriorPeriods(request, differenceResults, tempDirectory);
            }
            finally
            {
                if (this._fileSystem.DirectoryExists(tempDirectory))
                    this._fileSystem.DeleteDirectory(tempDirectory);
            }
        }

        /// <summary>
        /// A blank file path ends this step at 35 percent, skipping the file import, quick-link
        /// updates and account insertion; the caller then moves progress straight to 60.
        /// </summary>
        private void ImportCurrentPeriods(
          ImportEngagementRequestModel request,
          TrialBalanceBalancesDifferenceResults differenceResults,
          string importDirectoryName)
        {
            string importFilePath = this._importFileBuilder.BuildCurrentPeriodImportFile(importDirectoryName, differenceResults);
            this.UpdateProgressBar(35);
            if (string.IsNullOrWhiteSpace(importFilePath))
                return;
            this.ImportTheFile(request, importFilePath);
            this.UpdateProgressBar(40);
            this.UpdateQuickLinks(request, differenceResults);
            this.UpdateProgressBar(55);
            this.AddMissingAccounts(request);
        }

        /// <summary>
        /// Resolves the destination trial balance's internal integer id and sends it, the file path
        /// and the Append flag to the data context's sink, which does the actual import.
        /// </summary>
        private void ImportTheFile(ImportEngagementRequestModel request, string importFilePath)
        {
            using (IContext instance = Context.Instance)
            {
                long trialBalanceIntId = instance.GetTrialBalance(request.DestinationBinderGuid, request.DestinationTrialBalanceGuid).DataModel.TrialBalanceIntId;
                instance.TBDataContext.RequestSink.Handle(new AsciiImportFromEngagementDataRequest()
                {
                    FilePath = importFilePath,
                    Append = request.Append,
                    TrialBalanceIntId = trialBalanceIntId
                });
            }
        }

        /// <summary>
        /// Same pattern as ImportTheFile, but sends the prior-period request type so the file goes
        /// to the prior-period columns.
        /// </summary>
        private void ImportThePriorPeriodFile(ImportEngagementRequestModel request, string importFilePath)
        {
            using (IContext instance = Context.Instance)
            {
                ITrialBalanceEntity trialBalance = instance.GetTrialBalance(request.DestinationBinderGuid, request.DestinationTrialBalanceGuid);
                instance.TBDataContext.RequestSink.Handle(new AsciiImportPriorPeriodFromEngagementDataRequest()
                {
                    FilePath = importFilePath,
                    Append = request.Append,
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId
                });
            }
        }

        /// <summary>
        /// Clears the quick-link state and queues the destination account number of every
        /// current-period difference, skipping blank ones. For example, numbers "1000", "" and
        /// "2000" queue two accounts. Only a linked destination commits the queued updates;
        /// otherwise the queue is built but not committed.
        /// </summary>
        private void UpdateQuickLinks(
          ImportEngagementRequestModel request,
          TrialBalanceBalancesDifferenceResults differenceResults)
        {
            this._tbQuickLinkUpdate.ResetTrialBalanceEntity();
            foreach (AccountBalanceDifferenceModel periodDifference in differenceResults.CurrentPeriodDifferences)
            {
                if (!string.IsNullOrWhiteSpace(periodDifference.DestinationAccountCharNo))
                    this._tbQuickLinkUpdate.AddAccountToUpdateList(periodDifference.DestinationAccountCharNo);
            }
            this.UpdateProgressBar(45);
            if (!request.DestinationIsDynaLink)
                return;
            this._tbQuickLinkUpdate.CommitUpdate();
        }

        /// <summary>
        /// Builds one new account data model, keyed to the destination trial balance's internal id,
        /// for each account the import query returns. All of them are inserted in one call, which
        /// receives an empty list when the query returns none.
        /// </summary>
        private void AddMissingAccounts(ImportEngagementRequestModel request)
        {
            using (IContext instance = Context.Instance)
            {
                ITrialBalanceEntity trialBalance = instance.GetTrialBalance(request.DestinationBinderGuid, request.DestinationTrialBalanceGuid);
                List<IAccountEntity> importAccountInfo = this._queries.GetImportAccountInfo(request.SourceBinderGuid, request.SourceWorkpaperGuid, request.DestinationBinderGuid, trialBalance.WorkpaperGuid);
                List<AccountDataModel> accountDataModelList = new List<AccountDataModel>();
                foreach (IAccountEntity accountEntity in importAccountInfo)
                {
                    AccountDataModel accountDataModel = this._queries.BuildNewAccountDataModel(trialBalance.DataModel.TrialBalanceIntId, accountEntity.AccountCharNo, accountEntity.Description);
                    accountDataModelList.Add(accountDataModel);
                }
                this._accountDataQueries.InsertAccounts(accountDataModelList);
            }
        }

        /// <summary>
        /// Progress moves to 70 only when a prior-period file was produced and imported; a blank
        /// path leaves it at 60.
        /// </summary>
        private void ImportPriorPeriods(
          ImportEngagementRequestModel request,
          TrialBalanceBalancesDifferenceResults differenceResults,
          string importDirectoryName)
        {
            string importFilePath = this._importFileBuilder.BuildPriorPeriodImportFile(importDirectoryName, differenceResults);
            if (string.IsNullOrWhiteSpace(importFilePath))
                return;
            this.ImportThePriorPeriodFile(request, importFilePath);
            this.UpdateProgressBar(70);
        }

        /// <summary>
        /// Returns true without taking a lock when source and destination are the same binder, or
        /// when the GlobalFunctions running check returns false; in both cases _binderLock is left
        /// as it was. On failure the message depends on the lock state. With no exception it names
        /// the owner and picks "synchronizing" when bit 8 of Access is set: Access 9 gives 9 &amp;
        /// 8 = 8, so "synchronizing", while Access 1 gives "using". A refused socket connection
        /// gets the service message, and any other exception gets the generic one.
        /// </summary>
        public bool LockSourceBinder(
          BinderGuid destinationBinderGuid,
          BinderGuid sourceBinderGuid)
        {
            if (sourceBinderGuid == destinationBinderGuid)
                return true;
            if (!GlobalFunctions.IsFensatiaRunning())
                return true;
            string logonSqlComputerName = CurrentUserEntity.LogonSqlComputerName;
            Guid logonLfrGuid = new Guid(CurrentUserEntity.LogonLfrGuid);
            // The binder guid is turned into a string through EntityGuid and then parsed into a
            // System.Guid for the lock call.
            Guid guid = new Guid((string)(EntityGuid)sourceBinderGuid);
            this._binderLock = new ResourceLock();
            this._binderLock.LockBinder(logonSqlComputerName, logonLfrGuid, guid, "", 1, 55);
            if (!this._binderLock.Locked)
            {
                string message;
                if (this._binderLock.LockException == null)
                {
                    message = $"{this._binderLock.Owner} (on {this._binderLock.OwnerComputer}) is currently {((this._binderLock.Access & 8) == 8 ? "synchronizing" : "using")} this binder. Please try again later.";
                }
                else
                {
                    var socketEx = this._binderLock.LockException as System.Net.Sockets.SocketException;
                    if (socketEx != null && socketEx.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                        message = "The Synchronization Service program (PFXSYNPFTService.exe) is not running.  Please contact Fabrikam Technical Support for assistance.";
                    else
                        message = "An unknown error has occurred locking this binder.";
                }
                MessageBox.Show(message, Localizer.GetMessage((MessageId)4030), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return this._binderLock.Locked;
        }

        /// <summary>
        /// Unlike the binder lock, there is no same-binder shortcut: whenever the running check
        /// returns true, a workpaper lock is attempted. Failure messages are built the same way,
        /// with the same binder wording.
        /// </summary>
        public bool LockSourceWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            if (!GlobalFunctions.IsFensatiaRunning())
                return true;
            string logonSqlComputerName = CurrentUserEntity.LogonSqlComputerName;
            Guid logonLfrGuid = new Guid(CurrentUserEntity.LogonLfrGuid);
            this._workpaperLock = new ResourceLock();
            this._workpaperLock.LockWorkpaper(logonSqlComputerName, logonLfrGuid, (Guid)(EntityGuid)binderGuid, (Guid)(EntityGuid)workpaperGuid, "", 1, 55);
            if (!this._workpaperLock.Locked)
            {
                string message;
                if (this._workpaperLock.LockException == null)
                {
                    message = $"{this._workpaperLock.Owner} (on {this._workpaperLock.OwnerComputer}) is currently {((this._workpaperLock.Access & 8) == 8 ? "synchronizing" : "using")} this binder. Please try again later.";
                }
                else
                {
                    var socketEx = this._workpaperLock.LockException as System.Net.Sockets.SocketException;
                    if (socketEx != null && socketEx.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                        message = "The Synchronization Service program (PFXSYNPFTService.exe) is not running.  Please contact Fabrikam Technical Support for assistance.";
                    else
                        message = "An unknown error has occurred locking this binder.";
                }
                MessageBox.Show(message, Localizer.GetMessage((MessageId)4030), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return this._workpaperLock.Locked;
        }

        /// <summary>
        /// Each update opens its own context and sends the percent through its sink. The values
        /// this class sends are 35, 40, 45, 55, 60 and 70, in that order when every step runs.
        /// </summary>
        private void UpdateProgressBar(int percent)
        {
            using (IContext instance = Context.Instance)
            {
                ImportEngagementTrialBalanceProgressUpdateRequest request = new ImportEngagementTrialBalanceProgressUpdateRequest();
                request.Percent = percent;
                instance.RequestSink.Handle(request);
            }
        }
    }
}

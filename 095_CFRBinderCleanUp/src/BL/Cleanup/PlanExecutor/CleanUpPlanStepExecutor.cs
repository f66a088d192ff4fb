/*
 * Performs one step of a cleanup plan by dispatching on the step's action to CleanUpAction,
 * CleanUpActionWorkpaper or FileAccess. The outcome is stored in the step's Status and also
 * returned. A step that the user has confirmed, and that passes ValidateUserConfirmation, is
 * marked completed without running anything. Automated actions set StepCompleted, and user-action
 * steps set a paused status and publish instructions. Any exception marks the step StepFailed and
 * writes its message to diagnostics. The helper objects are static and shared by all calls, and
 * SingleBinderPlanExecutor uses the returned status to decide whether to run the next step.
 */
using System;

using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Cleanup.UserConfirmation;
using CFRBinderCleanUp.BL.Cleanup.Workpapers;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Trace;
using CFRBinderCleanUp.DataAccess;
using CFRBinderCleanUp.Helper;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL.Cleanup.PlanExecutor
{
    public static class CleanUpPlanStepExecutor
    {
        /// <summary>
        /// Static, so one instance serves every step of every plan; the file access and log come
        /// from their getInstance singletons.
        /// </summary>
        private static CleanUpAction _cleanUpAction = new CleanUpAction();
        private static FileAccess _fileAccess = FileAccess.getInstance;
        private static CleanUpLog log = CleanUpLog.getInstance;

        public static PlanExecutionStatus ExecutePlanStep(CleanUpPlan p, CleanUpPlanStep s)
        {
            // If the confirmation fails validation, control falls through and the action runs
            // again with the status still StepConfirmedByUser.
            if (s.Status == PlanExecutionStatus.StepConfirmedByUser  && ValidateUserConfirmation.Validate(p, s))
            {
                s.Status = PlanExecutionStatus.StepCompleted;
                return s.Status;
            }

            // A blank line separates this step's diagnostics from earlier output before the step
            // itself is written.
            CleanUpMessage.UpdateDiagnostics(string.Empty);
            CleanUpMessage.UpdateDiagnostics(s);

            try
            {
                switch (s.Action)
                {
                    case CleanUpPlanAction.ResetDestCfr:
                    case CleanUpPlanAction.ResetDestCfrLocally:
                        _cleanUpAction.ResetDestCfr(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.UpdateBinderCfrId:
                    case CleanUpPlanAction.UpdateBinderCfrIdLocally:
                        _cleanUpAction.ResetCfrId(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.DeleteBinderRecordOnlyFromRemoteCfr:
                        // The target server and CFR are written before the delete, so they show in
                        // diagnostics even if the delete throws.
                        CleanUpMessage.UpdateDiagnostics("Office Server = " + p.RemoteCfr.Server.Name);
                        CleanUpMessage.UpdateDiagnostics("CFR = " + p.RemoteCfr.Name);
                        DeleteBinderRecordOnlyFromRemoteCfr(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.CopyWorkpaperDirectoryFromRemoteServer:
                        CleanUpActionWorkpaper.CopyWorkpaperDirectoryFromRemoteServer(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.CopyWorkpapersFromRemoteServer:
                        CleanUpActionWorkpaper.CopyWorkpapersFromRemoteServer(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.DeleteCopyFromRemoteCfr:
                        CleanUpMessage.UpdateDiagnostics("Office Server = " + p.RemoteCfr.Server.Name);
                        CleanUpMessage.UpdateDiagnostics("CFR = " + p.RemoteCfr.Name);
                        DeleteCopyFromRemoteCfr(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        // Runs after the status is set to StepCompleted, which ResetCfrToKeep
                        // requires before it copies anything.
                        ResetCfrToKeep(p, s);
                        break; 
                    case CleanUpPlanAction.DeletingDuplicatedBinderRecordsOnSameServer:
                        DeleteDuplicatedBinderRecordsOnSameServer(p);
                        s.Status = PlanExecutionStatus.StepCompleted;
                        break;
                    case CleanUpPlanAction.UserActionTestLfrCfrSync:
                        // The first pass parks the step; on later passes the status is left as is,
                        // and only a validated confirmation at the top completes it.
                        if (s.Status == PlanExecutionStatus.NotStarted)
                        {
                            s.Status = PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest;
                        }
                        break;
                    case CleanUpPlanAction.UserActionCopyWorkpapersFromBackup:
                        // Physical existence is refreshed before Docs is checked; if no file is
                        // missing, the step's status is left unchanged.
                        _fileAccess.CheckPhysicalWorkpaperExistence(p.ProblemBinderRecord.CfrServerName, p.ProblemBinderRecord);
                        if (p.ProblemBinderRecord.Docs.Exists(d => d.PhysicalFileIsMissing()))
                        {
                            s.Status = PlanExecutionStatus.PausedWaitingUserAction;
                            string missingFilesActionText = TextComposer.ComposeUserActionText(p);
                            CleanUpMessage.UpdateUserAction(s.Action, missingFilesActionText);
                        }
                        break;
                    case CleanUpPlanAction.CreateDummyWorkpapers:
                        _fileAccess.CheckPhysicalWorkpaperExistence(p.ProblemBinderRecord.CfrServerName, p.ProblemBinderRecord);
                        if (p.ProblemBinderRecord.Docs.Exists(d => d.PhysicalFileIsMissing()))
                        {
                            CfrBinderCleanUpViewData.AddSingleLineToDiagnostics("Creating replacement workpapers", 1, false);
                            CfrBinderCleanUpViewData.AddSingleLineToDiagnostics(string.Empty, 1, false);
                            log.WriteToLog("Creating replacement workpapers");
                            CleanUpActionWorkpaper.CreateDummyWorkpapers(p);
                        }
                        break;
                    case CleanUpPlanAction.UserActionCopyBinderDirectoryFromBackup:
                    case CleanUpPlanAction.UserActionUnarchiveBinder:
                        // These actions always pause, whatever their earlier status, with
                        // instruction text built from the plan.
                        s.Status = PlanExecutionStatus.PausedWaitingUserAction;
                        string userActionText = TextComposer.ComposeUserActionText(p);
                        CleanUpMessage.UpdateUserAction(s.Action, userActionText);
                        break;
                    case CleanUpPlanAction.None:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the caller sees only StepFailed, and the user
                // sees only the message.
                s.Status = PlanExecutionStatus.StepFailed;
                CfrBinderCleanUpViewData.AddSingleLineToDiagnostics("Error Encountered: " + ex.Message, 1, true);
            }

            return s.Status;
        }

        private static void ResetCfrToKeep(CleanUpPlan p, CleanUpPlanStep s)
        {
            // Copies the plan's CfrToKeep and RemoteCfr into the binder-level plan only after a
            // completed DeleteCopyFromRemoteCfr step.
            if (s.Action == CleanUpPlanAction.DeleteCopyFromRemoteCfr && s.Status == PlanExecutionStatus.StepCompleted)
            {
                p.ProblemBinder.BinderLevelCleanupPlan.CfrToKeep = p.CfrToKeep;
                p.ProblemBinder.BinderLevelCleanupPlan.RemoteCfr = p.RemoteCfr;
            }
        }

        private static void DeleteBinderRecordOnlyFromRemoteCfr(CleanUpPlan p )
        {
            _cleanUpAction.DeleteBinderRecordFromAllServers(p.ProblemBinder.Bid, p.RemoteCfr.Guid, false);
        }

        private static void DeleteCopyFromRemoteCfr(CleanUpPlan p)
        {
            // The deletion targets the remote CFR's server, by the problem record's Bid and the
            // remote CFR's Guid.
            _cleanUpAction.DeleteBinderWithBin(p.RemoteCfr.Server, p.ProblemBinderRecord.Bid, p.RemoteCfr.Guid);
        }

        private static void DeleteDuplicatedBinderRecordsOnSameServer(CleanUpPlan p)
        {
            _cleanUpAction.DeleteDuplicatedBinderRecordsOnSameServer(p.ProblemBinder);
        }
    }
}

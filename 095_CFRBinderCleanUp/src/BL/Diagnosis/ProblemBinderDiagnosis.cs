/*
 * Runs the full analysis of one binder in a fixed order: reset earlier results, exchange file
 * extensions and check workpaper files, detect problems per record, build plans, validate them,
 * then show and log the diagnostics text. Any exception in that chain becomes a message that is
 * shown in the diagnostics view, with the Next button disabled, and written to the log.
 */
using CFRBinderCleanUp.Helper;
using CFRBinderCleanUp.DataAccess;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Cleanup.Plan;
using System.Linq;
using System;
using CFRBinderCleanUp.ViewData;
using CFRBinderCleanUp.BL.Trace;

namespace CFRBinderCleanUp.BL.Diagnosis {
    public static class ProblemBinderDiagnosis {
        private static FileAccess _fileAccess = FileAccess.getInstance;
        private static CleanUpLog log = CleanUpLog.getInstance;
        
        public static void Diagnosis(ProblemBinder binder) {
            try {
                // This must run first. It empties each record's problems, gives each record a
                // fresh plan and clears RecordLevelCleanupPlans, which the validator appends to
                // and the plan builder reads.
                ClearDiagnosis(binder);
                CheckPhysicalWokpapers(binder);
                DetectProblems(binder);  //Diagnosis Phase
                PlanBuilder.BuildCleanUpPlans(binder);   //PlanPhase
                PlanValidator.ValidateCleanUpPlans(binder);

                UpdateMessages(binder);
            } catch(Exception ex) {
                string errorMessage = "Error encountered during binder analysis: " + ex.Message;
                // Only one level of inner exception is added to the message.
                if(ex.InnerException != null) {
                    errorMessage += Environment.NewLine + "Inner Exception: " + ex.InnerException.Message;
                }

                UpdateDiagnostics(errorMessage, enableNextButton: false);
                log.WriteToLog(errorMessage);
            }
        }

        public static void UpdateMessages(ProblemBinder binder) {
            var combinedDiagnosticsText = TextComposer.ComposeDiagnosticsText(binder);
            CfrBinderCleanUpViewData.UpdateDiagnostics(combinedDiagnosticsText, reset: false);
            // Blank lines and a banner separate each binder's entry in the log.
            log.WriteToLog("");
            log.WriteToLog("");
            log.WriteToLog("*************************************************************************************************************************");
            log.WriteToLog("**                                               New Binder Selection                                                  **");
            log.WriteToLog("*************************************************************************************************************************");
            log.WriteToLog("");
            log.WriteToLog(combinedDiagnosticsText);
        }

        private static void UpdateDiagnostics(string message, bool enableNextButton = true) {
            CfrBinderCleanUpViewData.UpdateDiagnostics(message, reset: false);
            // The button label stays the same; only its enabled state changes, which is true
            // unless the caller passes false.
            CfrBinderCleanUpViewData.UpdateCleanUpButton("Next >", enableNextButton);
        }

        public static bool BinderHasBeenDiagnosised(ProblemBinder binder) {
            // True when the binder has any problem other than RedundantBinderRecordExists.
            return binder.Problems.FindAll(p => !(p == Problem.RedundantBinderRecordExists)).Any();
        }

        public static void ClearDiagnosis(ProblemBinder binder) {
            binder.HasBeenDiagnosed = false;
            binder.HostedBinderRecords.ForEach(r => {
                r.Problems.Clear();
                r.CleanUpPlan = new CleanUpPlan(r.ProblemBinder, CleanUpPlanLevel.Record);
            });
            TextComposer.Clear();
            binder.RecordLevelCleanupPlans.Clear();
        }

        public static void CheckPhysicalWokpapers(ProblemBinder binder) {
            ExchangeFileExtension(binder);
            // Extensions are exchanged before the existence check, so the check sees the
            // extensions copied in.
            binder.HostedBinderRecords.ForEach(_fileAccess.CheckPhysicalWorkpaperExistence);
        }

        private static void ExchangeFileExtension(ProblemBinder binder) {
            // Only the first two hosted records are compared; with fewer than two there is nothing
            // to exchange.
            if(binder.HostedBinderRecords.Count < 2) {
                return; 
            }
            var drFirstRecord = binder.HostedBinderRecords[0];
            var drSecondRecord = binder.HostedBinderRecords[1];
            SetTargetRecordFileExtensionBySource(drSecondRecord, drFirstRecord);
            SetTargetRecordFileExtensionBySource(drFirstRecord, drSecondRecord);
        }

        private static void SetTargetRecordFileExtensionBySource(ProblemBinderRecord target, ProblemBinderRecord source) {
            // A deleted document in the target that equals a non-deleted document in the source
            // takes that source document's extension. For example, a deleted copy in the second
            // record picks up the extension of the matching live document in the first record.
            target.Docs.FindAll(d => d.Deleted && source.Docs.FindAll(r => !r.Deleted).Contains(d)).ForEach(d => {
                d.Extension = source.Docs.Find(r => r.Equals(d)).Extension;
            });
        }

        public static void DetectProblems(ProblemBinder binder) {
            binder.HostedBinderRecords.ForEach(r =>
                ProblemBinderRecordDiagnosis.DetectProblems(r, binder)
            );
        }


    }
}

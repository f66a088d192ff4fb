/*
 * Coordinates the cleanup window: it scans for problem binders through the shared
 * ProblemBinderCache, shows them through the static CfrBinderCleanUpViewData, and runs diagnosis
 * and cleanup on the user's selection. A cleanup click first loads the selected binders and builds
 * a BatchPlanExecutor. While any of those binders is undiagnosed, the click runs diagnosis and
 * stops, so a later click executes the plans. After execution the selection is reset and the view
 * is redrawn from the cache, and errors are written to the singleton CleanUpLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CFRBinderCleanUp.BL.Cleanup.PlanExecutor;
using CFRBinderCleanUp.BL.Diagnosis;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Entity.EntityCache;
using CFRBinderCleanUp.BL.Trace;
using CFRBinderCleanUp.DataAccess;
using CFRBinderCleanUp.UI;
using CFRBinderCleanUp.ViewData;

namespace CFRBinderCleanUp.BL
{
    public class CfrBinderCleanUp
    {
        /// <summary>
        /// Created by the cleanup click that loads a new selection; HandleSyncConfirmationChange
        /// needs it to be set already.
        /// </summary>
        private BatchPlanExecutor BatchExecutor { get; set; }

        public DataAccessLayer Access { get; } = new DataAccessLayer();

        private CleanUpLog Log { get; }

        public string DiagnosisText { get; set; }

        public string UserActionItemText { get; set; }

        public ProblemBinderCache ProblemBinderCache { get; set; }

        public Entity.Builder.ProblemBinderBuilder.ProblemBinderRecordBuilder ProblemBinderRecordBuilder { get; set; }

        /// <summary>
        /// Binders chosen for the current diagnose-then-execute cycle; when it is empty, the next
        /// cleanup click starts a new cycle from the GUI selection.
        /// </summary>
        private List<ProblemBinder> ToBeCleanedProblemBinders { get; set; }


        public CfrBinderCleanUp(FormCfrBinderCleanUp form)
        {
            ProblemBinderCache = ProblemBinderCache.GetInstance;
            ProblemBinderRecordBuilder = new Entity.Builder.ProblemBinderBuilder.ProblemBinderRecordBuilder();
            // The view data is initialized before InitializeForm, which works through it.
            CfrBinderCleanUpViewData.InitializeCfrBinderCleanUpViewData(form, this);

            InitializeForm();
            ToBeCleanedProblemBinders = new List<ProblemBinder>();

            Log = CleanUpLog.getInstance;
            DiagnosisText = string.Empty;
            UserActionItemText = string.Empty;

            CfrBinderCleanUpViewData.HideCheckBoxConfirmSync();
        }

        #region Handlers

        public void HandleCleanUpButtonClick()
        {
            try
            {
                //If no ProblemBinders selected
                if (!ToBeCleanedProblemBinders.Any())
                {
                    CfrBinderCleanUpViewData.ClearDiagnostics();
                    // Looking binders up by bid reloads each binder's records and resets its
                    // status, so HasBeenDiagnosed is false for every binder returned here.
                    ToBeCleanedProblemBinders = ProblemBinderCache.GetProblemBinders(CfrBinderCleanUpViewData.GetSelectedBids());
                    BatchExecutor = new BatchPlanExecutor(ToBeCleanedProblemBinders);
                }

                //If clean up plan creation failed for any of the ProblemBinders 
                if (ToBeCleanedProblemBinders.ToList().Exists(b => !b.HasBeenDiagnosed))
                {
                    // Diagnosis runs on the whole selection and the click ends here; the list is
                    // kept, so the next click skips reloading and reaches Execute once every
                    // binder is diagnosed.
                    BatchProblemBinderDiagnosis.Diagnosis(ToBeCleanedProblemBinders.ToList());
                    return;
                }

                // Runs the plans prepared during diagnosis and returns one status for the whole
                // batch.
                var executionResult = BatchExecutor.Execute();

                if (ProblemBinderCache == null)
                {
                    return;//without refreshing the cache, we should refrain from refreshing the View - re-entrant BCP production issue.
                }

                var refreshView = false;
                // Only these three outcomes refresh the view; any other status leaves the
                // selection list and the view unchanged.
                switch (executionResult)
                {
                    case PlanExecutionStatus.Completed:
                        CfrBinderCleanUpViewData.UpdateDiagnostics("Clean up completed successfully.", false, 1, false);
                        refreshView = true;
                        break;
                    case PlanExecutionStatus.Failed:
                        CfrBinderCleanUpViewData.UpdateDiagnostics("Clean up Failed.", false, 1, false);
                        refreshView = true;
                        break;
                    case PlanExecutionStatus.AtLeastOneBinderPlanCompleted:
                        CfrBinderCleanUpViewData.UpdateDiagnostics("Clean up partially succeeded.", false, 1, false);
                        refreshView = true;
                        break;
                }

                if (refreshView)
                {
                    // Passing true keeps the result text just shown while the selection list is
                    // emptied, so the next click starts a new cycle.
                    ResetBinderSelection(true);
                    // Reads the cache without reloading; binders marked Cleaned are left out of
                    // this list.
                    CfrBinderCleanUpViewData.RefreshProblemBindersView(ProblemBinderCache.GetProblemBinders(false));
                }
            }
            catch (Exception e)
            {
                // The message adds up to two levels of inner exception, each on its own line, and
                // is both logged and shown in the diagnostics area.
                var errorMessage = "CfrBinderCleanUp: HandleProblemBinderSelectionChange(), Error encountered: " + e.Message;
                if (e.InnerException != null)
                {
                    errorMessage += Environment.NewLine + "Inner Exception: " + e.InnerException.Message;
                    if (e.InnerException.InnerException != null)
                    {
                        errorMessage += Environment.NewLine + "Inner Exception: " + e.InnerException.InnerException.Message;
                    }
                }

                Log.WriteToLog(errorMessage);
                CfrBinderCleanUpViewData.UpdateDiagnostics(errorMessage, false, 1, false);
            }
        }

        /// <summary>
        /// Empties the selection list and clears the view; keepDiagnosisText decides whether the
        /// diagnostics text survives.
        /// </summary>
        public void ResetBinderSelection(bool keepDiagnosisText = false)
        {
            ResetToBeCleanedBinderList();
            CfrBinderCleanUpViewData.ClearAll(keepDiagnosisText);
        }

        public void HandleCancelButtonClick()
        {
            ResetBinderSelection(false);
        }

        private void ResetToBeCleanedBinderList()
        {
            // A copy is passed, so clearing the list on the next line does not change which
            // binders get their diagnosis cleared.
            BatchProblemBinderDiagnosis.ClearDiagnosis(ToBeCleanedProblemBinders.ToList());
            ToBeCleanedProblemBinders.Clear();
        }


        #endregion

        #region Refresh

        public void RefreshProblemBindersView()
        {
            // A new scan drops any previous selection together with its diagnosis text.
            ResetBinderSelection();
            Log.WriteToLog("");
            Log.WriteToLog("");
            Log.WriteToLog("");
            Log.WriteToLog("*************************************************************************************************************************");
            Log.WriteToLog("**                                                                                                                     **");
            Log.WriteToLog("**                                                     New Scan                                                        **");
            Log.WriteToLog("**                                                                                                                     **");
            Log.WriteToLog("*************************************************************************************************************************");
            Log.WriteToLog("");

            CfrBinderCleanUpViewData.ClearProblemBindersView();
            CfrBinderCleanUpViewData.ClearDiagnostics();

            //Get Binders from the scan
            var problemBinders = ProblemBinderCache.GetProblemBinders(true);

            // The list comes from a full reload of the cache, so it replaces whatever was
            // displayed; it is also written to the log.
            CfrBinderCleanUpViewData.RefreshProblemBindersView(problemBinders);
            LogProblemBinders(problemBinders);

            if (problemBinders.Any())
            {
                return;
            }

            // Reached only when the scan returned no binders.
            CfrBinderCleanUpViewData.UpdateDiagnostics("No affected binder found.", false, 2, false);
        }

        private void LogProblemBinders(List<ProblemBinder> problemBinders)
        {
            Log.WriteToLog("Affected binders from scan:");
            Log.WriteToLog("");
            Log.WriteToLog("Bid\t\t\t\t\tIndex\t\t\tName");
            Log.WriteToLog("------------------------------------------------------------------------------------------------");
            // BinderIndex is padded to 24 characters so the names line up in a column under the
            // header.
            problemBinders.ForEach(b => Log.WriteToLog(b.Bid + "\t" + b.BinderIndex.PadRight(24, ' ') + b.BinderName));
            Log.WriteToLog("");
        }

        #endregion

        public void HandleSyncConfirmationChange(bool confirmed)
        {
            // Forwards the user's sync confirmation to the executor of the current batch.
            BatchExecutor.HandleComfirmationChange(confirmed);
        }

        public void InitializeForm()
        {
            // The cleanup button starts disabled.
            CfrBinderCleanUpViewData.EnableDisableCleanUpButton(false);
        }
    }
}

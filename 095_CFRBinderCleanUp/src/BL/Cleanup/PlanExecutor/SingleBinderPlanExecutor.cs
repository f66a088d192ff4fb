/*
 * Runs the cleanup for one problem binder in two phases: its record-level plans first, then its
 * binder-level plan, but only once the record phase reports completion. Progress is kept on the
 * ProblemBinder itself, in its CleanUpStatus, each plan's Status and each step's Status. A later
 * call to Execute after a pause therefore skips finished plans and steps. Execute writes binder
 * details and a final message to diagnostics and disables the clean up button. It also copies the
 * binder's status into CleanUpStatus, which BatchPlanExecutor reads to sort the binder into its
 * queues.
 */
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.ViewData;
using System.Linq;

namespace CFRBinderCleanUp.BL.Cleanup.PlanExecutor
{
    public class SingleBinderPlanExecutor : IPlanExecutor
    {
        private ProblemBinder _binder { get; }

        public ProblemBinder Binder
        {
            get { return _binder; }
        }

        public PlanExecutionStatus CleanUpStatus { get; set; }

        public SingleBinderPlanExecutor(ProblemBinder binder)
        {
            _binder = binder;

            // Every construction clears the user-action text and hides the sync checkbox on the
            // shared view.
            CfrBinderCleanUpViewData.UpdateUserAction(string.Empty, true, 1);
            CfrBinderCleanUpViewData.HideCheckBoxConfirmSync();
        }

        public PlanExecutionStatus Execute()
        {
            CleanUpMessage.UpdateDiagnostics("Clean up binder with");
            CleanUpMessage.UpdateDiagnostics("Bid = " + _binder.Bid);
            CleanUpMessage.UpdateDiagnostics("Binder Id = " + _binder.BinderIndex);
            CleanUpMessage.UpdateDiagnostics("Binder Name = " + _binder.BinderName);
            CleanUpMessage.UpdateDiagnostics("Client Id = " + _binder.Client.ClientId);
            CleanUpMessage.UpdateDiagnostics("Client Name = " + _binder.Client.Name);

            // Reset on each run, so a paused or failed status left from an earlier pass does not
            // make the record loop skip every plan.
            _binder.CleanUpStatus = PlanExecutionStatus.NotStarted;

            ExecuteRecordLevelCleanUpPlan(_binder);

            if (_binder.CleanUpStatus == PlanExecutionStatus.RecordLevelPlanCompleted)
            {
                 ExecuteBinderLevelCleanUpPlan(_binder);
            }

            string msg = string.Empty;

            // Paused statuses set no message, so only blank diagnostics lines are written for
            // them.
            switch(_binder.CleanUpStatus)
            {
                case PlanExecutionStatus.Completed:
                    msg = "Clean Up completed successfully.";
                    _binder.Cleaned = true;
                    break;
                case PlanExecutionStatus.Failed:
                    msg = "Clean Up Failed.";

                    break;
            }

            CleanUpMessage.UpdateDiagnostics(string.Empty);
            CleanUpMessage.UpdateDiagnostics(msg);

            // Disabled after every run, whatever the outcome.
            CfrBinderCleanUpViewData.EnableDisableCleanUpButton(false);

            CleanUpStatus = _binder.CleanUpStatus;

            return CleanUpStatus;
        }

        private void ExecuteBinderLevelCleanUpPlan(ProblemBinder binder)
        {
            // A binder-level plan with no steps counts as Completed at once.
            if (!binder.BinderLevelCleanupPlan.Steps.Any())
            {
                binder.CleanUpStatus = PlanExecutionStatus.Completed;
                return;
            }

            CleanUpPlan p = binder.BinderLevelCleanupPlan;

            foreach (CleanUpPlanStep s in p.Steps)
            {
                // The plan's status takes each step's result, and the loop stops at the first
                // StepFailed.
                p.Status = CleanUpPlanStepExecutor.ExecutePlanStep(p, s);
                if (p.Status == PlanExecutionStatus.StepFailed)
                {
                    break;
                }
            }

            // Any last status other than StepCompleted, including a paused one, maps to Failed.
            binder.CleanUpStatus = (p.Status == PlanExecutionStatus.StepCompleted ? PlanExecutionStatus.Completed : PlanExecutionStatus.Failed);
        }

        private static void ExecuteRecordLevelCleanUpPlan(ProblemBinder binder)
        {
            // No record plans means the phase is done; the ForEach below then has nothing to run.
            if (!binder.RecordLevelCleanupPlans.Any())
            {
                binder.CleanUpStatus = PlanExecutionStatus.RecordLevelPlanCompleted;
            }

            // Only valid plans not yet completed are run, fewest steps first: plans with 3, 1 and
            // 2 steps run in the order 1, 2, 3. The return inside the lambda skips to the next
            // plan rather than leaving the method.
            binder.RecordLevelCleanupPlans.FindAll(p => p.Valid && p.Status != PlanExecutionStatus.RecordLevelPlanCompleted).OrderBy(p => p.Steps.Count).ToList().ForEach(p =>
            {
                // RecordLevelPlanCompleted is in this list, so once one plan completes in this
                // call, every later plan is skipped and Execute goes on to the binder-level plan.
                if(binder.CleanUpStatus == PlanExecutionStatus.RecordLevelPlanCompleted || 
                     binder.CleanUpStatus == PlanExecutionStatus.PausedWaitingUserAction || 
                     binder.CleanUpStatus == PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest ||
                     binder.CleanUpStatus == PlanExecutionStatus.Failed )
                {
                    return;
                }

                binder.CurrentRecordLevelCleanupPlan = p;

                p.Status = PlanExecutionStatus.InProcess;

                // Steps already StepCompleted are skipped, which lets a resumed plan pick up at
                // its first unfinished step.
                foreach (CleanUpPlanStep s in p.Steps.FindAll(st => st.Status != PlanExecutionStatus.StepCompleted))
                {
                    // Checks the previous step's result, so a failure or pause stops the remaining
                    // steps.
                    if (p.Status == PlanExecutionStatus.StepFailed || p.Status == PlanExecutionStatus.PausedWaitingUserAction)
                    {
                        break;
                    }
                    else if (p.Status == PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest)
                    {
                        break;
                    }

                    p.CurrentStep = s;
                    p.Status = CleanUpPlanStepExecutor.ExecutePlanStep(p, s);
                }

                // Other statuses leave the binder status unchanged; for example, a plan with no
                // pending steps stays InProcess and hits the default case.
                switch (p.Status)
                {
                    case PlanExecutionStatus.StepCompleted:
                        binder.CleanUpStatus = PlanExecutionStatus.RecordLevelPlanCompleted;
                        break;
                    case PlanExecutionStatus.StepFailed:
                        binder.CleanUpStatus = PlanExecutionStatus.Failed;
                        break;
                    case PlanExecutionStatus.PausedWaitingUserAction:
                        binder.CleanUpStatus = PlanExecutionStatus.PausedWaitingUserAction;
                        break;
                    case PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest:
                        binder.CleanUpStatus = PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest;
                        break;
                    default:
                        break;
                }

                // The plan mirrors the binder status, so a completed plan becomes
                // RecordLevelPlanCompleted and is filtered out on the next call.
                p.Status = binder.CleanUpStatus;
            });
        }
    }
}

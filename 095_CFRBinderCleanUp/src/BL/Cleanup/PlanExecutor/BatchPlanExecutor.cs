/*
 * Runs cleanup for a list of problem binders by moving each SingleBinderPlanExecutor through three
 * queues: unprocessed, untested and processed. Execute runs unprocessed executors in order until
 * one pauses for user action. Binders that reach the sync-test step are parked in the untested
 * queue. Once no unprocessed binders remain, the untested ones wait until the first of them is
 * marked StepConfirmedByUser; then all of them are run again and moved to processed.
 * HandleComfirmationChange sends a checkbox change to the head unprocessed binder, or to every
 * untested binder, and Execute is called again afterwards to continue.
 */
using CFRBinderCleanUp.BL.Cleanup.Plan;
using CFRBinderCleanUp.BL.Cleanup.UserConfirmation;
using CFRBinderCleanUp.BL.Entity;
using CFRBinderCleanUp.BL.Trace;
using CFRBinderCleanUp.Helper;
using CFRBinderCleanUp.ViewData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CFRBinderCleanUp.BL.Cleanup.PlanExecutor
{
    public class BatchPlanExecutor : IPlanExecutor
    {
        /// <summary>
        /// Work is taken only from the front of each queue; the head of the unprocessed queue is
        /// the binder being run or waiting for the user.
        /// </summary>
        private Queue<SingleBinderPlanExecutor> UnProcessedBinderQueue { get; }
        private Queue<SingleBinderPlanExecutor> UnTestedBinderQueue { get; }
        private Queue<SingleBinderPlanExecutor> ProcessedBinderQueue { get; }
        private CleanUpLog Log { get; }

        /// <summary>
        /// With no binders, Execute finds all queues empty and returns Completed, because zero
        /// completed equals zero processed.
        /// </summary>
        public BatchPlanExecutor() : this(new List<ProblemBinder>())
        {
        }

        public BatchPlanExecutor(List<ProblemBinder> binders)
        {
            Log = CleanUpLog.getInstance;
            UnProcessedBinderQueue = new Queue<SingleBinderPlanExecutor>();
            ProcessedBinderQueue = new Queue<SingleBinderPlanExecutor>();
            UnTestedBinderQueue = new Queue<SingleBinderPlanExecutor>();

            binders.ForEach(b =>
            {
                // Each SingleBinderPlanExecutor constructor clears the user-action text and hides
                // the sync checkbox, so this happens once per binder.
                UnProcessedBinderQueue.Enqueue(new SingleBinderPlanExecutor(b));
            });
        }

        public PlanExecutionStatus Execute()
        {
            ProcessUnProcessedBinderQueue();

            // A remaining head means the loop stopped on a binder paused for user action; its
            // status is returned and that binder is run again on the next Execute.
            if (UnProcessedBinderQueue.Any())
            {
                return UnProcessedBinderQueue.First().CleanUpStatus;
            }

            if (!UnTestedBinderQueue.Any())
            {
                return GetOverallStatus();
            }

            // Only the head's status is checked, because a confirmation change is applied to every
            // untested binder together.
            if (UnTestedBinderQueue.First().CleanUpStatus != PlanExecutionStatus.StepConfirmedByUser)
            {
                ShowSyncTestMessage();
                return UnTestedBinderQueue.First().CleanUpStatus;
            }

            ProcessUnTestedBinderQueue();

            return GetOverallStatus();
        }

        private PlanExecutionStatus GetOverallStatus()
        {
            // Example: 3 processed, 2 completed gives AtLeastOneBinderPlanCompleted; 3 processed,
            // 0 completed gives Failed; 0 processed gives Completed.
            int completed = ProcessedBinderQueue.Count(b => b.CleanUpStatus == PlanExecutionStatus.Completed);
            if (completed == ProcessedBinderQueue.Count)
            {
                return PlanExecutionStatus.Completed;
            }
            if (completed == 0)
            {
                return PlanExecutionStatus.Failed;
            }

            return PlanExecutionStatus.AtLeastOneBinderPlanCompleted;
        }

        private void ProcessUnProcessedBinderQueue()
        {
            // Execute stores the status it returns in CleanUpStatus, so a head that has just
            // paused for user action ends the loop and stays at the front.
            while (UnProcessedBinderQueue.Any() && UnProcessedBinderQueue.First().CleanUpStatus != PlanExecutionStatus.PausedWaitingUserAction)
            {
                PlanExecutionStatus status = UnProcessedBinderQueue.First().Execute();

                switch (status)
                {
                    // Setting these binders aside lets the rest run first, so the user gets one
                    // combined sync-test message for all of them.
                    case PlanExecutionStatus.PausedWaitingOtherBindersForSyncTest:

                        UnTestedBinderQueue.Enqueue(UnProcessedBinderQueue.Dequeue());
                        break;
                    case PlanExecutionStatus.Completed:
                    case PlanExecutionStatus.Failed:
                        ProcessedBinderQueue.Enqueue(UnProcessedBinderQueue.Dequeue());
                        break;
                }
            }
        }

        private void ShowSyncTestMessage()
        {
            // The message is composed from every binder currently waiting in the untested queue.
            string message = TextComposer.ComposeSyncTestMessage(UnTestedBinderQueue.ToList());
            CfrBinderCleanUpViewData.UpdateUserAction(message, true, 1);

            Log.WriteToLog(message);

            CfrBinderCleanUpViewData.ShowCheckBoxConfirmSync(
                TextComposer.ComposeConfirmationCheckBoxText(CleanUpPlanAction.UserActionTestLfrCfrSync));
        }

        private void ProcessUnTestedBinderQueue()
        {
            while(UnTestedBinderQueue.Any())
            {
                // The result is not checked; each binder moves to processed whatever its outcome,
                // and GetOverallStatus reads the stored CleanUpStatus.
                UnTestedBinderQueue.First().Execute();
                ProcessedBinderQueue.Enqueue(UnTestedBinderQueue.Dequeue());
            }
        }

        public void HandleComfirmationChange(bool confirmed)
        {
            // While any binder is still unprocessed, a checkbox change belongs only to that head
            // binder.
            if (UnProcessedBinderQueue.Any())
            {
                CleanUpConfirmationHandler.HandleComfirmationChange(UnProcessedBinderQueue.First(), confirmed);
                return;
            }

            if (UnTestedBinderQueue.Any())
            {
                // The confirmation is applied to every waiting binder, so they all resume
                // together.
                UnTestedBinderQueue.ToList().ForEach(e =>
                    CleanUpConfirmationHandler.HandleComfirmationChange(e, confirmed));
            }
        }
    }
}

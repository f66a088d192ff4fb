namespace CFRBinderCleanUp.BL.Cleanup.PlanExecutor
{
    /// <summary>
    /// Step, plan, binder and batch all share one status set. The Step values describe single
    /// steps, RecordLevelPlanCompleted describes a binder's record-level phase, and Completed,
    /// Failed and AtLeastOneBinderPlanCompleted describe whole outcomes.
    /// </summary>
    public enum PlanExecutionStatus
    {
        NotStarted,
        PausedWaitingUserAction,
        PausedWaitingOtherBindersForSyncTest,
        PausedWaitingUnarchiveBinder,
        ReadyToContinue,
        InProcess,
        StepCompleted,
        StepFailed,
        StepConfirmedByUser,
        RecordLevelPlanCompleted,
        Completed,
        AtLeastOneBinderPlanCompleted,
        Failed,

        StepConfirmedUnachivableByUser,

        // Aliases by which CleanUpConfirmationHandler marks a step the user confirmed: the executors take a confirmed
        // step by StepConfirmedByUser (CleanUpPlanStepExecutor, BatchPlanExecutor).
        UserConfirmed = StepConfirmedByUser,
        UserActionCopyWorkpapersFromBackupConfirmed = StepConfirmedByUser
    }

    public interface IPlanExecutor
    {
        PlanExecutionStatus Execute();
    }
}

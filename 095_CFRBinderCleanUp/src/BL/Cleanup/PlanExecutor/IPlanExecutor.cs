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

        StepConfirmedUnachivableByUser
    }

    public interface IPlanExecutor
    {
        PlanExecutionStatus Execute();
    }
}

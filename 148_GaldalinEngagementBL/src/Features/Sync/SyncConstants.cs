// Status numbers, result codes and flags that 148's sync processes name and that the tree declares nowhere. The
// status sink carries its status as an int (IStatusSink.Status), so the status names are int constants. No number is
// given anywhere in the tree: each takes one that collides with no other, and names that stand for the same state
// (StatusType.InProgress and Status.Working, ...) share its number.
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.Sync
{
    /// <summary>The states a sync reports through its status sink.</summary>
    public static class Status
    {
        public const int Working = 1;
        public const int Finished = 2;
        public const int Stopped = 3;
        public const int PartiallyFailed = 4;
        public const int Warning = 5;
        public const int WarningAck = 6;
        public const int Cancelled = 7;
        public const int Failure = 8;
        public const int Stopping = 9;
        public const int PromptRetry = 10;
        public const int FailureBinderInUse = 11;
        // The states 108's binder archive and package commands report and read.
        public const int ValidationError = 12;
        public const int Conflict = 13;
    }

    /// <summary>The names the binder and package processes give the same states.</summary>
    public static class StatusType
    {
        public const int InProgress = Status.Working;
        public const int Completed = Status.Finished;
        public const int Stopped = Status.Stopped;
        public const int PartiallyFailed = Status.PartiallyFailed;
        public const int Failed = Status.Failure;
        public const int PromptRetry = Status.PromptRetry;
        public const int FailureBinderInUse = Status.FailureBinderInUse;
        public const int ValidationError = Status.ValidationError;
        public const int Conflict = Status.Conflict;
    }

    public static class SyncStatus
    {
        public const int Stopping = Status.Stopping;
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    /// <summary>
    /// The results of a conflicting workpaper (ConflictDocResultInfo.Result, DocResultInfo): the decisions share
    /// Sync.Constants.ConflictResult's numbers; the other outcomes take numbers that collide with none of them.
    /// </summary>
    public static class ConflictDocResult
    {
        public const int Remote = Sync.Constants.ConflictResult.Remote;
        public const int Undecided = Sync.Constants.ConflictResult.Undecided;
        public const int Local = Sync.Constants.ConflictResult.Local;
        public const int LocalDuplicate = 2;
        public const int Sent = 3;
        public const int OnlyFileOnRemote = 4;
        public const int ConflictedFileRoomGreaterOnRemote = 5;
        public const int ConflictedWorkpaperGreaterOnLocal = 6;
    }

    /// <summary>The dbflag bit of a bin row inserted by the sync; a bit Sync.Constants.DocDbFlag leaves free.</summary>
    public static class DBFlag
    {
        public const int Insert = 0x00000002;
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package
{
    /// <summary>The dbflag bit that has the admin database skip validating a binder row; a bit
    /// Sync.Constants.BinderDbFlag leaves free.</summary>
    public static class WmAdminDatabaseFlags
    {
        public const short SkipValidation = 0x0040;
    }

    /// <summary>The share access a received package locks its binder with (others may not write it).</summary>
    public static class AccessType
    {
        public const int Write = (int)ResourceLockAccess.Write;
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    /// <summary>The trial balance state the binder sync asks the trial balance state server for.</summary>
    public static class TrialBalanceState
    {
        public const int Syncing = 1;
    }

    /// <summary>Who asks the trial balance state server for a state.</summary>
    public static class SyncMessagePublisherType
    {
        public const int Sync = 1;
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    /// <summary>The rights_no of a binder staff rights row: the staff member's own rights or the first override.</summary>
    public enum RightOverrideLevel : byte
    {
        Private = 0,
        Override1 = 1
    }

    /// <summary>The rights group of a staff member no rights row names; no rights group has this id.</summary>
    public enum UserRightsGroup : short
    {
        Unknown = 0
    }
}

using System;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary;
using MELRILIX.BackupRestoreUtil.BL.Restore;

namespace MELRILIX.BackupRestoreUtil
{
    /// <summary>
    /// Values are distinct powers of two so several buttons can be combined in one value passed to
    /// SetWizardButtonsDelegate, for example Back | Next = 3.
    /// </summary>
    [Flags()]
    public enum BRWizardButton
    {
        None = 0,
        Back = 1,
        Next = 2,
        Finish = 4,
        DisabledFinish = 8,
        Help = 16,
    }
    /// <summary>
    /// Used as a process exit code, so 0 is success and any nonzero value is a failure.
    /// </summary>
    public enum BackupReturnCode
    {
        Succeeded = 0,
        UnknownError = 1,
        TransactionLogBackupFailedDueToSimpleRecoveryModel = 2,
        TransactionLogBackupFailedDueToMissingFullBackup = 3,
        TransactionLogBackupFailedDueOtherSQLErrors = 4,
    }
    public enum ReturnValue
    {
        Succeeded = 0,
        /// <summary>
        /// Positive, unlike the failure codes, which are all negative, so a caller can test for a
        /// failure with a value below zero.
        /// </summary>
        ValidArguments = 1,

        BackupTypeNotSpecified = -2,
        PathNotSpecified = -3,
        ExecutionFailed = -4,
        TooManyArgumentsSpecified = -5,
        BackupTypeSpecifiedMoreThanOnce = -6,
        PathSpecifiedMoreThanOnce = -7,
        InvalidArgumentSpecified = -8,

        /// <summary>
        /// This code will be returned when the file to be restored is older than the
        /// last full backup for the
        /// 1.database, which is at the original location and it can not be overwritten
        /// 2. You need to start the GUI to select the different full backup
        /// </summary>
        FailedToLocateAPreviousFullBackupFile = -9,
        LastFullBackupFileWasRemovedFromOriginalLocation = -10,

        /// <summary>
        /// Shares the value -9 with FailedToLocateAPreviousFullBackupFile, so a caller that sees -9
        /// cannot tell these two outcomes apart, and converting -9 back to a name yields either
        /// one.
        /// </summary>
        NoFullbackupFoundForTransactionLogBackup = -9,
    }

    /// <summary>
    /// Carries two more members than InternalBackupType, File and DifferentialFile; the shared
    /// members keep the same numbers, so a cast between the two types holds only for values 0 to 3.
    /// </summary>
    public enum ExternalBackupType
    {
        None = 0,
        Full = 1,
        Differencial = 2,
        TransactionLog = 3,
        File = 4,
        DifferentialFile = 5
    }

    public enum LogBackupChainsBuildStatus
    {
        None = 0,
        Succeeded = 1,

        ChainsAreIncompleted = 2,
        InvalidFormatForSelectLogBackFile = 3,
        ProcessAbortedByUser = 4,
        UnknownErrors = 5
    }

    //The recovery model of the current database
    public enum RecoveryModel
    {
        Full = 0,
        Simple = 1,
    }

    /// <summary>
    /// Default value is NotStarted
    /// </summary>
    public enum DatabaseBackupStatus
    {
        NotStarted = 0,
        FullbackupCompleted = 1,
        LogbackupCompleted = 2
    }

    /// <summary>
    /// Default value is None
    /// </summary>
    public enum InternalBackupType
    {
        None = 0,
        Full = 1,
        Differencial = 2,
        TransactionLog = 3
    }

    public delegate void ShowMsgBoxDelegate(IWin32Window topWindow, string strError, string strTitle, System.Windows.Forms.MessageBoxButtons msgBoxButtons, System.Windows.Forms.MessageBoxIcon msgBoxIcon);
    public delegate void InitProgressBarDelegate(int iMax, int iMin, int iStep);
    public delegate void ProgressBarDelegate(int percent);
    public delegate void StepProgressBarDelegate();
    public delegate void DatabaseNameDelegate(String strDBName);
    public delegate void SetLableDelegate(String strText);

    public delegate void SetWizardButtonsDelegate(BRWizardButton flags);

    public enum RequestType
    {
        NextPage = 0,
        Second = 1,
    }
}

namespace MELRILIX.BackupRestoreUtil.BL.Restore
{
    public enum BackupFileStatus
    {
        Unknown = 0,
        CanBeRestored = 1,
        LocatedButCanNotBeRestored = 2,
        NotLocatedButFoundInDatabase = 3,
        /// <summary>
        /// Dummy states mark entries that stand in for a backup file rather than a file located on
        /// disk.
        /// </summary>
        DummyTransactionLog = 4,
        DummyPossibleTransactionLog = 5,
        DummyFull = 6,
        DummyFullMatchedLSNAndNameUnmatchedRecoveryFork = 7,

        // Only for single database restore
        DummySingleDatabaseFull = 8,
        DummySingleDatabaseTransactionLog = 9,
        DummyForkPointIndicator = 10,
        SelectedButMissingDatabases = 11
    }

    public enum BackupSetSearchType
    {
        ImmediatePrevious = 0,
        DisconenctedPrevious = 1,
    }
}

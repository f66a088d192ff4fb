/*
 * Declares three enums for describing damaged binders. BinderProblemType names the kind of
 * problem, and BinderRecordState names the state of one binder record copy. Problem lists detected
 * issues, each with Description text for display.
 */
namespace CFRBinderCleanUp.BL.Entity
{
    using System.ComponentModel;

    public enum BinderProblemType
    {
        Duplicate,
        Intransit
    }

    /// <summary>
    /// NotYetValidated is the state for a record whose checks have not yet run.
    /// </summary>
    public enum BinderRecordState
    {
        HasFullCopy,
        /// <summary>
        /// Even The CfrId is inconsistent with the LfrGuid, there is still correct bin record in the bin table
        /// </summary>
        IsLocalWithBinButWrongCfrId,
        IsLocalButWithoutBin,
        IsNotLocal,
        InTansit,
        NotYetValidated
    }

    /// <summary>
    /// Several values come in pairs, a local one and a general one, such as CfrLfrOutOfSyncLocally
    /// and CfrLfrOutOfSync, matching the local and all-server actions in CleanUpPlanAction.
    /// </summary>
    public enum Problem
    {
        [Description("Bin record is missing")]
        MissingBin,

        [Description("Workpaper records are missing")]
        MissingDocRecords,

        [Description("Binder directory is missing from this server")]
        BinderDirectoryMissingFromThisServer,

        [Description("Wokpapers are missing from this server")]
        WorkpaperFilesMissingFromThisServer,

        [Description("Binder directory is missing from both servers")]
        BinderDirectoryMissingFromBothServers,

        [Description("Wokpapers are missing from both servers")]
        WorkpaperFilesMissingFromBothServers,

        /// <summary>
        /// Its Description is empty, so anything that displays the Description text shows nothing
        /// for this problem.
        /// </summary>
        [Description("")]
        BackupOfMissingWorkpapersMightNotExist,

        [Description("Trial Balance records are missing")]
        MissingTrialBalance,

        [Description("CfrId is inconsistent with LfrGuid ")]
        CfrLfrOutOfSyncLocally,

        [Description("Binder is in In-Transit state")]
        InTransitLocally,

        [Description("CfrId value is inconsistent with LfrGuid value")]
        CfrLfrOutOfSync,

        [Description("Binder is in In-Transit mode")]
        InTransit,

        [Description("Multiple CFRs contain the same binder record")]
        RedundantBinderRecordExists,

        [Description("Multiple binder records found on the same server")]
        MultipleBinderRecordsOnSameServer,

        [Description("Copy of binder found on multiple servers")]
        RedundantCopyExists,

        [Description("The integrity of this copy of the binder is unknown")]
        BinderRecordIntegrityUnknown,

        [Description("Binder is Archived")]
        BinderIsArchived,
    }
}

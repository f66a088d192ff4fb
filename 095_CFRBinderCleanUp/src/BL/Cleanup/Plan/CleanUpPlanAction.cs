/*
 * Lists the cleanup actions a plan step can carry, each with Description text that names the
 * action. Values 1 to 7 are automated repairs on binder records. Values from 101 are user actions
 * or workpaper restores. CleanUpPlanStepExecutor switches on these values to choose what to run.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CFRBinderCleanUp.BL.Cleanup.Plan
{
    public enum CleanUpPlanAction
    {
        /// <summary>
        /// CleanUpPlanStepExecutor treats None as a no-op and leaves the step status unchanged.
        /// </summary>
        [Description("")]
        None = 0,
        /// <summary>
        /// ResetDestCfr and ResetDestCfrLocally run the same call in CleanUpPlanStepExecutor;
        /// UpdateBinderCfrId and its Locally variant do the same.
        /// </summary>
        [Description("Taking binder record out of In-Transit mode on all servers")]
        ResetDestCfr = 1,
        [Description("Making CfrId to be consistent with LfrGuid on all servers")]
        UpdateBinderCfrId = 2,
        [Description("Taking binder record out of In-Transit mode on this server")]
        ResetDestCfrLocally = 3,
        [Description("Making CfrId to be consistent with LfrGuid on this server")]
        UpdateBinderCfrIdLocally = 4,

        [Description("Clearing corresponding redundant binder record on all Office Servers")]
        DeleteBinderRecordOnlyFromRemoteCfr = 5,
        [Description("Deleting redundant binder from CFR")]
        DeleteCopyFromRemoteCfr = 6,
        [Description("Deleting Duplicated binder record on same Server")]
        DeletingDuplicatedBinderRecordsOnSameServer = 7,

        /// <summary>
        /// A step with this action parks its binder until every binder in the batch reaches it;
        /// BatchPlanExecutor uses this value's text for the confirmation checkbox.
        /// </summary>
        [Description("User action required. Validate Binder integrity.")]         
        UserActionTestLfrCfrSync = 101,
        [Description("User action required. Locate a backup of the binder directory and copy it to the target server. ")]  
        UserActionCopyBinderDirectoryFromBackup = 103,
        [Description("Restore workpapers.")]
        CopyWorkpapersFromRemoteServer = 104,
        [Description("User action required. Locate backup of workpapers and copy them to the target server. ")]
        UserActionCopyWorkpapersFromBackup = 105,
        [Description("Restore workpaper directory and workpapers.")]
        CopyWorkpaperDirectoryFromRemoteServer = 106,
        /// <summary>
        /// Replacement workpapers are created only when at least one physical file is found
        /// missing; the step status is never changed by this action.
        /// </summary>
        [Description("")]
        CreateDummyWorkpapers = 107,
        /// <summary>
        /// Like UserActionCopyBinderDirectoryFromBackup, this always pauses the step for the user.
        /// </summary>
        [Description("User action required. Unarchive binder.")]
        UserActionUnarchiveBinder = 108
    }
}

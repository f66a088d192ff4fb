/*
 * Defines each kind of sync operation as a fixed integer code. File-system actions run from 0 to
 * 11 and database actions from 12 to 22. These are followed by a lock/unlock action and two
 * conditional kinds.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
    /// <summary>
    /// Every member states its number, so adding members at the end leaves existing codes
    /// unchanged.
    /// </summary>
    public enum OperationType
    {
        FileDelete = 0,

        FileDeleteDirectory = 1,

        FileGetSize = 2,

        FileGetWriteTime = 3,

        FileMove = 4,

        FileMoveIfExist = 5,

        FileSetAttributes = 6,

        FileTestExclusiveAccess = 7,

        FileTransfer = 8,

        FileZip = 9,

        FileUnZip = 10,

        FileTestUnZip = 11,

        DatabaseAtomic = 12,

        DatabaseCommitWorkpaper = 13,

        DatabaseRollbackWorkpaper = 14,

        DatabaseWorkpaperBackupExists = 15,

        DatabaseInsertOrDeleteKnowledgeCoachBinderOperation = 16,

        DatabaseSyncKnowledgeCoachTitleVersion = 17,

        DatabaseDeleteKnowledgeCoachWorkpaper = 18,

        DatabaseSyncKnowledgeCoachWorkpaper = 19,

        DatabaseSyncKnowledgeCoachContentForBinder = 20,

        DatabaseDeleteTrialBalance = 21,

        DatabaseSyncTrialBalance = 22,

        LockUnlock = 23,

        LogicalIf = 24,

        LogicalIfElse = 25
    }
}

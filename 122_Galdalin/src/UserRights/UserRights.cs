/*
 * Declares the right categories, the right bit values within each category, and an interface for
 * building group rights from stored bytes.
 */
namespace UserRights
{
    public enum FunctionalRightCategory
    {
        Staff = 0,
        FileRoom = 1,
        Client = 2,
        Binder = 3,
        WP = 4,
        Note = 5,
        SignOff = 6,
        KC = 7
    }

    /// <summary>
    /// Values restart at 1 in each category, so 1 means StaffClassCreate, ClientCreate or
    /// KCContentAddRemove depending on the category; a right is identified only by category plus
    /// value, and ToString of a shared value may return any of the names that share it.
    /// </summary>
    public enum FunctionalRights
    {
        /// <summary>
        /// Within a category each right is a distinct power of two, so rights combine with bitwise
        /// OR into one mask, e.g. BinderCreate | BinderDelete gives 1 | 4 = 5, and a single right
        /// is tested with mask &amp; right.
        /// </summary>
        StaffClassCreate = 1,
        StaffClassModify = 2,
        StaffClassDelete = 4,
        StaffClassAdd = 8,
        StaffMemberCreate = 16,
        StaffMemberModify = 32,
        StaffMemberDelete = 64,
        StaffMemberAdd = 128,
        StaffCFRCreate = 256,

        FileRoomLFRBackup = 1,
        FileRoomLFRRestore = 2,
        FileRoomLFRSharing = 4,

        ClientCreate = 1,
        ClientModify = 2,
        ClientDelete = 4,

        BinderCreate = 1,
        BinderModify = 2,
        BinderDelete = 4,
        BinderRollForward = 8,
        BinderFinalize = 16,
        BinderUnfinalize = 32,
        BinderTemplateCreate = 64,
        BinderSynchronize = 128,
        BinderPackage = 256,
        BinderReceivePackage = 512,
        BinderBackup = 1024,
        BinderRestore = 2048,
        BinderOverrideDCD = 4096,
        BinderOverrideBRP = 8192,
        BinderPDF = 16384,

        /// <summary>
        /// The WP values skip 2 and 512, so those bits have no named right in this category.
        /// </summary>
        WPCreate = 1,
        WPDelete = 4,
        WPChangeStatus = 8,
        WPExportTB = 16,
        WPSetRFOptions = 32,
        WPEmptyTrash = 64,
        WPLock = 128,
        WPPublish = 256,
        WPCreateTemplate = 1024,
        WPPrint = 2048,
        WPTabCreate = 4096,
        WPTabModify = 8192,
        WPTabDelete = 16384,
        WPAssign = 32768,
        WPCreateTBTemplate = 65536,
        WPCreateTB = 131072,
        WPMove = 262144,
        WPUnlock = 524288,
        WPFreeze = 1048576,
        WPUnfreeze = 2097152,
        WPEmptyAllWPsInTrash = 4194304,
        WPDeleteAfterDCD = 8388608,
        WPKTAcceptRejectChange = 16777216,
        WPKTKeepAnswerComment = 33554432,

        NoteCreate = 1,
        NoteDelete = 2,
        NotePrint = 4,
        NoteClearOther = 8,
        NoteClear = 16,
        NoteDeleteOwn = 32,
        NoteDeleteClearedOthers = 64,
        NoteDeleteUnclearedOthers = 128,
        NoteKCDiagDelete = 256,

        SignOffPreparer = 1,
        SignOffReviewer = 2,
        ChangePassword = 4,
        AdjustWPSignoffDates = 8,

        KCContentAddRemove = 1,
        KCContentRelease = 2,
        KCContentInsert = 4,
        KCKeepPSSignoff = 8,
        KCAcceptRejectContent = 16,
        KCOverrideResponses = 32,
        KCDeleteUPSSignoff = 64
    }

    public interface IRightsBuilder
    {
        /// <summary>
        /// Receives a group id and a byte array and returns that group's GroupRights.
        /// </summary>
        GroupRights BuildGroupRights(int groupId, byte[] fromBytes);
    }
}

/*
 * Bit values for functional rights, grouped by FunctionalRightCategory. Each group numbers its own
 * bits from 1 << 0, so a single integer belongs to several names: StaffClassCreate,
 * FileRoomLFRBackup, ClientCreate, BinderCreate, WPCreate, NoteCreate, SignOffPreparer and
 * KCContentAddRemove all equal 1. A value therefore identifies a right only together with its
 * category, and turning a value back into a name cannot tell the groups apart.
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public enum FunctionalRights
    {
        /// <summary>
        /// Staff rights use bits 0 to 8, ending with StaffCFRCreate = 1 &lt;&lt; 8 = 256.
        /// </summary>
        StaffClassCreate = 1 << 0,
        StaffClassModify = 1 << 1,
        StaffClassDelete = 1 << 2,
        StaffClassAdd = 1 << 3,

        StaffMemberCreate = 1 << 4,
        StaffMemberModify = 1 << 5,
        StaffMemberDelete = 1 << 6,
        StaffMemberAdd = 1 << 7,

        StaffCFRCreate = 1 << 8,

        FileRoomLFRBackup = 1 << 0,
        FileRoomLFRRestore = 1 << 1,
        FileRoomLFRSharing = 1 << 2,

        ClientCreate = 1 << 0,
        ClientModify = 1 << 1,
        ClientDelete = 1 << 2,
        ClientCannotAddToCfr = 1 << 3,

        /// <summary>
        /// Binder rights run up to BinderCannotUseEO = 1 &lt;&lt; 0x10 = 65536; hex shifts such as
        /// 0xA equal decimal 10.
        /// </summary>
        BinderCreate = 1 << 0,
        BinderModify = 1 << 1,
        BinderDelete = 1 << 2,
        BinderRollForward = 1 << 3,
        BinderFinalize = 1 << 4,
        BinderUnfinalize = 1 << 5,
        BinderTemplateCreate = 1 << 6,
        BinderSynchronize = 1 << 7,
        BinderPackage = 1 << 8,
        BinderReceivePackage = 1 << 9,
        BinderBackup = 1 << 0xA,
        BinderRestore = 1 << 0xB,
        BinderOverrideDCD = 1 << 0xC,
        BinderOverrideBRP = 1 << 0xD,
        BinderPDF = 1 << 0xE,
        BinderAssignUnassignStaff = 1 << 0xF,
        BinderCannotUseEO = 1 << 0x10,

        /// <summary>
        /// WP rights skip bits 1 and 9, so WPDelete is 4 and WPCreateTemplate is 1 &lt;&lt; 10 =
        /// 1024; the largest, WPKTKeepAnswerComment, is 1 &lt;&lt; 25 = 33554432, still within int.
        /// </summary>
        WPCreate = 1 << 0,
        WPDelete = 1 << 2,
        WPChangeStatus = 1 << 3,
        WPExportTB = 1 << 4,
        WPSetRFOptions = 1 << 5,
        WPEmptyTrash = 1 << 6,
        WPLock = 1 << 7,
        WPPublish = 1 << 8,
        WPCreateTemplate = 1 << 0xA,
        WPPrint = 1 << 0xB,
        WPTabCreate = 1 << 0xC,
        WPTabModify = 1 << 0xD,
        WPTabDelete = 1 << 0xE,
        WPAssign = 1 << 0xF,
        WPCreateTBTemplate = 1 << 0x10,
        WPCreateTB = 1 << 0x11,
        WPMove = 1 << 0x12,
        WPUnlock = 1 << 0x13,
        WPFreeze = 1 << 20,
        WPUnfreeze = 1 << 0x15,
        WPEmptyAllWPsInTrash = 1 << 0x16,
        WPDeleteAfterDCD = 1 << 0x17,
        WPKTAcceptRejectChange = 1 << 0x18,
        WPKTKeepAnswerComment = 1 << 0x19,

        NoteCreate = 1 << 0,
        NoteDelete = 1 << 1,
        NotePrint = 1 << 2,
        NoteClearOther = 1 << 3,
        NoteClear = 1 << 4,
        NoteDeleteOwn = 1 << 5,
        NoteDeleteClearedOthers = 1 << 6,
        NoteDeleteUnclearedOthers = 1 << 7,
        NoteKCDiagDelete = 1 << 8,

        SignOffPreparer = 1 << 0,
        SignOffReviewer = 1 << 1,

        /// <summary>
        /// These continue the shift sequence after SignOffReviewer, with values 4 and 8.
        /// </summary>
        ChangePassword = 1 << 2,
        AdjustWPSignoffDates = 1 << 3,

        KCContentAddRemove = 1 << 0,
        KCContentRelease = 1 << 1,
        KCContentInsert = 1 << 2,
        KCKeepPSSignoff = 1 << 3,
        KCAcceptRejectContent = 1 << 4,
        KCOverrideResponses = 1 << 5,
        KCDeleteUPSSignoff = 1 << 6,

        // Aliases by which 136's trial balance API names the WP rights.
        CreateTB = WPCreateTB,
        /// <summary>
        /// Each alias shares its WP value; for example, Lock equals WPLock = 1 &lt;&lt; 7 = 128.
        /// </summary>
        CreateTBTemplate = WPCreateTBTemplate,
        ExportTB = WPExportTB,
        Assign = WPAssign,
        Delete = WPDelete,
        DeleteAfterDCD = WPDeleteAfterDCD,
        Freeze = WPFreeze,
        Unfreeze = WPUnfreeze,
        Lock = WPLock,
        Unlock = WPUnlock,
        Move = WPMove,
        Print = WPPrint,
        ChangeStatus = WPChangeStatus
    }
}

// Enums and constants that 148's handlers and sync classes name and that the tree declares nowhere. Where a member's
// number is not given anywhere, it takes one that collides with no other (said at each); names used only through
// ToString() keep their names, which are what is stored.
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    /// <summary>The access AddWorkpapers locks the target binder with (handed to ResourceLock as its access).</summary>
    public enum AccessMode
    {
        // An exclusive lock asks for every access (ResourceLockAccess.All).
        Exclusive = ResourceLockAccess.All
    }

    /// <summary>The lock values AddWorkpapers hands to ResourceLock as its share access. The tree gives no numbers:
    /// None shares nothing (0); AddWorkpaper takes 1, colliding with no other.</summary>
    public enum sqlCommonLockTimeouts
    {
        sqlCommonLockTimeoutNone = 0,
        sqlCommonLockTimeoutAddWorkpaper = 1
    }
}

namespace Galdalin.Engagement.BL.Features.Binder
{
    /// <summary>The access and share access UpdateBinderRequestHandler locks a binder with. The tree gives no
    /// numbers: these are the ResourceLockAccess bits of what each does (create writes, update changes properties).</summary>
    public enum ProcessGuid
    {
        Create = ResourceLockAccess.Write,
        Update = ResourceLockAccess.Property
    }
}

namespace Galdalin.Engagement.BL.Features.WorkpaperDelete
{
    /// <summary>The access DeleteWorkpaperRequestHandler locks a workpaper with (a delete writes it).</summary>
    public enum TransactionType
    {
        Delete = ResourceLockAccess.Write
    }

    /// <summary>The share access DeleteWorkpaperRequestHandler locks a workpaper with (others may still read it).</summary>
    public enum WorkpaperLockType
    {
        Changed = ResourceLockAccess.Read
    }
}

namespace Galdalin.Engagement.BL.Entities.Enums
{
    /// <summary>Flags of the dbflag column of a bin record. ModifiedSinceLoaded takes 2: bit 1 (1) already marks a
    /// record emptied from the trash (WorkpaperEntity.IsEmptiedFromTrash).</summary>
    [Flags]
    public enum EntityObjectFlags
    {
        ModifiedSinceLoaded = 2
    }
}

namespace Galdalin.Engagement.BL.Features.Binder.Workpaper
{
    /// <summary>Transaction types of the workpaper history. The tree gives no number: 1 collides with no other.</summary>
    public enum WorkpaperHistoryTransactionType
    {
        UpdateRollForwardSettings = 1
    }
}

namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    public static class StaffRightsGroupAttributes
    {
        /// <summary>The built-in staff rights groups. The tree gives no number: the administrators group takes 1.</summary>
        public enum StaffRightsGroup : short
        {
            Administrator = 1
        }
    }
}

namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>The codes PermKeyLicenseUpdate returns, numbered as the PermKeyReturnCode cases its caller (101)
    /// reads them as: Success, NotMainOfficeServer, BypassUnlocked, NoPermKeysFound.</summary>
    public enum PermKeyLicenseUpdateCustomException
    {
        NoExceptionOccurred = 0,
        NotMainServer = 101,
        ManualCopyPermKeyFile = 102,
        NoPermKeyFound = 103
    }
}

namespace Galdalin.Engagement.BL.Features.Staff
{
    /// <summary>Phone types of a staff member's phone rows (phonetypeid). The tree gives no numbers: Work is 1 and
    /// the cell phone 2, colliding with no other.</summary>
    public enum StaffPhoneType : short
    {
        Work = 1,
        CellPhone = 2
    }

    public enum PhoneTypeConstants
    {
        Work = StaffPhoneType.Work
    }
}

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    /// <summary>The knowledge-coach document properties a rolled-forward workpaper is marked with (their names, through
    /// ToString, are the property names; 014 and 036 read "UseRFSetting", "keepResponses", ... by these names).</summary>
    public enum RollForwardKnwledgeCoachOptions
    {
        CDP_BinderID,
        UseRFSetting,
        ContainKCwithUpdateTemplateOption,
        keepResponses,
        ResetResponses,
        mergePriorRowCustomization,
        KeepAuditProgram,
        KeepCustomProgram,
        KeepMordifications
    }

    /// <summary>The bits of a knowledge-coach workpaper's RollForwardSettings. The tree gives no numbers: one bit
    /// each, in the order the roll-forward handler tests them.</summary>
    [Flags]
    public enum RFSettings
    {
        IsUpdateTemplate = 1,
        ContainsRowColumnCustomization = 2,
        KeepResponses = 4,
        ResetResponses = 8,
        KeepRowColumnCustomization = 16,
        RollAuditProgram = 32,
        RollCustomProgram = 64,
        RollModifiedSections = 128
    }
}

namespace Melrilix.Portal.UI.SDKCore.Common
{
    using Melrilix.Portal.UI.SDKCore.Permission;

    /// <summary>
    /// The permission module codes the batch publish view checks, joined to the permission codes of the
    /// Permission enums: Manage Portal is the firm administration's portal management; overwriting is the
    /// overwrite-duplicate-files permission of the firm's own (internal user) area, of the portal's client area
    /// (the client administrator's area, file area "C") and of the portal's collaboration area (external users).
    /// </summary>
    internal enum SecurityModule
    {
        ManagePortal = FirmAdministration_New.PortalManagement,
        OverwriteFilesintheInternalUserArea = FirmCollaborationArea_New.OverwriteDuplicateFiles,
        OverwriteFilesintheClientAdministratorArea = PortalClientArea_New.OverwriteDuplicateFiles,
        OverwriteFilesintheExternalUserArea = PortalCollaborationArea_New.OverwriteDuplicateFiles
    }
}

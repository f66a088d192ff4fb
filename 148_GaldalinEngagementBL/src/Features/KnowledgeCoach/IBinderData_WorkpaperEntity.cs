/*
 * Read-only properties of a Knowledge Coach binder workpaper record: identifying guids, settings,
 * state flags, version and info strings. There are getters only, so callers cannot change the
 * record through this interface.
 */
using System;

namespace Galdalin.Engagement.BL.Features.KnowledgeCoach
{
    public interface IBinderData_WorkpaperEntity
    {
        Guid KCWorkpaperGuid { get; }
        Guid KCBinderGuid { get; }
        Guid WorkpaperGuid { get; }
        Guid TitleVersionID { get; }
        short AssociationTypeID { get; }
        string AssociationName { get; }
        string WorkpaperDefinitionID { get; }
        /// <summary>
        /// Single-character flags, stored as char rather than bool or enum.
        /// </summary>
        char NotificationDataChangeFlg { get; }
        char WorkpaperState { get; }
        int RollForwardSettings { get; }
        int CopyPasteSettings { get; }
        int UpdateWorkpaperSettings { get; }
        DateTime LastUpdatedDtTm { get; }
        int Version { get; }
        float SyncLastUpdated { get; }
        string WorkpaperReferencesInfo { get; }
        string WorkpaperDiagnosticsInfo { get; }
        string WorkpaperOtherInfo { get; }
    }
}

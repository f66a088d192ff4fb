/*
 * Defines a store for binder and workpaper data, keyed mostly by nullable binder and workpaper
 * GUIDs. Workpaper content goes in and comes out as XElement trees. Callers save, read, copy and
 * delete whole binders or single workpapers, change one workpaper attribute per call, and ask for
 * connection strings and database versions. A last group of members switches to string identifiers
 * to map binder, staff and local database ids and to read sync timestamps as doubles.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IPersistentBinderDataStore
    {
        /// <summary>
        /// Binder keys here are Nullable&lt;Guid&gt;; the contract leaves the meaning of a null key
        /// to the implementation.
        /// </summary>
        void SaveBinderData(Nullable<Guid> binderGuid);
        void DeleteBinderData(Nullable<Guid> binderGuid);
        /// <summary>
        /// wpHasCERights goes with this write and with each single-setting update below, so the
        /// flag is decided per call; UpdatePrimaryTitleID and the binder-level calls take no such
        /// flag.
        /// </summary>
        void SaveWorkpaperData(Nullable<Guid> binderGuid, XElement workpaperData, bool wpHasCERights);
        void DeleteWorkpaperData(Nullable<Guid> binderGuid, Nullable<Guid> workpaperGuid);
        XElement GetBinderData(Nullable<Guid>binderGuid);
        string GetWorkpaperOtherInformation(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid);
        XElement GetWorkpaperData(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid);
        string GetWorkpaperDiagnosticsInfo(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid);
        List<string> GetTitlesForBinder(Nullable<Guid> binderGuid);
        void CopyBinder(Nullable<Guid> sourceBinderGuid, Nullable<Guid> targetBinderGuid);
        BaseWorkpaperDefinitionList GetWorkpapersForBinder(Nullable<Guid> binderGuid);
        /// <summary>
        /// The second overload adds a dataSource string and a bIsCFR flag that the first overload
        /// does not pass.
        /// </summary>
        BaseWorkpaperDefinitionList GetWorkpapersForBinder(string dataSource,Nullable<Guid> binderGuid, bool bIsCFR);
        List<Guid> GetWorkpaperInstanceIDsForBinder(Nullable<Guid> binderGuid);
        BaseKeyValuePairList GetWorkpaperTitleIDsForBinder(Nullable<Guid> binderGuid);
        BaseWorkpaperDefinition GetWorkpaper(Nullable<Guid> binderGuid, Nullable<Guid>workPaperGuid);
        string GetKCWorkpaperGuid(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid);
        /// <summary>
        /// Unlike the binder ids, both workpaper ids are plain Guid, and the caller supplies the
        /// target's association name, container id and content-type info.
        /// </summary>
        void CopyWorkpaperData(Nullable<Guid> sourceBinderId, Nullable<Guid> targertBinderId, Guid sourceWorkpaperId,
            Guid targetWorkpaperId, string targetworkpaperAssociationName, string targetWorkpaperContainerCharID,
            string targetWorkpaperContentTypeInfo, bool isIndependentWorkpaper);
        /// <summary>
        /// Each Update member writes one attribute of one workpaper instance, so changing several
        /// attributes takes several calls.
        /// </summary>
        void UpdateRFSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int rfSettings, bool wpHasCERights);
        void UpdateCopyPasteSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int copyPasteSettings, bool wpHasCERights);
        void UpdateWorkpaperSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int updateWorkpaperSettings, bool wpHasCERights);
        void UpdateWorkpaperState(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, WorkpaperState rfState, bool wpHasCERights);
        /// <summary>
        /// The notification flag is a single char, not a bool or an enum.
        /// </summary>
        void UpdateNotificationDataChange(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, char notificationDataChangeFlag, bool wpHasCERights);
        void UpdateWorkpaperTitleID(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, string titleID, bool wpHasCERights);
        void UpdateWorkpaperReferenceInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpReferenceInfo, bool wpHasCERights);
        void UpdateWorkpaperDiagnosticsInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpDiagnosticsInfo, bool wpHasCERights);
        void UpdateWorkpaperAssociationInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpAssociationInfo, bool wpHasCERights);
        void UpdateWorkpaperOtherInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpOtherInfo, bool wpHasCERights);
        void UpdateWorkpaperReferenceTag(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string referenceTag, bool wpHasCERights);
        void UpdatePrimaryTitleID(Nullable<Guid> binderGuid, string primaryTitleID);
        Boolean IsWorkpaperExists(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID);
        Boolean IsRollforwardBinder(Nullable<Guid> binderId);
        /// <summary>
        /// Gives its result through the out parameter rather than a return value.
        /// </summary>
        void GetBinderInfo(Nullable<Guid> binderGuid, out string primaryTitleID);
        List<IDatabaseVersion> GetKCAdminAndBinDatabaseVersions();
        string GetConnectionString(string sMachineName, string sDatabaseName);
        string GetAdminConnectionString();
        string GetBinDatabaseConnectionString(Nullable<Guid> binderGuid);
        string GetBinderDataInFile(Nullable<Guid> binderGuid);
        bool IsDuplicateWorkpaperExists(Nullable<Guid> binderGuid);
        void RepairRisk(Nullable<Guid> binderGuid);
        /// <summary>
        /// The data to delete comes as three separate XElement lists: collections, objects and
        /// properties.
        /// </summary>
        void DeleteData(Nullable<Guid> binderGuid, List<XElement> collections, List<XElement> objects, List<XElement> properties);
        void CopyPasteUpdateContentObjectName(Nullable<Guid> srcBinderGuid, Nullable<Guid> targetBinderGuid, Nullable<Guid> srcWPInstanceID,
            Nullable<Guid>targetWPInstanceID, string targetContainerCharID);

        /// <summary>
        /// GetKCBinderGuidFromWMGuid takes Guid? keys but returns a string, like the string-keyed
        /// mapping members after it.
        /// </summary>
        string GetKCBinderGuidFromWMGuid(Guid? wmBinderGuid, Guid? staffGuid);
        string GetWMBinForWMBinder(string wmBinderGuid);
        string GetLfrGuidForStaffGuid(string wmStaffGuid);
        string GetKCBinderGuidFromBinderGuid(string wmBinderGuid, string localBinDBName, string lfrGuid);
        void DeleteWorkpaperDataFromOtherTables(Nullable<Guid> binderGuid, Nullable<Guid> workpaperGuid);
        /// <summary>
        /// Times come back as double; the binder-wide form returns one per string key.
        /// </summary>
        Dictionary<string, double> GetSyncLastUpdatedDtTmForBinder(string binderGuid);
        Double GetSyncLastUpdatedDtTimeForWorkpaper(string binderGuid, string workpaperGuid);
        /// <summary>
        /// Rollforward settings are addressed by binder, reference tag, title version and
        /// association name, not by workpaper instance id, and the update returns an int.
        /// </summary>
        int UpdateRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName, int rfSettings);
        int GetRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName);

    }
}

// Test double: every member of IPersistentBinderDataStore throws until a test overrides it.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.SharedServices.Tests
{
    public class PersistentStoreBase : IPersistentBinderDataStore
    {
        public virtual void SaveBinderData(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual void DeleteBinderData(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual void SaveWorkpaperData(Nullable<Guid> binderGuid, XElement workpaperData, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void DeleteWorkpaperData(Nullable<Guid> binderGuid, Nullable<Guid> workpaperGuid) { throw new NotImplementedException(); }
        public virtual XElement GetBinderData(Nullable<Guid>binderGuid) { throw new NotImplementedException(); }
        public virtual string GetWorkpaperOtherInformation(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid) { throw new NotImplementedException(); }
        public virtual XElement GetWorkpaperData(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid) { throw new NotImplementedException(); }
        public virtual string GetWorkpaperDiagnosticsInfo(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid) { throw new NotImplementedException(); }
        public virtual List<string> GetTitlesForBinder(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual void CopyBinder(Nullable<Guid> sourceBinderGuid, Nullable<Guid> targetBinderGuid) { throw new NotImplementedException(); }
        public virtual BaseWorkpaperDefinitionList GetWorkpapersForBinder(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual BaseWorkpaperDefinitionList GetWorkpapersForBinder(string dataSource,Nullable<Guid> binderGuid, bool bIsCFR) { throw new NotImplementedException(); }
        public virtual List<Guid> GetWorkpaperInstanceIDsForBinder(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual BaseKeyValuePairList GetWorkpaperTitleIDsForBinder(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual BaseWorkpaperDefinition GetWorkpaper(Nullable<Guid> binderGuid, Nullable<Guid>workPaperGuid) { throw new NotImplementedException(); }
        public virtual string GetKCWorkpaperGuid(Nullable<Guid> binderGuid, Nullable<Guid> workPaperGuid) { throw new NotImplementedException(); }
        public virtual void CopyWorkpaperData(Nullable<Guid> sourceBinderId, Nullable<Guid> targertBinderId, Guid sourceWorkpaperId, Guid targetWorkpaperId, string targetworkpaperAssociationName, string targetWorkpaperContainerCharID, string targetWorkpaperContentTypeInfo, bool isIndependentWorkpaper) { throw new NotImplementedException(); }
        public virtual void UpdateRFSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int rfSettings, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateCopyPasteSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int copyPasteSettings, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperSettings(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, int updateWorkpaperSettings, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperState(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, WorkpaperState rfState, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateNotificationDataChange(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, char notificationDataChangeFlag, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperTitleID(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceId, string titleID, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperReferenceInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpReferenceInfo, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperDiagnosticsInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpDiagnosticsInfo, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperAssociationInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpAssociationInfo, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperOtherInfo(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string wpOtherInfo, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdateWorkpaperReferenceTag(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID, string referenceTag, bool wpHasCERights) { throw new NotImplementedException(); }
        public virtual void UpdatePrimaryTitleID(Nullable<Guid> binderGuid, string primaryTitleID) { throw new NotImplementedException(); }
        public virtual Boolean IsWorkpaperExists(Nullable<Guid> binderGuid, Nullable<Guid> wpInstanceID) { throw new NotImplementedException(); }
        public virtual Boolean IsRollforwardBinder(Nullable<Guid> binderId) { throw new NotImplementedException(); }
        public virtual void GetBinderInfo(Nullable<Guid> binderGuid, out string primaryTitleID) { throw new NotImplementedException(); }
        public virtual List<IDatabaseVersion> GetKCAdminAndBinDatabaseVersions() { throw new NotImplementedException(); }
        public virtual string GetConnectionString(string sMachineName, string sDatabaseName) { throw new NotImplementedException(); }
        public virtual string GetAdminConnectionString() { throw new NotImplementedException(); }
        public virtual string GetBinDatabaseConnectionString(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual string GetBinderDataInFile(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual bool IsDuplicateWorkpaperExists(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual void RepairRisk(Nullable<Guid> binderGuid) { throw new NotImplementedException(); }
        public virtual void DeleteData(Nullable<Guid> binderGuid, List<XElement> collections, List<XElement> objects, List<XElement> properties) { throw new NotImplementedException(); }
        public virtual void CopyPasteUpdateContentObjectName(Nullable<Guid> srcBinderGuid, Nullable<Guid> targetBinderGuid, Nullable<Guid> srcWPInstanceID, Nullable<Guid>targetWPInstanceID, string targetContainerCharID) { throw new NotImplementedException(); }
        public virtual string GetKCBinderGuidFromWMGuid(Guid? wmBinderGuid, Guid? staffGuid) { throw new NotImplementedException(); }
        public virtual string GetWMBinForWMBinder(string wmBinderGuid) { throw new NotImplementedException(); }
        public virtual string GetLfrGuidForStaffGuid(string wmStaffGuid) { throw new NotImplementedException(); }
        public virtual string GetKCBinderGuidFromBinderGuid(string wmBinderGuid, string localBinDBName, string lfrGuid) { throw new NotImplementedException(); }
        public virtual void DeleteWorkpaperDataFromOtherTables(Nullable<Guid> binderGuid, Nullable<Guid> workpaperGuid) { throw new NotImplementedException(); }
        public virtual Dictionary<string, double> GetSyncLastUpdatedDtTmForBinder(string binderGuid) { throw new NotImplementedException(); }
        public virtual Double GetSyncLastUpdatedDtTimeForWorkpaper(string binderGuid, string workpaperGuid) { throw new NotImplementedException(); }
        public virtual int UpdateRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName, int rfSettings) { throw new NotImplementedException(); }
        public virtual int GetRollforwardSettings(string binderGuid, string referenceTag, string titleVersionID, string associationName) { throw new NotImplementedException(); }
    }
}

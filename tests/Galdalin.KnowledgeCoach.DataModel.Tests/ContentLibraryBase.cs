// Test double: every member of IContentLibrary throws until a test overrides it.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TestSupport
{
    /// <summary>
    /// Every member is virtual, so a test subclass overrides only what its code path calls. Any
    /// other call throws NotImplementedException, which shows at once that the code under test
    /// depends on a member the test did not expect. Overloads are separate methods: overriding one
    /// leaves the others throwing.
    /// </summary>
    public class ContentLibraryBase : IContentLibrary
    {
        public virtual BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string titleVersionID) { throw new NotImplementedException(); }
        public virtual BaseWorkpaperDefinitionList GetWorkpaperDefinations(string titleVersionID, bool includeSkeleton, bool includeFormatting) { throw new NotImplementedException(); }
        public virtual WorkpaperDefination GetWorkpaperDefination(string workpaperDefinitionID, string titleVersionID, bool includeSkeleton, bool includeFormatting) { throw new NotImplementedException(); }
        /// <summary>
        /// This ref overload fills the caller's definition in place. Overriding the returning
        /// overload above does not cover calls to this one.
        /// </summary>
        public virtual void GetWorkpaperDefination(string workpaperDefinitionID, string titleVersionID, ref WorkpaperDefination wpDefinition, bool includeSkeleton, bool includeFormatting) { throw new NotImplementedException(); }
        public virtual BaseWorkpaperDefinition GetShortWorkpaperDefination(string workPaperReferenceTag, string titleVersionID) { throw new NotImplementedException(); }
        public virtual List<BaseTitleVersionData> GetTitleVersions() { throw new NotImplementedException(); }
        public virtual string GetLatestTitleVersionID(string currentTitleVersionID, string wpRefTag) { throw new NotImplementedException(); }
        public virtual string GetLatestTitleVersionIDForRF(string currentTitleVersionID, string wpRefTag) { throw new NotImplementedException(); }
        public virtual BaseTitleVersionData GetTitleVersion(string titleID) { throw new NotImplementedException(); }
        /// <summary>
        /// The readFromCache overload is distinct from GetTitleVersion(string). Override the one
        /// the code under test actually calls.
        /// </summary>
        public virtual BaseTitleVersionData GetTitleVersion(string titleVersionID, bool readFromCache) { throw new NotImplementedException(); }
        public virtual BaseTitleVersionData GetUnknownTitleVersion(string titleID) { throw new NotImplementedException(); }
        public virtual BaseTitleVersionDataWithLatestTitles GetTitleVersionWithLatestTitles(string titleVersionID) { throw new NotImplementedException(); }
        /// <summary>
        /// The void members also throw, so even a call whose result is ignored must be overridden.
        /// </summary>
        public virtual void ReleaseTitle(string titleVersionID) { throw new NotImplementedException(); }
        public virtual void UnReleaseTitle(string titleVersionID) { throw new NotImplementedException(); }
        public virtual List<IAuditArea> GetAuditAreaList(string industryID) { throw new NotImplementedException(); }
        public virtual Tip GetTipByRefTag(string tipSource, string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetListManagerXML(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetObjectModelTypeXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetRulesTemplateXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetDataReferenceObjectModelXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetUserDataObjectModelXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetFlowRuleModelXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetOtherInfoXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetRollforwardMapXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetValueKeyMapXMLFile(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetExtensionDLLFile(string titleVersionID, string sFileName, string sBaseExtensionFileName) { throw new NotImplementedException(); }
        public virtual string GetProgramStepControlFile(string titleVersionID, string sFileName) { throw new NotImplementedException(); }
        public virtual string GetRiskControlFile(string titleVersionID, string sFileName) { throw new NotImplementedException(); }
        public virtual string GetTipControlFile(string titleVersionID, string sFileName) { throw new NotImplementedException(); }
        public virtual string GetDiagnosticControlFile(string titleVersionID, string sFileName) { throw new NotImplementedException(); }
        public virtual string GetTitleHelpFile(string binderID, string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetKCDatabaseVersion() { throw new NotImplementedException(); }
        /// <summary>
        /// SetupRequiredCaching throws too, so code that sets up caching before reading content
        /// needs this overridden first.
        /// </summary>
        public virtual void SetupRequiredCaching(string titleVersionID, CachedContentStorage contentStorage) { throw new NotImplementedException(); }
        public virtual Dictionary<string, BaseData> GetArmList(string titleVersionID) { throw new NotImplementedException(); }
        public virtual Dictionary<string, BaseData> GetParagrphList(string titleVersionID) { throw new NotImplementedException(); }
        public virtual DataList GetCustomProgramStepList(string titleVersionID) { throw new NotImplementedException(); }
        /// <summary>
        /// The overload taking inString must be overridden separately from the one-argument list
        /// above.
        /// </summary>
        public virtual DataList GetCustomProgramStepList(string titleVersionID, string inString) { throw new NotImplementedException(); }
        public virtual List<string> GetCustomProgramStepIDs(string titleVersionID) { throw new NotImplementedException(); }
        public virtual string GetOpenXMLFormattingFromStyleTemplate(string titleVersionID, string openXMLKey) { throw new NotImplementedException(); }
        /// <summary>
        /// This overload takes a data source name before the title version ID. A call with two
        /// strings binds here, not to the one-argument version.
        /// </summary>
        public virtual BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string strDataSourceName, string titleVersionID) { throw new NotImplementedException(); }
        public virtual void UpdateTableTemplateInformation(string titleVersionID, string elementID, string metaDataTemplateXML) { throw new NotImplementedException(); }
        public virtual void UpdateTableDefinitionInformation(string titleVersionID, string elementID, string metaDataOverrideXML) { throw new NotImplementedException(); }
        public virtual void ReleaseFromDeletedTitleList(string titleVersionID) { throw new NotImplementedException(); }
        public virtual bool DoesExtensionNeedUpgrade(string titleVersionID, DateTime extensionCreatedDate) { throw new NotImplementedException(); }
    }
}

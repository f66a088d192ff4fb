/*
 * Declares what a content library offers, and most members take a title version ID string. Callers
 * get workpaper definitions in short or full form, title version records, audit areas, tips, and
 * per-title XML or file payloads returned as strings. They can also release or unrelease a title
 * version and update table template or definition XML. Many members come as overload pairs that
 * differ only in extra flags or an extra leading name argument.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IContentLibrary
    {
        // Workpaper Definitions
        BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string titleVersionID);
        /// <summary>
        /// Full counterpart of GetShortWorkpaperDefinations: the two booleans choose whether
        /// skeleton and formatting data are requested for the definitions.
        /// </summary>
        BaseWorkpaperDefinitionList GetWorkpaperDefinations(string titleVersionID, bool includeSkeleton, bool includeFormatting);
        WorkpaperDefination GetWorkpaperDefination(string workpaperDefinitionID, string titleVersionID, bool includeSkeleton, bool includeFormatting);
        /// <summary>
        /// This overload fills a definition the caller supplies instead of returning one. Because
        /// the argument is passed by ref, the implementation may also replace the caller's
        /// reference outright.
        /// </summary>
        void GetWorkpaperDefination(string workpaperDefinitionID, string titleVersionID, ref WorkpaperDefination wpDefinition, bool includeSkeleton, bool includeFormatting);
        /// <summary>
        /// Finds one short definition by workpaper reference tag rather than by definition ID.
        /// </summary>
        BaseWorkpaperDefinition GetShortWorkpaperDefination(string workPaperReferenceTag, string titleVersionID);

        // Title Version Data
        List<BaseTitleVersionData> GetTitleVersions();
        /// <summary>
        /// Both methods take the current title version and a workpaper reference tag and return a
        /// version ID string. The ForRF variant has the same signature, so the caller must pick the
        /// one that matches its path.
        /// </summary>
        string GetLatestTitleVersionID(string currentTitleVersionID, string wpRefTag);
        string GetLatestTitleVersionIDForRF(string currentTitleVersionID, string wpRefTag);
        BaseTitleVersionData GetTitleVersion(string titleID);
        /// <summary>
        /// Adds a readFromCache flag that the single-argument overload lacks. Note that the
        /// single-argument overload names its parameter titleID, not titleVersionID.
        /// </summary>
        BaseTitleVersionData GetTitleVersion(string titleVersionID, bool readFromCache);
        BaseTitleVersionData GetUnknownTitleVersion(string titleID);
        BaseTitleVersionDataWithLatestTitles GetTitleVersionWithLatestTitles(string titleVersionID);
        /// <summary>
        /// ReleaseTitle and UnReleaseTitle act on the same title version ID and return nothing, so
        /// any failure can only surface as an exception.
        /// </summary>
        void ReleaseTitle(string titleVersionID);
        void UnReleaseTitle(string titleVersionID);

        // Audit Areas
        List<IAuditArea> GetAuditAreaList(string industryID);

        // Tips
        Tip GetTipByRefTag(string tipSource, string titleVersionID);

        // All Titles
        string GetListManagerXML(string titleVersionID);
        string GetObjectModelTypeXMLFile(string titleVersionID);
        string GetRulesTemplateXMLFile(string titleVersionID);
        string GetDataReferenceObjectModelXMLFile(string titleVersionID);
        string GetUserDataObjectModelXMLFile(string titleVersionID);
        string GetFlowRuleModelXMLFile(string titleVersionID);
        string GetOtherInfoXMLFile(string titleVersionID);
        string GetRollforwardMapXMLFile(string titleVersionID);
        string GetValueKeyMapXMLFile(string titleVersionID);//dynamic list changes
        /// <summary>
        /// The extension DLL lookup needs both a file name and a base extension file name.
        /// DoesExtensionNeedUpgrade, further down, takes a creation date for the same title
        /// version.
        /// </summary>
        string GetExtensionDLLFile(string titleVersionID, string sFileName, string sBaseExtensionFileName);
        string GetProgramStepControlFile(string titleVersionID, string sFileName);
        string GetRiskControlFile(string titleVersionID, string sFileName);
        string GetTipControlFile(string titleVersionID, string sFileName);
        string GetDiagnosticControlFile(string titleVersionID, string sFileName);
        string GetTitleHelpFile(string binderID, string titleVersionID);
        string GetKCDatabaseVersion();

        /// <summary>
        /// Returns nothing, so whatever it sets up for the title version goes through the
        /// CachedContentStorage that the caller passes in.
        /// </summary>
        void SetupRequiredCaching(string titleVersionID, CachedContentStorage contentStorage);

        /// <summary>
        /// Both methods return string-keyed dictionaries, so each key maps to at most one BaseData
        /// entry.
        /// </summary>
        Dictionary<string, BaseData> GetArmList(string titleVersionID);
        Dictionary<string, BaseData> GetParagrphList(string titleVersionID);
        DataList GetCustomProgramStepList(string titleVersionID);
        /// <summary>
        /// The extra string argument gives a second way to build the custom program step list.
        /// GetCustomProgramStepIDs returns only the IDs as plain strings.
        /// </summary>
        DataList GetCustomProgramStepList(string titleVersionID, string inString);
        List<string> GetCustomProgramStepIDs(string titleVersionID);

        string GetOpenXMLFormattingFromStyleTemplate(string titleVersionID, string openXMLKey);

        /// <summary>
        /// Overload that puts a data source name before the title version ID. Both are strings, so
        /// swapped arguments still compile and the order must be checked by hand.
        /// </summary>
        BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string strDataSourceName, string titleVersionID);
        /// <summary>
        /// The two update calls share one shape, title version, element ID and XML string, and
        /// differ in whether the XML is a template or an override.
        /// </summary>
        void UpdateTableTemplateInformation(string titleVersionID, string elementID, string metaDataTemplateXML);
        void UpdateTableDefinitionInformation(string titleVersionID, string elementID, string metaDataOverrideXML);
        void ReleaseFromDeletedTitleList(string titleVersionID);
        bool DoesExtensionNeedUpgrade(string titleVersionID, DateTime extensionCreatedDate);
    }
}

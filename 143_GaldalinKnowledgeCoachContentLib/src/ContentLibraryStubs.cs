using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.ContentLibrary
{
    public partial class ContentLibrary : BaseDREDataStore, IDREContentLibrary
    {
        #region ContentLibraryUtility Members
        /// <summary>
        /// The static helpers in this region forward to the content library returned by
        /// Factory.GetContentLibary(). This one traces the failure and rethrows with "throw ex",
        /// which resets the stack trace to this method.
        /// </summary>
        public static List<BaseTitleVersionData> GetTitleVersions()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    return Factory.GetContentLibary().GetTitleVersions();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// to get the title version using Title Version ID
        /// </summary>
        /// <param name="titleVersionID">ID of the title version</param>
        public static BaseTitleVersionData GetTitleVersion(string titleVersionID)
        {
            // Unlike GetTitleVersions, failures here are traced and turned into a null result.
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    return Factory.GetContentLibary().GetTitleVersion(titleVersionID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// to get the title version using Title Version ID
        /// </summary>
        /// <param name="titleVersionID">ID of the title version</param>
        public static BaseTitleVersionData GetTitleVersionFromDBDirectly(string titleVersionID)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    // Same as GetTitleVersion, except that false is passed as the second argument
                    // to the library call.
                    return Factory.GetContentLibary().GetTitleVersion(titleVersionID, false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        /// <summary>
        /// to get the Unknown title version using Title Version ID
        /// </summary>
        /// <param name="titleVersionID">ID of the title version</param>
        public static BaseTitleVersionData GetUnknownTitleVersion(string titleVersionID)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    return Factory.GetContentLibary().GetUnknownTitleVersion(titleVersionID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// to get the title version using Title Version ID
        /// </summary>
        /// <param name="titleVersionID">ID of the title version</param>
        public static BaseTitleVersionDataWithLatestTitles GetTitleVersionWithLatestTitles(string titleVersionID)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    return Factory.GetContentLibary().GetTitleVersionWithLatestTitles(titleVersionID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// This function releases the title with oissue date
        /// </summary>
        public static void ReleaseTitle(string titleVersionID)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Factory.GetContentLibary().ReleaseTitle(titleVersionID); ;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// This function unreleases the title 
        /// </summary>
        public static void UnReleaseTitle(string titleVersionID)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Factory.GetContentLibary().UnReleaseTitle(titleVersionID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }



        /// <summary>
        /// Function returns the Tip having the specified tip reference tag.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static Tip GetTipByRefTag(string tipRefTag, string titleVersionID)
        {
            try
            {
                // A null or whitespace-only tag returns null without calling the library.
                if (tipRefTag == null || tipRefTag.Trim() == string.Empty)
                {
                    return null;
                }
                return Factory.GetContentLibary().GetTipByRefTag(tipRefTag, titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns the ArmLink Data having the specified reference tag.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static ArmLinkData GetArmLinkDataByReftag(string armRefTag, string titleVersionID)
        {
            try
            {
                if (armRefTag == null || armRefTag.Trim() == string.Empty)
                {
                    return null;
                }

                Dictionary<string, BaseData> armList = Factory.GetContentLibary().GetArmList(titleVersionID);
                if (armList != null)
                {
                    BaseData data = null;
                    // The ARM list is looked up with a trimmed, upper-cased tag, so its keys must
                    // be stored that way to match. The returned ArmData can itself be null.
                    if (armList.TryGetValue(armRefTag.Trim().ToUpper(), out data))
                    {
                        return data.ArmData;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Function returns the Paragraph text having the specified paragraph reference tag.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static string GetParagraphTextByReftag(string pgRefTag, string titleVersionID)
        {
            try
            {
                // Only null and empty are checked here. A whitespace-only tag still reaches the
                // lookup as an empty key, and an unmatched tag gives an empty string.
                if (string.IsNullOrEmpty(pgRefTag))
                {
                    return string.Empty;
                }

                Dictionary<string, BaseData> pgList = Factory.GetContentLibary().GetParagrphList(titleVersionID);
                if (pgList != null)
                {
                    BaseData data = null;
                    if (pgList.TryGetValue(pgRefTag.Trim().ToUpper(), out data))
                    {
                        // The paragraph text is taken from the DESCRIPTION field of the stored
                        // entry.
                        return data.GetValue("DESCRIPTION");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return string.Empty;
        }

        /// <summary>Function returns all paragraphs defined in the title version</summary>
        public static Dictionary<string, BaseData> GetParagraphsFromContent(string titleVersionID)
        {
            try
            {
                return Factory.GetContentLibary().GetParagrphList(titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns the audit areas defined in the workpaper titles
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static List<IAuditArea> GetAuditAreaList(string titleVersionID)
        {
            try
            {
                // A blank title version ID gives null rather than an empty list.
                if (titleVersionID == null || titleVersionID.Trim() == string.Empty)
                {
                    return null;
                }
                return Factory.GetContentLibary().GetAuditAreaList(titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns all the workpaper definitions for the title version.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static BaseWorkpaperDefinitionList GetWorkpaperDefinations(string titleVersionID, bool includeSkeleton, bool includeFormatting)
        {
            try
            {
                if (titleVersionID == null || titleVersionID.Trim() == string.Empty)
                {
                    return null;
                }
                return Factory.GetContentLibary().GetWorkpaperDefinations(titleVersionID, includeSkeleton, includeFormatting);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns all the workpaper definitions for the title version.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static BaseWorkpaperDefinitionList GetShortWorkPaperDefinitions(string titleVersionID)
        {
            try
            {
                return Factory.GetContentLibary().GetShortWorkpaperDefinations(titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Function returns all the workpaper definitions for the title version for one data source.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static BaseWorkpaperDefinitionList GetShortWorkPaperDefinitions(string dataSourceName, string titleVersionID)
        {
            try
            {
                return Factory.GetContentLibary().GetShortWorkpaperDefinations(dataSourceName, titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns the workpaper definition with all sections for the workpaper reference tag.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static WorkpaperDefination GetWorkpaperDefination(string workpaperReferenceTag, string titleVersionID
            , bool includeSkeleton, bool includeFormatting)
        {
            try
            {
                return Factory.GetContentLibary().GetWorkpaperDefination(workpaperReferenceTag, titleVersionID
                    , includeSkeleton, includeFormatting);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void GetWorkpaperDefination(string workpaperReferenceTag, string titleVersionID, ref WorkpaperDefination wpDefinition
            , bool includeSkeleton, bool includeFormatting)
        {
            try
            {
                Factory.GetContentLibary().GetWorkpaperDefination(workpaperReferenceTag, titleVersionID
                    , ref wpDefinition, includeSkeleton, includeFormatting);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns only Basic definitions for the specified workpaper 
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// </summary>
        public static BaseWorkpaperDefinition GetShortWorkpaperDefination(string workpaperReferenceTag, string titleVersionID)
        {
            try
            {
                return Factory.GetContentLibary().GetShortWorkpaperDefination(workpaperReferenceTag, titleVersionID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function sets up the passed in CachedContentStorage object with the storage for all
        /// data required for the titleversion to run.
        /// This function can be used in a DRE or Rule/Rollforward/Derivation extensions
        /// Extensions may call this function if they are going to request a lot of extension
        /// related data in an iterative manner. In such a scenario, the extension will call
        /// SetupRequiredCachingContent each time the TitleVersionID is changed.
        /// </summary>
        public static void SetupRequiredCaching(string titleVersionID, CachedContentStorage emptyCachedContentStorage)
        {
            try
            {
                Factory.GetContentLibary().SetupRequiredCaching(titleVersionID, emptyCachedContentStorage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Function returns the contents of list definition for the titleversion in XML format
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetListManagerXML(string titleVersionID)
        {
            // There is no try/catch here, so library exceptions reach the caller. BuildContentList
            // depends on this and handles the exception itself.
            return Factory.GetContentLibary().GetListManagerXML(titleVersionID);
        }
        /// <summary>
        /// Function returns the content of object model type xml file in string format that is deployed with the titleversion.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetObjectModelTypeXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetObjectModelTypeXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the content of rule template xml file in string format that is deployed with the titleversion.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetRulesTemplateXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetRulesTemplateXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the content of flow rule model xml file in string format that is deployed with the titleversion.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetFlowRuleModelXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetFlowRuleModelXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the content data reference object model in string format that is deployed with the titleversion.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetDataReferenceObjectModelXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetDataReferenceObjectModelXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the content user data reference object model in string format that is deployed with the titleversion.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetUserDataObjectModelXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetUserDataObjectModelXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the extension dll file name for the titleversion and file name specified.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetExtensionDLLFile(string titleVersionID, string fileName, string baseExtensionFileName)
        {
            return Factory.GetContentLibary().GetExtensionDLLFile(titleVersionID, fileName, baseExtensionFileName);
        }

        /// <summary>
        /// Function compares the date passed in from LDD being present and the date in Content Library is greater than the LDD date
        /// If so, then the extension is old and the user needs to be given a chance to upgrade
        /// mostly used after the NeedsUpgrade = True in the dll
        /// </summary>
        public static bool DoesExtensionNeedUpgrade(string titleVersionID, DateTime extensionCreatedDate)
        {
            return Factory.GetContentLibary().DoesExtensionNeedUpgrade(titleVersionID, extensionCreatedDate);
        }

        /// <summary>
        /// Function returns the program step control file for the titleversion and file name specified.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetProgramStepControlFile(string titleVersionID, string fileName)
        {
            return Factory.GetContentLibary().GetProgramStepControlFile(titleVersionID, fileName);
        }

        /// <summary>
        /// Function returns the risk control file for the titleversion and file name specified.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetRiskControlFile(string titleVersionID, string fileName)
        {
            return Factory.GetContentLibary().GetRiskControlFile(titleVersionID, fileName);
        }

        /// <summary>
        /// Function returns the tip control file for the titleversion and file name specified.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetTipControlFile(string titleVersionID, string fileName)
        {
            return Factory.GetContentLibary().GetTipControlFile(titleVersionID, fileName);
        }

        /// <summary>
        /// Function returns the dignostic control file for the titleversion and file name specified.
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetDiagnosticControlFile(string titleVersionID, string fileName)
        {
            return Factory.GetContentLibary().GetDiagnosticControlFile(titleVersionID, fileName);
        }

        /// <summary>
        /// Function returns the control file having additional data for the titleversion .
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetOtherInfoXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetOtherInfoXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the master rollforwardmap XML for all the KC titles .
        /// Function returns an empty string if the file is not found
        /// </summary>
        public static string GetRollforwardMapXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetRollforwardMapXMLFile(titleVersionID);
        }

        /// <summary>
        /// Function returns the master valuekeymapfile for all the KC titles .
        /// Function returns an empty string if the file is not found
        /// </summary>
        public static string GetValueKeyMapXMLFile(string titleVersionID)
        {
            return Factory.GetContentLibary().GetValueKeyMapXMLFile(titleVersionID);
        }

        /// <summary>
        /// Helper Function returns the .chm file for the titleversion .
        /// Function returns an empty string if the file is not found
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static string GetTitleHelpFile(string binderPath, string titleVersionID)
        {
            // Only the file name of the binder path is passed on, upper-cased. For example,
            // "C:\Binders\my.bnd" becomes "MY.BND".
            return Factory.GetContentLibary().GetTitleHelpFile(
                Path.GetFileName(binderPath).ToUpper(), titleVersionID);
        }

        /// <summary>
        /// Function returns the latest titleversion for the titleversion passed in.
        /// If the titleversion passed in is not found, the latest titleversion of the family is returned.
        /// If the titleversion passed in is found and not the last, the latest titleversion of the family is returned
        /// else the same latest ptv is returned
        /// </summary>
        public static string GetLatestTitleID(string currentTitleID, string wpRefTag)
        {
            try
            {
                return Factory.GetContentLibary().GetLatestTitleVersionID(currentTitleID, wpRefTag);
            }
            catch (Exception ex)
            {
                // Only the message is traced before rethrowing. "throw ex" resets the stack trace
                // to this method.
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// This function is needed by rollforward, refactored code from GetLatestTitleID
        /// </summary>
        public static string GetLatestTitleIDForRF(string currentTitleID, string wpRefTag)
        {
            try
            {
                return Factory.GetContentLibary().GetLatestTitleVersionIDForRF(currentTitleID, wpRefTag);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Marks each definition whose TitleID, trimmed and upper-cased, appears in the new title's
        /// incompatible list. The flag is only ever set, never cleared. A null list or a null
        /// TitleID throws, and the exception is caught below. Definitions marked before the failure
        /// stay marked.
        /// </summary>
        public static void SetIncompatibeWorkpapers(string newPTVTitleID, List<BaseWorkpaperDefinition> wpDefinitions)
        {
            try
            {
                BaseTitleVersionData ptv = ContentLibrary.GetTitleVersion(newPTVTitleID);
                if (ptv != null && ptv.InCompatibleTitles != null && ptv.InCompatibleTitles.Count > 0)
                {
                    foreach (BaseWorkpaperDefinition def in wpDefinitions)
                    {
                        if (ptv.InCompatibleTitles.Contains(def.TitleID.Trim().ToUpper()))
                        {
                            def.IsWorkpaperInCompatible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Text carrying the "OPENXML#" marker is first stripped to plain text. The extracted
        /// formatting is discarded, and only the unformatted text goes on to reference replacement.
        /// Null or empty input gives an empty string. Any failure also returns an empty string, not
        /// the input text.
        /// </summary>
        public static string ProcessFormattedTextAndReplaceRefKeyWords(string wholeText, string titleVersionID)
        {
            try
            {
                if (string.IsNullOrEmpty(wholeText))
                {
                    return string.Empty;
                }

                string oldormatting = string.Empty;
                string newUnformattedText = wholeText;
                if (wholeText.Contains("OPENXML#"))
                {
                    CommonFunctions.ProcessFormattedText(wholeText, out oldormatting, out newUnformattedText);
                }

                return ContentLibrary.ReplaceWPRefKeyWords(newUnformattedText, titleVersionID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces tokens shaped as [[KC.&lt;keyword&gt;#&lt;ref&gt;|&lt;id&gt;]]. A non-blank
        /// &lt;ref&gt; is used as the replacement text. A blank &lt;ref&gt; with an &lt;id&gt; is
        /// resolved through the workpaper definitions, or through ARM data when the keyword
        /// contains "KC.ARM". Example: "See [[KC.WP#|T1]]" becomes "See " followed by the
        /// ReferenceName of definition "T1", or its WorkpaperName when ReferenceName is empty.
        /// </summary>
        public static string ReplaceWPRefKeyWords(string wpRefText, string titleVersionID)
        {
            try
            {
                if (!string.IsNullOrEmpty(wpRefText))
                {
                    // Each pass replaces every occurrence of the current token, and the loop runs
                    // until no "[[KC." remains. Replacement text that itself contains "[[KC." is
                    // processed again.
                    while (wpRefText.Contains("[[KC."))
                    {
                        int startIndex = wpRefText.IndexOf("[[KC.");
                        // A token with no closing "]]" ends processing and the text is kept as it
                        // is. A token with no '#' is removed from the text.
                        int endIndex = wpRefText.IndexOf("]]", startIndex);
                        if (endIndex < 0)
                        {
                            break;
                        }
                        endIndex += "]]".Length;
                        string wpRefToken = wpRefText.Substring(startIndex, endIndex - startIndex);
                        string[] stringarr = wpRefToken.Split('#');
                        if (stringarr.Length < 2)
                        {
                            wpRefText = wpRefText.Replace(wpRefToken, string.Empty);
                            continue;
                        }
                        // TrimStart and TrimEnd treat "[[" and "]]" as sets of characters, so
                        // every leading '[' and every trailing ']' is removed.
                        string KeyWord = stringarr[0].TrimStart("[[".ToCharArray());
                        string RefTag = stringarr[1].TrimEnd("]]".ToCharArray());

                        if (!KeyWord.Contains("KC.ARM"))//workpaper
                        {
                            string[] strarr = RefTag.Split('|');
                            string refStr = strarr[0];
                            if (string.IsNullOrEmpty(refStr.Trim()) && strarr.Length > 1)
                            {

                                string PTVTitleID = strarr[1];
                                // The workpaper definitions come from titleVersionID, not from
                                // <id>. <id> is used only to index into that list.
                                BaseWorkpaperDefinitionList bwdList = ContentLibrary.GetShortWorkPaperDefinitions(titleVersionID);
                                if (bwdList != null)
                                {
                                    BaseWorkpaperDefinition bwd = bwdList[PTVTitleID];
                                    if (bwd != null)
                                    {
                                        refStr = bwd.ReferenceName;
                                        if (string.IsNullOrEmpty(refStr))
                                        {
                                            refStr = bwd.WorkpaperName;
                                        }
                                    }
                                }

                            }

                            // If the definition is not found, refStr stays blank and the token is
                            // simply removed.
                            wpRefText = wpRefText.Replace(wpRefToken, refStr);

                        }
                        else//arm
                        {
                            string[] strarr = RefTag.Split('|');
                            string refStr = strarr[0];
                            if (string.IsNullOrEmpty(refStr.Trim()) && strarr.Length > 1)//seems like there is no workpaper but there is armreference so use that
                            {

                                ArmLinkData armdata = ContentLibrary.GetArmLinkDataByReftag(strarr[1].Trim(), titleVersionID);
                                if (armdata != null)
                                {
                                    // In this branch the token is already replaced, so the Replace
                                    // on the last line of the branch finds nothing more to change.
                                    wpRefText = wpRefText.Replace(wpRefToken, armdata.DisplayText);
                                }
                                else
                                {
                                    wpRefText = wpRefText.Replace(wpRefToken, string.Empty);
                                }

                            }
                            wpRefText = wpRefText.Replace(wpRefToken, refStr);
                        }

                    }
                }
                return wpRefText;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Function returns true if the titlesversion ids are from the same family
        /// False otherwise
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static bool IsTitleVersionFromSameFamily(string firstTitleID, string secondTitleID)
        {
            try
            {
                BaseTitleVersionData firstPTV = ContentLibrary.GetTitleVersion(firstTitleID);
                BaseTitleVersionData secondPTV = ContentLibrary.GetTitleVersion(secondTitleID);
                // Family membership means equal MainTitleID, compared after trimming and
                // upper-casing. If either version is not found, the result is false. Each call
                // queries the library twice.
                return (firstPTV != null && secondPTV != null &&
                        firstPTV.MainTitleID.Trim().ToUpper() == secondPTV.MainTitleID.Trim().ToUpper());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Function returns true if the titlesversion ids are of the same type
        /// False otherwise
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// </summary>
        public static bool IsTitleVersionFromSameType(string firstTitleID, string secondTitleID)
        {
            try
            {
                BaseTitleVersionData firstPTV = ContentLibrary.GetTitleVersion(firstTitleID);
                BaseTitleVersionData secondPTV = ContentLibrary.GetTitleVersion(secondTitleID);
                // Compares Type directly. A missing version on either side gives false.
                return (firstPTV != null && secondPTV != null && firstPTV.Type == secondPTV.Type);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Function returns true if the titlesversion ids are from the same family
        /// False otherwise
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// This function will use the list passed into so that it does not call KCDB 
        /// </summary>
        public static bool IsTitleVersionFromSameFamily(string firstTitleID, string secondTitleID, List<BaseTitleVersionData> allTitles)
        {
            try
            {
                string firstPTVMainTitleID = string.Empty;
                // If the first ID is not in the list, its MainTitleID stays empty. The result is
                // then true only for a second title whose MainTitleID is also blank.
                foreach (BaseTitleVersionData firstPTV in allTitles)
                {
                    if (firstPTV.ID.Trim().ToUpper() == firstTitleID.Trim().ToUpper())
                    {
                        firstPTVMainTitleID = firstPTV.MainTitleID;
                        break;
                    }
                }

                foreach (BaseTitleVersionData secondPTV in allTitles)
                {
                    if (secondPTV.ID.Trim().ToUpper() == secondTitleID.Trim().ToUpper()
                        && firstPTVMainTitleID.Trim().ToUpper() == secondPTV.MainTitleID.Trim().ToUpper())
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Function returns true if the titlesversion ids are of the same type
        /// False otherwise
        /// This function cannot be used in a DRE extension
        /// This function can be used in a Rule/Rollforward/Derivation extension
        /// This function will use the list passed into so that it does not call KCDB 
        /// </summary>
        public static bool IsTitleVersionFromSameType(string firstTitleID, string secondTitleID, List<BaseTitleVersionData> allTitles)
        {
            try
            {
                // If the first ID is not in the list, the type stays TitleType.None. A second
                // title whose Type is None then matches.
                TitleType firstPTVType = TitleType.None;
                foreach (BaseTitleVersionData firstPTV in allTitles)
                {
                    if (firstPTV.ID.Trim().ToUpper() == firstTitleID.Trim().ToUpper())
                    {
                        firstPTVType = firstPTV.Type;
                        break;
                    }
                }

                foreach (BaseTitleVersionData secondPTV in allTitles)
                {
                    if (secondPTV.ID.Trim().ToUpper() == secondTitleID.Trim().ToUpper()
                        && firstPTVType == secondPTV.Type)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// this function compares the executing assembly version with the database version stored in the content library
        /// </summary>
        public static bool CheckKCDatabaseVersion(ref string AssemblyVersion, ref string KCDatabaseVersion)
        {
            try
            {
                IContentLibrary contentlibrary = Factory.GetContentLibary();
                KCDatabaseVersion = contentlibrary.GetKCDatabaseVersion();
                if (string.IsNullOrEmpty(KCDatabaseVersion))
                {
                    KCDatabaseVersion = string.Empty;
                }
                AssemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (string.IsNullOrEmpty(AssemblyVersion))
                {
                    AssemblyVersion = string.Empty;
                }

                if (KCDatabaseVersion != AssemblyVersion)
                {
                    return false;
                }

                return true;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // "throw;" keeps the original stack trace, unlike the "throw ex" used elsewhere in
                // this class.
                throw;
            }
        }

        public static List<BaseData> GetDataFromContentLibrary(string contentSource, string titleVersionID,
                                IBinderDataStore binderDataStore, string[] arrParameters)
        {
            try
            {
                IContentLibrary dataSource = Factory.GetContentLibary();
                object[] parameters = new object[] { titleVersionID, arrParameters, binderDataStore };
                // contentSource must name a public method on the concrete library type that
                // accepts (titleVersionID, string[], binderDataStore). A missing method or a
                // signature mismatch throws, the exception is traced, and the result is null. A
                // result that is not a List<BaseData> also comes back as null.
                return dataSource.GetType().InvokeMember(contentSource, System.Reflection.BindingFlags.InvokeMethod, null, dataSource, parameters) as List<BaseData>;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public static string GetDataFromContentLibrary(string contentSource, string contentSourceParameter, string titleVersionID,
                                string containerKey, string contentKey, string mapKey, IBinderDataStore binderDataStore)
        {
            try
            {
                IContentLibrary dataSource = Factory.GetContentLibary();
                // The string array passed to the invoked method is always [contentSourceParameter,
                // containerKey].
                object[] parameters = new object[] { titleVersionID, new string[] { contentSourceParameter, containerKey }, binderDataStore };
                DataList sectionData = null;
                string outputData = null;
                object res = dataSource.GetType().InvokeMember(contentSource, System.Reflection.BindingFlags.InvokeMethod, null, dataSource, parameters);
                if (res != null)
                {
                    // A non-null result that is not a DataList leaves sectionData null. Count()
                    // then throws, and the exception is caught, giving null.
                    sectionData = res as DataList;
                    if (sectionData.Count() > 0)
                    {
                        // contentKey selects the entry by reference tag, and mapKey selects which
                        // field of that entry is returned. A missing entry gives null.
                        BaseData fData = sectionData.SearchBasedOnRefTag(contentKey);
                        if (fData != null)
                        {
                            outputData = fData.GetValue(mapKey);
                        }
                    }
                }
                return outputData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This function gets formatting( xml which makes bold italics underline for word)
        /// based on title and OpenXML key
        /// </summary>
        /// <param name="titleVersionID">Title version ID</param>
        /// <param name="openXMLKey">OpenXML formatting key</param>
        /// <returns>formatting string</returns>
        public static string GetOpenXMLFormattingFromStyleTemplate(string titleVersionID, string openXMLKey)
        {
            return Factory.GetContentLibary().GetOpenXMLFormattingFromStyleTemplate(titleVersionID, openXMLKey);
        }

        /// <summary>
        /// This function  updates the TableTemplateInformation table
        /// for right now we update TemplateXML.
        /// </summary>
        public static void UpdateTableTemplateInformation(string titleVersionID, string elementID, string templateXML)
        {
            Factory.GetContentLibary().UpdateTableTemplateInformation(titleVersionID, elementID, templateXML);
        }

        public static void UpdateTableDefinitionInformation(string titleVersionID, string elementID, string overrideXML)
        {
            Factory.GetContentLibary().UpdateTableDefinitionInformation(titleVersionID, elementID, overrideXML);
        }

        public static void ReleaseFromDeletedTitleList(string titleVersionID)
        {
            Factory.GetContentLibary().ReleaseFromDeletedTitleList(titleVersionID);
        }

        public static DataList GetCustomProgramStepList(string titleVersionID)
        {
            return Factory.GetContentLibary().GetCustomProgramStepList(titleVersionID);
        }

        public static DataList GetCustomProgramStepList(string titleVersionID, string inString)
        {
            return Factory.GetContentLibary().GetCustomProgramStepList(titleVersionID, inString);
        }

        public static List<string> GetCustomProgramStepIDs(string titleVersionID)
        {
            return Factory.GetContentLibary().GetCustomProgramStepIDs(titleVersionID);
        }

        #endregion
    }
}

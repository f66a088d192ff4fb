/*
 * Reads title-version content from the SQL Server content library, and writes a few release and
 * template changes back. Methods call stored procedures through the LINQ to SQL data context, or
 * run SqlCommand text on a connection string from BuildConnectionString, and map the rows into
 * workpaper definitions, title version data and trees of BaseData. Most results go into static
 * dictionaries keyed by the trimmed upper-case title version id, so all instances share them and
 * repeat calls skip the database. Generic binary content, fetched by reference tag, is written to
 * temp files, compiled into assemblies or parsed as a formatting document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.CommonLibrary;
using System.Linq.Expressions;
using Galdalin.CommonLibrary.IO;
using System.Reflection;
using Galdalin.KnowledgeCoach.DAL.Resources;
using System.Data.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Galdalin.KnowledgeCoach.DAL
{
    /// <summary>
    /// DBContentLibrary class is responsible for all interactions with SQL Server which is fetching 
    /// and saving the content of the workpapers
    /// </summary>
    public class DBContentLibrary : IContentLibrary
    {
        #region Static members to cache title version specific data

        // The Css file contains all the format for the table templates used for the title.
        private static Dictionary<string, TemplateOpenXMLDocument> tabletemplateFormatDocumentCached = new Dictionary<string, TemplateOpenXMLDocument>();

        /// <summary>
        /// Title version data per trimmed upper-case id. GetTitleVersion fills it, and when called
        /// with readFromCache false it removes and re-adds the entry, so the fresh read replaces
        /// the older object for every later caller.
        /// </summary>
        private static Dictionary<String, BaseTitleVersionData> titleVersionCached = new Dictionary<string, BaseTitleVersionData>();
        /// <summary>
        /// Help file bytes per trimmed upper-case title id, filled by GetTitleHelpFile. A null
        /// result is stored as well, so a title without help content is not queried again while the
        /// process runs.
        /// </summary>
        private static Dictionary<string, System.Data.Linq.Binary> titleCHMCached = new Dictionary<string, System.Data.Linq.Binary>();

        // Static cache type
        // This static dictionary containing HashTable of all the caches
        private static Dictionary<string, CachedContentStorage> titleBasedContentStorageList = new Dictionary<string, CachedContentStorage>();
        /// <summary>
        /// Audit areas per title, stored by GetAuditAreaList only after a complete read.
        /// GetAuditAreaDataList builds its rows from the same cached list.
        /// </summary>
        private static Dictionary<string, List<IAuditArea>> titleBaseAuditAreaList = new Dictionary<string, List<IAuditArea>>();
        /// <summary>
        /// Audit areas as a DataList per title, one row per area carrying its key, name and
        /// zero-based position, built once by GetAuditAreaDataList.
        /// </summary>
        private static Dictionary<string, DataList> titleBaseAuditAreaDataList = new Dictionary<string, DataList>();
        /// <summary>
        /// Short workpaper definitions per title. GetShortWorkpaperDefinations adds an entry only
        /// after every row was read, and GetShortWorkpaperDefination looks single definitions up in
        /// it by reference tag.
        /// </summary>
        private static Dictionary<string, BaseWorkpaperDefinitionList> titleBaseShortWpDefnLst = new Dictionary<string, BaseWorkpaperDefinitionList>();
        /// <summary>
        /// ROMM matrix rows per title. The rows come from the embedded TableData resource rather
        /// than the database, so each title caches its own copy of the same content.
        /// </summary>
        private static Dictionary<string, DataList> titleBaseROMMatrix = new Dictionary<string, DataList>();
        /// <summary>
        /// Financial statement assertions per title, read from LU_Assertions with descriptions
        /// replaced from the binder's other info. Both per-audit-area assertion lists are derived
        /// from this list.
        /// </summary>
        private static Dictionary<string, DataList> titleFinancialStatementAssertionList = new Dictionary<string, DataList>();
        /// <summary>
        /// Assertion rows per title and audit area, keyed by the title id and area tag joined
        /// without a separator and upper-cased. Row ids combine the area tag with the numeric
        /// assertion id.
        /// </summary>
        private static Dictionary<string, DataList> titleAuditAreaFinancialStatementAssertionList = new Dictionary<string, DataList>();
        /// <summary>
        /// Inherent risk rows per title and audit area, under the same joined key form as the
        /// assertion rows, with row ids built from the area tag and the full assertion id.
        /// </summary>
        private static Dictionary<string, DataList> titleAuditAreaInherentRiskList = new Dictionary<string, DataList>();
        /// <summary>
        /// Severity grid per title. Every title receives the same two fixed rows, which
        /// GetSignificantDeficiencies builds in code.
        /// </summary>
        private static Dictionary<string, DataList> titleSignificantDeficiencies = new Dictionary<string, DataList>();
        /// <summary>
        /// Audit objectives per title. The inner dictionary maps an upper-case audit area reference
        /// tag to that area's objective rows, and all areas of a title are filled from one stored
        /// procedure call.
        /// </summary>
        private static Dictionary<string, Dictionary<string, DataList>> titleAuditObjectives = new Dictionary<string, Dictionary<string, DataList>>();

        // This will store arm link list
        // Dictionary of title version id with links ( hash table with link name vs link data object)
        private static Dictionary<string, Dictionary<string, BaseData>> titleARMList = new Dictionary<string, Dictionary<string, BaseData>>();

        // This will store the transaction cycle information
        private static Dictionary<string, List<BaseData>> titleTransactionCycles = new Dictionary<string, List<BaseData>>();

        /// <summary>
        /// It will be used paragraph list of specific title
        /// </summary>
        private static Dictionary<string, Dictionary<string, BaseData>> titleParagraphList = new Dictionary<string, Dictionary<string, BaseData>>();

        #endregion

        #region Workpaper Forms Content functions

        /// <summary>
        /// Get all the shortened workpaper definition for a tile version, is NOT used for Paste command.  Paste will need to retrieve paragraph and table templates and
        /// may use content other than what we return here.  This is necessary because generally reftag is already in a pasting doc so don't want to have to rename one.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string titleVersionID)
        {
            // A null data source makes BuildConnectionString fall back to the local server path
            // and the default catalog, so this overload reads the local library database.
            return GetShortWorkpaperDefinations(null, titleVersionID);
        }

        /// <summary>
        /// Gets all the short workpaper definitions of a title version from the given data source
        /// </summary>
        /// <param name="dataSourceName"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseWorkpaperDefinitionList GetShortWorkpaperDefinations(string dataSourceName, string titleVersionID)
        {
            // Stays null for a null or empty id. After a failed read it holds the rows built so
            // far, which are returned to the caller but not cached.
            BaseWorkpaperDefinitionList lstWorkpaperDefnInfo = null;

            if (!string.IsNullOrEmpty(titleVersionID))
            {
                // Cache hits hand back the same list object every time, so callers share it and
                // any change one caller makes is seen by the next.
                if (!DBContentLibrary.titleBaseShortWpDefnLst.TryGetValue(titleVersionID.Trim().ToUpper(), out lstWorkpaperDefnInfo))
                {
                    lstWorkpaperDefnInfo = new BaseWorkpaperDefinitionList();

                    using (new FunctionTimer("TitleVersion='" + titleVersionID + "'"))
                    {
                        try
                        {
                            BaseWorkpaperDefinition wpDefinition = null;
                            // A non-guid id throws FormatException here; the catch traces it and
                            // the still empty list is returned without being cached.
                            Guid titleVersionCID = new Guid(titleVersionID);

                            // The data source name chooses the server; null uses the local server
                            // path resolved inside BuildConnectionString.
                            using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection(dataSourceName)))
                            {
                                // The procedure returns one row per workpaper definition of the
                                // title version. A null result set skips the loop, and the empty
                                // list is still cached below.
                                ISingleResult<USP_KC_GetShortWorkpaperDefinationsResult> objPSet = objCTX.USP_KC_GetShortWorkpaperDefinations(titleVersionCID);

                                if (objPSet != null)
                                {
                                    // Each row becomes one short definition, appended in result
                                    // order.
                                    foreach (var record in objPSet)
                                    {
                                        wpDefinition = new BaseWorkpaperDefinition();
                                        // The metadata XML is read first. The record's columns
                                        // then fill a blank reference tag and a blank internal
                                        // name, while the display name comes from the record
                                        // unless the record's name is blank.
                                        wpDefinition.ReadMetaDataXML(record.MetaDataXML.ToString());

                                        // A blank reference tag in the metadata falls back to the
                                        // RefTag column.
                                        if (wpDefinition.ReferenceTag.Trim().Length == 0)
                                        {
                                            wpDefinition.ReferenceTag = record.Reftag;
                                        }

                                        wpDefinition.WorkpaperName = record.Name;

                                        // Display and internal names back each other up. Example:
                                        // record Name 'N' with a blank internal name gives 'N' for
                                        // both; a blank record Name with internal name 'I' gives
                                        // 'I' for both.
                                        if (wpDefinition.InternalWorkpaperName.Trim().Length == 0)
                                        {
                                            wpDefinition.InternalWorkpaperName = wpDefinition.WorkpaperName;
                                        }

                                        if (wpDefinition.WorkpaperName.Trim().Length == 0)
                                        {
                                            wpDefinition.WorkpaperName = wpDefinition.InternalWorkpaperName;
                                        }

                                        // Binding key and type come from the workpaper binding
                                        // columns; the type text is turned into a number by
                                        // GetIntSafely, which also receives the type id already on
                                        // the definition.
                                        wpDefinition.DataBindingInfo.DataBindingKey = record.WorkpaperBindingID;
                                        wpDefinition.DataBindingInfo.DataBindingTypeID = CommonFunctions.GetIntSafely(record.WorkpaperBindingType.ToString(), wpDefinition.DataBindingInfo.DataBindingTypeID);
                                        // TitleID keeps the id exactly as the caller passed it,
                                        // not the trimmed upper-case cache key.
                                        wpDefinition.TitleID = titleVersionID;
                                        wpDefinition.SkeletonID = record.skeletonID1.ToString();
                                        // renderType holds the numeric value of the
                                        // WorkpaperRenderType enum.
                                        wpDefinition.WorkpaperRenderType = (WorkpaperRenderType)record.renderType;

                                        lstWorkpaperDefnInfo.Add(wpDefinition);
                                    }
                                }
                                objCTX.Dispose();

                                // Cached only after the whole result set was read; if anything
                                // above throws, no entry is added and the next call queries again.
                                DBContentLibrary.titleBaseShortWpDefnLst.Add(titleVersionID.Trim().ToUpper(), lstWorkpaperDefnInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors are traced only; callers get the partial list rather than an
                            // exception.
                            GaldalinTrace.WriteException(ex);
                        }
                    }
                }
            }
            return lstWorkpaperDefnInfo;
        }
        /// <summary>
        /// Get all the workpaper definitions for a tile version
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseWorkpaperDefinitionList GetWorkpaperDefinations(string titleVersionID, bool includeSkeleton, bool includeFormatting)
        {
            using (new FunctionTimer("TitleVersion='" + titleVersionID + "'"))
            {
                try
                {
                    // A non-guid id throws here and is rethrown by the catch below.
                    Guid titleVersionCID = new Guid(titleVersionID);

                    // Built fresh on every call; full definitions are never cached, unlike the
                    // short ones.
                    BaseWorkpaperDefinitionList lstWorkpaperDefnInfo = new BaseWorkpaperDefinitionList();
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        // Each row names one workpaper definition, and its full content comes from
                        // GetWorkpaperDefination per row, so a title with many workpapers makes
                        // many further database round trips.
                        ISingleResult<USP_KC_GetWorkpaperDefinationsResult> objPSet = objCTX.USP_KC_GetWorkpaperDefinations(titleVersionCID);


                        if (objPSet != null)
                        {
                            foreach (var record in objPSet)
                            {
                                // Skeleton bytes and element templates are loaded first by
                                // reference tag; the row's metadata XML is then read into the same
                                // object.
                                WorkpaperDefination wpDefinition = GetWorkpaperDefination(record.Reftag, titleVersionID, includeSkeleton, includeFormatting);

                                wpDefinition.ReadMetaDataXML(record.MetaDataXML.ToString());
                                if (wpDefinition.ReferenceTag.Trim().Length == 0)
                                {
                                    wpDefinition.ReferenceTag = record.Reftag.ToString();
                                }

                                wpDefinition.WorkpaperName = record.Name;

                                if (wpDefinition.InternalWorkpaperName.Trim().Length == 0)
                                {
                                    wpDefinition.InternalWorkpaperName = wpDefinition.WorkpaperName;
                                }

                                if (wpDefinition.WorkpaperName.Trim().Length == 0)
                                {
                                    wpDefinition.WorkpaperName = wpDefinition.InternalWorkpaperName;
                                }

                                wpDefinition.WorkpaperName = record.Name;
                                wpDefinition.TitleID = titleVersionID;
                                // Binding key and type come from the row, converted as in the
                                // short definitions.
                                wpDefinition.DataBindingInfo.DataBindingKey = record.WorkpaperBindingID;
                                wpDefinition.DataBindingInfo.DataBindingTypeID = CommonFunctions.GetIntSafely(record.WorkpaperBindingType.ToString(), wpDefinition.DataBindingInfo.DataBindingTypeID);

                                lstWorkpaperDefnInfo.Add(wpDefinition);
                            }
                        }

                        objCTX.Dispose();
                        return lstWorkpaperDefnInfo;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are traced and rethrown, so callers see failures here, unlike with
                    // GetShortWorkpaperDefinations.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the workpaper definition meta data along with all the elements ( not the PS element )
        /// </summary>
        /// <param name="wpReferenceTag"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public WorkpaperDefination GetWorkpaperDefination(string wpReferenceTag, string titleVersionID, bool includeSkeleton, bool includeFormatting)
        {
            using (new FunctionTimer(wpReferenceTag))
            {
                try
                {
                    WorkpaperDefination wpDefination = null;
                    // A fresh definition is filled by the ref overload, which swallows its own
                    // exceptions; a failed load therefore returns a partly filled object rather
                    // than throwing.
                    wpDefination = new WorkpaperDefination();
                    GetWorkpaperDefination(wpReferenceTag, titleVersionID, ref wpDefination, includeSkeleton, includeFormatting);
                    return wpDefination;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the workpaper definition meta data along with all the elements ( not the PS element )
        /// </summary>
        /// <param name="workPaperReferenceTag"></param>
        /// <param name="titleVersionID"></param>
        /// <param name="wpDefination"></param>
        public void GetWorkpaperDefination(string workPaperReferenceTag, string titleVersionID, ref WorkpaperDefination wpDefination, bool includeSkeleton, bool includeFormatting)
        {
            try
            {
                // One connection string serves both the plain skeleton query and the data context
                // used for the element templates.
                String connection = GetDBConnection();
                // A non-guid id throws here and, like every failure in this method, ends in the
                // outer catch, which only traces it.
                Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(titleVersionID));

                #region Populate Skeleton in memory steam
                // The skeleton file is read from the database; when it is empty it is downloaded from the location given in the skeleton item xml
                if (includeSkeleton)
                {
                    // The skeleton row is read with a plain SqlCommand that joins the skeleton,
                    // its workpaper definition and the library item, filtered by title version and
                    // reference tag.
                    using (SqlConnection skeletonFileConnection = new SqlConnection(connection))
                    {
                        IDataReader resultSet = null;
                        IDbCommand skeletonFileCommand = null;

                        try
                        {
                            skeletonFileConnection.Open();
                            skeletonFileCommand = skeletonFileConnection.CreateCommand();

                            skeletonFileCommand.CommandText = "SELECT s.Type,s.SkeletonId,s.SkeletonFile,s.ItemXML,d.workpaperdefinitionCID FROM ContentLibrary.WorkpaperSkeleton s " +
                            "INNER JOIN ContentLibrary.WorkpaperDefinition d ON(d.SkeletonId = s.SkeletonId)" +
                            "INNER JOIN ecosystem.LibraryItem l ON(l.CID = d.WorkpaperDefinitionCID) " +
                            "WHERE l.TitleVersionID = @titleVersionID AND l.RefTag = @refTag";

                            // Values are bound as parameters rather than placed in the command
                            // text.
                            IDbDataParameter titleVersionParameter = skeletonFileCommand.CreateParameter();
                            titleVersionParameter.ParameterName = "@titleVersionID";
                            titleVersionParameter.Value = titleVersionID;
                            skeletonFileCommand.Parameters.Add(titleVersionParameter);

                            IDbDataParameter refTagParameter = skeletonFileCommand.CreateParameter();
                            refTagParameter.ParameterName = "@refTag";
                            // A null reference tag is sent as an empty string so the parameter
                            // always has a value.
                            refTagParameter.Value = workPaperReferenceTag ?? string.Empty;
                            skeletonFileCommand.Parameters.Add(refTagParameter);

                            resultSet = skeletonFileCommand.ExecuteReader();

                            // Only the first matching row is used, even when several match.
                            if (resultSet.Read())
                            {
                                // Columns are read by position in SELECT order: 0 Type, 1
                                // SkeletonId, 2 SkeletonFile, 3 ItemXML.
                                wpDefination.WorkpaperRenderType = (WorkpaperRenderType)resultSet[0];
                                wpDefination.SkeletonID = resultSet[1].ToString();
                                wpDefination.WorkpaperSkeletonStream = (resultSet[2] == null) ? null : (byte[])resultSet[2];
                                // A missing file, or one that is a single zero byte, counts as no
                                // stored skeleton; the file is then downloaded using the file name
                                // given in the skeleton's item XML.
                                if (wpDefination.WorkpaperSkeletonStream == null || (wpDefination.WorkpaperSkeletonStream.Length == 1 && wpDefination.WorkpaperSkeletonStream[0] == 0x0))
                                {
                                    string skeletonItemXml = resultSet[3].ToString();
                                    if (!String.IsNullOrEmpty(skeletonItemXml))
                                    {
                                        // The title version data is needed only for its reference
                                        // tag, which names the download folder.
                                        BaseTitleVersionData titleVersionData = GetTitleVersion(titleVersionID);
                                        if (titleVersionData != null)
                                        {
                                            XElement xSkeleton = XElement.Parse(skeletonItemXml);
                                            // The reference tag must have exactly three
                                            // dot-separated parts. Example: 'A.B.C' gives folder
                                            // 'A/B_C'. Any other shape leaves the stream empty,
                                            // and the method returns further down.
                                            var segments = titleVersionData.ReferenceTag.Split('.');
                                            if (segments.Length == 3)
                                            {
                                                string tmsFolderPath = segments[0] + @"/" + segments[1] + "_" + segments[2];
                                                // URL is the configured skeletondownloadlink value,
                                                // a slash, the folder, a slash and the filename
                                                // attribute of the skeleton item XML.
                                                string skeletonURL = Factory.GetConfiguration().GetValue("skeletondownloadlink") + "/" + tmsFolderPath + "/" + xSkeleton.GetAttribute("filename");
                                                wpDefination.WorkpaperSkeletonStream = CommonFunctions.GetSkeletonFromUrlLink(skeletonURL);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Read and download failures are traced only; the cleanup below runs
                            // either way.
                            GaldalinTrace.WriteException(ex);
                        }

                        // Reader, command and connection are released in that order, so the reader
                        // is closed before its connection.
                        if (resultSet != null)
                        {
                            resultSet.Dispose();
                        }

                        if (skeletonFileCommand != null)
                        {
                            skeletonFileCommand.Dispose();
                        }

                        if (skeletonFileConnection != null)
                        {
                            if (skeletonFileConnection.State == ConnectionState.Open)
                            {
                                skeletonFileConnection.Close();
                            }

                            skeletonFileConnection.Dispose();
                        }

                        // Without skeleton bytes the method stops here: element templates are not
                        // loaded and ReferenceTag is not set; only render type and skeleton id may
                        // be filled.
                        if (wpDefination.WorkpaperSkeletonStream == null)
                        {
                            return;
                        }
                    }
                }
                #endregion

                #region Populate Tabletemplate XML if required
                // The title's formatting document is loaded once from FILE_TABLE_TEMPLATES and
                // shared with GetOpenXMLFormattingFromStyleTemplate; missing or empty content
                // caches nothing, so later calls try again.
                if (includeFormatting)
                {
                    if (!DBContentLibrary.tabletemplateFormatDocumentCached.ContainsKey(titleVersionID.Trim().ToUpper()))
                    {
                        System.Data.Linq.Binary cssFile;
                        // This helper shows and rethrows database errors, which sends control to
                        // this method's outer catch.
                        GetGenericContentByTitleVersionRefTag(titleVersionCID, "FILE_TABLE_TEMPLATES", out cssFile);
                        if (cssFile != null && cssFile.Length > 0)
                        {
                            TemplateOpenXMLDocument documentFormat = new TemplateOpenXMLDocument(cssFile.ToArray());
                            DBContentLibrary.tabletemplateFormatDocumentCached.Add(titleVersionID.Trim().ToUpper(), documentFormat);
                        }
                    }
                }

                // Set only after the skeleton step, so the early return above leaves the reference
                // tag unset.
                wpDefination.ReferenceTag = workPaperReferenceTag;
                #endregion

                #region Populate all the template items for the workpaper
                using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(connection))
                {
                    ISingleResult<USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTagResult> objTemplateResultSet = null;
                    // One row per workpaper element, with columns for table, paragraph and tip
                    // content; WorkpaperElementTypeID selects which group of columns is used.
                    objTemplateResultSet = objCTX.USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTag(titleVersionCID, workPaperReferenceTag);

                    foreach (var record in objTemplateResultSet)
                    {
                        ElementType templateElementType = (ElementType)record.WorkpaperElementTypeID;

                        // Element types other than table, paragraph and picture are left out of
                        // ElementTemplates.
                        switch (templateElementType)
                        {
                            case ElementType.Table:
                                {
                                    BaseTableTemplate baseTableTemplate = new BaseTableTemplate();

                                    // Settings are applied in a fixed order: template metadata,
                                    // then the table definition's override, then resolution of
                                    // relative data references, then the element's own item XML.
                                    baseTableTemplate.Deserialize(CommonFunctions.GetXmlElement(record.TableTemplate_MetaDataXML));
                                    baseTableTemplate.ElementId = record.WorkPaperElementID.ToString();
                                    baseTableTemplate.ElementType = ElementType.Table;
                                    baseTableTemplate.DefinitionID = CommonFunctions.GetStringSafely(record.TableDefinitionID);
                                    baseTableTemplate.DefinitionRefTag = CommonFunctions.GetStringSafely(record.TableDefinition_RefTag);
                                    baseTableTemplate.MetadataXML = CommonFunctions.GetStringSafely(record.TableTemplate_MetaDataXML);

                                    baseTableTemplate.TableTemplateOpenXML = CommonFunctions.GetStringSafely(record.TableTemplate_TableTemplateOpenXML);
                                    // The structure id keeps the raw template OpenXML, because
                                    // TableTemplateOpenXML may be replaced below by the formatting
                                    // document's version.
                                    baseTableTemplate.TableTemplateStructureID = baseTableTemplate.TableTemplateOpenXML;

                                    baseTableTemplate.OverrideData(CommonFunctions.GetStringSafely(record.TableDefinition_MetaDataXML));
                                    baseTableTemplate.ResolveRelativeDataReferences();

                                    baseTableTemplate.ReadElementMetaDataXML(CommonFunctions.GetStringSafely(record.ItemXML));

                                    // Unless the table is user defined with an index of its own,
                                    // its index number becomes the numeric value of its Type.
                                    // Example: a non-user-defined table whose Type value is 3 gets
                                    // index 3; a user-defined table with index -1 gets the
                                    // UserDefined value.
                                    if (baseTableTemplate.ItemIndexNumber == -1 || baseTableTemplate.Type != TemplateTableType.UserDefined)
                                    {
                                        baseTableTemplate.ItemIndexNumber = (int)baseTableTemplate.Type;
                                    }

                                    // With formatting, the template's root element name is looked
                                    // up in the cached formatting document and a match replaces
                                    // the template OpenXML; without formatting the OpenXML is
                                    // cleared.
                                    if (includeFormatting)
                                    {
                                        if (!String.IsNullOrEmpty(baseTableTemplate.TableTemplateOpenXML) && DBContentLibrary.tabletemplateFormatDocumentCached != null
                                            && DBContentLibrary.tabletemplateFormatDocumentCached.ContainsKey(titleVersionID.Trim().ToUpper())
                                        && DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection != null)
                                        {
                                            // The template OpenXML is parsed only for its root
                                            // element's local name. A parse failure goes to the
                                            // outer catch and leaves the remaining elements
                                            // unloaded.
                                            XElement xNode = XElement.Parse(baseTableTemplate.TableTemplateOpenXML);
                                            // Find looks the formatting entry up by that local
                                            // name; no match keeps the stored OpenXML.
                                            ElementOpenXml elementOpenXml = DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection.Find(xNode.Name.LocalName);

                                            if (elementOpenXml != null && elementOpenXml.OpenXml != null)
                                            {
                                                baseTableTemplate.TableTemplateOpenXML = elementOpenXml.OpenXml.ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        baseTableTemplate.TableTemplateOpenXML = string.Empty;
                                    }

                                    wpDefination.ElementTemplates.Add(baseTableTemplate);
                                }
                                break;
                            case ElementType.Paragraph:
                                {
                                    BaseParagraphTemplate baseParagraphTemplate = new BaseParagraphTemplate();
                                    // Template metadata XML, when present, fills the whole
                                    // template; otherwise the separate name, description and
                                    // expression columns are used.
                                    if (!String.IsNullOrEmpty(record.ParagraphTemplate_MetaDataXML))
                                    {
                                        baseParagraphTemplate.Deserialize(CommonFunctions.GetXmlElement(record.ParagraphTemplate_MetaDataXML));
                                    }
                                    else
                                    {
                                        baseParagraphTemplate.Name = CommonFunctions.GetStringSafely(record.ParagraphTemplate_Name);
                                        baseParagraphTemplate.Description = CommonFunctions.GetStringSafely(record.ParagraphTemplate_Description);
                                        baseParagraphTemplate.DataReference = CommonFunctions.GetStringSafely(record.ParagraphTemplate_DataReferenceExpression);
                                        baseParagraphTemplate.HideConditionalExpression = CommonFunctions.GetStringSafely(record.ParagraphTemplate_HideConditionalExpression);
                                        baseParagraphTemplate.TipExpression = CommonFunctions.GetStringSafely(record.ParagraphTemplate_TipExpression);
                                    }

                                    baseParagraphTemplate.ElementId = record.WorkPaperElementID.ToString();
                                    baseParagraphTemplate.ElementType = ElementType.Paragraph;
                                    baseParagraphTemplate.DefinitionID = CommonFunctions.GetStringSafely(record.ParagraphDefinitionID);
                                    baseParagraphTemplate.DefinitionRefTag = CommonFunctions.GetStringSafely(record.ParagraphDefinition_RefTag);
                                    baseParagraphTemplate.MetadataXML = CommonFunctions.GetStringSafely(record.ParagraphTemplate_MetaDataXML);

                                    // As for tables, the definition's override is applied before
                                    // the element's item XML.
                                    baseParagraphTemplate.OverrideData(CommonFunctions.GetStringSafely(record.ParagraphDefinition_MetaDataXML));
                                    baseParagraphTemplate.ReadElementMetaDataXML(CommonFunctions.GetStringSafely(record.ItemXML));

                                    // The formatting lookup works as for tables, keyed by the root
                                    // element name of ParagraphTemplateOpenXML.
                                    if (includeFormatting)
                                    {
                                        if (!String.IsNullOrEmpty(baseParagraphTemplate.ParagraphTemplateOpenXML) && DBContentLibrary.tabletemplateFormatDocumentCached != null
                                            && DBContentLibrary.tabletemplateFormatDocumentCached.ContainsKey(titleVersionID.Trim().ToUpper())
                                        && DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection != null)
                                        {
                                            XElement xNode = XElement.Parse(baseParagraphTemplate.ParagraphTemplateOpenXML);
                                            ElementOpenXml elementOpenXml = DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection.Find(xNode.Name.LocalName);

                                            if (elementOpenXml != null && elementOpenXml.OpenXml != null)
                                            {
                                                baseParagraphTemplate.ParagraphTemplateOpenXML = elementOpenXml.OpenXml.ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        baseParagraphTemplate.ParagraphTemplateOpenXML = string.Empty;
                                    }

                                    wpDefination.ElementTemplates.Add(baseParagraphTemplate);
                                }
                                break;
                            case ElementType.Picture:
                                {
                                    BasePictureTemplate basePictureTemplate = new BasePictureTemplate();

                                    basePictureTemplate.ElementId = record.WorkPaperElementID.ToString();
                                    basePictureTemplate.ElementType = ElementType.Picture;
                                    // Picture elements take their definition, data reference and
                                    // expressions from the Tip columns of the row.
                                    basePictureTemplate.DefinitionID = CommonFunctions.GetStringSafely(record.TipDefinitionID);
                                    basePictureTemplate.DefinitionRefTag = CommonFunctions.GetStringSafely(record.TipDefinition_RefTag);
                                    basePictureTemplate.DataReference = CommonFunctions.GetStringSafely(record.TipTemplate_DataReferenceExpression);
                                    basePictureTemplate.TipExpression = CommonFunctions.GetStringSafely(record.TipTemplate_TipExpression);
                                    basePictureTemplate.HideConditionalExpression = CommonFunctions.GetStringSafely(record.TipTemplate_HideConditionalExpression);

                                    // Override and item XML are applied in the same order as for
                                    // the other element kinds; pictures get no formatting step.
                                    basePictureTemplate.OverrideData(CommonFunctions.GetStringSafely(record.TipDefinition_MetaDataXML));
                                    basePictureTemplate.ReadElementMetaDataXML(CommonFunctions.GetStringSafely(record.ItemXML));

                                    wpDefination.ElementTemplates.Add(basePictureTemplate);
                                }
                                break;
                        }
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed; wpDefination keeps whatever was filled before
                // the error.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the workpaper definition in shortened form meta data
        /// </summary>
        /// <param name="wpReferenceTag"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseWorkpaperDefinition GetShortWorkpaperDefination(string wpReferenceTag, string titleVersionID)
        {
            try
            {
                BaseWorkpaperDefinition wpDefinition = null;
                BaseWorkpaperDefinitionList lstWp = null;

                // A cached title is indexed directly; otherwise the whole short list is loaded,
                // which also caches it.
                if (DBContentLibrary.titleBaseShortWpDefnLst.TryGetValue(titleVersionID.Trim().ToUpper(), out lstWp))
                {
                    wpDefinition = lstWp[wpReferenceTag];
                }
                else
                {
                    // For an empty id the loader returns null, so the indexer call throws and the
                    // catch returns null; a null id already throws at Trim above.
                    lstWp = GetShortWorkpaperDefinations(titleVersionID);
                    wpDefinition = lstWp[wpReferenceTag];
                }

                return wpDefinition;
            }
            catch (Exception ex)
            {
                // Any failure is traced and reported as null, which GetLatestTitleVersionIDForRF
                // treats as a missing definition.
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
        #endregion

        #region Title version related methods

        /// <summary>
        /// Returns title version all the title
        /// </summary>
        /// <returns></returns>
        public List<BaseTitleVersionData> GetTitleVersions()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Built fresh from the database on every call; nothing here is cached.
                    List<BaseTitleVersionData> titleVersions = new List<BaseTitleVersionData>();
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        // One row per installed title version.
                        ISingleResult<USP_KC_GetTitleVersionsResult> objPSet = objCTX.USP_KC_GetTitleVersions();

                        foreach (var record in objPSet)
                        {
                            // Each row maps column by column; the date columns get extra handling
                            // below.
                            BaseTitleVersionData titledata = new BaseTitleVersionData();
                            titledata.ID = record.TitleVersionID.ToString();
                            titledata.Year = record.Year.ToString();
                            titledata.Name = record.TitleVersionName;
                            titledata.ShortProductName = record.TitleName;
                            titledata.Version = record.Version;
                            // The release date becomes short date text in the current culture,
                            // which the latest-title lookups parse back with GetDateTimeSafely.
                            titledata.MELRILIXReleaseDate = record.MELRILIXReleaseDate.ToShortDateString();
                            titledata.MainTitleID = record.MainTitleID.ToString();

                            // A release date in 1901 is shown as empty text; the same test blanks
                            // the creation and staff release dates below, and UnReleaseTitle
                            // writes a 1901 staff release date.
                            if (record.MELRILIXReleaseDate.Year == 1901)
                            {
                                titledata.MELRILIXReleaseDate = String.Empty;
                            }

                            // Status 1 maps to Released; 0 and any other value map to Installed.
                            switch (record.Status)
                            {
                                case 0:
                                    titledata.Status = TitleStatus.Installed;
                                    break;
                                case 1:
                                    titledata.Status = TitleStatus.Released;
                                    break;
                                default:
                                    titledata.Status = TitleStatus.Installed;
                                    break;
                            }

                            // The creation date is converted to local time before formatting; the
                            // staff release date below is formatted as stored.
                            titledata.DateCreated = record.DateCreated.ToLocalTime().ToString();

                            if (record.DateCreated.Year == 1901)
                            {
                                titledata.DateCreated = String.Empty;
                            }

                            titledata.DateReleased = record.DateReleasedToStaff.ToString();
                            if (record.DateReleasedToStaff.Year == 1901)
                            {
                                titledata.DateReleased = String.Empty;
                            }

                            // The metadata XML is read before BuildDateTime is examined below.
                            titledata.ReadMetaDataXML(record.TitleVersionItemXML);

                            // Display example: Year 'Y', product 'P' and date text 'D' give 'Y P
                            // D'; a build time 'B' appends '   B' to both the display text and the
                            // full name, and any status other than Released appends '
                            // *unreleased.'.
                            titledata.ShortNameDisplay = titledata.Year + " " + titledata.ShortProductName + "  " + titledata.MELRILIXReleaseDate;
                            if (titledata.BuildDateTime.Trim() != string.Empty)
                            {
                                titledata.ShortNameDisplay += "   " + titledata.BuildDateTime;
                                titledata.Name += "   " + titledata.BuildDateTime;
                            }
                            if (titledata.Status != TitleStatus.Released)
                            {
                                titledata.ShortNameDisplay += " *unreleased.";
                            }

                            titleVersions.Add(titledata);
                        }
                        objCTX.Dispose();
                    }
                    return titleVersions;
                }
                catch (Exception ex)
                {
                    // Errors are traced and rethrown.
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Get the latest title version id for a given wp reference tag
        /// </summary>
        /// <param name="currentTitleVersionID"></param>
        /// <param name="wpRefTag"></param>
        /// <returns></returns>
        public string GetLatestTitleVersionID(string currentTitleVersionID, string wpRefTag)
        {
            try
            {
                using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                {
                    // The current id must be a guid; FormatException goes to the catch and is
                    // rethrown.
                    Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(currentTitleVersionID));
                    // The procedure receives the current title version and the workpaper reference
                    // tag; the TitleVersionID of its first row is the answer.
                    ISingleResult<USP_KC_GetLatestTitleVersionIDResult> objPSet = objCTX.USP_KC_GetLatestTitleVersionID(titleVersionCID, wpRefTag);

                    if (objPSet == null)
                    {
                        return null;
                    }
                    // Only the first row counts; no row gives null.
                    USP_KC_GetLatestTitleVersionIDResult objResult = objPSet.FirstOrDefault();

                    if (objResult != null)
                    {
                        return objResult.TitleVersionID.ToString();
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// GetLatestTitleVersionIDForRF
        /// </summary>
        /// <param name="currentTitleVersionID"></param>
        /// <param name="wpRefTag"></param>
        /// <returns></returns>
        public string GetLatestTitleVersionIDForRF(string currentTitleVersionID, string wpRefTag)
        {
            try
            {
                // All title versions are read from the database on each call.
                var lstTitleVersions = GetTitleVersions();
                var currentTitleVersionData = lstTitleVersions.FirstOrDefault(pred => pred.ID.IsStringEqual(currentTitleVersionID));

                // An unknown current id is returned unchanged, so the caller keeps its title.
                if (currentTitleVersionData == null)
                {
                    return currentTitleVersionID;
                }

                // First choice: a title of the same main title whose previous-year id points at
                // the current title.
                var latestTitleVersionData = lstTitleVersions.FirstOrDefault(pred => pred.MainTitleID.IsStringEqual(currentTitleVersionData.MainTitleID) && pred.PreviousYearTitleVersionID.IsStringEqual(currentTitleVersionID));

                if (latestTitleVersionData == null)
                {
                    // Check if there is any installed unreleased title which is for current year. 
                    //It should have same main title id as current title version data and previous year title version id should be empty.
                    //Id should not be equal to title version id for current title.
                    //Release date should be later than or equal to current title version data's release date.
                    List<BaseTitleVersionData> lstUnreleasedTitles = lstTitleVersions.Where(pred => pred.MainTitleID.IsStringEqual(currentTitleVersionData.MainTitleID)
                                                                                                    && !(pred.ID.IsStringEqual(currentTitleVersionID)) 
                                                                                                    && pred.PreviousYearTitleVersionID.Trim() == string.Empty 
                                                                                                    && DateTime.Compare(CommonFunctions.GetDateTimeSafely(pred.MELRILIXReleaseDate), 
                                                                                                    CommonFunctions.GetDateTimeSafely(currentTitleVersionData.MELRILIXReleaseDate)) >= 0)
                                                                                                    .ToList();
                    if (lstUnreleasedTitles != null)
                    {
                        // Several candidates are sorted by release date, newest first. Example:
                        // candidates released one week and one month after the current title yield
                        // the one a month later.
                        if (lstUnreleasedTitles.Count > 1)
                        {
                            lstUnreleasedTitles.Sort(delegate(BaseTitleVersionData o1, BaseTitleVersionData o2) { return DateTime.Compare(CommonFunctions.GetDateTimeSafely(o2.MELRILIXReleaseDate), CommonFunctions.GetDateTimeSafely(o1.MELRILIXReleaseDate)); });
                            latestTitleVersionData = lstUnreleasedTitles[0];
                        }
                        else if (lstUnreleasedTitles.Count == 1)
                        {
                            // A single candidate is taken as it is.
                            latestTitleVersionData = lstUnreleasedTitles[0];
                        }
                    }
                }

                // No candidate means no newer title, so the current id is kept.
                if (latestTitleVersionData == null)
                {
                    return currentTitleVersionID;
                }
                // The newer title is chosen only if it has a short definition for the same
                // reference tag; otherwise the workpaper stays on the current title.
                if (GetShortWorkpaperDefination(wpRefTag, latestTitleVersionData.ID) == null)
                {
                    return currentTitleVersionID;
                }

                return latestTitleVersionData.ID;
            }
            catch (Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the title version data for a given title version id
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseTitleVersionData GetTitleVersion(string titleVersionID)
        {
            // Reads through the title version cache.
            return GetTitleVersion(titleVersionID, true);
        }

        /// <summary>
        /// Get the title version data for a given title version id
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="readFromCache">
        /// When it is false, the title version is read from the database even if it is already cached.</param>
        /// <returns></returns>
        public BaseTitleVersionData GetTitleVersion(string titleVersionID, bool readFromCache)
        {
            try
            {
                BaseTitleVersionData titleVersion = null;

                // With readFromCache false the cache is skipped but still updated below. A null id
                // throws at Trim and the catch returns null.
                if (readFromCache && DBContentLibrary.titleVersionCached.TryGetValue(titleVersionID.Trim().ToUpper(), out titleVersion))
                {
                    return titleVersion;
                }

                using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                {
                    // An empty id returns null without a query.
                    if (!string.IsNullOrEmpty(titleVersionID))
                    {
                        Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(titleVersionID));
                        // Only the first row returned by the procedure is used.
                        var titleVersionQuery = objCTX.USP_KC_GetTitleVersion(titleVersionCID).FirstOrDefault();
                        if (titleVersionQuery != null)
                        {
                            titleVersion = new BaseTitleVersionData();
                            titleVersion.ID = titleVersionQuery.TitleVersionID.ToString();
                            titleVersion.Year = titleVersionQuery.Year.ToString();
                            titleVersion.Name = titleVersionQuery.TitleVersionName;
                            titleVersion.ShortProductName = titleVersionQuery.TitleName;
                            titleVersion.Version = titleVersionQuery.Version;
                            titleVersion.MainTitleID = titleVersionQuery.MainTitleID.ToString();
                            // Main title name and short product name both come from TitleName.
                            titleVersion.MainTitleName = titleVersionQuery.TitleName;
                            titleVersion.MELRILIXReleaseDate = titleVersionQuery.MELRILIXReleaseDate.ToShortDateString();

                            if (titleVersionQuery.Year == 1901)
                            {
                                titleVersion.MELRILIXReleaseDate = String.Empty;
                            }

                            // Installed is the default; status 1 alone gives Released.
                            titleVersion.Status = TitleStatus.Installed;
                            switch (titleVersionQuery.Status)
                            {
                                case 0:
                                    titleVersion.Status = TitleStatus.Installed;
                                    break;
                                case 1:
                                    titleVersion.Status = TitleStatus.Released;
                                    break;
                                default:
                                    titleVersion.Status = TitleStatus.Installed;
                                    break;
                            }

                            titleVersion.DateCreated = titleVersionQuery.DateCreated.ToLocalTime().ToString();

                            if (titleVersionQuery.DateCreated.Year == 1901)
                            {
                                titleVersion.DateCreated = String.Empty;
                            }

                            titleVersion.DateReleased = titleVersionQuery.DateReleasedToStaff.ToString();
                            if (titleVersionQuery.DateReleasedToStaff.Year == 1901)
                            {
                                titleVersion.DateReleased = String.Empty;
                            }

                            // The metadata XML is read before BuildDateTime is examined, as in
                            // GetTitleVersions.
                            titleVersion.ReadMetaDataXML(titleVersionQuery.TitleVersionItemXML);

                            // The display text is built exactly as in GetTitleVersions.
                            titleVersion.ShortNameDisplay = titleVersion.Year + " " + titleVersion.ShortProductName + "  " + titleVersion.MELRILIXReleaseDate;
                            if (titleVersion.BuildDateTime.Trim() != string.Empty)
                            {
                                titleVersion.ShortNameDisplay += "   " + titleVersion.BuildDateTime;
                                titleVersion.Name += "   " + titleVersion.BuildDateTime;
                            }
                            if (titleVersion.Status != TitleStatus.Released)
                            {
                                titleVersion.ShortNameDisplay += " *unreleased.";
                            }

                            // An existing entry is removed first, so a forced reread replaces the
                            // cached object instead of making Add throw.
                            if (DBContentLibrary.titleVersionCached.ContainsKey(titleVersionID.Trim().ToUpper()))
                            {
                                DBContentLibrary.titleVersionCached.Remove(titleVersionID.Trim().ToUpper());
                            }
                            DBContentLibrary.titleVersionCached.Add(titleVersionID.Trim().ToUpper(), titleVersion);
                        }
                        objCTX.Dispose();
                    }
                    // Null when the procedure returns no row; nothing is cached then.
                    return titleVersion;
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and reported as null.
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Title version meta information containg the latest(current) title versions, 
        /// and the selected latest title
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseTitleVersionDataWithLatestTitles GetTitleVersionWithLatestTitles(string titleVersionID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The result is built fresh; only Title comes through the title version cache.
                    BaseTitleVersionDataWithLatestTitles titleVersion = new BaseTitleVersionDataWithLatestTitles();

                    var lstTitleVersions = GetTitleVersions();
                    // An unknown id leaves Title null, so the next statement throws and the catch
                    // returns null.
                    titleVersion.Title = GetTitleVersion(titleVersionID);

                    // Titles of the same main title whose previous-year id is this title are its
                    // successors.
                    var forCurrentYear = lstTitleVersions.Where(p => p.PreviousYearTitleVersionID.IsStringEqual(titleVersionID) && p.MainTitleID.IsStringEqual(titleVersion.Title.MainTitleID));
                    // Successors are offered together with the current title itself.
                    if (forCurrentYear != null && forCurrentYear.Count() > 0)
                    {
                        foreach (BaseTitleVersionData data in forCurrentYear)
                        {
                            titleVersion.LatestTitles.Add(data);
                        }
                        titleVersion.LatestTitles.Add(titleVersion.Title);
                    }
                    else
                    {
                        // All titles with the same main title id, no previous year title and a release date
                        // later than or equal to the current title are offered as latest titles.
                        titleVersion.LatestTitles = lstTitleVersions.FindAll(p => p.MainTitleID.IsStringEqual(titleVersion.Title.MainTitleID) && p.PreviousYearTitleVersionID.Trim() == string.Empty && DateTime.Compare(CommonFunctions.GetDateTimeSafely(p.MELRILIXReleaseDate), CommonFunctions.GetDateTimeSafely(titleVersion.Title.MELRILIXReleaseDate)) >= 0);
                    }

                    // The list is sorted newest release first and its head becomes the selected
                    // title. Example: the current title plus one successor released later selects
                    // the successor.
                    if (titleVersion.LatestTitles.Count > 0)
                    {
                        if (titleVersion.LatestTitles.Count > 1)
                        {
                            titleVersion.LatestTitles.Sort(delegate(BaseTitleVersionData o1, BaseTitleVersionData o2) { return DateTime.Compare(CommonFunctions.GetDateTimeSafely(o2.MELRILIXReleaseDate), CommonFunctions.GetDateTimeSafely(o1.MELRILIXReleaseDate)); });
                        }
                        titleVersion.SelectedLatestTitle = titleVersion.LatestTitles[0];
                    }

                    return titleVersion;
                }
                catch (Exception ex)
                {
                    // Failures are traced and reported as null.
                    GaldalinTrace.WriteException(ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Release title to staff
        /// </summary>
        /// <param name="titleVersionID"></param>
        public void ReleaseTitle(string titleVersionID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        // A non-guid id throws FormatException, which is traced and rethrown.
                        Guid TitleVersionID = new Guid(titleVersionID);
                        // Every TitleVersion row with this id is updated through the data
                        // context's change tracking.
                        var titleVersions = objCTX.TitleVersions.Where(e => e.TitleVersionID == TitleVersionID);
                        foreach (TitleVersion tv in titleVersions)
                        {
                            // Status becomes Released, and both the modification date and the
                            // staff release date are set to local now.
                            tv.Status = ((int)TitleStatus.Released);
                            tv.DateModified = DateTime.Now;
                            tv.DateReleasedToStaff = DateTime.Now;
                        }

                        // All tracked changes are written in one SubmitChanges call; no matching
                        // row means nothing is written.
                        objCTX.SubmitChanges();
                        objCTX.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are traced and rethrown.
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Release the title version id from the deleted title version list table. The title version id will be entered in this table, 
        /// when client installer's un-installation plugin will un-install a title.
        /// </summary>
        /// <param name="titleVersionID"></param>
        public void ReleaseFromDeletedTitleList(string titleVersionID)
        {
            using (new FunctionTimer())
            {
                // Created before the try so the finally can always close and dispose it.
                SqlConnection kcDB = new SqlConnection(GetDBConnection());
                var command = (SqlCommand)null;

                try
                {
                    kcDB.Open();
                    StringBuilder sbLine = new StringBuilder();
                    // Upsert in one batch: an existing row for the id gets DBFLAG 0 and a fresh
                    // UTC modified date, otherwise a row with the same values is inserted.
                    // DoesExtensionNeedUpgrade later reads that modified date.
                    sbLine.Append("IF EXISTS ( SELECT * FROM ECOSYSTEM.TITLEVERSIONDELETED where TITLEVERSIONID = @titleVersionID)");
                    sbLine.Append(" BEGIN");
                    sbLine.Append(" UPDATE ECOSYSTEM.TITLEVERSIONDELETED SET DBFLAG = 0, DATEMODIFIED = GETUTCDATE() WHERE TitleVersionID = @titleVersionID");
                    sbLine.Append(" END");
                    sbLine.Append(" ELSE");
                    sbLine.Append(" BEGIN");
                    sbLine.Append(" INSERT INTO ECOSYSTEM.TITLEVERSIONDELETED(TITLEVERSIONID, DBFLAG, DATEMODIFIED) VALUES ( @titleVersionID, 0, GETUTCDATE() )");
                    sbLine.Append(" END");
                    command = kcDB.CreateCommand();
                    command.CommandText = sbLine.ToString();
                    // A null id is sent as an empty string.
                    command.Parameters.AddWithValue("@titleVersionID", titleVersionID ?? string.Empty);
                    // The affected row count goes to the trace.
                    GaldalinTrace.WriteLine(command.ExecuteNonQuery().ToString());
                }
                catch (Exception ex)
                {
                    // Errors are traced and rethrown; the finally still closes the connection.
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
                finally
                {
                    if (command != null)
                    {
                        command.Dispose();
                    }
                    command = null;
                    if (kcDB.State == System.Data.ConnectionState.Open)
                    {
                        kcDB.Close();
                    }
                    kcDB.Dispose();
                    kcDB = null;
                }
            }
        }

        /// <summary>
        /// Revert release title version to the un-released mode 
        /// </summary>
        /// <param name="titleVersionID"></param>
        public void UnReleaseTitle(string titleVersionID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A fixed 1901 staff release date; the title version readers show any 1901
                    // date as empty text.
                    DateTime preDate = new DateTime(1901, 2, 2, 0, 0, 0);
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        // A non-guid id throws FormatException, which is traced and rethrown.
                        Guid TitleVersionID = new Guid(titleVersionID);
                        // All TitleVersion rows with this id are set back to Installed.
                        var titleVersions = objCTX.TitleVersions.Where(e => e.TitleVersionID == TitleVersionID);
                        foreach (TitleVersion tv in titleVersions)
                        {
                            tv.Status = ((int)TitleStatus.Installed);
                            tv.DateModified = DateTime.Now;
                            tv.DateReleasedToStaff = preDate;
                        }

                        objCTX.SubmitChanges();
                        objCTX.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
            }
        }
        #endregion

        #region Audit area list

        /// <summary>
        /// Get the audit list ( contains audit name, sequence number, html file name, hide conditional arguments, tip arguments )
        /// </summary>
        /// <param name="titleversionID"></param>
        /// <returns></returns>
        public List<IAuditArea> GetAuditAreaList(string titleversionID)
        {
            try
            {
                List<IAuditArea> auditAreaList = null;

                // A cache miss loads every audit area of the title; a null id throws at Trim,
                // which is traced and rethrown.
                if (!DBContentLibrary.titleBaseAuditAreaList.TryGetValue(titleversionID.Trim().ToUpper(), out auditAreaList))
                {
                    string connection = this.GetDBConnection();
                    // A non-guid id throws FormatException, rethrown by the catch.
                    Guid titleVersionCID = new Guid(titleversionID);

                    // A new list collects the areas; it is cached only after a full read.
                    auditAreaList = new List<IAuditArea>();
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(connection))
                    {
                        ISingleResult<USP_KC_GetAuditAreaListResult> psSet = objCTX.USP_KC_GetAuditAreaList(titleVersionCID);

                        // A null result set leaves an empty list, which is still cached.
                        if (psSet != null)
                        {
                            foreach (var record in psSet)
                            {
                                if (!String.IsNullOrEmpty(record.AuditAreaCID.ToString()))
                                {
                                    BaseAuditArea auditArea = new BaseAuditArea();
                                    // Invalid characters in the name are replaced; the other
                                    // fields of the area are left to its metadata XML.
                                    auditArea.Name = CommonFunctions.ReplaceInvalidChar(record.Name);
                                    auditArea.ReadMetaDataXML(record.MetaDataXML);

                                    auditAreaList.Add(auditArea);
                                }
                            }
                        }
                        objCTX.Dispose();
                    }
                    // Cached only after a complete read, since failures are rethrown before
                    // reaching this line.
                    DBContentLibrary.titleBaseAuditAreaList.Add(titleversionID.Trim().ToUpper(), auditAreaList);
                }
                return auditAreaList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region Methods to retrieve reference information content ( risk assessment , ARM and other content )

        /// <summary>
        /// Get the tip information with tip reference tag
        /// </summary>
        /// <param name="tipRefTag"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public Galdalin.KnowledgeCoach.Interface.Tip GetTipByRefTag(string tipRefTag, string titleVersionID)
        {
            try
            {
                // A non-guid id throws; the catch traces it and returns null.
                Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(titleVersionID));
                Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection());
                // Tips are looked up by reference tag within the title version.
                ISingleResult<USP_KC_TipSelByNameResult> psSet = objCTX.USP_KC_TipSelByName(titleVersionCID, tipRefTag);

                Galdalin.KnowledgeCoach.Interface.Tip tip = null;
                // Only the first row is used; the loop breaks after it.
                foreach (var record in psSet)
                {
                    tip = new Galdalin.KnowledgeCoach.Interface.Tip();
                    tip.Name = record.TipName;
                    tip.Source = record.Source;
                    // TipCategory holds the numeric value of the enum.
                    tip.TipCategory = (TipCategory)(int)(record.TipCategory);
                    break;
                }
                objCTX.Dispose();
                // Null when no tip matches.
                return tip;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Get the formatting style OpenXml that are used to create the table template.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="openXMLKey"></param>
        /// <returns></returns>
        public string GetOpenXMLFormattingFromStyleTemplate(string titleVersionID, string openXMLKey)
        {
            try
            {
                // A non-guid id throws here; the catch returns an empty string.
                Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(titleVersionID));

                // Loads the title's formatting document on first use, into the same cache
                // GetWorkpaperDefination fills.
                if (!DBContentLibrary.tabletemplateFormatDocumentCached.ContainsKey(titleVersionID.Trim().ToUpper()))
                {
                    System.Data.Linq.Binary cssFile;
                    GetGenericContentByTitleVersionRefTag(titleVersionCID, "FILE_TABLE_TEMPLATES", out cssFile);
                    if (cssFile != null && cssFile.Length > 0)
                    {
                        TemplateOpenXMLDocument documentFormat = new TemplateOpenXMLDocument(cssFile.ToArray());
                        DBContentLibrary.tabletemplateFormatDocumentCached.Add(titleVersionID.Trim().ToUpper(), documentFormat);
                    }
                }

                // openXMLKey is an XML fragment whose root element name selects the formatting
                // entry. Example: '<X/>' looks up 'X'.
                if (!String.IsNullOrEmpty(openXMLKey) && DBContentLibrary.tabletemplateFormatDocumentCached != null
                                            && DBContentLibrary.tabletemplateFormatDocumentCached.ContainsKey(titleVersionID.Trim().ToUpper())
                                        && DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection != null)
                {
                    XElement xNode = XElement.Parse(openXMLKey);
                    ElementOpenXml elementOpenXml = DBContentLibrary.tabletemplateFormatDocumentCached[titleVersionID.Trim().ToUpper()].ElementOpenXMLCollection.Find(xNode.Name.LocalName);

                    if (elementOpenXml != null && elementOpenXml.OpenXml != null)
                    {
                        return elementOpenXml.OpenXml.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Empty string when the key is empty, the title has no formatting file, nothing
            // matches or any step throws.
            return string.Empty;
        }

        /// <summary>
        /// Get the entire file that contains all the list manager content ( risk assessment and such, all list manager file in dci workbook, exectly same file data )
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetListManagerXML(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryListManagerXML = null;
                    // A fixed temp file name shared by every title; each call rewrites it.
                    string binderFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lstmanager.xml");
                    // An old file is removed first; failures are ignored, and the write below
                    // replaces the content anyway.
                    try
                    {
                        if (File.Exists(binderFilePath))
                        {
                            File.Delete(binderFilePath);
                        }
                    }
                    catch { }
                    // Reads the FILE_LISTS_XML generic content; on failure that helper shows a
                    // message and rethrows, and the catch here shows a second one.
                    GetListManagerXML(titleVersionID, out binaryListManagerXML);
                    if (binaryListManagerXML != null)
                    {
                        // The bytes go through a file so XmlDocument.Load reads them with their
                        // own encoding; OuterXml returns the parsed document as text.
                        File.WriteAllBytes(binderFilePath, binaryListManagerXML.ToArray());
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.Load(binderFilePath);
                        return xDoc.OuterXml;
                    }
                    // Missing content is traced and an empty string returned.
                    GaldalinTrace.WriteLine("ERROR : FILE_LISTS_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the object model type file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetObjectModelTypeXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Fixed name in the temp folder: every title writes to the same file, so the
                    // returned path holds this title's content only until the next call.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "objectmodeltype.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // The object model type content is generic content under
                    // FILE_OBJECTMODELTYPE_XML; a non-guid id throws and ends in the catch.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_OBJECTMODELTYPE_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        // The path is returned, not the content; callers read the file themselves.
                        return filePath;
                    }
                    // Missing content is traced and an empty string returned, the same value as
                    // after an error.
                    GaldalinTrace.WriteLine("ERROR : FILE_OBJECTMODELTYPE_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    // Errors are shown in a message box as well as traced.
                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the rules template file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetRulesTemplateXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Same pattern as the object model type file, under the fixed name
                    // rulestemplate.xml.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rulestemplate.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_RULESTEMPLATE_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_RULESTEMPLATE_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        // A path on success; an empty string on missing content or error.
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_RULESTEMPLATE_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the data reference object model file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetDataReferenceObjectModelXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Fixed name datareference.xml, shared by all titles.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "datareference.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_DATAREFERENCEOBJECTMODEL_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_DATAREFERENCEOBJECTMODEL_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_DATAREFERENCEOBJECTMODEL_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the user data object model file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetUserDataObjectModelXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Fixed name userdatamodel.xml, shared by all titles.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "userdatamodel.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_USERDATAOBJECTMODEL_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_USERDATAOBJECTMODEL_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_USERDATAOBJECTMODEL_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the flow rule model file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetFlowRuleModelXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Fixed name flowrulemodel.xml, shared by all titles.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "flowrulemodel.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_FLOWRULEMODEL_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_FLOWRULEMODEL_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_FLOWRULEMODEL_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the other info file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetOtherInfoXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Fixed name otherinfo.xml, shared by all titles.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "otherinfo.xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_OTHERINFO_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_OTHERINFO_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_OTHERINFO_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the roll forward map file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetRollforwardMapXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // The title id is part of the name, so roll forward maps of different titles
                    // can coexist in the temp folder. Example: id 'T' gives rollforwardmapT.xml.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rollforwardmap" + titleVersionID + ".xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_ROLLFORWARDMAP_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_ROLLFORWARDMAP_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_ROLLFORWARD_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Write the value key map file of the title version in the temp folder and return its path
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetValueKeyMapXMLFile(string titleVersionID)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryContent = null;
                    // Title-specific name as for the roll forward map: id 'T' gives
                    // valuekeymapT.xml.
                    string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "valuekeymap" + titleVersionID + ".xml");
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch { }
                    // Generic content reference tag FILE_VALUEKEYMAP_XML.
                    GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), "FILE_VALUEKEYMAP_XML", out binaryContent);
                    if (binaryContent != null)
                    {
                        File.WriteAllBytes(filePath, binaryContent.ToArray());
                        return filePath;
                    }
                    GaldalinTrace.WriteLine("ERROR : FILE_VALUEKEY_XML is returned NULL.");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    ShowContentException(ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Get the extension assembly of the title version
        /// </summary>
        public string GetExtensionDLLFile(string titleVersionID, string fileName, string baseExtensionFileName)
        {
            // Source content FILE_EXTENSION_SOURCECODE is built from the first
            // '*extension*.csproj' in the archive, with the base extension file name passed on;
            // without source, FILE_EXTENSION_DLL is written as the assembly.
            return GetCompiledFile(titleVersionID, fileName, "FILE_EXTENSION_SOURCECODE", "TestExtensionCodePath", "FILE_EXTENSION_DLL", "*extension*.csproj", baseExtensionFileName);
        }

        /// <summary>
        /// Get the program step control assembly of the title version
        /// </summary>
        public string GetProgramStepControlFile(string titleVersionID, string fileName)
        {
            // Source FILE_EXTENSION_PSCONTROL is built from any top-level project file;
            // FILE_EXTENSION_PSCONTROLDLL is the fallback, and no base extension file name is
            // passed.
            return GetCompiledFile(titleVersionID, fileName, "FILE_EXTENSION_PSCONTROL", "TestExtensionControlCodePath", "FILE_EXTENSION_PSCONTROLDLL", "*.csproj", string.Empty);
        }

        /// <summary>
        /// Get the risk control assembly of the title version
        /// </summary>
        public string GetRiskControlFile(string titleVersionID, string fileName)
        {
            // Source FILE_EXTENSION_RISKCONTROL, fallback FILE_EXTENSION_RISKCONTROLDLL, built
            // from any top-level project file.
            return GetCompiledFile(titleVersionID, fileName, "FILE_EXTENSION_RISKCONTROL", "TestExtensionControlCodePath", "FILE_EXTENSION_RISKCONTROLDLL", "*.csproj", string.Empty);
        }

        /// <summary>
        /// Get the tip control assembly of the title version
        /// </summary>
        public string GetTipControlFile(string titleVersionID, string fileName)
        {
            // Source FILE_EXTENSION_TIPCONTROL, fallback FILE_EXTENSION_TIPCONTROLDLL, built from
            // any top-level project file.
            return GetCompiledFile(titleVersionID, fileName, "FILE_EXTENSION_TIPCONTROL", "TestExtensionControlCodePath", "FILE_EXTENSION_TIPCONTROLDLL", "*.csproj", string.Empty);
        }

        /// <summary>
        /// Get the diagnostic control assembly of the title version
        /// </summary>
        public string GetDiagnosticControlFile(string titleVersionID, string fileName)
        {
            // Source FILE_EXTENSION_DIAGNOSTICCONTROL, fallback
            // FILE_EXTENSION_DIAGNOSTICCONTROLDLL, built from any top-level project file.
            return GetCompiledFile(titleVersionID, fileName, "FILE_EXTENSION_DIAGNOSTICCONTROL", "TestExtensionControlCodePath", "FILE_EXTENSION_DIAGNOSTICCONTROLDLL", "*.csproj", string.Empty);
        }

        /// <summary>
        /// Write the help file of the title version for the binder in the temp folder and return its path
        /// </summary>
        /// <param name="binderID"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public string GetTitleHelpFile(string binderID, string titleVersionID)
        {
            using (new FunctionTimer(binderID + "    " + titleVersionID))
            {
                // Returned when there is no help content or an error occurs; this method never
                // writes that file.
                string defaultHelpFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "KCHelp.chm");
                try
                {
                    titleVersionID = titleVersionID.ToUpper();
                    string binderKey = binderID.ToUpper();
                    // Temp file named from the upper-case binder and title ids. Example: binder
                    // 'b1' and title 't1' give '~KCB1!{T1}.chm'.
                    string helpFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "~KC" + binderKey + "!{" + titleVersionID + "}.chm");
                    System.Data.Linq.Binary helpFileContent = null;
                    // Trimming happens after the path is built, so the cache key drops surrounding
                    // spaces that the file name keeps.
                    titleVersionID = titleVersionID.ToUpper().Trim();
                    // The help bytes are read once per title; a null result is cached too.
                    if (!DBContentLibrary.titleCHMCached.ContainsKey(titleVersionID))
                    {
                        string genericContentRefTag = "FILE_TITLE_CHM";
                        Guid titleVersionGuid = new Guid(titleVersionID);
                        GetGenericContentByTitleVersionRefTag(titleVersionGuid, genericContentRefTag, out helpFileContent);
                        DBContentLibrary.titleCHMCached.Add(titleVersionID, helpFileContent);
                    }
                    else
                    {
                        helpFileContent = DBContentLibrary.titleCHMCached[titleVersionID];
                    }

                    if (helpFileContent != null)
                    {
                        // An existing file of that name is reused without rewriting.
                        if (!File.Exists(helpFilePath))
                        {
                            using (new ScopeTimer("Writing " + helpFilePath))
                            {
                                File.WriteAllBytes(helpFilePath, helpFileContent.ToArray());
                            }
                        }
                        GaldalinTrace.WriteLine("GetTitleHelpFile='" + helpFilePath + "'");
                        return helpFilePath;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Errors are shown and traced; the default path is returned.
                    ShowContentException(ex);
                }
                return defaultHelpFilePath;
            }
        }

        /// <summary>
        /// Get the version of the content library database
        /// </summary>
        /// <returns></returns>
        public string GetKCDatabaseVersion()
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        IQueryable<DatabaseInfo> query = from info in objCTX.DatabaseInfos
                                                         select info;
                        if (query == null)
                        {
                            return null;
                        }
                        // First throws on an empty DatabaseInfo table; the catch traces and
                        // rethrows.
                        return query.First().DatabaseVersion;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Register the content cache storage for a title version
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="contentStorageList"></param>
        public void SetupRequiredCaching(string titleVersionID, CachedContentStorage contentStorageList)
        {
            try
            {
                if (DBContentLibrary.titleBasedContentStorageList == null)
                {
                    DBContentLibrary.titleBasedContentStorageList = new Dictionary<string, CachedContentStorage>();
                }
                // Add throws for a title that already has storage, including one created by
                // GetProgramStepList1; the catch traces it and the existing storage stays in
                // place.
                DBContentLibrary.titleBasedContentStorageList.Add(titleVersionID.Trim().ToUpper(), contentStorageList);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Update the meta data xml of the table template of a workpaper element
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="elementID"></param>
        /// <param name="metaDataTemplateXML"></param>
        public void UpdateTableTemplateInformation(string titleVersionID, string elementID, string metaDataTemplateXML)
        {
            using (new FunctionTimer())
            {
                SqlConnection kcDB = new SqlConnection(GetDBConnection());
                SqlCommand command = null;

                try
                {
                    kcDB.Open();
                    Guid elementGuid = Guid.Empty;
                    // Non-guid element ids are matched through this bookmark attribute text inside
                    // the element's item XML. Example: id 'tbl1' gives the pattern BKMRKID="TBL1"
                    // after upper-casing.
                    string bookmarkAttribute = "bkmrkid=\"" + elementID + "\"";
                    StringBuilder sbLine = new StringBuilder();
                    // A guid element id is matched on workpaperelementid; any other id by the
                    // bookmark pattern.
                    if (Guid.TryParse(elementID, out elementGuid))
                    {
                        // The table template is reached from the element through its table
                        // definition, limited to elements of the title's library items; every
                        // template linked this way is updated, including when other definitions
                        // share it.
                        sbLine.Append("update contentlibrary.tabletemplate set metadataxml = @metaDataXML");
                        sbLine.Append(" where tabletemplateid in ");
                        sbLine.Append("( ");
                        sbLine.Append("select tabletemplateid from contentlibrary.tabledefinition where tabledefinitionid in ");
                        sbLine.Append("( ");
                        sbLine.Append("select tabledefinitionid from contentlibrary.workpaperelement where workpaperelementid = @elementID");
                        sbLine.Append(" and ");
                        sbLine.Append(" WorkpaperDefinitionCID in ");
                        sbLine.Append("( ");
                        sbLine.Append("Select CID from Ecosystem.LibraryItem where TitleVersionID = @titleVersionID");
                        sbLine.Append(")))");
                    }
                    else
                    {
                        sbLine.Append("update contentlibrary.tabletemplate set metadataxml = @metaDataXML");
                        sbLine.Append(" where tabletemplateid in ");
                        sbLine.Append("( ");
                        sbLine.Append("select tabletemplateid from contentlibrary.tabledefinition where tabledefinitionid in ");
                        sbLine.Append("( ");
                        // Item XML is trimmed and upper-cased in SQL so the upper-case pattern
                        // matches regardless of case; the pattern sits between two % wildcards.
                        sbLine.Append("select tabledefinitionid from contentlibrary.workpaperelement where LTRIM(RTRIM(UPPER(ItemXML))) like '%' + @itemXMLPattern + '%'");
                        sbLine.Append(" and ");
                        sbLine.Append(" WorkpaperDefinitionCID in ");
                        sbLine.Append("( ");
                        sbLine.Append("Select CID from Ecosystem.LibraryItem where TitleVersionID = @titleVersionID");
                        sbLine.Append(")))");
                    }
                    command = kcDB.CreateCommand();
                    command.CommandText = sbLine.ToString();
                    // All four parameters are bound in both branches, and each command text uses
                    // three of them. Null values are sent as empty strings.
                    command.Parameters.AddWithValue("@metaDataXML", metaDataTemplateXML ?? string.Empty);
                    command.Parameters.AddWithValue("@elementID", elementID ?? string.Empty);
                    command.Parameters.AddWithValue("@itemXMLPattern", bookmarkAttribute.Trim().ToUpper());
                    command.Parameters.AddWithValue("@titleVersionID", titleVersionID ?? string.Empty);
                    // A count of zero in the trace means no element matched.
                    GaldalinTrace.WriteLine(command.ExecuteNonQuery().ToString());
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Errors are traced and rethrown; the finally releases command and connection.
                    throw ex;
                }
                finally
                {
                    if (command != null)
                    {
                        command.Dispose();
                    }
                    command = null;
                    if (kcDB.State == System.Data.ConnectionState.Open)
                    {
                        kcDB.Close();
                    }
                    kcDB.Dispose();
                    kcDB = null;
                }
            }
        }

        /// <summary>
        /// Update the meta data override xml of the table definition of a workpaper element
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="elementID"></param>
        /// <param name="metaDataOverrideXML"></param>
        public void UpdateTableDefinitionInformation(string titleVersionID, string elementID, string metaDataOverrideXML)
        {
            using (new FunctionTimer())
            {
                SqlConnection kcDB = new SqlConnection(GetDBConnection());
                SqlCommand command = null;

                try
                {
                    kcDB.Open();
                    Guid elementGuid = Guid.Empty;
                    // Bookmark pattern built as in UpdateTableTemplateInformation.
                    string bookmarkAttribute = "bkmrkid=\"" + elementID + "\"";
                    StringBuilder sbLine = new StringBuilder();
                    if (Guid.TryParse(elementID, out elementGuid))
                    {
                        // Same element matching as the template update, but this update stops one
                        // level higher, at the table definition itself.
                        sbLine.Append("update contentlibrary.TableDefinition set metadataxml = @metaDataXML");
                        sbLine.Append(" where tabledefinitionid in ");
                        sbLine.Append("( ");
                        sbLine.Append("select tabledefinitionid from contentlibrary.workpaperelement where workpaperelementid = @elementID");
                        sbLine.Append(" and ");
                        sbLine.Append(" WorkpaperDefinitionCID in ");
                        sbLine.Append("( ");
                        sbLine.Append("Select CID from Ecosystem.LibraryItem where TitleVersionID = @titleVersionID");
                        sbLine.Append("))");
                    }
                    else
                    {
                        sbLine.Append("update contentlibrary.TableDefinition set metadataxml = @metaDataXML");
                        sbLine.Append(" where tabledefinitionid in ");
                        sbLine.Append("( ");
                        sbLine.Append("select tabledefinitionid from contentlibrary.workpaperelement where LTRIM(RTRIM(UPPER(ItemXML))) like '%' + @itemXMLPattern + '%'");
                        sbLine.Append(" and ");
                        sbLine.Append(" WorkpaperDefinitionCID in ");
                        sbLine.Append("( ");
                        sbLine.Append("Select CID from Ecosystem.LibraryItem where TitleVersionID = @titleVersionID");
                        sbLine.Append("))");
                    }
                    command = kcDB.CreateCommand();
                    command.CommandText = sbLine.ToString();
                    // Parameters as in the template update; null values become empty strings.
                    command.Parameters.AddWithValue("@metaDataXML", metaDataOverrideXML ?? string.Empty);
                    command.Parameters.AddWithValue("@elementID", elementID ?? string.Empty);
                    command.Parameters.AddWithValue("@itemXMLPattern", bookmarkAttribute.Trim().ToUpper());
                    command.Parameters.AddWithValue("@titleVersionID", titleVersionID ?? string.Empty);
                    GaldalinTrace.WriteLine(command.ExecuteNonQuery().ToString());
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw ex;
                }
                finally
                {
                    if (command != null)
                    {
                        command.Dispose();
                    }
                    command = null;
                    if (kcDB.State == System.Data.ConnectionState.Open)
                    {
                        kcDB.Close();
                    }
                    kcDB.Dispose();
                    kcDB = null;
                }
            }
        }

        /// <summary>
        /// Get the program steps of the audit area given as second parameter
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetProgramStepList1(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // A null or blank title id returns null before any lookup.
                if (titleVersionID == null || titleVersionID.Trim() == string.Empty)
                {
                    return null;
                }

                CachedContentStorage contentStorage = null;
                // The audit area reference tag is the second parameter; fewer than two parameters
                // throws, which is shown and rethrown.
                string auditAreaRefTag = arrParameters[1];
                DataList programSteps = null;

                // Creates and registers storage for a title seen for the first time, the same kind
                // of storage SetupRequiredCaching registers.
                if (!DBContentLibrary.titleBasedContentStorageList.TryGetValue(titleVersionID.Trim().ToUpper(), out contentStorage))
                {
                    contentStorage = new CachedContentStorage();
                    DBContentLibrary.titleBasedContentStorageList.Add(titleVersionID.Trim().ToUpper(), contentStorage);
                }

                if (contentStorage != null)
                {
                    // Program steps of all audit areas are loaded together the first time, or
                    // again while the cached map is empty.
                    if (contentStorage.CachedProgramStepList == null || contentStorage.CachedProgramStepList.Count == 0)
                    {
                        contentStorage.CachedProgramStepList = new Dictionary<string, DataList>();
                        GetProgramStepList1(titleVersionID, contentStorage.CachedProgramStepList);
                    }
                    // Lookup by trimmed upper-case area tag; an unknown area gives null.
                    contentStorage.CachedProgramStepList.TryGetValue(auditAreaRefTag.Trim().ToUpper(), out programSteps);
                }
                return programSteps;
            }
            catch (Exception ex)
            {
                // Errors are shown, then rethrown.
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the custom program steps ( CSL_ ) of a title version
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public DataList GetCustomProgramStepList(string titleVersionID)
        {
            // Returned even after a failure, holding the steps read up to that point.
            DataList customProgramSteps = new DataList();
            using (new FunctionTimer("TitleVersion='" + titleVersionID + "', searchPattern='CSL%'"))
            {
                try
                {
                    Guid titleVersionCID = new Guid(titleVersionID);
                    // A SQL LIKE pattern; '_' there also matches any single character.
                    string searchPattern = "CSL_%";
                    BaseData otherContent = null;
                    BaseData parentContent = null;
                    // Upper-case names to rows, used to find each child's parent.
                    Dictionary<string, BaseData> otherContentLookUp = new Dictionary<string, BaseData>();
                    Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection());
                    // Allows the procedure up to 120 seconds.
                    objCTX.CommandTimeout = 120;

                    // The two empty strings take the positions that BuildOtherContentCache fills
                    // with exclude patterns.
                    ISingleResult<USP_KC_OtherContentSelByNameLikeResult> psSet = objCTX.USP_KC_OtherContentSelByNameLike(titleVersionCID, searchPattern, string.Empty, string.Empty);

                    foreach (var record in psSet)
                    {
                        otherContent = new BaseData();

                        if (!record.ContentID.Equals(null))
                        {
                            otherContent.ID = record.ContentID.ToString();
                        }

                        if (record.Name != null)
                        {
                            // Names are trimmed and upper-cased because they serve as parent
                            // lookup keys below.
                            otherContent.Name = record.Name.Trim().ToUpper();
                        }
                        if (record.HideConditionExpression != null)
                        {
                            otherContent.HideCondition = record.HideConditionExpression;
                        }
                        if (record.TipExpression != null)
                        {
                            otherContent.TipExpression = record.TipExpression;
                        }
                        if (record.RuleInfoExpression != null)
                        {
                            otherContent.RuleInfoExpression = record.RuleInfoExpression;
                        }
                        if (record.ShowAnsChangeNotification != null && record.ShowAnsChangeNotification.Trim() != string.Empty)
                        {
                            // Convert.ToBoolean accepts only 'True' or 'False', ignoring case; any
                            // other text throws and ends the whole method in its catch.
                            otherContent.ShowAnsChangeNotification = Convert.ToBoolean(record.ShowAnsChangeNotification.Trim());
                        }
                        // Item XML attributes extend the row; a parse or attribute failure is
                        // traced and skips only the remaining attributes of this row.
                        if (!String.IsNullOrEmpty(record.ItemXML))
                        {
                            try
                            {
                                XElement xOtherContentItemXML = XElement.Parse(record.ItemXML);
                                foreach (XAttribute xAttr in xOtherContentItemXML.Attributes())
                                {
                                    // Attribute names are compared upper-cased. Known names go to
                                    // typed properties, PSNAME is stored as NAME, and any other
                                    // attribute is stored under its upper-case name.
                                    switch (xAttr.Name.ToString().Trim().ToUpper())
                                    {
                                        case "RESETCONDITIONEXPRESSION":
                                            otherContent.ResetConditionExpression = xAttr.Value;
                                            break;
                                        case "NADIAGNOSTICS":
                                            otherContent.NotApplicableDiagnostics = xAttr.Value;
                                            break;
                                        // Display text joins the first normalText and the trimmed
                                        // first italicText with a space, then trims. Example:
                                        // 'See' and 'part 2 ' give 'See part 2'. A missing element
                                        // throws into the inner catch.
                                        case "ARMLINKURL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        // Same as ARMLINKURL except that the normal text is
                                        // trimmed before joining.
                                        case "URL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value.Trim() + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        case "STYLEOPENXML":
                                            otherContent.StyleReference = xAttr.Value;
                                            break;
                                        case "PSNAME":
                                            otherContent.SetValue("NAME", xAttr.Value);
                                            break;
                                        default:
                                            otherContent.SetValue(xAttr.Name.ToString().Trim().ToUpper(), xAttr.Value);
                                            break;
                                    }
                                }
                            }
                            catch (Exception innerExc)
                            {
                                GaldalinTrace.WriteLine(" Error Reading Item XML from Other Content for RefTag : " + record.Name + Environment.NewLine + "Exception  = " + innerExc.Message);
                            }
                        }
                        // Standard columns are stored as values under fixed upper-case keys.
                        otherContent.SetValue("PARENTREFTAG", record.ParentRefTag.ToString());
                        otherContent.SetValue("DESCRIPTION", record.Description);
                        otherContent.SetValue("LISTEXPRESSION", record.ListExpression);
                        otherContent.SetValue("LISTTYPE", record.ListType.ToString());
                        otherContent.SetValue("INTERNALID", record.InternalID.ToString());

                        // A child is attached only if its parent was read earlier in the result
                        // set; otherwise it is not added anywhere.
                        if (!String.IsNullOrEmpty(record.ParentRefTag.Trim()))
                        {
                            parentContent = null;
                            if (otherContentLookUp.TryGetValue(record.ParentRefTag.ToUpper().ToString(), out parentContent) && parentContent != null)
                            {
                                parentContent.ChildDatas.AddData(otherContent);
                            }
                        }
                        else
                        {
                            // Rows without a parent are the top-level custom program steps.
                            customProgramSteps.Add(otherContent);
                        }

                        // For duplicate names the first row stays the lookup target.
                        if (!otherContentLookUp.ContainsKey(otherContent.Name))
                        {
                            otherContentLookUp.Add(otherContent.Name.ToString(), otherContent);
                        }
                    }
                    // The lookup is dropped; the tree built through it stays in the returned list.
                    otherContentLookUp.Clear();
                    otherContentLookUp = null;

                    psSet.Dispose();
                    objCTX.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors are shown and traced, not rethrown.
                    ShowContentException(ex);
                    GaldalinTrace.WriteException(ex);
                }
            }
            return customProgramSteps;
        }

        /// <summary>
        /// Get the custom program steps along with their ancestors for the given children reference tags
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="inString"></param>
        /// <returns></returns>
        public DataList GetCustomProgramStepList(string titleVersionID, string inString)
        {
            DataList customProgramSteps = new DataList();
            SqlConnection kcDB = null;
            SqlCommand command = null;
            SqlDataReader reader = null;
            using (new FunctionTimer("TitleVersion='" + titleVersionID + "', searchPattern='CSL%'"))
            {
                try
                {
                    // Built only so that a malformed id throws before the database is opened.
                    new Guid(titleVersionID);
                    BaseData otherContent = null;
                    BaseData parentContent = null;
                    Dictionary<string, BaseData> otherContentLookUp = new Dictionary<string, BaseData>();

                    kcDB = new SqlConnection(GetDBConnection());
                    kcDB.Open();
                    command = kcDB.CreateCommand();
                    // Calls the ancestors procedure directly through SqlCommand, with a 120 second
                    // timeout.
                    command.CommandText = "ContentLibrary.USP_KC_OtherContentSelAncestors";
                    command.CommandTimeout = 120;
                    command.CommandType = CommandType.StoredProcedure;
                    SqlParameter titleVersionParameter = new SqlParameter("@i_uTitleVersionID", titleVersionID);
                    // inString is passed unchanged as the children reference tags.
                    SqlParameter childrenRefTagsParameter = new SqlParameter("@i_sChildrenRefTags", inString);
                    command.Parameters.Add(titleVersionParameter);
                    command.Parameters.Add(childrenRefTagsParameter);
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        otherContent = new BaseData();

                        // Values are read by column name and converted with ToString.
                        if (reader["OtherContentCID"] != null)
                        {
                            otherContent.ID = reader["OtherContentCID"].ToString();
                        }
                        if (reader["RefTag"] != null)
                        {
                            otherContent.Name = reader["RefTag"].ToString().Trim().ToUpper();
                        }
                        if (reader["HideConditionExpression"] != null)
                        {
                            otherContent.HideCondition = string.Empty;
                        }
                        if (reader["TipExpression"] != null)
                        {
                            otherContent.TipExpression = reader["TipExpression"].ToString();
                        }
                        if (reader["RuleInfoExpression"] != null)
                        {
                            otherContent.RuleInfoExpression = reader["RuleInfoExpression"].ToString();
                        }
                        if (reader["ShowAnsChangeNotification"] != null && reader["ShowAnsChangeNotification"].ToString().Trim() != string.Empty)
                        {
                            otherContent.ShowAnsChangeNotification = Convert.ToBoolean(reader["ShowAnsChangeNotification"].ToString().Trim());
                        }
                        // Item XML attributes map as in the other readers; a parse failure,
                        // including on empty text, only skips the attributes of this row.
                        if (reader["ItemXML"] != null)
                        {
                            try
                            {
                                XElement xOtherContentItemXML = XElement.Parse(reader["ItemXML"].ToString());
                                foreach (XAttribute xAttr in xOtherContentItemXML.Attributes())
                                {
                                    switch (xAttr.Name.ToString().Trim().ToUpper())
                                    {
                                        case "RESETCONDITIONEXPRESSION":
                                            otherContent.ResetConditionExpression = xAttr.Value;
                                            break;
                                        case "NADIAGNOSTICS":
                                            otherContent.NotApplicableDiagnostics = xAttr.Value;
                                            break;
                                        case "ARMLINKURL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        case "URL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value.Trim() + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        case "STYLEOPENXML":
                                            otherContent.StyleReference = xAttr.Value;
                                            break;
                                        case "PSNAME":
                                            otherContent.SetValue("NAME", xAttr.Value);
                                            break;
                                        default:
                                            otherContent.SetValue(xAttr.Name.ToString().Trim().ToUpper(), xAttr.Value);
                                            break;
                                    }
                                }
                            }
                            catch (Exception innerExc)
                            {
                                GaldalinTrace.WriteLine(" Error Reading Item XML from Other Content for RefTag : " + otherContent.Name + Environment.NewLine + "Exception  = " + innerExc.Message);
                            }
                        }
                        // Standard columns go under fixed upper-case keys; a DBNull column gives
                        // an empty string through ToString.
                        otherContent.SetValue("PARENTREFTAG", reader["ParentRefTag"].ToString());
                        otherContent.SetValue("DESCRIPTION", reader["Description"].ToString());
                        otherContent.SetValue("LISTEXPRESSION", reader["ListExpression"].ToString());
                        otherContent.SetValue("LISTTYPE", reader["ListType"].ToString());
                        otherContent.SetValue("INTERNALID", reader["InternalID"].ToString());

                        // Parent attachment works as in the single-argument overload: only parents
                        // read earlier are found.
                        if (!String.IsNullOrEmpty(reader["ParentRefTag"].ToString()))
                        {
                            parentContent = null;
                            if (otherContentLookUp.TryGetValue(reader["ParentRefTag"].ToString().ToUpper().ToString(), out parentContent) && parentContent != null)
                            {
                                parentContent.ChildDatas.AddData(otherContent);
                            }
                        }
                        else
                        {
                            customProgramSteps.Add(otherContent);
                        }

                        if (!otherContentLookUp.ContainsKey(otherContent.Name))
                        {
                            otherContentLookUp.Add(otherContent.Name.ToString(), otherContent);
                        }
                    }
                    reader.Close();
                    reader.Dispose();
                    otherContentLookUp.Clear();
                    otherContentLookUp = null;
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Reader, command and connection are released here whether or not the loop
                    // finished.
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                    if (kcDB != null)
                    {
                        if (kcDB.State == ConnectionState.Open)
                        {
                            kcDB.Close();
                        }
                        kcDB.Dispose();
                        kcDB = null;
                    }
                }
            }
            return customProgramSteps;
        }

        /// <summary>
        /// Get the reference tags of all the custom program steps ( CSL_ ) of a title version
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public List<string> GetCustomProgramStepIDs(string titleVersionID)
        {
            List<string> customProgramStepIDs = new List<string>();
            SqlConnection kcDB = null;
            SqlCommand command = null;
            SqlDataReader reader = null;
            using (new FunctionTimer("TitleVersion='" + titleVersionID))
            {
                try
                {
                    kcDB = new SqlConnection(GetDBConnection());
                    kcDB.Open();
                    command = kcDB.CreateCommand();
                    // LIKE 'CSL_%' selects tags starting with CSL and at least one more character,
                    // since '_' matches any single character, within the title's library items.
                    command.CommandText = "Select RefTag from ContentLibrary.OtherContent where RefTag like 'CSL_%' and OtherContentCID in ( Select CID from EcoSystem.LibraryItem where TitleVersionID = @titleVersion)";
                    command.Parameters.AddWithValue("@titleVersion", titleVersionID);
                    command.CommandTimeout = 120;
                    reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Reference tags are trimmed and upper-cased.
                        customProgramStepIDs.Add(reader[0].ToString().Trim().ToUpper());
                    }
                    reader.Close();
                    reader.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors are traced only; the ids read so far are returned.
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                    if (kcDB != null)
                    {
                        if (kcDB.State == ConnectionState.Open)
                        {
                            kcDB.Close();
                        }
                        kcDB.Dispose();
                        kcDB = null;
                    }
                }
            }
            return customProgramStepIDs;
        }

        /// <summary>
        /// Check whether the extension is older than the last modification of the title version in the deleted title list
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="extensionModifiedDateUTC"></param>
        /// <returns></returns>
        public bool DoesExtensionNeedUpgrade(string titleVersionID, DateTime extensionModifiedDateUTC)
        {
            using (new FunctionTimer())
            {
                SqlConnection kcDB = new SqlConnection(GetDBConnection());
                SqlCommand command = null;

                try
                {
                    kcDB.Open();
                    StringBuilder sbLine = new StringBuilder();
                    // Reads the modified date that ReleaseFromDeletedTitleList sets with
                    // GETUTCDATE.
                    sbLine.Append("select DateModified from EcoSystem.TitleVersionDeleted where TitleVersionID = @titleVersionID");
                    command = kcDB.CreateCommand();
                    command.CommandText = sbLine.ToString();
                    command.Parameters.AddWithValue("@titleVersionID", titleVersionID ?? string.Empty);
                    // ExecuteScalar returns null when no row matches, and Convert.ToDateTime(null)
                    // gives DateTime.MinValue, so an unlisted title never needs an upgrade.
                    DateTime dateModified = Convert.ToDateTime(command.ExecuteScalar());
                    // True only when the extension is strictly older. Example: an extension dated
                    // one day before the row's modified date needs an upgrade; equal dates do not.
                    if (extensionModifiedDateUTC.CompareTo(dateModified) < 0)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    ShowContentException(ex);
                    // Errors are traced, shown and rethrown.
                    throw ex;
                }
                finally
                {
                    if (command != null)
                    {
                        command.Dispose();
                    }
                    command = null;
                    if (kcDB.State == System.Data.ConnectionState.Open)
                    {
                        kcDB.Close();
                    }
                    kcDB.Dispose();
                    kcDB = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the ARM link list
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>        
        public Dictionary<string, BaseData> GetArmList(string titleVersionID)
        {
            // The dictionary overload keys ARM links by upper-case name and caches them per title
            // in titleARMList.
            return GetSpecificContent(titleVersionID, "ARM_%", titleARMList);
        }
        #endregion

        #region Methods to retrieve ( other content, paragraph content, financial statement assertions, audit objectives )

        /// <summary>
        /// Get the financial statement assertions, for the audit area given as first parameter when there is one
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetFinancialStatementAssertionList(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // No parameters or a blank first parameter returns the title-wide assertions;
                // otherwise the first parameter is an audit area and row ids carry its tag. A null
                // array throws, is shown and rethrown.
                if (arrParameters.Length == 0 || arrParameters[0].Trim() == string.Empty)
                {
                    return GetFinancialStatementAssertionList(titleVersionID, binderDataStore);
                }
                string auditAreaRefTag = arrParameters[0];
                return GetFinancialStatementAssertionList(titleVersionID, auditAreaRefTag, binderDataStore);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the risk assessment content with audit area ref tag for the given audit area.
        /// The audit area will be like SO for the Simplify eGathering.  For other eGathering titles
        /// audit area Ref tag is like A1.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        public DataList GetInherentRiskAssertionList(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Null or empty parameters return null; the first parameter is the audit area.
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return null;
                }
                return GetInherentRiskAssertionList(titleVersionID, arrParameters[0], binderDataStore);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the audit objectives for the audit area given as first parameter
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetAuditObjectiveList(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Null or empty parameters return null; the first parameter is the audit area.
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return null;
                }
                return GetAuditObjectiveList(titleVersionID, arrParameters[0], binderDataStore);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the ROMM matrix table content
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetROMMMatrix(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Parameters and binder data are not used; the matrix is the same for every audit
                // area.
                return GetROMMMatrix(titleVersionID);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the significant deficiency grid
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetSignificantDeficiencies(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Parameters and binder data are not used.
                return GetSignificantDeficiencies(titleVersionID);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the audit area list
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public DataList GetAuditAreaDataList(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Parameters and binder data are not used.
                return GetAuditAreaDataList(titleVersionID);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get the other content with name beginning with the first parameter
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public List<BaseData> OtherContent(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // No parameters or an empty first parameter gives null.
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(arrParameters[0]))
                {
                    return null;
                }
                // Served from the title's registered content storage, which is built from the
                // database on first use.
                List<BaseData> otherContent = GetOtherContentWithNameBeginWith(titleVersionID, arrParameters[0]);
                // Checks the item count for one known title before returning the content
                // unchanged.
                ValidateContentCount(titleVersionID, arrParameters[0], otherContent.Count);
                return otherContent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Errors are traced and rethrown without a message box.
                throw ex;
            }
        }

        /// <summary>
        /// Show a message when the number of TQ items of the known title does not match the expected count
        /// </summary>
        /// <param name="titleId"></param>
        /// <param name="parameter"></param>
        /// <param name="currentCount"></param>
        private void ValidateContentCount(string titleId, string parameter, int currentCount)
        {
            // Only one fixed title version id is checked, compared upper-cased; all other titles
            // pass without a check.
            if (titleId.Trim().ToUpper() == "D3526580-E88E-435E-A967-5109F34F93F1")
            {
                // For that title the OVERALL_TQ request must yield exactly 25 items; any other
                // count shows both numbers in a message, and the content is still returned.
                if (parameter.IsStringEqual("OVERALL_TQ") && currentCount != 25)
                {
                    KCMessageBox.Show("TQ Count doesn't match => Expected 25, Current " + currentCount.ToString());
                }
            }
        }

        /// <summary>
        /// Get the transaction cycle for the search pattern given as first parameter
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="arrParameters"></param>
        /// <param name="binderDataStore"></param>
        /// <returns></returns>
        public List<BaseData> GetTransactionCycle(string titleVersionID, string[] arrParameters, IBinderDataStore binderDataStore)
        {
            try
            {
                // Null or empty parameters return null; the first parameter is the search prefix.
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(arrParameters[0]))
                {
                    return null;
                }
                return GetTransactionCycle(titleVersionID, arrParameters[0]);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                ShowContentException(ex);
                // Errors are traced, shown and rethrown.
                throw ex;
            }
        }

        /// <summary>
        /// Get the transaction cycle in a list of base data object for a given search pattern ( like CSL_% where % is variable that is replace by the action pane )
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>        
        public List<BaseData> GetTransactionCycle(string titleVersionID, string parameter)
        {
            // A % is appended so the parameter acts as a LIKE prefix. Example: 'TC' becomes 'TC%'.
            // Results are cached per title and pattern in titleTransactionCycles.
            return GetSpecificContent(titleVersionID, parameter + "%", titleTransactionCycles);
        }

        /// <summary>
        /// Get the other content matching the search option,
        /// Data Set : A list of component that contains the paragraph reference tag and paragraph open xml
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public List<BaseData> GetSpecificContent(string titleVersionID, string searchOption, Dictionary<string, List<BaseData>> titleCacheLookup)
        {
            try
            {
                List<BaseData> returnData = null;
                // Each search option of a title has its own cache entry, keyed by title id and
                // search option.
                string cacheKey = titleVersionID.Trim().ToUpper() + "|" + searchOption.Trim().ToUpper();
                // Example key: title ' t1 ' with option 'arm_%' gives 'T1|ARM_%'.
                if (!titleCacheLookup.TryGetValue(cacheKey, out returnData))
                {
                    returnData = new List<BaseData>();
                    // The list is cached before reading; ReadResultSet swallows its own failures,
                    // so a failed read leaves an empty or partial list cached for later calls.
                    titleCacheLookup.Add(cacheKey, returnData);
                    // Rows are appended in result order.
                    Action<BaseData> dataList = delegate(BaseData otherContent) { returnData.Add(otherContent); };
                    ReadResultSet(titleVersionID, searchOption, dataList);
                }
                return returnData;
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }

            // Null only when something throws before caching, for example a null id.
            return null;
        }

        /// <summary>
        /// Get the other content matching the search option, keyed by name,
        /// Data Set : A list of component that contains the paragraph reference tag and paragraph open xml
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public Dictionary<String, BaseData> GetSpecificContent(string titleVersionID, string searchOption, Dictionary<string, Dictionary<string, BaseData>> titleCacheLookup)
        {
            try
            {
                Dictionary<string, BaseData> returnData = null;
                // Cached under the title id alone, so each dictionary passed in must serve a
                // single search option; a second pattern for the same title would get the first
                // pattern's rows.
                if (!titleCacheLookup.TryGetValue(titleVersionID.Trim().ToUpper(), out returnData))
                {
                    returnData = new Dictionary<string, BaseData>();
                    titleCacheLookup.Add(titleVersionID.Trim().ToUpper(), returnData);
                    // Keyed by trimmed upper-case name. A duplicate name makes Add throw inside
                    // the read loop, where ReadResultSet catches it and stops with the rows read
                    // so far.
                    Action<BaseData> dataList = delegate(BaseData otherContent) { returnData.Add(otherContent.Name.Trim().ToUpper(), otherContent); };
                    ReadResultSet(titleVersionID, searchOption, dataList);
                }
                return returnData;
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Get the title Version entered by the user, displayed when the title is not installed. This is ued 
        /// to display an entry for the install task plugin
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public BaseTitleVersionData GetUnknownTitleVersion(string titleVersionID)
        {
            // Placeholder values marked with '*' are returned whenever the title cannot be found
            // in the catalogue file.
            BaseTitleVersionData unknownTitleVersion = new BaseTitleVersionData();
            unknownTitleVersion.ID = titleVersionID;
            unknownTitleVersion.Name = titleVersionID + " * not installed";
            unknownTitleVersion.Version = "*";
            unknownTitleVersion.Year = "*";
            unknownTitleVersion.MELRILIXReleaseDate = "*";
            unknownTitleVersion.Status = TitleStatus.NotinKCCatalouge;

            try
            {
                // The catalogue file TitleVersions.KC.xml lives in the application folder.
                string sxmlPath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), "TitleVersions.KC.xml");

                // A missing file is downloaded once; if it is still missing the placeholder is
                // returned.
                if (System.IO.File.Exists(sxmlPath) == false)
                {
                    CommonFunctions.DownloadTitleFile();
                    if (System.IO.File.Exists(sxmlPath) == false)
                    {
                        return unknownTitleVersion;
                    }
                }
                IEnumerable<XElement> xml;
                // Two passes: if the id is missing on the first pass the file is downloaded again
                // and searched once more.
                for (int i = 0; i <= 1; i++)
                {
                    // The file is reloaded on each pass so the second pass sees the new download.
                    xml = XElement.Load(sxmlPath).Elements();
                    // Elements are matched on their guid attribute.
                    var xEle = xml.FirstOrDefault(pred => pred.GetAttribute("guid").IsStringEqual(titleVersionID));

                    if (xEle != null)
                    {
                        unknownTitleVersion.ID = titleVersionID;

                        string temp = xEle.GetAttribute("name").Trim();
                        // The first four characters are dropped and a trailing v2 to v9 is
                        // removed. Example: 'XXXX Guide v3' becomes 'Guide'; a name of four
                        // characters or fewer is kept whole.
                        temp = temp.Length > 4 ? temp.Substring(4).Trim() : temp;
                        if (new List<string>() { "v2", "v3", "v4", "v5", "v6", "v7", "v8", "v9" }.Exists(pred => temp.ToLower().EndsWith(pred)))
                        {
                            temp = temp.Substring(0, temp.Length - 2);
                        }
                        unknownTitleVersion.Name = temp.Trim();

                        unknownTitleVersion.Version = xEle.GetAttribute("version");
                        unknownTitleVersion.Year = xEle.GetAttribute("year");

                        // The release date attribute is parsed with GetDateTimeSafely and shown as
                        // short date text.
                        DateTime releaseDate = CommonFunctions.GetDateTimeSafely(xEle.GetAttribute("releasedate"));
                        unknownTitleVersion.MELRILIXReleaseDate = releaseDate.ToShortDateString();
                        return unknownTitleVersion;
                    }
                    else if (i == 0)
                    {
                        // A second download after a miss on the first pass; the loop then reloads
                        // the file.
                        CommonFunctions.DownloadTitleFile();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown and traced; the placeholder, possibly partly filled, is
                // returned.
                ShowContentException(e);

                GaldalinTrace.WriteException(e);
            }

            return unknownTitleVersion;
        }

        /// <summary>
        /// Read the result set and perform the action
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="searchOption"></param>
        /// <param name="action"></param>
        private void ReadResultSet(string titleVersionID, string searchOption, Action<BaseData> action)
        {
            try
            {
                // A non-guid id throws into the catch, which shows and traces it; the action then
                // receives nothing.
                Guid guidTitleVersionID = new Guid(titleVersionID);
                Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection());
                // Allows the procedure up to 120 seconds.
                objCTX.CommandTimeout = 120;

                BaseData otherContent = null;

                // searchOption is a LIKE pattern; the two empty strings leave the exclude
                // positions blank.
                ISingleResult<USP_KC_OtherContentSelByNameLikeResult> psSet = objCTX.USP_KC_OtherContentSelByNameLike(guidTitleVersionID, searchOption, string.Empty, string.Empty);

                foreach (var record in psSet)
                {
                    // Rows that fail to convert come back as null and are skipped; the converter
                    // has already shown the error.
                    otherContent = ReadRecordSetResultToBaseData(record);
                    if (otherContent != null)
                        action(otherContent);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and traced, not rethrown; the action keeps the rows handed over
                // before the failure.
                ShowContentException(ex);
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Read the result set using stored procedure, and create base data element
        /// </summary>
        /// <param name="psSet"></param>
        /// <returns></returns>
        private BaseData ReadRecordSetResultToBaseData(USP_KC_OtherContentSelByNameLikeResult psSet)
        {
            try
            {
                BaseData otherContent = new BaseData();

                if (!psSet.ContentID.Equals(null))
                {
                    otherContent.ID = psSet.ContentID.ToString();
                }

                if (psSet.Name != null)
                {
                    otherContent.Name = psSet.Name.Trim().ToUpper();
                }
                if (psSet.HideConditionExpression != null)
                {
                    otherContent.HideCondition = psSet.HideConditionExpression;
                }
                if (psSet.TipExpression != null)
                {
                    otherContent.TipExpression = psSet.TipExpression;
                }
                if (psSet.RuleInfoExpression != null)
                {
                    otherContent.RuleInfoExpression = psSet.RuleInfoExpression;
                }
                // Non-boolean text throws and the row is discarded with a message.
                if (psSet.ShowAnsChangeNotification != null && psSet.ShowAnsChangeNotification.Trim() != string.Empty)
                {
                    otherContent.ShowAnsChangeNotification = Convert.ToBoolean(psSet.ShowAnsChangeNotification.Trim());
                }

                // Unlike the cache builder, a failed item XML parse here discards the whole row:
                // the outer catch shows a message and returns null.
                if (!String.IsNullOrEmpty(psSet.ItemXML))
                {
                    XElement xOtherContentItemXML = XElement.Parse(psSet.ItemXML);
                    foreach (XAttribute xAttr in xOtherContentItemXML.Attributes())
                    {
                        // There is no PSNAME case here, so that attribute is stored under its own
                        // name.
                        switch (xAttr.Name.ToString().Trim().ToUpper())
                        {
                            case "RESETCONDITIONEXPRESSION":
                                otherContent.ResetConditionExpression = xAttr.Value;
                                break;
                            case "NADIAGNOSTICS":
                                otherContent.NotApplicableDiagnostics = xAttr.Value;
                                break;
                            case "ARMLINKURL":
                                otherContent.ArmData.URL = xAttr.Value;
                                otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value + " " +
                                                    xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                break;
                            case "URL":
                                otherContent.ArmData.URL = xAttr.Value;
                                otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value.Trim() + " " +
                                                    xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                break;
                            case "STYLEOPENXML":
                                otherContent.StyleReference = xAttr.Value;
                                break;
                            default:
                                otherContent.SetValue(xAttr.Name.ToString().Trim().ToUpper(), xAttr.Value);
                                break;
                        }
                    }
                }
                // Only PARENTREFTAG and DESCRIPTION are added; list expression, list type and
                // internal id are not read here.
                otherContent.SetValue("PARENTREFTAG", psSet.ParentRefTag.ToString());
                otherContent.SetValue("DESCRIPTION", psSet.Description);
                return otherContent;
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Get the other paragraph content ( not the main list, that is sub list),
        /// Data Set : A list of component that contains the paragraph reference tag and paragraph open xml
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        public Dictionary<string, BaseData> GetParagrphList(string titleVersionID)
        {
            try
            {
                Dictionary<string, BaseData> paragrphList = null;

                // One dictionary per title, keyed by upper-case paragraph reference tag.
                if (!DBContentLibrary.titleParagraphList.TryGetValue(titleVersionID.Trim().ToUpper(), out paragrphList))
                {
                    paragrphList = new Dictionary<string, BaseData>();
                    // Cached before reading, so a failure leaves a partial dictionary that later
                    // calls return as it is.
                    DBContentLibrary.titleParagraphList.Add(titleVersionID.Trim().ToUpper(), paragrphList);

                    Guid guidTitleVersionID = new Guid(titleVersionID);
                    Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection());
                    objCTX.CommandTimeout = 120;

                    BaseData otherContent;
                    // Paragraph content is the other content whose tag matches OVERALL_PG_%.
                    ISingleResult<USP_KC_OtherContentSelByNameLikeResult> psSet = objCTX.USP_KC_OtherContentSelByNameLike(guidTitleVersionID, "OVERALL_PG_%", string.Empty, string.Empty);

                    foreach (var record in psSet)
                    {
                        otherContent = new BaseData();

                        if (!record.ContentID.Equals(null))
                        {
                            otherContent.ID = record.ContentID.ToString();
                        }

                        if (record.Name != null)
                        {
                            otherContent.Name = record.Name.Trim().ToUpper();
                        }
                        if (record.HideConditionExpression != null)
                        {
                            otherContent.HideCondition = record.HideConditionExpression;
                        }
                        if (record.TipExpression != null)
                        {
                            otherContent.TipExpression = record.TipExpression;
                        }
                        if (record.RuleInfoExpression != null)
                        {
                            otherContent.RuleInfoExpression = record.RuleInfoExpression;
                        }
                        if (record.ShowAnsChangeNotification != null && record.ShowAnsChangeNotification.Trim() != string.Empty)
                        {
                            otherContent.ShowAnsChangeNotification = Convert.ToBoolean(record.ShowAnsChangeNotification.Trim());
                        }

                        if (!String.IsNullOrEmpty(record.ItemXML))
                        {
                            // No inner try here: an item XML parse failure ends the whole load,
                            // and this call returns null.
                            XElement xOtherContentItemXML = XElement.Parse(record.ItemXML);
                            foreach (XAttribute xAttr in xOtherContentItemXML.Attributes())
                            {
                                switch (xAttr.Name.ToString().Trim().ToUpper())
                                {
                                    case "RESETCONDITIONEXPRESSION":
                                        otherContent.ResetConditionExpression = xAttr.Value;
                                        break;
                                    case "NADIAGNOSTICS":
                                        otherContent.NotApplicableDiagnostics = xAttr.Value;
                                        break;
                                    case "ARMLINKURL":
                                        otherContent.ArmData.URL = xAttr.Value;
                                        otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value + " " +
                                                                            xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                        otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                        break;
                                    case "URL":
                                        otherContent.ArmData.URL = xAttr.Value;
                                        otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value.Trim() + " " +
                                                                            xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                        otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                        break;
                                    case "STYLEOPENXML":
                                        otherContent.StyleReference = xAttr.Value;
                                        break;
                                    default:
                                        otherContent.SetValue(xAttr.Name.ToString().Trim().ToUpper(), xAttr.Value);
                                        break;
                                }
                            }
                        }
                        otherContent.SetValue("PARENTREFTAG", record.ParentRefTag.ToString());
                        otherContent.SetValue("DESCRIPTION", record.Description);
                        // A duplicate name makes Add throw and ends the load the same way.
                        paragrphList.Add(otherContent.Name.Trim().ToUpper(), otherContent);
                    }
                }
                return paragrphList;
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// To read the sub steps ( recursive methods )
        /// </summary>
        /// <param name="allsteps"></param>
        /// <param name="allDatasteps"></param>
        private void ReadSteps(IEnumerable<XElement> allsteps, DataList allDatasteps)
        {
            // Mutual recursion with ReadStep walks nested step elements depth first, keeping
            // document order.
            foreach (XElement xStep in allsteps)
            {
                ReadStep(xStep, allDatasteps);
            }
        }

        /// <summary>
        /// To read the program step xml
        /// </summary>
        /// <param name="step"></param>
        /// <param name="allDatasteps"></param>
        private void ReadStep(XElement step, DataList allDatasteps)
        {
            try
            {
                BaseData psDesign = new BaseData();
                // The key, name and description attributes are required; a missing one throws
                // before the step is added, so it and its children are left out after the error is
                // shown.
                psDesign.ID = step.Attribute("key").Value;
                psDesign.Name = psDesign.ID;
                psDesign.SetValue("name", step.Attribute("name").Value);
                psDesign.SetValue("description", step.Attribute("description").Value);
                allDatasteps.Add(psDesign);
                IEnumerable<XElement> xSteps = step.Elements("step");
                // Nested step elements become children of this step.
                ReadSteps(xSteps, psDesign.ChildDatas);
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the risk assessment content with audit area ref tag for the given audit area.
        /// The audit area will be like SO for the Simplify eGathering.  For other eGathering titles
        /// audit area Ref tag is like A1.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="auditAreaRefTag"></param>
        /// <returns></returns>
        private DataList GetInherentRiskAssertionList(string titleVersionID, string auditAreaRefTag, IBinderDataStore binderDataStore)
        {
            using (new FunctionTimer("AuditArea='" + auditAreaRefTag))
            {
                try
                {
                    DataList riskAssertionList;
                    // Key is the title id and area tag, each trimmed, joined and upper-cased.
                    // Example: 't1' and 'a1' give 'T1A1'.
                    string titleIDAAKey = (titleVersionID.Trim() + auditAreaRefTag.Trim()).ToUpper();
                    if (!DBContentLibrary.titleAuditAreaInherentRiskList.TryGetValue(titleIDAAKey, out riskAssertionList))
                    {
                        // The order of the assertions is preserved.
                        DataList tempDatalist = GetFinancialStatementAssertionList(titleVersionID, binderDataStore);

                        BaseData rowData = null;
                        riskAssertionList = new DataList();

                        // One risk row per assertion, in the title list's order.
                        foreach (BaseData assertion in tempDatalist)
                        {
                            rowData = new BaseData();
                            // The row id input is the area tag, '-', and the full assertion id.
                            // Example: area 'A1' and assertion '3-Existence' give 'A1-3-Existence'
                            // before TrimId.
                            rowData.ID = CommonFunctions.TrimId(auditAreaRefTag + "-" + assertion.ID, true);
                            // Only the description is copied; the risk rows carry no assertion
                            // name.
                            rowData.SetValue("description", assertion.GetValue("description"));
                            riskAssertionList.Add(rowData);
                        }
                        // Cached after the complete build; failures are rethrown before reaching
                        // this line.
                        DBContentLibrary.titleAuditAreaInherentRiskList.Add(titleIDAAKey, riskAssertionList);
                    }
                    return riskAssertionList;
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the program step for all audit area. 
        /// USP_KC_ProgramStepSelXMLByTitleID returns a XML containing audit as the parent node and program step as the driving xml
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="allAuditAreaProgramSteps"></param>
        private void GetProgramStepList1(string titleVersionID, Dictionary<string, DataList> allAuditAreaProgramSteps)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    String connection = GetDBConnection();
                    Nullable<Guid> titleVersionCID = new Nullable<Guid>(new Guid(titleVersionID));
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(connection))
                    {
                        #region To fetch the program step list for all the audit areas
                        // Starts as an empty data element; the procedure replaces it through the
                        // ref parameter.
                        XElement psSet = new XElement("data");

                        objCTX.USP_KC_ProgramStepSelXMLByTitleID(titleVersionCID, ref psSet);

                        if (psSet != null)
                        {
                            // Each AuditArea element holds the ProgramStep elements of one area.
                            foreach (XElement auditArea in psSet.Elements("AuditArea"))
                            {
                                DataList allDataListForParticularAuditArea = new DataList();
                                IEnumerable<XElement> listPSForParticularAA = auditArea.Elements("ProgramStep");
                                
                                // Top-level steps start with no main step; GetProgramStep assigns
                                // one for each subtree.
                                LoadProgramStep(ref allDataListForParticularAuditArea, listPSForParticularAA, null);

                                // Keyed by trimmed upper-case AuditAreaRefTag. A duplicate tag
                                // makes Add throw, which is shown and rethrown to the public
                                // caller.
                                allAuditAreaProgramSteps.Add(auditArea.Attribute("AuditAreaRefTag").Value.Trim().ToUpper(), allDataListForParticularAuditArea);
                            }
                        }
                        objCTX.Dispose();
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the financial statement assertion with ref tag
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetFinancialStatementAssertionList(string titleVersionID, IBinderDataStore binderDataStore)
        {
            using (new FunctionTimer())
            {
                try
                {
                    DataList assertionList = null;
                    // A cache miss builds the title-wide list once.
                    if (!DBContentLibrary.titleFinancialStatementAssertionList.TryGetValue(titleVersionID.Trim().ToUpper(), out assertionList))
                    {
                        String connection = GetDBConnection();
                        BaseData assertion;
                        // Replacement descriptions from the binder, keyed by trimmed upper-case
                        // original description; binderDataStore must not be null on a cache miss.
                        Dictionary<string, string> descAssertionsOtherInfo = binderDataStore.GetAssertionDescriptionsFromOtherInfo(titleVersionID);

                        assertionList = new DataList();
                        Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(connection);
                        try
                        {
                            // All LU_Assertions rows, not filtered by title; each title caches the
                            // same rows with its own descriptions.
                            var query =
                                from assertions in objCTX.LU_Assertions
                                select assertions;

                            foreach (var record in query)
                            {
                                assertion = new BaseData();
                                // Example id: AssertionID 3 and Name 'Existence' give
                                // '3-Existence'.
                                assertion.ID = record.AssertionID.ToString() + "-" + record.Name;

                                assertion.SetValue("assertion", record.Name);
                                assertion.SetValue("assertionid", record.AssertionID.ToString());
                                // The lookup uses the trimmed upper-case database description as
                                // key.
                                if (descAssertionsOtherInfo.ContainsKey(record.Description.Trim().ToUpper()))
                                {
                                    // The description given in the other info of the title overrides the one in the database.
                                    assertion.SetValue("description", descAssertionsOtherInfo[record.Description.Trim().ToUpper()]);
                                }
                                else
                                {
                                    assertion.SetValue("description", record.Description);
                                }

                                assertionList.Add(assertion);
                            }

                            objCTX.Dispose();
                        }
                        finally
                        {
                            if (objCTX != null)
                            {
                                objCTX.Dispose();
                            }
                        }

                        // Cached after a complete read; on errors the catch shows, traces and
                        // rethrows instead.
                        DBContentLibrary.titleFinancialStatementAssertionList.Add(titleVersionID.Trim().ToUpper(), assertionList);
                    }
                    return assertionList;
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the financial statement assertion with ref tag
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetFinancialStatementAssertionList(string titleVersionID, string auditAreaRefTag, IBinderDataStore binderDataStore)
        {
            using (new FunctionTimer("AuditArea='" + auditAreaRefTag))
            {
                try
                {
                    DataList aRiskAssertionList;
                    // Same key form as the inherent risk list, in a separate cache.
                    string tvAAKey = (titleVersionID.Trim() + auditAreaRefTag.Trim()).ToUpper();
                    string assertionID = string.Empty;
                    if (!DBContentLibrary.titleAuditAreaFinancialStatementAssertionList.TryGetValue(tvAAKey, out aRiskAssertionList))
                    {
                        // The order of the assertions is preserved.
                        DataList tempDatalist = GetFinancialStatementAssertionList(titleVersionID, binderDataStore);

                        BaseData rowData = null;
                        aRiskAssertionList = new DataList();
                        // One row per assertion, in the title list's order.
                        foreach (BaseData assertion in tempDatalist)
                        {
                            rowData = new BaseData();
                            assertionID = assertion.GetValue("assertionid");
                            // The row id input is the area tag, '-', and the numeric assertion id.
                            // Example: 'A1' and 3 give 'A1-3' before TrimId.
                            rowData.ID = CommonFunctions.TrimId(auditAreaRefTag + "-" + assertionID, true);
                            // Assertion name and description are both copied.
                            rowData.SetValue("assertion", assertion.GetValue("assertion"));
                            rowData.SetValue("description", assertion.GetValue("description"));
                            aRiskAssertionList.Add(rowData);
                        }
                        DBContentLibrary.titleAuditAreaFinancialStatementAssertionList.Add(tvAAKey, aRiskAssertionList);
                    }
                    return aRiskAssertionList;
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the audit objectives of the given audit area, along with the comma separated list of their assertions.
        /// The audit objectives of all the audit areas of the title are read once and cached.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetAuditObjectiveList(string titleVersionID, string auditAreaRefTag, IBinderDataStore binderDataStore)
        {
            try
            {
                DataList auditObjectives = null;
                Dictionary<string, DataList> auditObjectivesAllAA = null;
                // For a cached title an area without objectives gets a new empty list, which is
                // not stored.
                if (DBContentLibrary.titleAuditObjectives.TryGetValue(titleVersionID.Trim().ToUpper(), out auditObjectivesAllAA))
                {
                    if (!auditObjectivesAllAA.TryGetValue(auditAreaRefTag.Trim().ToUpper(), out auditObjectives))
                    {
                        auditObjectives = new DataList();
                    }
                    return auditObjectives;
                }

                BaseData rowData = null;
                Guid guidtitleVersionID = new Guid(titleVersionID.ToString());
                String connection = GetDBConnection();

                string asserList = string.Empty;
                string asser = string.Empty;
                // Replacement assertion descriptions from the binder, as for the assertion list.
                Dictionary<string, string> descAssertionsOtherInfo = binderDataStore.GetAssertionDescriptionsFromOtherInfo(titleVersionID);

                auditObjectivesAllAA = new Dictionary<string, DataList>();
                // The per-title map is registered before the query; if the query fails, the catch
                // returns null and later calls see an empty or partial map.
                DBContentLibrary.titleAuditObjectives.Add(titleVersionID.Trim().ToUpper(), auditObjectivesAllAA);

                #region Get audit objective
                using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(connection))
                {
                    // One row per objective and assertion pair, over all audit areas of the title.
                    ISingleResult<USP_KC_AuditObjectiveSelByTitleAuditAreaIDResult> psSet = objCTX.USP_KC_AuditObjectiveSelByTitleAuditAreaID(guidtitleVersionID);

                    foreach (var record in psSet)
                    {
                        // Area lists are created as rows for each area appear.
                        if (!auditObjectivesAllAA.TryGetValue(record.AuditAreaRefTag.Trim().ToUpper(), out auditObjectives))
                        {
                            auditObjectives = new DataList();
                            auditObjectivesAllAA.Add(record.AuditAreaRefTag.Trim().ToUpper(), auditObjectives);
                        }

                        // Rows with the same RefTag in an area merge into one objective row, and
                        // each adds its assertion to a comma-separated list. Example: 'Existence'
                        // then 'Completeness' give 'Existence, Completeness'.
                        rowData = auditObjectives.Find(pred => pred.ID.Trim().ToUpper().IsStringEqual(record.RefTag.Trim().ToUpper()));

                        if (rowData == null)
                        {
                            rowData = new BaseData();
                            // The row id is the objective RefTag as stored; the merge test above
                            // compares upper-cased.
                            rowData.ID = record.RefTag.ToString();
                            rowData.SetValue("auditobjective", record.AuditObjective);
                            rowData.SetValue("assertions", string.Empty);
                            auditObjectives.Add(rowData);
                        }

                        asserList = rowData.GetValue("assertions");

                        // The binder's description replaces the database one when present.
                        if (descAssertionsOtherInfo.ContainsKey(record.AssertionDescription.Trim().ToUpper()))
                        {
                            asser = descAssertionsOtherInfo[record.AssertionDescription.Trim().ToUpper()];
                        }
                        else
                        {
                            asser = record.AssertionDescription;
                        }

                        // The first assertion goes in without a separator.
                        if (asserList == string.Empty)
                        {
                            asserList = asser;
                        }
                        else
                        {
                            asserList += ", " + asser;
                        }

                        rowData.SetValue("assertions", asserList);
                    }

                    psSet.Dispose();
                }
                #endregion

                // The title was registered above, so this returns the area's list or a new empty
                // one.
                if (DBContentLibrary.titleAuditObjectives.TryGetValue(titleVersionID.Trim().ToUpper(), out auditObjectivesAllAA))
                {
                    if (!auditObjectivesAllAA.TryGetValue(auditAreaRefTag.Trim().ToUpper(), out auditObjectives))
                    {
                        auditObjectives = new DataList();
                    }
                    return auditObjectives;
                }
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
            // Null only after an exception.
            return null;
        }

        /// <summary>
        /// Get the ROMM matrix table content, 
        /// Data Set : A list of component that is combination of risk of material assertion table is element and a cell of the same table 
        /// is an attribute of that elements
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetROMMMatrix(string titleVersionID)
        {
            try
            {
                DataList rommDataList = null;

                if (!DBContentLibrary.titleBaseROMMatrix.TryGetValue(titleVersionID.Trim().ToUpper(), out rommDataList))
                {
                    rommDataList = new DataList();

                    XmlDocument doc = new XmlDocument();
                    // Rows come from the embedded TableData resource, not the database; every
                    // title receives the same content.
                    doc.LoadXml(Resource.TableData);
                    BaseData rowData = null;
                    int itemID = 0;

                    XmlElement elemRoot = doc.DocumentElement.SelectSingleNode("content") as XmlElement;

                    // Without a content element the method returns null and caches nothing, so
                    // later calls try again.
                    if (elemRoot == null)
                        return null;

                    foreach (XmlNode xmlElem in elemRoot.SelectNodes("inherentrisk"))
                    {
                        rowData = new BaseData();
                        // Ids run ROMMMatrix1, ROMMMatrix2 and so on in document order.
                        rowData.ID = "ROMMMatrix" + (++itemID).ToString();

                        // Each inherentrisk element needs a name attribute and max, sbm, mod and
                        // low children; a missing one throws, which is shown and rethrown.
                        rowData.SetValue("inherentriskname", xmlElem.Attributes["name"].InnerText);

                        rowData.SetValue("maximum", xmlElem.SelectSingleNode("max").InnerText);
                        rowData.SetValue("slightlybelowmax", xmlElem.SelectSingleNode("sbm").InnerText);
                        rowData.SetValue("moderate", xmlElem.SelectSingleNode("mod").InnerText);
                        rowData.SetValue("low", xmlElem.SelectSingleNode("low").InnerText);

                        rommDataList.Add(rowData);
                    }
                    DBContentLibrary.titleBaseROMMatrix.Add(titleVersionID.Trim().ToUpper(), rommDataList);
                }

                return rommDataList;
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Get the signidicant deficiency grid.
        /// Data Set : A very small and static table which wil get displayed in every title version
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetSignificantDeficiencies(string titleVersionID)
        {
            try
            {
                DataList severityGridList = null;

                if (!DBContentLibrary.titleSignificantDeficiencies.TryGetValue(titleVersionID.Trim().ToUpper(), out severityGridList))
                {
                    severityGridList = new DataList();

                    // Two fixed rows, ids '1' and '2', each with a likelihood and three severity
                    // columns; every title gets the same grid.
                    BaseData data = new BaseData();
                    data.ID = "1";
                    data.SetValue("likelihood", "Remote");
                    data.SetValue("inconsequential", "Deficiency");
                    data.SetValue("insignificant", "Deficiency");
                    data.SetValue("material", "Deficiency");
                    severityGridList.Add(data);

                    data = new BaseData();
                    data.ID = "2";
                    data.SetValue("likelihood", "More Than Remote");
                    data.SetValue("inconsequential", "Deficiency");
                    data.SetValue("insignificant", "Significant Deficiency");
                    data.SetValue("material", "Material Weakness");
                    severityGridList.Add(data);

                    // Cached per title even though the content never varies.
                    DBContentLibrary.titleSignificantDeficiencies.Add(titleVersionID.Trim().ToUpper(), severityGridList);
                }
                return severityGridList;

            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Get the audit area list
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        private DataList GetAuditAreaDataList(string titleVersionID)
        {
            BaseData auditAreaData = null;
            DataList datalist = null;
            try
            {
                if (!DBContentLibrary.titleBaseAuditAreaDataList.TryGetValue(titleVersionID.Trim().ToUpper(), out datalist))
                {
                    datalist = new DataList();

                    // Built from the cached audit area list; a failure there is shown and traced,
                    // and the empty list is returned without caching.
                    List<IAuditArea> auditlist = GetAuditAreaList(titleVersionID);
                    for (int index = 0; index < auditlist.Count; index++)
                    {
                        auditAreaData = new BaseData();
                        // The area key serves as id, name and reftag; Index is the zero-based
                        // position as text.
                        auditAreaData.ID = auditlist[index].Key;
                        auditAreaData.Name = auditlist[index].Key;
                        auditAreaData.SetValue("Name", auditlist[index].Name);
                        auditAreaData.SetValue("Index", index.ToString());
                        auditAreaData.SetValue("reftag", auditlist[index].Key);
                        datalist.Add(auditAreaData);
                    }
                    DBContentLibrary.titleBaseAuditAreaDataList.Add(titleVersionID.Trim().ToUpper(), datalist);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                ShowContentException(ex);
            }

            return datalist;
        }

        /// <summary>
        /// Get the other content with name begining with the string parameter 'strBeginWith',
        /// this information is based on title version id
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="strBeginWith"></param>
        /// <returns></returns>
        private List<BaseData> GetOtherContentWithNameBeginWith(string titleVersionID, string strBeginWith)
        {
            // Returned as this empty list when the title has no registered storage; a storage miss
            // below replaces it with null.
            DataList list = new DataList();
            try
            {
                CachedContentStorage currentTitleCacheStorage = null;

                // Storage must have been registered by SetupRequiredCaching or created by
                // GetProgramStepList1.
                DBContentLibrary.titleBasedContentStorageList.TryGetValue(titleVersionID.Trim().ToUpper(), out currentTitleCacheStorage);

                if (currentTitleCacheStorage != null)
                {
                    // First use per title: Reset is called on every list in the storage, which is
                    // then filled from all other content, with ARM_% and CSL_% passed as exclude
                    // patterns.
                    if (!currentTitleCacheStorage.ContentReadFromContentLibrary)
                    {
                        GaldalinTrace.WriteLine("Building Content Cache from Content Library for Title ID : " + titleVersionID);

                        foreach (DataList dataList in currentTitleCacheStorage.Values)
                        {
                            dataList.Reset();
                        }

                        BuildOtherContentCache(titleVersionID, ref currentTitleCacheStorage, "%", "ARM_%", "CSL_%");
                        // Set even when the build failed, since BuildOtherContentCache only
                        // reports its errors; the build is not retried.
                        currentTitleCacheStorage.ContentReadFromContentLibrary = true;
                    }
                    strBeginWith = strBeginWith.Trim().ToUpper();
                    // Exact lookup of the upper-case prefix as a storage key.
                    currentTitleCacheStorage.TryGetValue(strBeginWith, out list);

                    if (list == null)
                    {
                        // No exact key: the rows of the UNRESOLVED list whose names start with the
                        // prefix are returned. Example: prefix 'OVERALL_X' without its own list
                        // returns the UNRESOLVED rows named 'OVERALL_X' and longer.
                        currentTitleCacheStorage.TryGetValue("UNRESOLVED", out list);

                        if (list != null)
                        {
                            return list.FindAll(pred => pred.Name.StartsWith(strBeginWith));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced.
                GaldalinTrace.WriteException(ex);
            }
            return list;
        }

        /// <summary>
        /// Recursive method to load program steps in to a list
        /// </summary>
        /// <param name="listPS"></param>
        /// <param name="xmlProgramSteps"></param>
        private void LoadProgramStep(ref DataList listPS, IEnumerable<XElement> xmlProgramSteps, BaseData mainProgramStep)
        {
            try
            {
                // Null or empty input adds nothing.
                if (xmlProgramSteps != null && (xmlProgramSteps.Count() > 0))
                {
                    BaseData ps = null;

                    foreach (XElement xPS in xmlProgramSteps)
                    {
                        // Steps that come back null, having no attributes or failing to load, are
                        // skipped.
                        ps = GetProgramStep(xPS, mainProgramStep);
                        if (ps != null)
                        {
                            listPS.Add(ps);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown, traced and rethrown.
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Recursive method to get all the program step ( it will go to last sub-step )
        /// </summary>
        /// <param name="xmlProgramStep"></param>
        /// <param name="mainProgramStep"></param>
        /// <returns></returns>
        private BaseData GetProgramStep(XElement xmlProgramStep, BaseData mainProgramStep)
        {
            try
            {
                DataList dataList = null;
                BaseData distionplayableData = null;

                // An element without attributes yields null, which LoadProgramStep skips.
                if (xmlProgramStep != null && xmlProgramStep.Attributes() != null && xmlProgramStep.Attributes().Count() > 0)
                {
                    distionplayableData = new BaseData();
                    // The program step reference tag is kept in its original case.
                    distionplayableData.Name = xmlProgramStep.Attribute("RefTag").Value;
                    // RefTag is required; a missing attribute throws and the step is dropped after
                    // a message.
                    distionplayableData.ID = xmlProgramStep.Attribute("RefTag").Value;

                    // Optional attributes are copied when present; IsApplicableCondition and
                    // IsRecommendedCondition are stored as ApplicableCondition and
                    // RecommendedCondition.
                    if (xmlProgramStep.Attribute("Name") != null)
                    {
                        distionplayableData.SetValue("Name", xmlProgramStep.Attribute("Name").Value);
                    }
                    if (xmlProgramStep.Attribute("Description") != null)
                    {
                        distionplayableData.SetValue("Description", xmlProgramStep.Attribute("Description").Value);
                    }
                    if (xmlProgramStep.Attribute("IsApplicableCondition") != null)
                    {
                        distionplayableData.SetValue("ApplicableCondition", xmlProgramStep.Attribute("IsApplicableCondition").Value);
                    }
                    if (xmlProgramStep.Attribute("IsRecommendedCondition") != null)
                    {
                        distionplayableData.SetValue("RecommendedCondition", xmlProgramStep.Attribute("IsRecommendedCondition").Value);
                    }
                    // Defaults to 'False'; a visibledefault value in the item XML overrides it.
                    distionplayableData.SetValue("VisibleDefault", bool.FalseString);

                    if (xmlProgramStep.Attribute("TipExpression") != null)
                    {
                        distionplayableData.TipExpression = xmlProgramStep.Attribute("TipExpression").Value;
                    }
                    if (xmlProgramStep.Attribute("ItemXML") != null && (!String.IsNullOrEmpty(xmlProgramStep.Attribute("ItemXML").Value)))
                    {
                        // The ItemXML attribute holds an XML string whose root attributes carry
                        // extra step settings.
                        XElement objParagraphOtherInfoXMLElement = XElement.Parse(xmlProgramStep.Attribute("ItemXML").Value);
                        if (objParagraphOtherInfoXMLElement.Attribute("defaultlinktorisk") != null)
                        {
                            // defaultlinktorisk is stored as Risk.
                            distionplayableData.SetValue("Risk", objParagraphOtherInfoXMLElement.Attribute("defaultlinktorisk").Value);
                        }
                        if (objParagraphOtherInfoXMLElement.Attribute("nadiagnostics") != null)
                        {
                            distionplayableData.SetValue("NADiagnostics", objParagraphOtherInfoXMLElement.Attribute("nadiagnostics").Value);
                            // nadiagnostics is stored both as a value and in the typed property.
                            distionplayableData.NotApplicableDiagnostics = objParagraphOtherInfoXMLElement.Attribute("nadiagnostics").Value;
                        }
                        if (objParagraphOtherInfoXMLElement.Attribute("visibledefault") != null)
                        {
                            distionplayableData.SetValue("VisibleDefault", objParagraphOtherInfoXMLElement.Attribute("visibledefault").Value);
                        }
                        if (objParagraphOtherInfoXMLElement.Attribute("tma") != null)
                        {
                            string tma = objParagraphOtherInfoXMLElement.Attribute("tma").Value;
                            // A tma value equal to 'tma' (compared with IsStringEqual) leaves the
                            // description unchanged; any other value is listed below the
                            // description.
                            if (!tma.IsStringEqual("tma"))
                            {
                                // Description is required once a tma list is added; a missing
                                // attribute throws.
                                string description = xmlProgramStep.Attribute("Description").Value;

                                if (description.StartsWith("OPENXML#"))
                                {
                                    // Trail example: tma 'a|b' gives the entries heading, 'a',
                                    // 'b'; the text form is a blank line followed by each entry on
                                    // its own line, and the OpenXML form is a break plus a text
                                    // run per entry.
                                    var trails = tma.Split('|').ToList();
                                    trails.Insert(0, "TeamMate Analytics");
                                    string tmaTrailsOpenXml = string.Empty;
                                    string tmaTrailsText = string.Empty;
                                    for (int i = 0; i < trails.Count; i++)
                                    {
                                        tmaTrailsText += (i == 0) ? "\n\n" + trails[i] : "\n" + trails[i];
                                        tmaTrailsOpenXml += "<w:br/><w:t>" + trails[i] + "</w:t>";
                                    }
                                    // Only descriptions with a {{TMA}} placeholder change: the
                                    // placeholder becomes the OpenXML runs and the plain text form
                                    // is appended at the end.
                                    if (description.IndexOf("{{TMA}}") >= 0)
                                    {
                                        description = description.Replace("{{TMA}}", tmaTrailsOpenXml);

                                        //here append tmaTrailsText just as we do for normal non open xml descriptions in block after this
                                        description = description + tmaTrailsText;
                                    }
                                }
                                else
                                {
                                    // Plain descriptions get a blank line, the heading line and
                                    // one line per entry. Example: 'a|b' appends two newlines, the
                                    // heading, a newline, 'a', a newline, 'b' and a newline.
                                    String[] pairs = tma.Split('|');
                                    tma = "TeamMate Analytics" + System.Environment.NewLine;
                                    foreach (String pair in pairs)
                                    {
                                        tma = tma + pair + System.Environment.NewLine;
                                    }
                                    description = description + System.Environment.NewLine + System.Environment.NewLine + tma;
                                }
                                distionplayableData.SetValue("description", description);
                            }

                            // The stored tma is the raw attribute in the OpenXML case but the
                            // rebuilt multi-line text in the plain case; the raw value 'tma' is
                            // stored unchanged.
                            distionplayableData.SetValue("tma", tma);
                            // The subtree's main step is marked once any descendant carries tma.
                            if (mainProgramStep != null && string.IsNullOrEmpty(mainProgramStep.GetValue("tma")))
                            {
                                mainProgramStep.SetValue("tma", "TMA");
                            }
                        }
                    }

                    if (xmlProgramStep.Attribute("Assertion") != null && !string.IsNullOrEmpty(xmlProgramStep.Attribute("Assertion").Value))
                    {
                        string assertion = xmlProgramStep.Attribute("Assertion").Value;
                        // One trailing semicolon is removed. Example: 'E;C;' becomes 'E;C'.
                        assertion = assertion.EndsWith(";") ? assertion.Remove(assertion.Length - 1, 1) : assertion;
                        distionplayableData.SetValue("Assertion", assertion);
                    }

                    // Every child element is read as a sub-step, whatever its name.
                    IEnumerable<XElement> xListPS = xmlProgramStep.Elements();
                    if (xListPS != null && xListPS.Count() > 0)
                    {
                        dataList = new DataList();
                        // The first step with children becomes the main step for its whole
                        // subtree; deeper levels keep passing that same top step.
                        if (mainProgramStep == null)
                        {
                            mainProgramStep = distionplayableData;
                        }
                        LoadProgramStep(ref dataList, xListPS, mainProgramStep);
                        // ChildDatas is replaced only when at least one child was produced.
                        if (dataList.Count > 0)
                        {
                            distionplayableData.ChildDatas = dataList;
                        }
                    }
                }
                return distionplayableData;
            }
            catch (Exception ex)
            {
                // Errors are shown and traced; null is returned and the caller skips the step.
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Converts the string guid or RefTag to the CID. If a guid then treats it as a CID and returns it
        /// otherwise looks it in the TitleVersion indexed by the RefTag and returns the CID, or a Empty Guid 
        /// in case of error.
        /// </summary>
        /// <param name="sRefTagOrCIDString">string containing either a guid CID or a RefTag non-CID</param>
        /// <param name="titleVersionID">Title version in which the RefTag is looked up</param>
        /// <returns></returns>
        private Guid GetCIDByStringGuidOrRefTag(string sRefTagOrCIDString, string titleVersionID)
        {
            try
            {
                // A string that parses as a guid is taken as the CID itself; anything else is
                // looked up as a reference tag.
                return new Guid(sRefTagOrCIDString);
            }
            catch
            {
                return (GetCIDInEcosystemByRefTag(sRefTagOrCIDString, titleVersionID));
            }
        }

        /// <summary>
        /// Retireves the CID of the element in Ecosystem based upon its RefTag
        /// </summary>
        /// <param name="sRefTag">RefTag of the element</param>
        /// <returns></returns>
        private Guid GetCIDInEcosystemByRefTag(string sRefTag, string titleVersionID)
        {
            Guid uTitleVersionID;
            try
            {
                // A non-guid title id throws and is traced and rethrown.
                uTitleVersionID = new Guid(titleVersionID);
                using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                {
                    // Library items are matched on reference tag and title version, and their
                    // content item supplies the CID.
                    IQueryable<ContentItem> iContentItem = from lib
                                                           in objCTX.LibraryItems
                                                           where lib.RefTag == sRefTag
                                                              && lib.TitleVersion.TitleVersionID == uTitleVersionID
                                                           select lib.ContentItem;

                    // No match gives Guid.Empty; otherwise the first match's CID is returned.
                    if (iContentItem.Count() == 0)
                    {
                        return Guid.Empty;
                    }

                    Guid value = iContentItem.First().CID;
                    objCTX.Dispose();

                    return value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Build the cache for the others content
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="otherContentList"></param>
        /// <param name="searchPattern"></param>
        private void BuildOtherContentCache(string titleVersionID, ref CachedContentStorage otherContentList, string searchPattern, string excludePattern1, string excludePattern2)
        {
            using (new FunctionTimer("TitleVersion='" + titleVersionID + "', searchPattern='" + searchPattern + "'"))
            {
                try
                {
                    // A non-guid id throws and ends in the catch; no content is loaded then.
                    Guid titleVersionCID = new Guid(titleVersionID);
                    Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection());

                    objCTX.CommandTimeout = 600;//This is to overcome the error "execution was aborted / Call was canceled" 
                    //which we were getting due to long sql execution time
                    #region Other content loading : for obtaining ALL entries in OtherContent table
                    ISingleResult<USP_KC_OtherContentSelByNameLikeResult> psSet = objCTX.USP_KC_OtherContentSelByNameLike(titleVersionCID, searchPattern, excludePattern1, excludePattern2);

                    BaseData otherContent = null;
                    // Upper-case names to content rows, used to find parents.
                    Dictionary<string, BaseData> otherContentLookUp = new Dictionary<string, BaseData>();
                    // Children whose parent has not been read yet are held here for a second pass.
                    DataList unresolvedNodesDataList = new DataList();
                    DataList dataListFromTable = null;

                    foreach (var record in psSet)
                    {
                        // Each row is converted like in the other readers, plus list expression
                        // and list type values.
                        otherContent = new BaseData();

                        if (!record.ContentID.Equals(null))
                        {
                            otherContent.ID = record.ContentID.ToString();
                        }

                        if (record.Name != null)
                        {
                            otherContent.Name = record.Name.Trim().ToUpper();
                        }
                        if (record.HideConditionExpression != null)
                        {
                            otherContent.HideCondition = record.HideConditionExpression;
                        }
                        if (record.TipExpression != null)
                        {
                            otherContent.TipExpression = record.TipExpression;
                        }
                        if (record.RuleInfoExpression != null)
                        {
                            otherContent.RuleInfoExpression = record.RuleInfoExpression;
                        }
                        if (record.ShowAnsChangeNotification != null && record.ShowAnsChangeNotification.Trim() != string.Empty)
                        {
                            otherContent.ShowAnsChangeNotification = Convert.ToBoolean(record.ShowAnsChangeNotification.Trim());
                        }
                        // Item XML failures are traced and skip only the remaining attributes of
                        // this row.
                        if (!String.IsNullOrEmpty(record.ItemXML))
                        {
                            try
                            {
                                XElement xOtherContentItemXML = XElement.Parse(record.ItemXML);
                                foreach (XAttribute xAttr in xOtherContentItemXML.Attributes())
                                {
                                    switch (xAttr.Name.ToString().Trim().ToUpper())
                                    {
                                        case "RESETCONDITIONEXPRESSION":
                                            otherContent.ResetConditionExpression = xAttr.Value;
                                            break;
                                        case "NADIAGNOSTICS":
                                            otherContent.NotApplicableDiagnostics = xAttr.Value;
                                            break;
                                        case "ARMLINKURL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        case "URL":
                                            otherContent.ArmData.URL = xAttr.Value;
                                            otherContent.ArmData.DisplayText = xOtherContentItemXML.Descendants("normalText").FirstOrDefault().Value.Trim() + " " +
                                                                                xOtherContentItemXML.Descendants("italicText").FirstOrDefault().Value.Trim();
                                            otherContent.ArmData.DisplayText = otherContent.ArmData.DisplayText.Trim();
                                            break;
                                        case "STYLEOPENXML":
                                            otherContent.StyleReference = xAttr.Value;
                                            break;
                                        default:
                                            otherContent.SetValue(xAttr.Name.ToString().Trim().ToUpper(), xAttr.Value);
                                            break;
                                    }
                                }
                            }
                            catch (Exception innerExc)
                            {
                                GaldalinTrace.WriteLine(" Error Reading Item XML from Other Content for RefTag : " + record.Name + Environment.NewLine + "Exception  = " + innerExc.Message);
                            }
                        }
                        // Standard columns go under fixed keys; unlike GetCustomProgramStepList,
                        // INTERNALID is not stored.
                        otherContent.SetValue("PARENTREFTAG", record.ParentRefTag.ToString());
                        otherContent.SetValue("DESCRIPTION", record.Description);
                        otherContent.SetValue("LISTEXPRESSION", record.ListExpression);
                        otherContent.SetValue("LISTTYPE", record.ListType.ToString());

                        // Rows with a parent go under it when the parent is already known.
                        if (!String.IsNullOrEmpty(record.ParentRefTag.Trim()))
                        {
                            BaseData parentContent = null;

                            // If not exists then only it will add in unresolvedNodesDataList
                            if (!otherContentLookUp.TryGetValue(record.ParentRefTag.ToUpper().ToString(), out parentContent))
                            {
                                // Only rows whose parent is still unknown are held back.
                                unresolvedNodesDataList.Add(otherContent);
                            }

                            if (parentContent != null)
                            {
                                parentContent.ChildDatas.AddData(otherContent);
                            }
                        }
                        else
                        {
                            try
                            {
                                dataListFromTable = null;
                                // Top-level rows go to the first storage list whose key is a
                                // prefix of the row name, in the storage's enumeration order; with
                                // no match, FirstOrDefault yields a default pair whose Value is
                                // null. Example: key 'OVERALL_TQ' takes row 'OVERALL_TQ_5'.
                                dataListFromTable = otherContentList.FirstOrDefault(pred => record.Name.Trim().ToUpper().StartsWith(pred.Key.Trim().ToUpper())).Value;

                                if (dataListFromTable == null)
                                {
                                    // Unmatched top-level rows fall back to the UNRESOLVED list;
                                    // without that list the row is kept only in the lookup.
                                    dataListFromTable = otherContentList.FirstOrDefault(pred => pred.Key.IsStringEqual("UNRESOLVED")).Value;
                                }
                                if (dataListFromTable != null)
                                {
                                    dataListFromTable.AddData(otherContent);
                                }
                            }
                            catch (Exception exc)
                            {
                                // A failure here is traced and only affects this row.
                                GaldalinTrace.WriteException(exc);
                            }
                        }

                        // For duplicate names the first row stays the lookup target.
                        if (!otherContentLookUp.ContainsKey(otherContent.Name))
                        {
                            otherContentLookUp.Add(otherContent.Name.ToString(), otherContent);
                        }
                    }
                    #endregion

                    // Second pass: each held child is attached if its parent was read later in the
                    // result set; children whose parent never appeared stay unattached.
                    if ((unresolvedNodesDataList != null) && (unresolvedNodesDataList.Count > 0))
                    {
                        BaseData parentContent = null;

                        foreach (BaseData content2 in unresolvedNodesDataList)
                        {
                            // The parent key is the stored PARENTREFTAG value, read back through
                            // GetValue.
                            if (otherContentLookUp.TryGetValue(content2.GetValue("parentreftag"), out parentContent))
                            {
                                parentContent.ChildDatas.AddData(content2);
                            }
                        }
                    }

                    psSet.Dispose();
                    objCTX.Dispose();
                }
                catch (Exception ex)
                {
                    // Errors are traced and shown, not rethrown; the storage keeps whatever was
                    // added before the failure.
                    GaldalinTrace.WriteException(ex);
                    ShowContentException(ex);
                }
            }
        }

        /// <summary>
        /// Show the error message that there is some exception which occured while reading the database item
        /// </summary>
        /// <param name="ex"></param>
        private void ShowContentException(Exception ex)
        {
            // The message names the calling function as reported by Reflector.GetFunctionName,
            // followed by the exception message and a suggestion to reopen the binder.
            KCMessageBox.Show(Reflector.GetFunctionName(1, true) + " => Exception Occurred during content library read. " +
                              Environment.NewLine + " " + ex.Message +
                              Environment.NewLine + Environment.NewLine +
                              "Recommend to close and reopen binder.");
        }

        /// <summary>
        /// Get the list manager file contents
        /// </summary>
        /// <param name="sTitleVersionID"></param>
        /// <param name="binaryListManagerXML"></param>
        /// <returns></returns>
        private void GetListManagerXML(string sTitleVersionID, out System.Data.Linq.Binary binaryListManagerXML)
        {
            using (new FunctionTimer(sTitleVersionID))
            {
                try
                {
                    // The list manager file is stored as generic content under FILE_LISTS_XML.
                    string genericContentRefTag = "FILE_LISTS_XML";
                    Guid titleVersionID = new Guid(sTitleVersionID);

                    GetGenericContentByTitleVersionRefTag(titleVersionID, genericContentRefTag, out binaryListManagerXML);
                }
                catch (Exception ex)
                {
                    // Errors are shown, traced and rethrown; the public GetListManagerXML then
                    // shows its own message as well.
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Build the assembly of the title version from its source code content and copy it to the application folder;
        /// when there is no source code content the precompiled assembly is written instead.
        /// </summary>
        /// <param name="titleVersionID"></param>
        /// <param name="fileName">File name of the assembly in the application folder</param>
        /// <param name="genericContentID">Reference tag of the source code content</param>
        /// <param name="tempRegKeyForTest"></param>
        /// <param name="preCompiledDLLName">Reference tag of the precompiled assembly content</param>
        /// <param name="projFile">Search pattern of the project file</param>
        /// <param name="baseExtensionFileName"></param>
        /// <returns></returns>
        private string GetCompiledFile(string titleVersionID, string fileName, string genericContentID, string tempRegKeyForTest, string preCompiledDLLName, string projFile, string baseExtensionFileName)
        {
            using (new FunctionTimer(titleVersionID))
            {
                try
                {
                    System.Data.Linq.Binary binaryStream = null;
                    // The target is the application folder under the caller's file name, for both
                    // built and precompiled assemblies.
                    string targetFilePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), fileName);
                    Guid titleVersionGuid = new Guid(titleVersionID);

                    // Source content is tried first; only its absence leads to the precompiled
                    // assembly.
                    GetGenericContentByTitleVersionRefTag(titleVersionGuid, genericContentID, out binaryStream);
                    if (binaryStream != null)
                    {
                        GaldalinTrace.WriteLine("**** " + genericContentID + " ref tag FOUND for title : " + titleVersionID);
                        // One fixed Extension folder in temp serves every kind of compiled file,
                        // so each call wipes what the previous one extracted.
                        string extractionFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Extension");
                        string zipFilePath = System.IO.Path.Combine(extractionFolder, "extension.zip");

                        // Leftovers from an earlier call are removed; failures are traced and the
                        // steps go on.
                        try
                        {
                            if (File.Exists(zipFilePath))
                            {
                                File.Delete(zipFilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }

                        try
                        {
                            if (Directory.Exists(extractionFolder))
                            {
                                DirectoryExtensions.DeleteReadOnly(extractionFolder);
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }

                        Directory.CreateDirectory(extractionFolder);
                        GaldalinTrace.WriteLine("**** Extraction folder : " + extractionFolder);
                        GaldalinTrace.WriteLine("**** Zip file name : " + zipFilePath);
                        // The source archive is written as extension.zip inside the folder it is
                        // extracted into.
                        File.WriteAllBytes(zipFilePath, binaryStream.ToArray());

                        if (File.Exists(zipFilePath))
                        {
                            Galdalin.CommonLibrary.Zip.IZipProvider zipper = new Galdalin.CommonLibrary.Zip.ZipProviderFactory().CreateZipProvider();
                            bool unzipSuccessful = false;
                            try
                            {
                                // All entries are extracted into the Extension folder; a failure
                                // is traced and the method returns an empty string.
                                zipper.UnZip(zipFilePath, "*", extractionFolder, "", true);
                                unzipSuccessful = true;
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }

                            if (unzipSuccessful)
                            {
                                GaldalinTrace.WriteLine("**** Unzip successfully " + zipFilePath + "in folder : " + extractionFolder);
                                // Only the top directory is searched, and the first project file
                                // returned by GetFiles is used.
                                string[] projectFiles = Directory.GetFiles(extractionFolder, projFile, SearchOption.TopDirectoryOnly);
                                if (projectFiles.Length != 0)
                                {
                                    string projectFile = projectFiles[0];
                                    // GetFiles returns full paths, and Path.Combine returns the
                                    // second argument when it is rooted, so projectPath is the
                                    // found file's own path.
                                    string projectPath = System.IO.Path.Combine(extractionFolder, projectFile);
                                    GaldalinTrace.WriteLine("**** Source Project name " + projectPath);
                                    // The built assembly must carry the target file's name to be
                                    // found below.
                                    string assemblyFileName = System.IO.Path.GetFileName(targetFilePath);

                                    if (File.Exists(projectPath))
                                    {
                                        GaldalinTrace.WriteLine("**** Compile started...." + projectPath);
                                        // The assembly is built next to the project file, in the
                                        // extraction folder; references are taken from the
                                        // application folder. The copy below moves the assembly
                                        // to the application folder.
                                        Factory.GetDLLCompiler().CompileAssembly(projectPath, CommonFunctions.GetAppPath(), assemblyFileName, Factory.GetConfiguration().GetFrameworkVersion(), baseExtensionFileName);
                                        // Build failures are not checked here; the existence check
                                        // below decides the outcome.
                                        GaldalinTrace.WriteLine("**** Compile ended." + projectPath);
                                    }
                                    else
                                    {
                                        GaldalinTrace.WriteLine("**** Error : Project source path doesn't exists." + projectPath);
                                    }

                                    // Expected build output: the target file name inside the
                                    // Extension folder.
                                    string compiledAssemblyPath = System.IO.Path.Combine(extractionFolder, assemblyFileName);
                                    GaldalinTrace.WriteLine("**** Expected Assembly " + compiledAssemblyPath);
                                    if (File.Exists(compiledAssemblyPath))
                                    {
                                        // Copied over any existing target through
                                        // ElevatedFileAccess.
                                        Galdalin.KnowledgeCoach.Interface.HelperClasses.ElevatedFileAccess.FileCopy(compiledAssemblyPath, targetFilePath, true);
                                        GaldalinTrace.WriteLine("**** Copied assembly successfully. source path : " + compiledAssemblyPath + " target path " + targetFilePath);
                                        return targetFilePath;
                                    }
                                    else
                                    {
                                        // No assembly after the build: the method falls through to
                                        // the empty string and does not try the precompiled
                                        // content.
                                        GaldalinTrace.WriteLine("**** Error : Assembly file not found." + compiledAssemblyPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("**** Error : Zip file doesn't exists : " + zipFilePath);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("**** File_Extension_Source ref tag NOT found for title : " + titleVersionID);
                        // The precompiled assembly bytes are written straight to the target path.
                        GetGenericContentByTitleVersionRefTag(new Guid(titleVersionID), preCompiledDLLName, out binaryStream);
                        if (binaryStream != null)
                        {
                            File.WriteAllBytes(targetFilePath, binaryStream.ToArray());
                            return targetFilePath;
                        }
                        GaldalinTrace.WriteLine("**** ERROR : FILE_EXTENSION_DLL is returned NULL.");
                    }
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                }

                // An empty string means the assembly could not be produced.
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the debug source code zip file which will be build in run-time
        /// </summary>
        /// <param name="extensionTestCodePath"></param>
        /// <param name="binaryStream"></param>
        /// <returns></returns>
        private void GetDebugSourceCodeZipFile(string extensionTestCodePath, out System.Data.Linq.Binary binaryStream)
        {
            // The stream is null unless the zip file could be created and read.
            binaryStream = null;
            try
            {
                GaldalinTrace.WriteLine("***** Building the zip file for folder " + extensionTestCodePath);
                // An empty folder path leaves the stream null.
                if (!string.IsNullOrEmpty(extensionTestCodePath))
                {
                    // The archive is created inside the folder it packs.
                    string createdZipFilePath = Path.Combine(extensionTestCodePath, "extension.zip");
                    GaldalinTrace.WriteLine("***** Zip file name " + createdZipFilePath);

                    #region To Delete the ZipFile in case it already exists

                    try
                    {
                        if (File.Exists(createdZipFilePath))
                        {
                            File.Delete(createdZipFilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    #endregion

                    Galdalin.CommonLibrary.Zip.IZipProvider zipper = new Galdalin.CommonLibrary.Zip.ZipProviderFactory().CreateZipProvider();
                    bool zipSuccessful = false;
                    try
                    {
                        // The folder's files are packed; a failure is traced and leaves the stream
                        // null.
                        zipper.Zip("*", createdZipFilePath, string.Empty, true, true, extensionTestCodePath);
                        zipSuccessful = true;
                    }
                    catch (Exception ex11)
                    {
                        GaldalinTrace.WriteException(ex11);
                    }
                    if (zipSuccessful)
                    {
                        GaldalinTrace.WriteLine("***** Zip successful " + createdZipFilePath);
                        if (File.Exists(createdZipFilePath))
                        {
                            #region To get the zip data and delete the ZipFile after usage
                            // The archive bytes are kept in memory and the file is deleted; a
                            // delete failure is only traced.
                            binaryStream = new System.Data.Linq.Binary(File.ReadAllBytes(createdZipFilePath));
                            GaldalinTrace.WriteLine("***** Read the binary stream " + createdZipFilePath);
                            try
                            {
                                File.Delete(createdZipFilePath);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                            #endregion
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("***** Zip file doesn't exists " + createdZipFilePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowContentException(ex);

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the generic content file for read operation
        /// </summary>
        /// <param name="titleVersionGuid"></param>
        /// <param name="sReftag"></param>
        /// <param name="BinaryStream"></param>
        /// <returns></returns>
        private int GetGenericContentByTitleVersionRefTag(Guid? titleVersionGuid, string sReftag, out Binary BinaryStream)
        {
            using (new FunctionTimer("TitleVersion=" + titleVersionGuid.ToString() + ", RefTag=" + sReftag))
            {
                try
                {
                    using (Galdalin_KnowledgeCoach_KCDataContext objCTX = new Galdalin_KnowledgeCoach_KCDataContext(GetDBConnection()))
                    {
                        // Only the first row counts; ItemData holds the content bytes.
                        var query = objCTX.USP_KC_GenericContentSelByTitleVersionRefTag(titleVersionGuid, sReftag).FirstOrDefault();
                        if (query != null)
                        {
                            BinaryStream = query.ItemData;
                            objCTX.Dispose();
                            // Returns 1 when found and 0 when not; callers here check the out
                            // value for null instead.
                            return 1;
                        }
                        else
                        {
                            // No row leaves the out parameter null.
                            BinaryStream = null;
                            return 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowContentException(ex);

                    GaldalinTrace.WriteException(ex);
                    // Errors are shown, traced and rethrown, so callers that also catch and report
                    // produce a second message.
                    throw;
                }
            }
        }
        #endregion

        #region Database connection

        /// <summary>
        /// Get DB connection
        /// </summary>
        /// <returns></returns>
        private String GetDBConnection()
        {
            try
            {
                // No arguments: local server path, default catalog and default credentials from
                // BuildConnectionString.
                return this.GetDBConnection(null, null, null, null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("GetDBConnection() failed!");
                throw ex;
            }
        }

        /// <summary>
        /// Get DB connection
        /// </summary>
        /// <returns></returns>
        private string GetDBConnection(string strDataSourceName)
        {
            try
            {
                // Only the data source is chosen; database, user and password use defaults.
                return this.GetDBConnection(strDataSourceName, null, null, null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Get DB connection
        /// </summary>
        /// <returns></returns>
        private string GetDBConnection(string sDatasource, string sDBName, string sUser, string sPW)
        {
            try
            {
                // Null or empty arguments each fall back to a default inside
                // BuildConnectionString.
                return BuildConnectionString(sDatasource, sDBName, sUser, sPW);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("GetDBConnection() failed!");
                throw ex;
            }
        }

        /// <summary>
        /// Get DB connection
        /// </summary>
        /// <returns></returns>
        private string GetDBConnection(string sDatasource, string sUser, string sPW)
        {
            try
            {
                // Same as the four-argument form with the default database.
                return BuildConnectionString(sDatasource, null, sUser, sPW);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("GetDBConnection() failed!");
                throw ex;
            }
        }

        /// <summary>
        /// Build connection string
        /// </summary>
        /// <param name="sDatasource">Server path, bureau path</param>
        /// <param name="sDBName">Releaser path</param>
        /// <param name="sUser">User name</param>
        /// <param name="sPW">Password</param>
        /// <returns></returns>
        private String BuildConnectionString(String sDatasource, String sDBName, String sUser, String sPW)
        {
            try
            {
                SqlConnectionStringBuilder objConnectionString = new SqlConnectionStringBuilder();

                // Changed this makes debug non-droping of connection
                objConnectionString.MultipleActiveResultSets = true;

                // An empty data source is resolved from the local server path.
                if (string.IsNullOrEmpty(sDatasource))
                {
                    sDatasource = CommonFunctions.GetLocalDBServerPath();
                }

                // Still empty: the local machine is used.
                if (string.IsNullOrEmpty(sDatasource))
                {
                    objConnectionString.DataSource = @"(local)\PROFXENGAGEMENT";
                }
                else
                {
                    // The fixed named instance is appended to the server. Example: 'SRV' gives SRV
                    // followed by a backslash and the instance name.
                    objConnectionString.DataSource = sDatasource + @"\PROFXENGAGEMENT";
                }

                if (string.IsNullOrEmpty(sDBName))
                {
                    // The default catalog KC applies when no database name is given.
                    objConnectionString.InitialCatalog = "KC";
                }
                else
                {
                    objConnectionString.InitialCatalog = sDBName;
                }

                // We want to disable this so that it will get user name and password
                objConnectionString.IntegratedSecurity = false;

                // Without a password, DBPasswordManager supplies one for the resolved server path,
                // which is empty when the local fallback applied.
                if (string.IsNullOrEmpty(sPW))
                {
                    objConnectionString.Password = DBPasswordManager.GetPassword(sDatasource);
                }
                else
                {
                    objConnectionString.Password = sPW;
                }

                if (string.IsNullOrEmpty(sUser))
                {
                    // A fixed default user name applies when none is given.
                    objConnectionString.UserID = "se";
                }
                else
                {
                    objConnectionString.UserID = sUser;
                }

                return objConnectionString.ConnectionString.ToString();
            }
            catch (Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteLine("BuildConnectionString() failed!");
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Pairs a workpaper definition with its skeleton id, render type and reference tag.
        /// </summary>
        internal class WorkpaperDefinitionWithoutSkeletonFile
        {
            public WorkpaperDefinition wpDefn { get; set; }
            public int skeletonID { get; set; }
            public int renderType { get; set; }
            public string RefTag { get; set; }
        }

        /// <summary>
        /// Pairs a title lookup row with one of its title versions.
        /// </summary>
        internal class TitleAndVersion
        {
            public LU_Title luTitle { get; set; }
            public TitleVersion titleVersion { get; set; }
        }
    }
}

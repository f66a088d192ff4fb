/*
 * Compares a template document with a workpaper document table by table and builds a list of table
 * deltas. That list can be serialized to XML, read back, and stored in or fetched from the
 * workpaper's DeltaData node. Files are loaded through CreateDataAcces, which replaces the shared
 * static WorkpaperDataAccess instance and caches the last loaded file, so each load changes what
 * the workpaper-reading methods see. The class also acts as the object creator: each delta and
 * list it builds receives this instance, so their children come from the same virtual factory
 * methods.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace Galdalin.TorreZa.Compare
{
    public class CompareKTWorkpaper : IObjectCreator
    {
        /// <summary>
        /// Cached taxonomy path, empty until TaxonomyXMLFile resolves it from the registry.
        /// </summary>
        private string m_sTaxonomyXMLFile;
        /// <summary>
        /// Root nodes of the compared data: the template, the workpaper, and the first child of the
        /// workpaper's DeltaData, which is null when that node is absent.
        /// </summary>
        private XmlNode m_objTemplateXMLData;
        private XmlNode m_objWorkpaperXMLData;
        private XmlNode m_objDeltaXMLData;
        /// <summary>
        /// Cache used by CreateDataAcces: the KtDataAccess of the last successful load, the static
        /// WorkpaperDataAccess instance current at that load, and the loaded file name. A later
        /// call reuses the KtDataAccess only while both the name and that instance still match.
        /// </summary>
        private KtDataAccess m_objCacheKTDataAccess;
        private WorkpaperDataAccess m_objCacheWorkpaperDataInstance;
        private string m_sCacheFileName;
        public CompareKTWorkpaper()
        {
            try
            {
                m_sTaxonomyXMLFile = string.Empty;
                // CreateTableDeltaList is virtual, so an override runs here, before the body of
                // any derived constructor.
                TableDeltaList = CreateTableDeltaList();
                KeepAnswer = false;
                KeepComment = false;
                KeepCustomization = false;
                IsFindDeltaGUIDBased = false;
                IsApplyDeltaGUIDBased = false;
                m_objCacheKTDataAccess = null;
                m_sCacheFileName = string.Empty;
                WorkpaperTitleVersion = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        public TableDeltaList TableDeltaList { get; set; }
        public XmlNode TemplateXMLData
        {
            get { return m_objTemplateXMLData; }
            set { m_objTemplateXMLData = value; }
        }
        public XmlNode WorkpaperXMLData
        {
            get { return m_objWorkpaperXMLData; }
            set { m_objWorkpaperXMLData = value; }
        }
        public XmlNode DeltaXMLData
        {
            get { return m_objDeltaXMLData; }
            set { m_objDeltaXMLData = value; }
        }
        public bool KeepComment { get; set; }
        public bool KeepAnswer { get; set; }
        public bool KeepCustomization { get; set; }
        public bool HasFormatCustomization { get; set; }
        public bool IsFindDeltaGUIDBased { get; set; }
        public bool IsApplyDeltaGUIDBased { get; set; }
        public string WorkpaperTitleVersion { get; set; }
        /// <summary>
        /// The path is resolved lazily. When none is cached, the getter reads AppPath from the HKLM
        /// key named by RegKeys.WM, opened read-only, passing the application base directory as the
        /// fallback argument, and joins the result with the taxonomy file name. If the key or the
        /// path is missing, the error is traced and an empty string is returned, so the next read
        /// tries again.
        /// </summary>
        public string TaxonomyXMLFile
        {
            get
            {
                try
                {
                    if (m_sTaxonomyXMLFile.Trim() == string.Empty)
                    {
                        RegistryKey wpKey = Registry.LocalMachine.OpenSubKey(RegKeys.WM, false);

                        if (wpKey != null)
                        {
                            string sAppPath = RegistryHelper.GetPathSafely(wpKey, "AppPath", AppDomain.CurrentDomain.BaseDirectory);

                            if (sAppPath.Trim() != string.Empty)
                            {
                                m_sTaxonomyXMLFile = Path.Combine(sAppPath, "Galdalin.TorreZa.Taxonomy.xml");
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("Error : Taxonomy not found. App path is empty.");
                            }
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Error : Taxonomy not found. Unable to open the registry.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return m_sTaxonomyXMLFile;
            }
        }

        public void ReadWorkpaperCachedObject(string sWorkpaperFile)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    // An empty or blank name does nothing and leaves earlier data in place. A null
                    // name throws and is logged.
                    if (sWorkpaperFile.Trim().ToUpper() != string.Empty)
                    {
                        // The title version is read from the file's custom document properties
                        // before loading, so it is set even if the load then fails.
                        SetWorkpaperTitleVersion(sWorkpaperFile);
                        if (CreateDataAcces(sWorkpaperFile, out m_objWorkpaperXMLData) != null)
                        {
                            // CreateDataAcces has set the workpaper data to the document root; its
                            // TemplateData child becomes the template data, so both sides of a
                            // later comparison come from this one file. Without TemplateData the
                            // template is null and GenerateDelta returns early.
                            m_objTemplateXMLData = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("TemplateData");
                            // DeltaData is optional; when it is absent m_objDeltaXMLData is
                            // cleared.
                            if (WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData") != null)
                                m_objDeltaXMLData = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData").ChildNodes[0];
                            else
                                m_objDeltaXMLData = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void ReadTemplateCachedObject(string sTemplateFile)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    if (sTemplateFile.Trim().ToUpper() != string.Empty)
                    {
                        // On a failed load the out node is set to null, so the template data is
                        // cleared.
                        CreateDataAcces(sTemplateFile, out m_objTemplateXMLData);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void GenerateDelta(string sTemplateFile, string sWorkPaperFile, bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization)
        {
            using (FunctionTimer fnTimer = new FunctionTimer())
            {
                try
                {
                    // The template is loaded before the workpaper, so the shared data-access
                    // instance is replaced twice and afterwards holds the workpaper, as does the
                    // cache. If either load fails, its node is null and the comparison returns
                    // without touching the delta list.
                    CreateDataAcces(sTemplateFile, out m_objTemplateXMLData);
                    CreateDataAcces(sWorkPaperFile, out m_objWorkpaperXMLData);
                    GenerateDelta(bKeepAnswer, bKeepComment, bKeepCustomization);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void GenerateDelta(bool bKeepAnswer, bool bKeepComment, bool bKeepCustomization)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    // Returning here leaves TableDeltaList and the Keep flags from any earlier run
                    // unchanged.
                    if (TemplateXMLData == null || WorkpaperXMLData == null)
                    {
                        return;
                    }
                    bool bIsTemplatedDeltaBaseGUID = false;
                    bool bIsWorkpaperDeltaBaseGUID = false;
                    XmlNodeList templateTableNodeList = TemplateXMLData.SelectSingleNode("tables").SelectNodes("table");
                    XmlNodeList workpaperTableNodeList = WorkpaperXMLData.SelectSingleNode("tables").SelectNodes("table");
                    TableDelta tableDelta = null;
                    bool bFound = false;

                    // GUID-based finding is used only when both documents set IsFindDeltaBaseGUID
                    // to true, and a missing attribute counts as false. Applying follows the
                    // template's IsApplyDeltaBaseGUID when present and otherwise the find result.
                    // Example: template find True, workpaper without the attribute and template
                    // apply True gives find false and apply true. A value bool.Parse rejects
                    // throws before the list is cleared, so the old list survives.
                    if (TemplateXMLData.Attributes["IsFindDeltaBaseGUID"] != null)
                        bIsTemplatedDeltaBaseGUID = bool.Parse(TemplateXMLData.Attributes["IsFindDeltaBaseGUID"].Value);

                    if (WorkpaperXMLData.Attributes["IsFindDeltaBaseGUID"] != null)
                        bIsWorkpaperDeltaBaseGUID = bool.Parse(WorkpaperXMLData.Attributes["IsFindDeltaBaseGUID"].Value);

                    IsFindDeltaGUIDBased = bIsTemplatedDeltaBaseGUID ? bIsWorkpaperDeltaBaseGUID : false;
                    IsApplyDeltaGUIDBased = TemplateXMLData.Attributes["IsApplyDeltaBaseGUID"] != null ? bool.Parse(TemplateXMLData.Attributes["IsApplyDeltaBaseGUID"].Value) : bIsTemplatedDeltaBaseGUID ? bIsWorkpaperDeltaBaseGUID : false;

                    KeepAnswer = bKeepAnswer;
                    KeepComment = bKeepComment;
                    KeepCustomization = bKeepCustomization;
                    HasFormatCustomization = false;
                    // Cleared so that a repeated run does not pile up deltas from the previous
                    // one.
                    TableDeltaList.Clear();

                    // Only template tables are walked, so a table present only in the workpaper
                    // produces no delta here.
                    foreach (XmlNode tableNode in templateTableNodeList)
                    {
                        #region process for table delta list

                        tableDelta = CreateTableDelta();
                        tableDelta.GUID = tableNode.Attributes["tableGuid"].InnerText;
                        tableDelta.ID = tableNode.Attributes["tableID"].InnerText;
                        bFound = false;
                        // Only the first workpaper table whose tableGuid and tableType both match
                        // the template table, trimmed and ignoring case, is compared. Any later
                        // matches are ignored.
                        foreach (XmlNode wpTableNode in workpaperTableNodeList)
                        {
                            if (wpTableNode.Attributes["tableGuid"].InnerText.Trim().ToUpper() == tableNode.Attributes["tableGuid"].InnerText.Trim().ToUpper() &&
                                wpTableNode.Attributes["tableType"].InnerText.Trim().ToUpper() == tableNode.Attributes["tableType"].InnerText.Trim().ToUpper())
                            {
                                tableDelta.GenerateDelta(tableNode, wpTableNode, bKeepAnswer, bKeepComment, bKeepCustomization, IsFindDeltaGUIDBased);
                                // The flag was reset above and becomes true if any matched table
                                // reports a format customization.
                                if (tableDelta.HasFormatCustomization) HasFormatCustomization = true;
                                bFound = true;
                                break;
                            }
                        }
                        // A template table with no counterpart is marked Deleted, and only deltas
                        // whose status is not Unchanged are kept. A table node missing tableGuid,
                        // tableID or tableType throws, which ends the loop with the deltas
                        // gathered so far.
                        if (!bFound)
                            tableDelta.DeltaStatus = DeltaStatus.Deleted;

                        if (tableDelta.DeltaStatus != DeltaStatus.Unchanged)
                            TableDeltaList.Add(tableDelta);

                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void SetDeltaToDataIsland(string sWorkpaperFile, XmlNode objAppendNode)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    KtDataAccess objKTDA = null;
                    XmlNode wpXmlNode = null;
                    if (sWorkpaperFile.Trim() != string.Empty)
                    {
                        objKTDA = CreateDataAcces(sWorkpaperFile, out wpXmlNode);
                        if (objKTDA != null)
                        {
                            // DeltaData is found or created under the document root, and its
                            // content is replaced by objAppendNode's outer XML. It therefore holds
                            // that one node, which GetDeltaFromDataIsland and
                            // ReadWorkpaperCachedObject read back as its first child.
                            wpXmlNode = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData");
                            if (wpXmlNode != null)
                                wpXmlNode.InnerXml = objAppendNode.OuterXml;
                            else
                            {
                                wpXmlNode = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.CreateElement("DeltaData");
                                wpXmlNode.InnerXml = objAppendNode.OuterXml;
                                WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.AppendChild(wpXmlNode);
                            }

                            // Loading switched encryption off; it is switched back on before
                            // saving.
                            objKTDA.SetWorkpaperEncrypted(true);

                            // The file's attributes, such as read-only, are set to Normal for the
                            // save and then restored.
                            var objFileInfo = new FileInfo(sWorkpaperFile);
                            var wasReadOnly = objFileInfo.Attributes;
                            objFileInfo.Attributes = FileAttributes.Normal;
                            objKTDA.SaveWorkpaperDataToDataIsland(sWorkpaperFile);
                            objFileInfo.Attributes = wasReadOnly;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public XmlNode GetDeltaFromDataIsland(string sWorkpaperFile)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    KtDataAccess objKTDA = null;
                    XmlNode wpXmlNode = null;
                    if (sWorkpaperFile.Trim() != string.Empty)
                    {
                        objKTDA = CreateDataAcces(sWorkpaperFile, out wpXmlNode);
                        if (objKTDA != null)
                        {
                            // Gives null when DeltaData has no children. When DeltaData is absent,
                            // the lookup throws, is logged, and null is returned.
                            return WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData").ChildNodes[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        /// <summary>
        /// Builds a Delta element in xmlMain's document without attaching it, so the caller must
        /// append it. The seven flags are written as attributes, with booleans as True or False,
        /// which XML(XmlNode) parses back. The table delta list element is appended only when it
        /// has children, so an empty comparison gives a bare Delta element. Returns null if
        /// anything throws.
        /// </summary>
        public XmlNode XML(ref XmlDocument xmlMain)
        {
            using (FunctionTimer fnTimer = new FunctionTimer())
            {
                try
                {
                    XmlElement objDataNode = xmlMain.CreateElement("Delta");
                    objDataNode.SetAttribute("KeepAnswer", KeepAnswer.ToString());
                    objDataNode.SetAttribute("KeepComment", KeepComment.ToString());
                    objDataNode.SetAttribute("KeepCustomization", KeepCustomization.ToString());
                    objDataNode.SetAttribute("IsFindDeltaGUIDBased", IsFindDeltaGUIDBased.ToString());
                    objDataNode.SetAttribute("IsApplyDeltaGUIDBased", IsApplyDeltaGUIDBased.ToString());
                    objDataNode.SetAttribute("HasFormatCustomization", HasFormatCustomization.ToString());
                    objDataNode.SetAttribute("WorkpaperTitleVersion", WorkpaperTitleVersion);
                    XmlNode objTableDeltaListNode = TableDeltaList.XML(ref xmlMain);
                    if (objTableDeltaListNode.ChildNodes.Count > 0)
                        objDataNode.AppendChild(objTableDeltaListNode);
                    return objDataNode;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        /// <summary>
        /// Reverses XML(ref XmlDocument). All seven attributes are required. A missing one throws
        /// and is logged, and that field and every later one, including the table list, keep their
        /// previous values.
        /// </summary>
        public void XML(XmlNode xmlData)
        {
            using (FunctionTimer fnTimer = new FunctionTimer())
            {
                try
                {
                    KeepAnswer = bool.Parse(xmlData.Attributes["KeepAnswer"].InnerText);
                    KeepComment = bool.Parse(xmlData.Attributes["KeepComment"].InnerText);
                    KeepCustomization = bool.Parse(xmlData.Attributes["KeepCustomization"].InnerText);
                    IsFindDeltaGUIDBased = bool.Parse(xmlData.Attributes["IsFindDeltaGUIDBased"].InnerText);
                    IsApplyDeltaGUIDBased = bool.Parse(xmlData.Attributes["IsApplyDeltaGUIDBased"].InnerText);
                    HasFormatCustomization = bool.Parse(xmlData.Attributes["HasFormatCustomization"].InnerText);
                    WorkpaperTitleVersion = xmlData.Attributes["WorkpaperTitleVersion"].InnerText;
                    TableDeltaList.XML(xmlData.SelectSingleNode("TableDeltaList"));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// Loads sKTFile, or reuses the cached load, and returns its KtDataAccess with the loaded
        /// document's root in objXmlNode. When loading fails or throws, it returns null with a null
        /// node.
        /// </summary>
        private KtDataAccess CreateDataAcces(string sKTFile, out XmlNode objXmlNode)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    KtDataAccess objKTDA = null;
                    objXmlNode = null;

                    // The cache is used only when the names match after trimming and ignoring
                    // case, for example " C:\Wp.xml" and "c:\wp.xml", and no other code has
                    // replaced the static instance since the cached load. Otherwise a fresh static
                    // WorkpaperDataAccess is installed before loading, so even a failed load
                    // discards the previous document.
                    if (m_sCacheFileName.Trim().ToUpper() != sKTFile.ToUpper().Trim() ||
                        WorkpaperDataAccess.WorkpaperDAInstance != m_objCacheWorkpaperDataInstance)
                    {
                        WorkpaperDataAccess.WorkpaperDAInstance = new WorkpaperDataAccess();
                        objKTDA = new KtDataAccess();
                        // The file's attributes are set to Normal for the load and restored on
                        // both the success and the failure path.
                        var objFileInfo = new FileInfo(sKTFile);
                        var wasReadOnly = objFileInfo.Attributes;
                        objFileInfo.Attributes = FileAttributes.Normal;

                        if (objKTDA.LoadData(TaxonomyXMLFile, sKTFile, string.Empty))
                        {
                            // Encryption is switched off after loading, and SetDeltaToDataIsland
                            // switches it back on before saving. Only a successful load updates
                            // the three cache fields.
                            objKTDA.SetWorkpaperEncrypted(false);
                            m_sCacheFileName = sKTFile;
                            m_objCacheKTDataAccess = objKTDA;
                            m_objCacheWorkpaperDataInstance = WorkpaperDataAccess.WorkpaperDAInstance;
                        }
                        else
                        {
                            objFileInfo.Attributes = wasReadOnly;
                            return null;
                        }

                        objFileInfo.Attributes = wasReadOnly;
                    }
                    else
                    {
                        objKTDA = m_objCacheKTDataAccess;
                    }

                    // The node comes from the static instance, which on a cache hit is still the
                    // one recorded at the cached load.
                    if (WorkpaperDataAccess.WorkpaperDAInstance != null &&
                        WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData != null &&
                        WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument != null)
                    {
                        objXmlNode = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement;
                    }

                    return objKTDA;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                objXmlNode = null;
                return null;
            }
        }
        private void SetWorkpaperTitleVersion(string sWorkpaperFile)
        {
            using (FunctionTimer fnTimer = new FunctionTimer())
            {
                try
                {
                    DsoFileWrapper objDso = new DsoFileWrapper();
                    // If the property lookup returns null, ToString throws, is logged, and
                    // WorkpaperTitleVersion keeps its previous value.
                    WorkpaperTitleVersion = objDso.GetCustomDocumentProperty(sWorkpaperFile, WorkpaperMetaData.CDP_ST_TITLE_VERSION).ToString();
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// These factory methods are virtual so that a subclass can supply its own delta types.
        /// Each delta and list receives this instance as its object creator, so nested deltas are
        /// built through the same overrides. Only RowIdentifier is built without a creator.
        /// </summary>
        public virtual CellDelta CreateCellDelta()
        {
            return new CellDelta(this);
        }

        public virtual CellDeltaList CreateCellDeltaList()
        {
            return new CellDeltaList(this);
        }

        public virtual RowDelta CreateRowDelta()
        {
            return new RowDelta(this);
        }

        public virtual RowDeltaList CreateRowDeltaList()
        {
            return new RowDeltaList(this);
        }

        public virtual ColumnDelta CreateColumnDelta()
        {
            return new ColumnDelta(this);
        }

        public virtual ColumnDeltaList CreateColumnDeltaList()
        {
            return new ColumnDeltaList(this);
        }

        public virtual TableDelta CreateTableDelta()
        {
            return new TableDelta(this);
        }

        public virtual TableDeltaList CreateTableDeltaList()
        {
            return new TableDeltaList(this);
        }

        public virtual RowIdentifier CreateRowIdentifier()
        {
            return new RowIdentifier();
        }
    }
}

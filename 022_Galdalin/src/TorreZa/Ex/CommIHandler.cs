using System;
using System.IO;
using System.Xml;

using Excel = Microsoft.Office.Interop.Excel;

using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Compare;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Common;
namespace Galdalin.TorreZa.Ex

{
    /// <summary>
    /// This class fixes version one workpapers template embedding issue for
    /// Governance and Systems CDP Titles
    /// 1. In case of Credit, Lenders and LFS we already have
    /// a similar tool that does the same job
    /// 2. We need not be bothered about backup the workpaper
    /// as this class will be called for only those workpapers
    /// which do not have a template embedded (older than 3.x)
    /// A new workpaper (even old one) resulting out of 9010/9070
    /// with CD template checkedout will always have a template embedded
    /// and there will be no need to do version one fix again
    /// 3. Fixing the missing GUIDs here may not be the perfect ones
    /// but guarantees intergrity and will need only one level of upgrade
    /// Very Important : We ARE updating an OLD data island here which 
    /// contains data in the OLD format. So during the data island save
    /// dont do any validations and just save the data
    /// The these questions have been answered as SAFE:
    /// a. Will this class be a part of the upgrade tool used
    /// by background processes? --> YES, but this is handled
    /// at the caller! This class is SAFE for normal office integration
    /// and not DAILY used background processes
    /// b. Does DsoFile/Interop Wrapper play nice when we are dealing with
    /// Database? --> No problem - SAFE
    /// </summary>
    class CommIHandler

    {
        #region Private Data
        private string m_sWorkpaperFile = string.Empty;
        private string m_sTaxonomyFile = string.Empty;
        private string m_sTitleGuid = string.Empty;
        private string m_sTitleVersion = string.Empty;
        private string m_sTemplateGuid = string.Empty;
        private XmlDocument m_objWorkPaperDataIsland;
        private XmlDocument m_objTemplateDataIsland;
        private KtDataAccess m_objKTDataAccess;
        #endregion

        #region Public Function
        /// <summary>
        /// This function starts the handling process for the workpaper
        /// which has been passed as the input
        /// </summary>
        /// <param name="sWorkpaperFile"></param>
        public void HandleVersionOneWorkpapers(string sWorkpaperFile)
        {
            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    m_sWorkpaperFile = sWorkpaperFile;
                    // A null path throws on Trim. That exception is traced by the catch below, and
                    // nothing is changed.
                    if (m_sWorkpaperFile.Trim() == string.Empty)
                    {
                        //No input. Return
                        return;
                    }

                    //Check title and is version one
                    if (IsVersionOneTitle() == false)
                    {
                        //Not version one title. Do not handle
                        return;
                    }

                    //Workpaper passed / taxonomy file fetched /Check workpaper && taxonomy file: Step 1,2 and 3
                    SetTaxonomyFile();
                    // An empty taxonomy path stops processing before the workpaper is opened.
                    if (m_sTaxonomyFile.Trim() == string.Empty)
                    {
                        //No taxonomy file. Do not handle
                        return;
                    }
                    //Template from Data-Island is grabbed: Step 4
                    GrabTemplateDataIsland();
                    if (m_objTemplateDataIsland == null)
                    {
                        //No template. Do not handle
                        return;
                    }
                    //Workpaper from Data-Island is grabbed: Step 5
                    GrabWorkpaperDataIsland();
                    if (m_objWorkPaperDataIsland == null)
                    {
                        //No workpaper data island could be read. Do not handle
                        return;
                    }

                    //Fix Workpaper/Save Workpaper to DI: Step 6 and 7
                    FixWorkpaperDataIsland();
                    // The order matters. The data island is fixed in memory, then written, and
                    // only then is the file flagged as having an embedded template.
                    SaveWorkpaperDataIsland();

                    //Set the flag as necessary: Step 8
                    SetHasTemplateEmbeddedCDP();
                }
                catch (Exception ex)
                {
                    // Most steps trace their own exceptions and return normally. The fix and save
                    // steps rethrow after tracing, so a failure there stops the later steps.
                    GaldalinTrace.WriteException(ex);
                }


            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// This works out if the title for the workpaper is GS version one
        /// </summary>
        /// <returns></returns>
        private bool IsVersionOneTitle()
        {
            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    DsoFileWrapper objDsoFileWrapper = new DsoFileWrapper();
                    // If a property is absent or cannot be read, the exception is traced and the
                    // method returns false, so the workpaper is left untouched.
                    m_sTitleGuid = objDsoFileWrapper.GetCustomDocumentProperty(m_sWorkpaperFile,
                        WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID).ToString();
                    m_sTitleVersion = objDsoFileWrapper.GetCustomDocumentProperty(m_sWorkpaperFile,
                        WorkpaperMetaData.CDP_ST_TITLE_VERSION).ToString();
                    m_sTemplateGuid = objDsoFileWrapper.GetCustomDocumentProperty(m_sWorkpaperFile,
                                       WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID).ToString();

                    // Only these four title GUIDs are handled. The match trims and upper-cases
                    // both sides, so surrounding spaces and letter case in the stored property do
                    // not matter.
                    bool isRepoCDP = (m_sTitleGuid.Trim().ToUpper() == "{440A0001-7939-11D4-BD34-0050DAB66630}".ToUpper() ||
                                        m_sTitleGuid.Trim().ToUpper() == "{440A0002-7939-11D4-BD34-0050DAB66630}".ToUpper() ||
                                        m_sTitleGuid.Trim().ToUpper() == "{440A0003-7939-11D4-BD34-0050DAB66630}".ToUpper() ||
                                        m_sTitleGuid.Trim().ToUpper() == "{440A0005-7939-11D4-BD34-0050DAB66630}".ToUpper());
                    // The version must be exactly "1" after trimming. A value such as "1.0" or
                    // "01" is not treated as version one.
                    bool isv1 = m_sTitleVersion.Trim().ToUpper() == "1".ToUpper();
                    if (isRepoCDP && isv1)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// This grabs the template data island
        /// </summary>
        private void GrabTemplateDataIsland()
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    // The template path is built as ApplicationPath\KT RF Files\<title
                    // GUID>\<template GUID>.xml, using the values read in IsVersionOneTitle. That
                    // method must therefore run first.
                    string sTemplateLocation = Path.Combine(WmRegistryLocalMachine.ApplicationPath,
                                                     @"KT RF Files\" + m_sTitleGuid);
                    sTemplateLocation = Path.Combine(sTemplateLocation, m_sTemplateGuid + ".xml");
                    // When the file is missing, m_objTemplateDataIsland stays null, and the caller
                    // stops before anything is written.
                    if (!File.Exists(sTemplateLocation))
                    {
                        //No template 
                        return;
                    }
                    m_objTemplateDataIsland = new XmlDocument();
                    m_objTemplateDataIsland.Load(sTemplateLocation);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This grabs the workpaper data island
        /// </summary>
        private void GrabWorkpaperDataIsland()
        {

            using (FunctionTimer objTimer = new FunctionTimer(TraceLevel.Verbose))
            {
                try
                {
                    // This is cleared first so that a failed load shows up to the caller as null
                    // and not as data left over from an earlier call.
                    m_objWorkPaperDataIsland = null;
                    // A fresh shared instance is installed before loading, so the STXmlDocument
                    // read below belongs to this workpaper.
                    Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance = new WorkpaperDataAccess();
                    m_objKTDataAccess = new KtDataAccess();
                    FileInfo objInfo = new FileInfo(m_sWorkpaperFile);
                    FileAttributes eBefore = objInfo.Attributes;
                    // Attributes are set to Normal so that a read-only workpaper can still be
                    // opened. The original attributes are put back on both the success path and
                    // the failure path.
                    objInfo.Attributes = FileAttributes.Normal;
                    if (m_objKTDataAccess.LoadData(m_sTaxonomyFile, m_sWorkpaperFile, string.Empty))
                    {
                        // Encryption is switched off after loading. SaveWorkpaperDataIsland
                        // switches it back on before writing.
                        m_objKTDataAccess.SetWorkpaperEncrypted(false);
                    }
                    else
                    {
                        objInfo.Attributes = eBefore;
                        return;
                    }
                    objInfo.Attributes = eBefore;                 

                    // Each level of the shared data access chain can be null. Any null leaves the
                    // data island unset, and the caller then stops.
                    if (Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance != null &&
                        Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData != null
                        && Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument != null)
                    {
                        m_objWorkPaperDataIsland = Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This fixes the workpaper data island using template data island
        /// the fix in the data island is done to the extent of creating
        /// a template embedding like story in the workpaper data island
        /// </summary>
        private void FixWorkpaperDataIsland()
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    #region Tables Node
                    XmlNodeList xmlWpTableNodeLst = m_objWorkPaperDataIsland.DocumentElement.
                        SelectSingleNode("tables").SelectNodes("table");
                    XmlNodeList xmlTempalateTableNodeLst = m_objTemplateDataIsland.DocumentElement.
                        SelectSingleNode("tables").SelectNodes("table");

                    // Each workpaper table is paired with the first template table that has the
                    // same tableGuid, compared trimmed and case-insensitively. Tables with no
                    // match keep their existing identifiers.
                    foreach (XmlElement xmlWpTableElement in xmlWpTableNodeLst)
                    {
                        foreach (XmlElement xmlTemplateTableElement in xmlTempalateTableNodeLst)
                        {
                            if (xmlWpTableElement.GetAttribute("tableGuid").Trim().ToUpper() ==
                                xmlTemplateTableElement.GetAttribute("tableGuid").Trim().ToUpper())
                            {
                                // A matched table that lacks a columns or rows node throws here.
                                // That exception ends the whole method, so the TemplateData node
                                // below is not added either.
                                XmlNodeList xmlWpColNodeLst = xmlWpTableElement.SelectSingleNode("columns").SelectNodes("column");
                                XmlNodeList xmlTemplateColNodeLst = xmlTemplateTableElement.SelectSingleNode("columns").SelectNodes("column");

                                XmlNodeList xmlWpRowNodeLst = xmlWpTableElement.SelectSingleNode("rows").SelectNodes("row");
                                XmlNodeList xmlTemplateRowNodeLst = xmlTemplateTableElement.SelectSingleNode("rows").SelectNodes("row");
                                FixColumn(xmlWpColNodeLst, xmlTemplateColNodeLst);
                                FixRow(xmlWpRowNodeLst, xmlTemplateRowNodeLst);
                                // Only the first matching template table is used. Any later
                                // duplicates with the same tableGuid are ignored.
                                break;
                            }
                        }
                    }
                    //In CD, the above code is pretty much as straight forward in VB. Since we are dealing with interop, we are able
                    //to re-use code across CD and ST
                    #endregion

                    #region Template Node
                    m_objWorkPaperDataIsland.DocumentElement.SetAttribute("IsFindDeltaBaseGUID", true.ToString());
                    // This is set on the template root before its attributes are copied, so the
                    // flag also ends up on the embedded TemplateData node.
                    m_objTemplateDataIsland.DocumentElement.SetAttribute("IsApplyDeltaBaseGUID", true.ToString());

                    try
                    {
                        // Any earlier TemplateData node is removed so that the template is never
                        // embedded twice. When none exists, RemoveChild receives null and throws,
                        // and the empty catch swallows that.
                        m_objWorkPaperDataIsland.DocumentElement.RemoveChild(m_objWorkPaperDataIsland.DocumentElement.SelectSingleNode("TemplateData"));
                    }
                    catch
                    {
                    }
                    // The node is created by the workpaper document so that it can be appended
                    // there. Nodes owned by the template document cannot be appended directly,
                    // which is why the attributes are copied one at a time.
                    XmlElement objNewTemplateNode = m_objWorkPaperDataIsland.CreateElement("TemplateData");
                    foreach (XmlAttribute objAttrib in m_objTemplateDataIsland.DocumentElement.Attributes)
                    {
                        XmlAttribute objNewAttrib = m_objWorkPaperDataIsland.CreateAttribute(objAttrib.Name);
                        objNewAttrib.Value = objAttrib.Value;
                        objNewTemplateNode.Attributes.Append(objNewAttrib);
                    }
                    // Assigning InnerXml re-parses the template's child markup inside the
                    // workpaper document.
                    objNewTemplateNode.InnerXml = m_objTemplateDataIsland.DocumentElement.InnerXml;
                    m_objWorkPaperDataIsland.DocumentElement.AppendChild(objNewTemplateNode);

                    //In CD, we are lucky to handle template here only in case we have a CDP table in the workpaper.
                    //Otherwise, we hit a validation error: Looks like the UI guys dont want CDP tagging to exist without
                    //template embedding. This has resulted in workpaper handling part as another IF to check for CDP 
                    //tables. In ST, it has been observed that the tool indeed populates template node alone,
                    //thereby getting us a precedent. We are now all set to go with the existing code
                    #endregion

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }

        private void FixColumn(XmlNodeList xmlWpColNodeLst, XmlNodeList xmlTemplateColNodeLst)
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    foreach (XmlElement xmlWpColElement in xmlWpColNodeLst)
                    {
                        foreach (XmlElement xmlTemplateColElement in xmlTemplateColNodeLst)
                        {
                            // A column matches only when both colID and columnType agree, compared
                            // trimmed and case-insensitively.
                            if (xmlWpColElement.GetAttribute("colID").Trim().ToUpper() == xmlTemplateColElement.GetAttribute("colID").Trim().ToUpper()
                                && xmlWpColElement.GetAttribute("columnType").Trim().ToUpper() == xmlTemplateColElement.GetAttribute("columnType").Trim().ToUpper())
                            {
                                // The template's colGUID replaces the workpaper value. If the
                                // template column has no colGUID, an empty string is written.
                                xmlWpColElement.SetAttribute("colGUID", xmlTemplateColElement.GetAttribute("colGUID"));
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void FixRow(XmlNodeList xmlwpRowNodeLst, XmlNodeList xmltemplateRowNodeLst)
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                bool bCellGuidSet = false;

                try
                {

                    foreach (XmlElement rowelement in xmlwpRowNodeLst)
                    {
                        // The flag is reset for each row so that the fallback below is decided per
                        // row.
                        bCellGuidSet = false;
                        XmlNodeList xmlwpCellNodeLst = rowelement.SelectSingleNode("cells").ChildNodes;
                        foreach (XmlElement tplrowelement in xmltemplateRowNodeLst)
                        {
                            // A row matches only when both rowID and rowType agree. Its rowGUID
                            // and the colGUIDs of its cells are then taken from that template row.
                            if (rowelement.GetAttribute("rowID").Trim().ToUpper() == tplrowelement.GetAttribute("rowID").Trim().ToUpper()
                                && rowelement.GetAttribute("rowType").Trim().ToUpper() == tplrowelement.GetAttribute("rowType").Trim().ToUpper())
                            {
                                rowelement.SetAttribute("rowGUID", tplrowelement.GetAttribute("rowGUID"));
                                XmlNodeList xmltemplateCellNodeLst = tplrowelement.SelectSingleNode("cells").ChildNodes;
                                FixCell(xmlwpCellNodeLst, xmltemplateCellNodeLst);
                                bCellGuidSet = true;
                                break;
                            }
                        }
                        //This is the special case where a new row has been added to the workpaper. 
                        //This wont have the colGUID tagged for its cells and hence cross check with cells in the first template
                        //row and set the GUIDs based on the column Ids alone
                        if (bCellGuidSet == false && xmltemplateRowNodeLst.Count > 0)
                        {
                            // Cells of an unmatched row take their colGUIDs from the first
                            // template row, matched on colID alone.
                            FixCellGuidForNewlyAddedRow(xmlwpCellNodeLst,
                                xmltemplateRowNodeLst[0].SelectSingleNode("cells").ChildNodes);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void FixCell(XmlNodeList xmlwpCellNodeLst, XmlNodeList xmltemplateCellNodeLst)
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    foreach (XmlElement wpcellelement in xmlwpCellNodeLst)
                    {
                        foreach (XmlElement tplcellelement in xmltemplateCellNodeLst)
                        {
                            // A cell matches on colID together with cellType. The first template
                            // cell that matches wins.
                            if (wpcellelement.GetAttribute("colID").Trim().ToUpper() == tplcellelement.GetAttribute("colID").Trim().ToUpper()
                                && wpcellelement.GetAttribute("cellType").Trim().ToUpper() == tplcellelement.GetAttribute("cellType").Trim().ToUpper())
                            {
                                wpcellelement.SetAttribute("colGUID", tplcellelement.GetAttribute("colGUID"));
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void FixCellGuidForNewlyAddedRow(XmlNodeList xmlwpCellNodeLst, XmlNodeList xmltemplateCellNodeLst)
        {

            using (FunctionTimer objTimer = new FunctionTimer())
            {
                try
                {
                    foreach (XmlElement wpcellelement in xmlwpCellNodeLst)
                    {
                        foreach (XmlElement tplcellelement in xmltemplateCellNodeLst)
                        {
                            // Unlike FixCell, cellType is ignored here. For example, a cell with
                            // colID 3 takes the colGUID of the first template cell with colID 3,
                            // whatever its type.
                            if (wpcellelement.GetAttribute("colID").Trim().ToUpper() == tplcellelement.GetAttribute("colID").Trim().ToUpper())
                            {
                                wpcellelement.SetAttribute("colGUID", tplcellelement.GetAttribute("colGUID"));
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void SaveWorkpaperDataIsland()
        {

            using (FunctionTimer objTimer = new FunctionTimer(TraceLevel.Verbose))
            {
                try
                {
                    // Encryption is switched back on before writing, and the file attributes are
                    // cleared for the write and then restored.
                    m_objKTDataAccess.SetWorkpaperEncrypted(true);
                    FileInfo objInfo = new FileInfo(m_sWorkpaperFile);
                    FileAttributes eBefore = objInfo.Attributes;
                    objInfo.Attributes = FileAttributes.Normal;
                    m_objKTDataAccess.SaveWorkpaperDataToDataIsland(m_sWorkpaperFile);
                    objInfo.Attributes = eBefore;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void SetHasTemplateEmbeddedCDP()
        {
            using (FunctionTimer objTimer = new FunctionTimer())
            {

                try
                {
                    Galdalin.CommonLibrary.DsoFileWrapper objDsoFileWrapper = new Galdalin.CommonLibrary.DsoFileWrapper();
                    // This runs after the save step, and it marks the file so that it is not
                    // picked up for this upgrade again.
                    objDsoFileWrapper.SetCustomDocumentProperty(m_sWorkpaperFile,
                        WorkpaperMetaData.CDP_WP_HASTEMPLATEEMBEDDED, true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// <summary>
        /// This function sets the taxonomy file - Step 3.2
        /// </summary>
        private void SetTaxonomyFile()
        {
            using (FunctionTimer objTimer = new FunctionTimer())
            {

                try
                {
                    CompareKTWorkpaper objCompareWorkpaper = new CompareKTWorkpaper();
                    // The taxonomy file comes from CompareKTWorkpaper. An empty or failed result
                    // leaves m_sTaxonomyFile empty, and the caller then stops.
                    m_sTaxonomyFile = objCompareWorkpaper.TaxonomyXMLFile;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

    }
}

/*
 * Renders workpaper content into WordprocessingML with LINQ to XML: tables built from row
 * templates, rows added, replaced or deleted during a refresh, cell values with drill-down, tip
 * and keep/reset pictures, paragraphs, and inline workpaper, ARM and expression references placed
 * between bookmarks. Several methods take flat package XML strings, where the pkg:part named
 * /word/document.xml holds the body; image relationships are then added to the
 * /word/_rels/document.xml.rels part. Bookmark ids come from a running counter that each entry
 * point seeds from the caller's maximum and hands back through ref parameters. Content control and
 * drawing ids come from RandomNumber. BeginRenderingTransaction must run before any reference is
 * rendered and EndRenderingTransaction afterwards, because references and rewritten cell values
 * are collected in lists and sent to ClientServices only at the end.
 */
using DocumentFormat.OpenXml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// Holds per-render state that its methods share: the running bookmark id
    /// (m_bookmarkIncrementor), the id of the row bookmark still waiting for its end
    /// (m_LastRowBookmarkId), the row template XML keyed by RowTemplateID (m_RowOpenXMLTable), the
    /// last content control id, the last drawing id, and the binder and workpaper instance ids
    /// passed to ClientServices. Calls that reseed the bookmark counter overwrite whatever an
    /// earlier call left there, so one instance suits one render sequence at a time.
    /// </summary>
    public class WordWorkpaperProcessor
    {
        #region Variable Declarations
        /// <summary>
        /// Denotes the drawing property id used for picture content controls
        /// </summary>
        int m_docPrId;

        /// <summary>
        /// Denotes the variable value , used to increment count for bookmarkstart
        /// </summary>
        int m_bookmarkIncrementor;

        /// <summary>
        /// Denotes the Integer value , used to get max bookmark count while rendering ,
        /// </summary>
        int m_maxCount;

        /// <summary>
        /// This dictionary contains all rowXML based on rowTemplate ID
        /// </summary>
        Dictionary<string, string> m_RowOpenXMLTable = null;

        /// <summary>
        /// this variable is used to retreive the last row bookmark id for setting the last row
        /// when rendering into a table
        /// </summary>
        int m_LastRowBookmarkId;

        /// <summary>
        /// Denotes the last content control id
        /// </summary>
        private int m_lastContentControlId = -1;

        /// <summary>
        /// Denotes the BinderID being processed
        /// </summary>
        private string m_processingBinderID = string.Empty;

        /// <summary>
        /// Denotes the Workpaper Instance id being processed
        /// </summary>
        private string m_processingWorkPaperInstanceID = string.Empty;

        /// <summary>
        /// Denotes the TitleIdOfBinder
        /// </summary>
        public string ProcessingTitleID { get; set; }

        /// <summary>
        /// List of workpaper references used while rendering
        /// </summary>
        Galdalin.KnowledgeCoach.Interface.WorkpaperReferenceDetailList listWorkPaperReferenceDetail;

        /// <summary>
        /// Collects cells whose rendered text gained workpaper references, each stored as
        /// OPENXML#&lt;cell xml&gt;ACTUALTEXT#&lt;original text&gt;. BeginRenderingTransaction
        /// replaces it with an empty list, and EndRenderingTransaction sends it serialized when it
        /// holds at least one entry.
        /// </summary>
        CellDataInfoList cellInfoList = new CellDataInfoList();

        #endregion

        #region Construtors
        /// <summary>
        /// Creates a processor with empty binder and workpaper instance ids, which are what
        /// ClientServices calls made through it then carry. lastContentControlId is the value
        /// RandomNumber increments from, so the first id handed out is lastContentControlId + 1.
        /// </summary>
        public WordWorkpaperProcessor(int lastContentControlId)
        {
            try
            {

                this.ProcessingTitleID = string.Empty;
                // The pre-refresh state starts fresh; ProcessRows sets its flags only when a
                // caller has marked IsRefreshing.
                WorkPaperPreRefreshState = new PreRefreshState();
                m_lastContentControlId = lastContentControlId;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a processor bound to a binder and a workpaper instance. Both ids are passed to
        /// every ClientServices call made while rendering, and the title id is used to look up ARM
        /// link data and workpaper names for references.
        /// </summary>
        public WordWorkpaperProcessor(int lastContentControlId, string processingBinderID, string processingWorkPaperInstanceID, string processingTitleID)
        {
            // Construction runs inside a FunctionTimer labelled with the instance id and the
            // quoted title id, so its duration is traced.
            using (new FunctionTimer(processingWorkPaperInstanceID + "  '" + processingTitleID + "'"))
            {
                try
                {
                    m_lastContentControlId = lastContentControlId;
                    m_processingBinderID = processingBinderID;
                    m_processingWorkPaperInstanceID = processingWorkPaperInstanceID;
                    this.ProcessingTitleID = processingTitleID;
                    WorkPaperPreRefreshState = new PreRefreshState();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion

        #region  Entire Binder Rendering Methods

        /// <summary>
        /// Starts a render sequence by replacing the reference list and the cell value list with
        /// empty ones. InsertWorkPaperreference adds to the reference list, so this call must come
        /// before any reference is rendered.
        /// </summary>
        public void BeginRenderingTransaction()
        {
            listWorkPaperReferenceDetail = new WorkpaperReferenceDetailList();
            cellInfoList = new CellDataInfoList();
        }

        /// <summary>
        /// Ends a render sequence. The collected references are sent on every call, even when the
        /// list is empty, while cell values are sent only when at least one was recorded.
        /// </summary>
        public void EndRenderingTransaction()
        {
            ClientServices.UpdateWorkpaperReference(m_processingBinderID, m_processingWorkPaperInstanceID, listWorkPaperReferenceDetail);
            if ((cellInfoList != null) && (cellInfoList.Count > 0))
            {
                ClientServices.Updatecells(m_processingBinderID, m_processingWorkPaperInstanceID, cellInfoList.Serialize());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Flags describing what a refresh changed; ProcessRows writes IsRowInserted, IsRowDeleted,
        /// IsRowUpdated, LastInsertedRow and LastUpdatedRowID only while IsRefreshing is true.
        /// </summary>
        public PreRefreshState WorkPaperPreRefreshState { get; set; }

        /// <summary>
        /// The last content control id handed out by RandomNumber, so a caller can seed the next
        /// processor and keep ids increasing across instances.
        /// </summary>
        public int LastContentControlId
        {
            get { return m_lastContentControlId; }
        }

        /// <summary>
        /// Turns a selected range into a single-paragraph payload. It takes the first paragraph,
        /// drops nested content controls and hyperlinks, and returns the paragraph prefixed with
        /// OPENXML#, the marker that ReplaceParagraphElements and UpdateCellTextInTable strip
        /// again. Any exception is traced and an empty string is returned.
        /// </summary>
        public string GetRangeParagraphXML(string rangeXML, int documentBookmarkCount)
        {
            try
            {
                XElement paragrpahDoc = OpenXMLLibrary.GetFirstParagraphElementForSelectedRange(rangeXML);
                // Content controls are removed together with everything inside them, so their text
                // is gone from the returned paragraph rather than unwrapped.
                if (paragrpahDoc.Descendants(ContentControl.sdt).Count() > 0)
                {
                    GaldalinTrace.WriteLine("Open XML Warning! : Content control has been removed from the open xml since it is not a supported open xml tag");
                    paragrpahDoc.Descendants(ContentControl.sdt).Remove();
                }
                // Drawings are only reported in the trace; they stay in the returned XML.
                if (paragrpahDoc.Descendants(Drawing.drawing).Count() > 0)
                {
                    GaldalinTrace.WriteLine("Open XML Warning! : Picture has been removed from the open xml since it is not a supported open xml tag");
                }

                if (paragrpahDoc.Descendants(OpenXMLTags.Hyperlink).Count() > 0)
                {
                    // RemoveHyperlink works on the paragraph in place, so the string built below
                    // reflects its result.
                    OpenXMLLibrary.RemoveHyperlink(paragrpahDoc);
                }

                if (paragrpahDoc != null)
                {
                    return "OPENXML#" + paragrpahDoc.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds one picture-and-text paragraph per cell data token to a flat package, in place of
        /// the body's first paragraph, and registers the images those paragraphs use. The changed
        /// package string is returned; exceptions are traced and rethrown.
        /// </summary>
        public string GetOpenXmlForCellDataTokens(CellData cellData, string existingRangeOpenXml, WorkpaperTable workpaperTable)
        {
            try
            {
                XDocument existingOpenXMLDoc = XDocument.Parse(existingRangeOpenXml);
                // Locates the main document part by its pkg:name. When it is absent, the input
                // comes back reserialized and otherwise unchanged.
                XElement mainPartDoc = existingOpenXMLDoc.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/document.xml").FirstOrDefault();

                if (mainPartDoc != null)
                {
                    var Body = mainPartDoc.Descendants(CommonTag.w + "body").FirstOrDefault();
                    if (Body != null)
                    {
                        // The body's first paragraph is the formatting model for the token
                        // paragraphs; AddCellDataTokens inserts them after it and then removes it.
                        XElement firstParagraph = Body.Descendants(Paragraph.p).FirstOrDefault();
                        if (firstParagraph != null)
                        {
                            Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                            XElement packageStyleDocPart = existingOpenXMLDoc.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/_rels/document.xml.rels").FirstOrDefault();

                            // imageInfo is filled with action id to image name pairs while the
                            // tokens are rendered, and ProcessPackageRelationshipsForImages then
                            // works on it together with the rels part, so relationships exist for
                            // the picture content controls.
                            AddCellDataTokens(imageInfo, cellData, firstParagraph, workpaperTable);

                            WordProcessingLibrary.ProcessPackageRelationshipsForImages(imageInfo, existingOpenXMLDoc, packageStyleDocPart);
                        }

                        // Move the section properties to the end of the document
                        XElement sectionProperties = Body.Descendants(CommonTag.w + "sectPr").FirstOrDefault();
                        // Descendants finds the first sectPr anywhere in the body, and adding it
                        // back places it as the last child of the body, after the paragraphs
                        // inserted for the tokens.
                        if (sectionProperties != null)
                        {
                            sectionProperties.Remove();
                            Body.Add(sectionProperties);
                        }
                    }
                }

                return existingOpenXMLDoc.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rewrites one cell of a rendered row in place. The row is found by bookmark name,
        /// compared case-insensitively, and every row the bookmark spans is searched for the
        /// content control contentControlId; each match is updated. Plain text replaces the text of
        /// the control's first paragraph and keeps its first nested content control. Formatted text
        /// (OPENXML#) replaces the control's paragraphs with the parsed ones, keeping the paragraph
        /// properties of the old first paragraph.
        /// </summary>
        public void UpdateCellTextInTable(XElement tblElement, string rowId, string contentControlId, string newText, bool isFormattedText, int maxBookmarkCount)
        {
            try
            {

                if (tblElement == null)
                {
                    throw new ArgumentNullException("tableElement");
                }
                XElement bookmarkStart = tblElement.Descendants(BookmarkStart.bookmarkStart).Where(bkstart => bkstart.Attribute(Name.name).Value.ToLower() == rowId.ToLower()).FirstOrDefault();
                if (bookmarkStart != null && bookmarkStart.Ancestors(Table.tr) != null)
                {
                    XElement tableRow = bookmarkStart.Ancestors(Table.tr).FirstOrDefault();
                    // A row bookmark can span several tr elements when its RowContainer holds more
                    // than one RowData, so all of them are searched for the cell.
                    List<XElement> tableRows = WordProcessingLibrary.GetAllRowsBetweenThisBookmark(bookmarkStart);

                    foreach (XElement trElement in tableRows)
                    {
                        XElement cellsdtElement = OpenXMLLibrary.FindContentControl(trElement, contentControlId);
                        if (cellsdtElement != null)
                        {
                            if (!isFormattedText)
                            {
                                XElement paragraphElement = cellsdtElement.Descendants(Paragraph.p).FirstOrDefault();
                                if (paragraphElement != null)
                                {
                                    // The first nested content control is set aside before all
                                    // nested controls and text elements are removed, then appended
                                    // after the new run. A picture control in the cell therefore
                                    // survives the text change, while any further nested controls
                                    // are dropped.
                                    XElement sdtElement = paragraphElement.Descendants(ContentControl.sdt).FirstOrDefault();
                                    // add style of reset to default
                                    paragraphElement.Descendants(Text.t).Remove();
                                    paragraphElement.Descendants(ContentControl.sdt).Remove();
                                    // Only w:t elements were removed, so the old runs remain as
                                    // empty runs, run properties included, in front of the new
                                    // run.
                                    paragraphElement.Add(new XElement(Run.r, new XElement(Text.t, newText)));


                                    if (sdtElement != null)
                                    {
                                        paragraphElement.Add(sdtElement);
                                    }
                                }
                            }
                            else
                            {
                                // Seeding the counter here makes ProcessBookmarksInFormattedText
                                // give the bookmarks in the new content ids above
                                // maxBookmarkCount; with maxBookmarkCount 40, two bookmarks become
                                // 41 and 42.
                                m_bookmarkIncrementor = maxBookmarkCount;
                                if (!string.IsNullOrEmpty(newText) && newText.StartsWith("OPENXML#"))
                                {
                                    newText = newText.Remove(0, "OPENXML#".Length);
                                    if (!string.IsNullOrEmpty(newText) && newText.Contains("ACTUALTEXT#"))
                                    {
                                        // Everything from ACTUALTEXT# to the end is cut, leaving
                                        // only the XML: OPENXML#<w:body>…</w:body>ACTUALTEXT#abc
                                        // becomes <w:body>…</w:body>.
                                        newText = newText.Remove(newText.IndexOf("ACTUALTEXT#"), newText.Length - newText.IndexOf("ACTUALTEXT#"));
                                    }
                                }

                                // ProcessBookmarksInFormattedText returns null when the content
                                // fails to parse, which sends the cell to the empty-text branch
                                // below.
                                newText = ProcessBookmarksInFormattedText(newText, null);
                                if (!string.IsNullOrEmpty(newText))
                                {
                                    List<XElement> newparas = XDocument.Parse(newText).Descendants(Paragraph.p).ToList();
                                    List<XElement> existingParas = cellsdtElement.Descendants(Paragraph.p).ToList();
                                    XElement existingParaArtifact = existingParas.FirstOrDefault();
                                    XElement templateParaArtifact = newparas.FirstOrDefault();
                                    // The paragraph properties of the cell's existing first
                                    // paragraph are carried over, so the new content takes the
                                    // cell's paragraph formatting instead of the formatting it
                                    // arrived with.
                                    XElement existingPPR = existingParaArtifact.Descendants(Paragraph.pPr).FirstOrDefault();
                                    XElement templatePPr = templateParaArtifact.Descendants(Paragraph.pPr).FirstOrDefault();
                                    if (templatePPr != null)
                                    {
                                        if (existingPPR != null)
                                        {
                                            // existingPPR still has a parent, so ReplaceWith
                                            // inserts a copy of it into the template paragraph.
                                            templatePPr.ReplaceWith(existingPPR);
                                        }
                                        else
                                        {
                                            // existingPPR is null on this path, and adding null to
                                            // an XContainer adds nothing, so the template
                                            // paragraph keeps its own pPr.
                                            templateParaArtifact.AddFirst(existingPPR);
                                        }
                                    }
                                    else
                                    {
                                        if (existingPPR != null)
                                        {
                                            templateParaArtifact.AddFirst(existingPPR);
                                        }
                                    }

                                    // Remove all existing paragraphs except the first
                                    int i = 0;
                                    // The first existing paragraph stays as an anchor so the new
                                    // paragraphs can be added to its parent; it is removed once
                                    // they are in.
                                    foreach (XElement paragraph in existingParas)
                                    {
                                        if (i == 0)
                                        {
                                            i++;
                                            continue;
                                        }
                                        paragraph.Remove();
                                        i++;

                                    }
                                    // Add paragraphs
                                    foreach (XElement p in newparas)
                                    {
                                        // Each parsed paragraph still belongs to the parsed
                                        // document, so Add places a copy at the end of the
                                        // anchor's parent, after any siblings the anchor had.
                                        existingParaArtifact.Parent.Add(p);
                                    }
                                    existingParaArtifact.Remove();
                                }
                                else
                                {
                                    // Empty or unparsable formatted text is written as an empty
                                    // run, in the same way as the plain-text branch.
                                    newText = "";
                                    XElement paragraphElement = cellsdtElement.Descendants(Paragraph.p).FirstOrDefault();
                                    if (paragraphElement != null)
                                    {
                                        XElement sdtElement = paragraphElement.Descendants(ContentControl.sdt).FirstOrDefault();
                                        // add style of reset to default
                                        paragraphElement.Descendants(Text.t).Remove();
                                        paragraphElement.Descendants(ContentControl.sdt).Remove();
                                        paragraphElement.Add(new XElement(Run.r, new XElement(Text.t, newText)));


                                        if (sdtElement != null)
                                        {
                                            paragraphElement.Add(sdtElement);
                                        }
                                    }

                                }
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Fills a row parsed from a row template with one RowData's cells. Cells are matched by
        /// position: the n-th CellData goes into the n-th w:tc of the template row. A cell whose
        /// column cannot be resolved from the table template, or whose column is hidden, is
        /// removed; the others are wrapped in content controls and filled by ProcessTableCell.
        /// After the cells, customized rows get their earlier values added, and the row is
        /// decorated by its customization status. The same element is returned, now changed; a null
        /// row returns null.
        /// </summary>
        public XElement AddCellDataToRow(XElement workpaperDataRow, TableCellDataList cellDataList, RowData rd, WorkpaperTable workpaperTable, Dictionary<string, string> imageDictionary = null)
        {
            try
            {
                List<XElement> CellsInsideRowList = null;
                XElement tableCell = null;
                try
                {
                    if (workpaperDataRow != null)
                    {
                        // The list is captured before any cell is wrapped or removed, so the
                        // indexes keep pointing at the template's cells while the row changes. A
                        // row with fewer w:tc elements than CellData entries throws on the index,
                        // and the exception is traced and rethrown.
                        CellsInsideRowList = workpaperDataRow.Descendants(CommonTag.w + "tc").ToList();
                    }
                    if (cellDataList != null && cellDataList.Count > 0 && workpaperDataRow != null)
                    {
                        int ccCounter = 0;
                        foreach (CellData cd in cellDataList)
                        {
                            XElement mainContentControlsdtElement = null;
                            string CellOpenXMLId = cd.Id;
                            string columnID = string.Empty;
                            ColumnData cdData = null;
                            if (workpaperTable != null)
                            {
                                // FindColumnIdFromTableTemplate maps the cell id to a column id.
                                // When workpaperTable is null, columnID stays empty and cdData
                                // stays null, so every cell of the row is removed.
                                columnID = WordProcessingLibrary.FindColumnIdFromTableTemplate(rd, workpaperTable, CellOpenXMLId, columnID);
                            }

                            if (!string.IsNullOrEmpty(columnID))
                            {
                                foreach (ColumnData colmn in workpaperTable.Columns)
                                {
                                    if (colmn.ID == columnID)
                                    {
                                        cdData = colmn;
                                        break;
                                    }
                                }
                            }
                            tableCell = CellsInsideRowList[ccCounter];
                            // Example: with three cells where the second maps to a hidden column,
                            // cells 0 and 2 become content controls and cell 1 is removed, leaving
                            // a two-cell row.
                            if (cdData != null && !cdData.HideColumn)
                            {
                                ProcessTableCell(workpaperTable, imageDictionary, CellsInsideRowList, ref mainContentControlsdtElement, ccCounter, cd, rd, ref tableCell);
                            }
                            else
                            {
                                tableCell.Remove();
                            }
                            ccCounter++;
                        }
                        // These two steps run only when the row has cell data; a row with an empty
                        // list is returned as it was parsed.
                        AddPreviousCellDataBeforeCustomized(workpaperDataRow, rd);
                        DecorateRowByCustomizationStatus(workpaperDataRow, rd.CustomizeStatus);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

                return workpaperDataRow;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Fills a header row's cells in place. The cell of each visible column is wrapped in a new
        /// content control tagged with the cell id, its first paragraph receives the cell text as
        /// one plain run, and read-only cells are locked. Cells of hidden or unresolved columns are
        /// removed. Cells are matched by position as in AddCellDataToRow, from a list captured
        /// before any change.
        /// </summary>
        public void AddCellDataToHeaderRow(XElement workpaperDataRow, TableCellDataList cellDataList, RowData rd, WorkpaperTable workpaperTable)
        {

            try
            {
                if (workpaperDataRow != null)
                {
                    List<XElement> headerRowCells = null;
                    headerRowCells = workpaperDataRow.Descendants(Table.tc).ToList();

                    if (cellDataList != null && cellDataList.Count > 0)
                    {
                        System.Xml.Linq.XElement mainContentControlsdtElement = null;
                        System.Xml.Linq.XElement headerRowTableCell = null;

                        int ccCounter = 0;

                        foreach (CellData cd in cellDataList)
                        {
                            System.Xml.Linq.XElement tableCell = null;
                            string CellOpenXMLId = cd.Id;
                            string columnID = string.Empty;
                            ColumnData cdData = null;
                            if (workpaperTable != null)
                            {
                                columnID = WordProcessingLibrary.FindColumnIdFromTableTemplate(rd, workpaperTable, CellOpenXMLId, columnID);
                            }

                            if (!string.IsNullOrEmpty(columnID))
                            {
                                cdData = workpaperTable.Columns.Find(colmn => colmn.ID == columnID);
                            }

                            tableCell = headerRowCells[ccCounter];
                            if (cdData != null && !cdData.HideColumn)
                            {
                                // Add Content Control outside and replace the tableCell with the Content Control

                                XElement sdtElement = OpenXMLLibrary.GenerateContentControl(RandomNumber(), cd.Id, true, cd.IsEditable);
                                System.Xml.Linq.XElement sdtContentElement = sdtElement.Descendants(ContentControl.sdtContent).FirstOrDefault();

                                if (sdtContentElement != null)
                                {
                                    // tableCell still sits in the row, so Add puts a copy into
                                    // sdtContent, and ReplaceWith then swaps the original for the
                                    // content control. The copy inside the control is the cell
                                    // edited below, which is why the paragraph is looked up
                                    // through sdtElement rather than tableCell.
                                    sdtContentElement.Add(tableCell);
                                    tableCell.ReplaceWith(sdtElement);
                                }

                                if (!string.IsNullOrEmpty(cd.Text))
                                {
                                    XElement p = sdtElement.Descendants(Paragraph.p).FirstOrDefault();

                                    // place the text in the paragraph in the appropriate spot
                                    if (p == null)
                                    {
                                        sdtElement.Descendants(Table.tc).First().Add(new XElement(Paragraph.p));
                                    }

                                    // Only the first paragraph is kept and its runs are cleared,
                                    // so header text always ends up as the single run added below.
                                    p.ElementsAfterSelf(Paragraph.p).Remove();

                                    p.Descendants(Run.r).Remove();

                                    string cellText = cd.Text;

                                    // Formatted header text is reduced to its plain text through
                                    // GetActualTextFromOpenXMLFormat, since the header cell here
                                    // takes one plain run.
                                    if (cd.Text.StartsWith("OPENXML#"))
                                    {
                                        cellText = CommonFunctions.GetActualTextFromOpenXMLFormat(cd.Text);
                                    }

                                    p.Add(new XElement(Run.r, new XElement(Text.t, cellText)));
                                }

                                // If formatting operations are to be supported - then open xml contents are to be placed
                                if (!cd.IsEditable)
                                {
                                    // Locking happens after the text is written, so read-only
                                    // headers still show their text.
                                    sdtElement = OpenXMLLibrary.LockContentControl(sdtElement);
                                }

                            }
                            else
                            {
                                tableCell.Remove();
                            }
                            ccCounter++;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends one workpaper reference to the first paragraph of a flat package: a copy of the
        /// paragraph properties from styleRefrange when given, spacing elements, and a styled run
        /// between a bookmark pair named generatedBookMark. The bookmark id is the next value of
        /// m_bookmarkIncrementor. This path does not add the reference to the list that
        /// EndRenderingTransaction sends.
        /// </summary>
        public string InsertWorkPaperReference(string wprefString, string selectedRangeXml, string styleRefrange, string generatedBookMark)
        {
            try
            {
                XDocument totalDocument = XDocument.Parse(selectedRangeXml);
                XElement mainDocumentPart = totalDocument.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/document.xml").FirstOrDefault();
                if (mainDocumentPart != null)
                {
                    var Body = mainDocumentPart.Descendants(CommonTag.w + "body").FirstOrDefault();
                    if (Body != null)
                    {
                        XElement firstParagraph = Body.Descendants(Paragraph.p).FirstOrDefault();
                        List<XElement> workpaperRefrenceElements = new List<XElement>();
                        CreateWorkPaperRefElement(wprefString, ReferenceLinkType.WorkPaper, styleRefrange, generatedBookMark, ref workpaperRefrenceElements);
                        foreach (XElement wpRef in workpaperRefrenceElements)
                        {
                            // The elements are appended after the paragraph's existing content, so
                            // the reference ends up at the end of that paragraph.
                            firstParagraph.Add(wpRef);
                        }
                    }
                }

                return totalDocument.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Denotes the method which is used for adding the previous cell data (before customization)
        /// </summary>
        /// <param name="workpaperDataRow"></param>
        public void AddPreviousCellDataBeforeCustomized(XElement workpaperDataRow, RowData rd)
        {
            try
            {
                if (rd == null)
                {
                    throw new ArgumentNullException("rd");
                }
                if (workpaperDataRow == null)
                {
                    throw new ArgumentNullException("workpaperDataRow");
                }
                // Only rows marked Customized change. For each cell the content control is found
                // by tag, compared case-insensitively, with a missing tag treated as empty. A copy
                // of its first paragraph, emptied of runs, is placed just before that paragraph
                // and filled with ActualText; every run of the current paragraph then receives the
                // style elements from CreateStyleElements.
                if (rd.CustomizeStatus == CustomizeStatus.Customized)
                {
                    foreach (CellData cellData in rd.CellDataList)
                    {
                        XElement cellElement = workpaperDataRow.Descendants(ContentControl.sdt).Where(e => (e.Elements(ContentControl.sdtPr).Elements(ContentControl.tag).Attributes(CommonTag.val).Select(a => a.Value).FirstOrDefault() ?? string.Empty).ToLower() == cellData.Id.ToLower()).FirstOrDefault();
                        if (cellElement != null)
                        {
                            XElement existingParagraph = cellElement.Descendants(Paragraph.p).FirstOrDefault();
                            XNode prevNode = existingParagraph.PreviousNode;
                            // When the paragraph is the first child of its container there is no
                            // previous node, so no earlier value is inserted, but the current runs
                            // are still restyled below.
                            if (prevNode != null)
                            {
                                XElement newInsertedPara = new XElement(existingParagraph);
                                prevNode.AddAfterSelf(newInsertedPara);
                                newInsertedPara.Descendants(Run.r).Remove();
                                // ActualText holding OpenXML content is expanded into the new
                                // paragraph through ReplaceParagraphElements, and anything else
                                // becomes one plain run. With several paragraphs in that content,
                                // the extra ones are appended to the container after all its
                                // existing children.
                                if (cellData.ContentFormatType == ContentFormatTypes.OpenXMLText && cellData.ActualText.StartsWith("OPENXML#"))
                                {
                                    ReplaceParagraphElements(newInsertedPara, cellData.ActualText);
                                }
                                else
                                {
                                    XElement runElement = new XElement(Run.r, new XElement(Text.t, cellData.ActualText));
                                    newInsertedPara.Add(runElement);
                                }
                            }
                            IEnumerable<XElement> runElements = existingParagraph.Descendants(Run.r);
                            if (runElements != null)
                            {
                                foreach (XElement runElement in runElements)
                                {
                                    XElement runProperties = runElement.Descendants(Run.rPr).FirstOrDefault();
                                    // A run without rPr gets a new one as its first child before
                                    // the style elements are added.
                                    if (runProperties == null)
                                    {
                                        runProperties = new XElement(Run.rPr);
                                        runElement.AddFirst(runProperties);
                                    }

                                    foreach (XElement ele in OpenXMLLibrary.CreateStyleElements("FF0000", false, false, true, false))
                                    {
                                        runProperties.Add(ele);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Colors a row by its customization status. NoCustomization leaves the row as it is; any
        /// other status gets the color and run properties WordProcessingLibrary maps to it, applied
        /// through DecorateRow.
        /// </summary>
        public void DecorateRowByCustomizationStatus(XElement workpaperDataRow, CustomizeStatus customizeStatus)
        {
            try
            {
                if (workpaperDataRow == null)
                {
                    throw new ArgumentNullException("workpaperDataRow");
                }

                if (customizeStatus != CustomizeStatus.NoCustomization)
                {
                    string customizationColor = WordProcessingLibrary.GetCustomizationColor(customizeStatus);

                    List<XElement> customizingElements = WordProcessingLibrary.GetRunElementsPropertiesForCustomizationStatus(customizeStatus);

                    OpenXMLLibrary.DecorateRow(workpaperDataRow, customizationColor, customizingElements);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the XML for rows being inserted into a table selected in the document and merges
        /// them into totalRowRangeXML. Each RowData with a known template is parsed, filled,
        /// stripped of list numbering and cell borders, and bolded for Chart and Grid data rows;
        /// ProcessInsertXMLWithCurrentData then combines the rows and their images with the range.
        /// The input string comes back unchanged when the container has no rows or the merge
        /// returns null.
        /// </summary>
        public string GetOpenXMLRowForRowTemplateID(WorkpaperTable table, RowContainer rowContainer, string totalRowRangeXML, int maxBookmarkID)
        {
            try
            {
                // The counter is seeded before the argument checks, so even a call that throws
                // leaves it at maxBookmarkID.
                m_bookmarkIncrementor = maxBookmarkID;
                m_maxCount = maxBookmarkID;
                XDocument newDoc = null;
                Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                List<XElement> rowNodes = new List<XElement>();
                try
                {
                    if (table == null)
                    {
                        throw new ArgumentNullException("table");
                    }
                    if (rowContainer == null)
                    {
                        throw new ArgumentNullException("rowContainer");
                    }
                    if (string.IsNullOrEmpty(totalRowRangeXML))
                    {
                        throw new ArgumentNullException("totalRowRangeXML");
                    }

                    // fetch the table template open xml based on the inserted table 
                    string customErrorMessage = string.Empty;
                    // Each call reloads this table's row templates into the shared field,
                    // replacing any loaded by an earlier call.
                    m_RowOpenXMLTable = WordProcessingLibrary.FillOpenXmlRowsByRowtemplateIds(table.TableTemplate, ref customErrorMessage);

                    // fetch the currently inserted row and for each cell data run the cell data through the below method 
                    // Requirements - current total row open xml of the selected range , current row open xml 
                    if (rowContainer != null && rowContainer.RowDataList != null && rowContainer.RowDataList.Count > 0)
                    {
                        foreach (RowData rd in rowContainer.RowDataList)
                        {
                            XElement rowElement = null;
                            if (m_RowOpenXMLTable != null && m_RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                            {
                                // A RowData whose RowTemplateID is not among the templates is
                                // skipped, so fewer rows than RowData entries can come back.
                                rowElement = XElement.Parse(m_RowOpenXMLTable[rd.RowTemplateID]);
                            }

                            if (rowElement != null)
                            {
                                if (rd.CellDataList != null && rd.CellDataList.Count > 0)
                                {
                                    rowElement = AddCellDataToRow(rowElement, rd.CellDataList, rd, table, imageInfo);
                                    // Remove List information from the inserted row
                                    rowElement.Descendants(CommonTag.w + "numId").Remove();
                                    TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(table.TableTemplate);
                                    if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                                    {
                                        if (rd.RowType != TemplateRowType.COLUMN_HEADER)
                                        {
                                            OpenXMLLibrary.BoldFirstParagraphContent(rowElement);
                                        }
                                    }
                                }


                            }
                            // A row without cell data is still added, as parsed from its template
                            // but without cell borders.
                            if (rowElement != null)
                            {
                                rowElement.Descendants(Table.tcBorders).Remove();

                                rowNodes.Add(rowElement);
                            }

                            
                        }

                        newDoc = WordProcessingLibrary.ProcessInsertXMLWithCurrentData(rowNodes, imageInfo, totalRowRangeXML);
                        if (newDoc != null)
                        {
                            totalRowRangeXML = newDoc.ToString();
                        }


                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

                return totalRowRangeXML;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Refreshes a cached table in place: the document's first table gets the row changes in
        /// table.Rows applied by state, its tip picture replaced or added, and relationships
        /// created for any images used. maxBookmarkID is a value parameter, so the updated maximum
        /// stays inside this call.
        /// </summary>
        public void RefreshTableInDocument(WorkpaperTable table, OpenXmlDocument document, int maxBookmarkID)
        {
            try
            {
                Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                List<XElement> rowNodes = new List<XElement>();
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                if (document == null)
                {
                    throw new ArgumentNullException("document");
                }

                if (document != null && document.MainDocumentXml != null)
                {
                    XElement table2Remove = document.MainDocumentXml.FirstTable;
                    if (table2Remove != null)
                    {
                        XElement stylesPckgPart = document.StylesPart;
                        XElement numberingPckgPart = document.NumberingPart;
                        XElement relationshipsPckgPart = document.RelationshipPckgPart;
                        Dictionary<string, string> imageDictionary = new Dictionary<string, string>();

                        // Parse Table Data and Markup
                        maxBookmarkID = ProcessTableRefresh(table, maxBookmarkID, table2Remove, stylesPckgPart, numberingPckgPart, imageDictionary);

                        // Tip
                        AddTipImageIfAny(table, table2Remove, ref imageDictionary);

                        // Image relationships
                        WordProcessingLibrary.ProcessPackageRelationshipsForImages(imageDictionary, document.TotalDocument, relationshipsPckgPart);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }




        /// <summary>
        /// Removes the content controls of deleted columns from the document's first table, each
        /// together with the w:tc inside it. A control is removed when its tag, upper-cased, is in
        /// cellIds, so the ids must be given in upper case: tag "c1" matches an entry "C1" but not
        /// "c1". Every content control in the table needs sdtPr, a tag and a val for the lookup;
        /// otherwise the exception is traced and rethrown.
        /// </summary>
        public void DeleteColumnInCachedTable(WorkpaperTable table, OpenXmlDocument document, List<string> cellIds)
        {
            try
            {
                Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                List<XElement> rowNodes = new List<XElement>();
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                if (document == null)
                {
                    throw new ArgumentNullException("document");
                }

                if (document != null && document.MainDocumentXml != null)
                {
                    XElement table2Remove = document.MainDocumentXml.FirstTable;
                    if (table2Remove != null)
                    {
                        // Removing Columns Only content controls area
                        table2Remove.Descendants(ContentControl.sdt).Where(w => cellIds.Contains(w.Element(ContentControl.sdtPr).Element(ContentControl.tag).Attribute(CommonTag.val).Value.ToUpper())).Remove();

                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("ColumnDeletionExeption--Exception while deleting column");

                throw;
            }
        }

        /// <summary>
        /// Deletes a row, found by bookmark name compared case-insensitively, together with every
        /// row its bookmark spans. If the row carries the table bookmark (name starting TD_), that
        /// start is detached first and added back at the front of whichever row is first
        /// afterwards. BuckleBookmarks runs while the row is still in the table. A null table or an
        /// unknown row id changes nothing.
        /// </summary>
        public void DeleteRowFromTable(string rowId, XElement table)
        {
            try
            {
                bool bk = false;
                XElement trElement = null;
                XElement bookmarkStart = null;

                if (table != null)
                {
                    bookmarkStart = table.Descendants(BookmarkStart.bookmarkStart).Where(bkE => bkE.Attribute(Name.name).Value.ToLower() == rowId.ToLower()).FirstOrDefault();

                }
                if (bookmarkStart != null && bookmarkStart.Ancestors(Table.tr).FirstOrDefault() != null)
                {
                    trElement = bookmarkStart.Ancestors(Table.tr).FirstOrDefault();
                    List<XElement> rows = WordProcessingLibrary.GetAllRowsBetweenThisBookmark(bookmarkStart);
                    if (trElement != null)
                    {
                        // Move the bookmark start for the table to the first row
                        XElement bkStartElementTD = trElement.Descendants(BookmarkStart.bookmarkStart).Where(bks => bks.Attribute(Name.name).Value.StartsWith("TD_")).FirstOrDefault();
                        if (bkStartElementTD != null)
                        {
                            bk = true;
                            bkStartElementTD.Remove();
                        }
                        WordProcessingLibrary.BuckleBookmarks(rowId, trElement, table);
                        if (rows != null && rows.Count > 0)
                        {
                            foreach (XElement row in rows)
                            {
                                XElement.Parse(row.ToString());
                                row.Remove();
                            }
                        }

                        // When no row is left in the table, the table bookmark start is not added
                        // back.
                        if (bk)
                        {
                            XElement parent = table.Descendants(Table.tr).FirstOrDefault();
                            if (parent != null)
                            {
                                parent.AddFirst(bkStartElementTD);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the flat package with a tip picture placed after the body's first bookmark
        /// start. If the body has none, a start named bookmarkName is added to the first paragraph
        /// with id maxBookmarkCount + 1, and that incremented value also goes to the bookmark end
        /// written after the picture: with maxBookmarkCount 10 both get id 11. The text of the run
        /// right after the bookmark start is blanked. A missing picture, XML or name returns an
        /// empty string.
        /// </summary>
        public string GetImageOpenXml(WorkpaperPicture picture, string bookmarkOpenXml, string bookmarkName, int maxBookmarkCount)
        {
            try
            {
                if (picture != null && !string.IsNullOrEmpty(bookmarkOpenXml) && !string.IsNullOrEmpty(bookmarkName))
                {
                    XDocument rowTotalDocument = XDocument.Parse(bookmarkOpenXml);
                    XElement mainDocXMLPart = rowTotalDocument.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/document.xml").FirstOrDefault();
                    if (mainDocXMLPart != null)
                    {
                        XElement body = mainDocXMLPart.Descendants(CommonTag.Body).FirstOrDefault();
                        if (body != null)
                        {
                            XElement bkStart = body.Descendants(BookmarkStart.bookmarkStart).FirstOrDefault();
                            if (bkStart == null)
                            {
                                // Create new bookmarkStart and attach it to the paragraph
                                bkStart = OpenXMLLibrary.GenerateBookmarkStart(bookmarkName, (maxBookmarkCount = maxBookmarkCount + 1));
                                XElement firstPara = body.Descendants(Paragraph.p).FirstOrDefault();
                                if (firstPara != null)
                                {
                                    firstPara.Add(bkStart);
                                }
                            }

                            // Remove existing run element
                            XElement existingRun = bkStart.ElementsAfterSelf(Run.r).FirstOrDefault();
                            if (existingRun != null)
                            {
                                XElement existingTextElement = existingRun.Descendants(Text.t).FirstOrDefault();
                                if (existingTextElement != null)
                                {
                                    // Only the first w:t of that run is emptied; the run and its
                                    // properties remain.
                                    existingTextElement.Value = string.Empty;
                                }
                            }

                            // The picture comes from the first of the picture's cell data tokens;
                            // with no tokens, only the bookmark changes above are in the result.
                            ProcessCellDataTokensInWhileDocumentIsOpen(picture, maxBookmarkCount, rowTotalDocument, bkStart);

                        }
                    }
                    return rowTotalDocument.ToString();
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Hands out increasing ids from a shared counter, not random ones. The counter is
        /// incremented, and incremented once more when its upper-case hexadecimal form ends in 5C:
        /// after 91 (5B) the next call skips 92 (5C) and returns 93, and 348 (15C) is skipped the
        /// same way. This one sequence supplies both content control ids and drawing property ids.
        /// </summary>
        public int RandomNumber()
        {
            try
            {
                m_lastContentControlId++;
                if ((m_lastContentControlId.ToString("X")).Trim().ToUpper().EndsWith("5C"))
                {
                    m_lastContentControlId++;
                }
                return m_lastContentControlId;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method shall insert  the actual table into the work paper
        /// </summary>
        /// <param name="start"></param>
        /// <param name="workpaperTable"></param>
        /// <param name="returnValue"></param>
        /// <param name="bkEnd"></param>
        /// <param name="styleDoc"></param>
        /// <param name="numDoc"></param>
        /// <returns></returns>
        public XElement RenderTable(XElement start, WorkpaperTable workpaperTable, ref int returnValue,
                            XElement bkEnd, XElement styleDoc, XElement numDoc)
        {
            return RenderTable(start, workpaperTable, ref returnValue,
            bkEnd, styleDoc, numDoc, null);
        }

        /// <summary>
        /// Builds a complete table element from the table template and workpaperTable.Rows. The
        /// template table is copied without rows or cell borders, each RowContainer is added with
        /// its bookmarks, and the table gets start's bookmark in its first row and, at its end, the
        /// last row's bookmark end followed by bkEnd. returnValue comes back as the last bookmark
        /// id used. A hidden table, a table without rows, or a missing start or end yields null;
        /// template load errors and exceptions inside yield an error paragraph between start and
        /// bkEnd.
        /// </summary>
        public XElement RenderTable(XElement start, WorkpaperTable workpaperTable, ref int returnValue,
                                                  XElement bkEnd, XElement styleDoc, XElement numDoc, Dictionary<string, string> imageDictionary)
        {
            try
            {
                // Data
                XDocument doc = null;
                XElement paraWithTable = null;
                m_maxCount = returnValue;
                bool IsTableRestartedNumbering = false;
                string customErrorMessage = string.Empty;
                // Row templates go into the shared field that AddRowDataToTableWhileRendering
                // reads; a non-empty error message from the load returns an error paragraph before
                // anything else is built.
                m_RowOpenXMLTable = WordProcessingLibrary.FillOpenXmlRowsByRowtemplateIds(workpaperTable.TableTemplate, ref customErrorMessage);
                if (!string.IsNullOrEmpty(customErrorMessage))
                {
                    return WordProcessingLibrary.CreateErrorParagraph(start, bkEnd, " #ERROR processing  this table ( " + ((BaseWorkpaperElementData)workpaperTable).ElementId.ToString() + ")" + customErrorMessage);
                }
                try
                {
                    // the table has to be rendered if the bookmark for the table exists in the sample document elements
                    if (!workpaperTable.HideElement && start != null && bkEnd != null && workpaperTable != null)
                    {
                        m_bookmarkIncrementor = returnValue;
                        // Row bookmark ids start one above returnValue: with returnValue 40, the
                        // first row's bookmark is 41.
                        m_bookmarkIncrementor = m_bookmarkIncrementor + 1;

                        doc = XDocument.Parse(workpaperTable.TableTemplate.TableTemplateOpenXML);
                        if (doc != null && workpaperTable != null && workpaperTable.Rows.Count > 0)
                        {
                            // The template root is parsed again as a standalone element, and
                            // tcBorders and every tr are removed, so only the table-level markup
                            // remains before rows are added.
                            paraWithTable = XElement.Parse(doc.ToString());
                            paraWithTable.Descendants(Table.tcBorders).Remove();
                            paraWithTable.Descendants(Table.tr).Remove();

                            // Ensure it is a table and not a paragraph
                            if (paraWithTable.Name.LocalName == Table.tbl.LocalName)
                            {
                                RenderPrototypeDataRowTotable(workpaperTable, ref returnValue, styleDoc, numDoc, paraWithTable, ref IsTableRestartedNumbering, imageDictionary);

                                // Adding the last bookmarkend for the row to the total table
                                XElement lastbkEnd = OpenXMLLibrary.GenerateBookmarkEnd(m_LastRowBookmarkId);
                                // The table bookmark keeps start's name and id and goes first in
                                // the first row; if no row was rendered, First throws and the
                                // inner catch returns an error paragraph.
                                if (paraWithTable != null && bkEnd != null && lastbkEnd != null)
                                {
                                    // Add the bookmarkStart element to the first entered of the table
                                    paraWithTable.Descendants(Table.tr).First().AddFirst(OpenXMLLibrary.GenerateBookmarkStart(start.Attribute(Name.name).Value, int.Parse(start.Attribute(ID.id).Value)));
                                    // The last row's range is still open after the row loop, so
                                    // its end is added here, followed by the table's own end.
                                    paraWithTable.Add(lastbkEnd);
                                    paraWithTable.Add(bkEnd);

                                }


                                AddTipImageIfAny(workpaperTable, paraWithTable, ref imageDictionary);
                                // Written only on the success path; error paragraphs leave
                                // returnValue as it was passed in.
                                returnValue = m_bookmarkIncrementor;
                            }
                            else
                            {
                                return WordProcessingLibrary.CreateErrorParagraph(start, bkEnd,
                                    "#ERROR processing  this table due to missing table in Table template document for unique reference  id " +
                                    paraWithTable.Name.LocalName);

                            }

                        }
                    }

                    // paraWithTable is still null here when the table is hidden, has no rows, or
                    // either bookmark is missing.
                    return paraWithTable;
                }
                catch (Exception ex)
                {
                    // Exceptions while building the table are traced and turned into an error
                    // paragraph; only failures before this block, such as loading the templates,
                    // reach the outer catch and are rethrown.
                    GaldalinTrace.WriteException(ex);
                    string message = "# ERROR processing  this table for table template id " +
                                       ((BaseWorkpaperElementData)workpaperTable).ElementId.ToString();
                    return WordProcessingLibrary.CreateErrorParagraph(start, bkEnd,
                        message);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces a table placeholder bookmark in a main document part with the rendered table.
        /// The bookmark is found by the name built from the element id with "Table"; both ends are
        /// lifted out and every run in the bookmark's parent is removed. On success the table goes
        /// after that parent, which is then removed; when RenderTable returns null the bookmarks
        /// are put back around a placeholder run. Returns the table element, or null when no
        /// bookmark is found or nothing was rendered.
        /// </summary>
        public XElement InsertTable(WorkpaperTable table, XDocument mainPartDoc, ref int maxBookmarkId, XDocument styleDoc,
            XDocument numDoc)
        {

            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            if (mainPartDoc == null)
            {
                throw new ArgumentNullException("mainPartDoc");
            }
            XElement outputTableData = null;
            try
            {
                // Generate the ref id
                string uniqueRefNumber = ((BaseWorkpaperElementData)table).ElementId.ToString();
                uniqueRefNumber = WordProcessingLibrary.GenerateBookmarkName(uniqueRefNumber, "Table");

                // find the relevant bookmark name and replace it with the actual table qualified by the book mark
                XElement tableStart = OpenXMLLibrary.FindBookmarkStart(mainPartDoc, uniqueRefNumber);
                if (tableStart != null)
                {
                    XElement runOfContainingBookmark = tableStart.Parent;
                    // The end is matched to the start by the start's id attribute.
                    XElement tableEnd = OpenXMLLibrary.FindBookmarkEnd(mainPartDoc, tableStart.Attribute(ID.id).Value);

                    tableStart.Remove();
                    tableEnd.Remove();

                    // Every run under the parent is removed, including runs outside the bookmark,
                    // so only non-run content stays in it.
                    runOfContainingBookmark.Descendants().Where(x => x.Name == Run.r).Remove();

                    // This overload passes no image dictionary, so a tip picture added by
                    // RenderTable gets no dictionary entry here.
                    outputTableData = RenderTable(tableStart, table, ref maxBookmarkId, tableEnd, styleDoc.Root, numDoc.Root);
                    if (outputTableData != null)
                    {
                        outputTableData.Descendants(BookmarkStart.bookmarkStart).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                        outputTableData.Descendants(BookmarkEnd.bookmarkEnd).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                        // replace the table output with the book mark
                        runOfContainingBookmark.AddAfterSelf(outputTableData);
                        runOfContainingBookmark.Remove();
                    }

                    else
                    {
                        if (tableStart != null && tableEnd != null)
                        {
                            // The parent keeps the original bookmarks around a run with the fixed
                            // notice text, so FindBookmarkStart can still find the placeholder by
                            // name on a later render.
                            runOfContainingBookmark.Add(tableStart);
                            runOfContainingBookmark.Add(new XElement(Run.r,
                                new XElement(Run.rPr,
                                    new XElement(Italics.I),
                                    new XElement(CommonTag.w + "color",
                                        new XAttribute(CommonTag.w + "val", "000000")),
                                    new XElement(CommonTag.w + "shd",
                                        new XAttribute(CommonTag.w + "val",
                                            "thinReverseDiagStripe"),
                                        new XAttribute(CommonTag.w + "color", "C0C0C0"),
                                        new XAttribute(CommonTag.w + "fill", "auto"))),
                                new XElement(Text.t, "Do not delete this area of work paper")));

                            runOfContainingBookmark.Add(tableEnd);

                        }
                    }


                }

                return outputTableData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Renders a table into a standalone document and swaps it for the document's first table.
        /// The table bookmark start and end both use maxBookmarkID and rows start above it: with
        /// maxBookmarkID 50, the table bookmark is 50 and the first row bookmark 51. The whole
        /// package comes back as a string, or an empty string when the document has no main part or
        /// no table.
        /// </summary>
        public string InsertTable(WorkpaperTable table, int maxBookmarkID, OpenXmlDocument document)
        {
            try
            {
                string updatedTotalDocument = string.Empty;
                // The bookmark name is built from the table definition id extracted from the
                // element id, with "Table".
                XElement bookmarkStart = OpenXMLLibrary.GenerateBookmarkStart(WordProcessingLibrary.GenerateBookmarkName(WordProcessingLibrary.GetTableDefinitionIdFromBookmarkName(((BaseWorkpaperElementData)table).ElementId.ToString()), "Table"), maxBookmarkID);
                XElement bkEnd = OpenXMLLibrary.GenerateBookmarkEnd(maxBookmarkID);
                if (document.MainDocumentXml != null)
                {
                    XElement table2Remove = null;
                    table2Remove = document.MainDocumentXml.FirstTable;
                    XElement stylesPckgPart = document.StylesPart;
                    XElement numberingPckgPart = document.NumberingPart;
                    Dictionary<string, string> imageDictionary = new Dictionary<string, string>();
                    XElement tableXML = RenderTable(bookmarkStart, table, ref maxBookmarkID,
                                             bkEnd, stylesPckgPart, numberingPckgPart,
                                               imageDictionary);
                    XElement packagerelemStyleDocPart = document.RelationshipPckgPart;

                    // Relationships are added to the same document object before the swap, so both
                    // changes are in the string returned below.
                    WordProcessingLibrary.ProcessPackageRelationshipsForImages(imageDictionary, document.TotalDocument, packagerelemStyleDocPart);
                    if (table2Remove != null)
                    {
                        table2Remove.ReplaceWith(tableXML);

                        updatedTotalDocument = document.TotalDocument.ToString();
                    }
                }

                return updatedTotalDocument;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the table placeholder with a table holding only the given RowContainer, for
        /// rendering into an empty workpaper. Bookmarks are handled as in RenderTable: the first
        /// RowData gets a named row bookmark, the table bookmark goes into the first row, and the
        /// last row's end and the table end close the table. A hidden table only gets its bookmarks
        /// put back. Exceptions are traced and not rethrown, and the finally block writes the
        /// counter to maxBookmarkId on every path.
        /// </summary>
        public void InsertTableWithGivenRow(WorkpaperTable workpapertable, XDocument mainPartDoc, ref int maxBookmarkId, XDocument styleDoc,
            XDocument numDoc, RowContainer row)
        {
            try
            {
                // Generate the ref id
                string uniqueRefNumber = ((BaseWorkpaperElementData)workpapertable).ElementId.ToString();
                uniqueRefNumber = WordProcessingLibrary.GenerateBookmarkName(uniqueRefNumber, "Table");

                // find the relevant bookmark name and replace it with the actual table qualified by the book mark
                XElement tableStart = OpenXMLLibrary.FindBookmarkStart(mainPartDoc, uniqueRefNumber);
                if (tableStart != null)
                {
                    XElement runOfContainingBookmark = tableStart.Parent;
                    XElement tableEnd = OpenXMLLibrary.FindBookmarkEnd(mainPartDoc, tableStart.Attribute(ID.id).Value);

                    tableStart.Remove();
                    tableEnd.Remove();

                    runOfContainingBookmark.Descendants().Where(x => x.Name == Run.r).Remove();

                    // rendering the table into the empty work paper
                    XDocument tableOpenXMLDoc = null;
                    XElement paraWithTable = null;
                    m_bookmarkIncrementor = maxBookmarkId;
                    bool IsTableRestartedNumbering = false;
                    string customErrorMessage = string.Empty;
                    m_RowOpenXMLTable = WordProcessingLibrary.FillOpenXmlRowsByRowtemplateIds(workpapertable.TableTemplate, ref customErrorMessage);
                    // ItemIndexNumber prefixes data row bookmark names; it stays 0 when the table
                    // has no template.
                    int rowEnumNumber = 0;
                    if (workpapertable.TableTemplate != null)
                        rowEnumNumber = workpapertable.TableTemplate.ItemIndexNumber;
                    // the table has to be rendered if the bookmark for the table exists in the sample document elements
                    if (!workpapertable.HideElement && workpapertable != null)
                    {
                        m_bookmarkIncrementor = maxBookmarkId;
                        m_bookmarkIncrementor = m_bookmarkIncrementor + 1;

                        tableOpenXMLDoc = XDocument.Parse(workpapertable.TableTemplate.TableTemplateOpenXML);
                        if (tableOpenXMLDoc != null)
                        {

                            paraWithTable = XElement.Parse(tableOpenXMLDoc.ToString());
                            paraWithTable.Descendants(Table.tcBorders).Remove();
                            paraWithTable.Descendants(Table.tr).Remove();

                            // Ensure it is a table and not a paragraph
                            if (paraWithTable.Name.LocalName == Table.tbl.LocalName)
                            {
                                // Render the table with the given row
                                int rowIndex = 0;
                                XElement tableBookmarkEnd = null;
                                if (row != null && row.RowDataList != null && row.RowDataList.Count > 0)
                                {
                                    foreach (RowData rd in row.RowDataList)
                                    {
                                        rowIndex++;
                                        XElement rowElement = null;
                                        if (rowIndex <= 1)
                                        {
                                            // The row's bookmark name: the HeaderRow form for a
                                            // column header, otherwise "<ItemIndexNumber>_<row
                                            // id>" in the DataRow form, for example "2_R5".
                                            string rowID = row.Id;
                                            if (rd.RowType == TemplateRowType.COLUMN_HEADER)
                                            {
                                                rowID = WordProcessingLibrary.GenerateBookmarkName(rowID, "HeaderRow");
                                            }
                                            else
                                            {

                                                rowID = rowEnumNumber.ToString() + "_" + rowID;
                                                rowID = WordProcessingLibrary.GenerateBookmarkName(rowID, "DataRow");
                                            }
                                            // Find this row template character block for this row and attach the bookmark start and bookmark end around the row 
                                            if (m_RowOpenXMLTable != null && m_RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                                            {
                                                rowElement = XElement.Parse(m_RowOpenXMLTable[rd.RowTemplateID]);


                                                // The table has no rows yet, so the first row gets
                                                // only a start bookmark, and its id is remembered so
                                                // the end can follow the last row.
                                                if (paraWithTable.Descendants(Table.tr).Count() == 0)
                                                {
                                                    rowElement.AddFirst(OpenXMLLibrary.GenerateBookmarkStart(rowID, m_bookmarkIncrementor));
                                                    m_LastRowBookmarkId = m_bookmarkIncrementor;
                                                }
                                                else
                                                {
                                                    rowElement = AddBKStartAndBKEndWhileRendringTable(rowID, ref maxBookmarkId, rowElement);
                                                }
                                            }
                                        }
                                        else if (m_RowOpenXMLTable != null && m_RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                                        {
                                            rowElement = XElement.Parse(m_RowOpenXMLTable[rd.RowTemplateID]);

                                        }

                                        // A row without cell data is still added below, as parsed,
                                        // with its cell borders kept.
                                        if (rowElement != null && rd.CellDataList != null && rd.CellDataList.Count > 0)
                                        {
                                            rowElement.Descendants(Table.tcBorders).Remove();

                                            if (rd.RowType == TemplateRowType.COLUMN_HEADER)
                                            {
                                                AddCellDataToHeaderRow(rowElement, rd.CellDataList, rd, workpapertable);
                                            }
                                            else
                                            {
                                                rowElement = AddCellDataToRow(rowElement, rd.CellDataList, rd,
                                                    workpapertable, null);
                                            }
                                            // Numbering is worked out against the table built so
                                            // far, so each row's result depends on the rows added
                                            // before it.
                                            WordProcessingLibrary.ProcessNumberingWhileRenderingTable(rowElement, paraWithTable, rd, styleDoc.Root, numDoc.Root, ref IsTableRestartedNumbering);
                                            TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpapertable.TableTemplate);
                                            if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                                            {
                                                if (rd.RowType != TemplateRowType.COLUMN_HEADER)
                                                {
                                                    OpenXMLLibrary.BoldFirstParagraphContent(rowElement);
                                                }
                                            }
                                        }


                                        if (rowElement != null)
                                        {
                                            paraWithTable.Add(rowElement);
                                        }
                                    }
                                }
                                
                                rowIndex = 1;
                                // Adding the last bookmarkend for the row to the total table
                                tableBookmarkEnd = OpenXMLLibrary.GenerateBookmarkEnd(m_LastRowBookmarkId);
                                if (paraWithTable != null && tableEnd != null && tableBookmarkEnd != null)
                                {
                                    // Add the bookmarkStart element to the first entered of the table
                                    paraWithTable.Descendants(Table.tr).First().AddFirst(OpenXMLLibrary.GenerateBookmarkStart(tableStart.Attribute(Name.name).Value, int.Parse(tableStart.Attribute(ID.id).Value)));
                                    paraWithTable.Add(tableBookmarkEnd);
                                    paraWithTable.Add(tableEnd);
                                    runOfContainingBookmark.AddAfterSelf(paraWithTable);
                                }
                                else
                                {
                                    // error case                            

                                    // Skeleton doc itself does not contain content specific book mark start / end
                                    // Greedy automation added the content specific book mark start end; hence 
                                    // having either tableStart tableEnd
                                    if (tableStart != null && tableEnd != null)
                                    {
                                        runOfContainingBookmark.Add(tableStart);
                                        runOfContainingBookmark.Add(tableEnd);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A hidden table keeps its placeholder: both bookmarks go back into the
                        // parent, whose runs were already removed.
                        runOfContainingBookmark.Add(tableStart);
                        runOfContainingBookmark.Add(tableEnd);
                    }
                }


                return;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // The counter is written back even after an exception, so the caller's maximum
                // covers the ids used before the failure.
                maxBookmarkId = m_bookmarkIncrementor;
            }
        }

        /// <summary>
        /// This method is used to add the row data into the existing table when refreshing
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="rowID"></param>
        /// <param name="tblElement"></param>
        /// <param name="maxbkStartCount"></param>
        /// <param name="styleDocPart"></param>
        /// <param name="numberingDocPart"></param>
        /// <param name="imageDictionary"></param>
        /// <param name="RowOpenXMLTable"></param>
        public void AddRowDataToExistingTable(WorkpaperTable table, RowContainer row, string rowID,
            XElement tblElement, ref int maxbkStartCount,
            XElement styleDocPart, XElement numberingDocPart, Dictionary<string, string> imageDictionary,
            Dictionary<string, string> RowOpenXMLTable)
        {
            try
            {

                // Three cases follow. An empty table is rebuilt from this container with fresh
                // bookmarks; a container whose first RowData has index 0 goes before the current
                // first row through AddRowAtFirstIndex; any other container goes after the
                // existing row that FindExistingRowForTheBookmarkStart returns. maxbkStartCount
                // seeds the counter and receives the last id used.
                m_bookmarkIncrementor = maxbkStartCount;
                XElement currentrelementInDoc = null;
                string currentBookmarkStartID = string.Empty;
                bool IsTableRestartedNumbering = false;
                int rowEnumNumber = table.TableTemplate.ItemIndexNumber;
                // An empty table gets the same bookmarks as a freshly rendered one; its old
                // bookmark starts and ends are removed first so none is left without a partner.
                if (tblElement.Descendants(Table.tr).Count() == 0)
                {
                    // The row templates passed in replace the shared field, because
                    // AddRowDataToTableWhileRendering reads them from there.
                    m_RowOpenXMLTable = RowOpenXMLTable;
                    tblElement.Descendants(BookmarkStart.bookmarkStart).Remove();
                    tblElement.Descendants(BookmarkEnd.bookmarkEnd).Remove();
                    // Example: with maxbkStartCount 20 the container's row bookmark gets 21, the
                    // table bookmark then gets 22, and 22 is handed back.
                    m_bookmarkIncrementor++;
                    AddRowDataToTableWhileRendering(table, ref maxbkStartCount, styleDocPart, numberingDocPart,
                        tblElement, ref IsTableRestartedNumbering, rowEnumNumber, row, imageDictionary);

                    XElement lastbkEnd = OpenXMLLibrary.GenerateBookmarkEnd(m_LastRowBookmarkId);
                    maxbkStartCount = m_bookmarkIncrementor + 1;
                    XElement bkStart =
                        OpenXMLLibrary.GenerateBookmarkStart(
                            WordProcessingLibrary.GenerateBookmarkName(WordProcessingLibrary.GetTableDefinitionIdFromBookmarkName(((BaseWorkpaperElementData)table).ElementId.ToString()), "Table"), maxbkStartCount);
                    XElement bkEnd = OpenXMLLibrary.GenerateBookmarkEnd(maxbkStartCount);
                    if (tblElement != null && bkEnd != null && lastbkEnd != null)
                    {
                        // Add the bookmarkStart element to the first entered of the table
                        tblElement.Descendants(Table.tr).First().AddFirst(bkStart);
                        tblElement.Add(lastbkEnd);
                        tblElement.Add(bkEnd);
                    }

                    return;
                }

                // for the first node , need to render it separately
                if (row.RowDataList[0].Index == 0)
                {
                    // Index 0 puts the container before every existing row, which
                    // AddRowAtFirstIndex handles by inserting ahead of the current first tr.
                    IsTableRestartedNumbering = AddRowAtFirstIndex(table, row, tblElement,
                        styleDocPart, numberingDocPart, imageDictionary,
                        RowOpenXMLTable, IsTableRestartedNumbering, ref maxbkStartCount, rowID);
                    return;

                }
                // node is the existing row the new rows follow; currentrelementInDoc receives the
                // bookmark start whose id is used below.
                XElement node = WordProcessingLibrary.FindExistingRowForTheBookmarkStart(row, tblElement,
                    ref currentrelementInDoc, rowEnumNumber);
                currentBookmarkStartID = currentrelementInDoc.Attribute(ID.id).Value;
                m_bookmarkIncrementor++;
                XElement addBkStart = new XElement(BookmarkStart.bookmarkStart,
                    new XAttribute(Name.name, rowID),
                    new XAttribute(ID.id, m_bookmarkIncrementor.ToString()));



                // The existing bookmark end with that id takes the new id, and the new row opens
                // with an end carrying the old id followed by its own start. Example: with old id
                // 7 and new id 12, range 7 now closes at the start of the new row, and the end
                // that used to close range 7 closes range 12.
                tblElement.Descendants(BookmarkEnd.bookmarkEnd).Where(bkE => bkE.Attribute(ID.id).Value.ToLower() == currentBookmarkStartID.ToLower()).FirstOrDefault().Attribute(ID.id).Value = m_bookmarkIncrementor.ToString();

                XElement outputRowXmlParsing = null;
                int index = 1;
                foreach (RowData rd in row.RowDataList)
                {
                    XElement rowElementInDoc = null;
                    if (index <= 1)
                    {
                        if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                        {
                            outputRowXmlParsing = XElement.Parse(RowOpenXMLTable[rd.RowTemplateID]);
                            outputRowXmlParsing.Descendants(Table.tcBorders).Remove();
                        }
                        XElement bkRowEnd = new XElement(BookmarkEnd.bookmarkEnd,
                        new XAttribute(ID.id, currentBookmarkStartID)


                        );
                        // Adding the row details including bookmark stars 
                        outputRowXmlParsing.AddFirst(bkRowEnd); // End of Rows start bookmark end element
                        bkRowEnd.AddAfterSelf(addBkStart);

                        // Adding Cell Level Data into the Row - Design, Values and Functions qualifying
                        outputRowXmlParsing = AddCellDataToRow(outputRowXmlParsing, rd.CellDataList, rd, table, imageDictionary);
                        WordProcessingLibrary.ProcessNumberingOnRefresh(outputRowXmlParsing, tblElement, rd, styleDocPart,
                            numberingDocPart, ref IsTableRestartedNumbering);
                        // The first row goes directly after node; each later RowData row is placed
                        // directly after this first row.
                        node.AddAfterSelf(outputRowXmlParsing);
                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(table.TableTemplate);
                        if ((tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                            && rd.RowType != TemplateRowType.COLUMN_HEADER)
                        {
                             OpenXMLLibrary.BoldFirstParagraphContent(outputRowXmlParsing);
                        }
                    }
                    else
                    {
                        if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                        {
                            rowElementInDoc = XElement.Parse(RowOpenXMLTable[rd.RowTemplateID]);
                            rowElementInDoc.Descendants(Table.tcBorders).Remove();
                            rowElementInDoc = AddCellDataToRow(rowElementInDoc, rd.CellDataList, rd, table, imageDictionary);
                            WordProcessingLibrary.ProcessNumberingOnRefresh(rowElementInDoc, tblElement, rd, styleDocPart, numberingDocPart, ref IsTableRestartedNumbering);
                        }
                        outputRowXmlParsing.AddAfterSelf(rowElementInDoc);
                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(table.TableTemplate);
                        if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                        {
                            if (rd.RowType != TemplateRowType.COLUMN_HEADER)
                            {
                                OpenXMLLibrary.BoldFirstParagraphContent(rowElementInDoc);
                            }
                        }
                    }
                    index++;
                }
                // Hands back the last id used so the caller's next bookmark follows on.
                maxbkStartCount = m_bookmarkIncrementor;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a one-paragraph package around a paragraph being inserted or removed. The body
        /// is cut to its first paragraph, which is emptied, and a scratch paragraph with a bookmark
        /// named "dummy" (id 0) stands in for the target while InsertParagraph or DeleteParagraph
        /// works on it. The scratch bookmarks are then replaced by a real pair named bookmarkName,
        /// the scratch paragraph's children are copied into the body paragraph, and image
        /// relationships are added when pictures were used.
        /// </summary>
        public string ModifyWordXML(WorkpaperParagraph paragraph, string bookmarkName, XElement openXML, ref int maxBookmarkCount, ModifyWordMLCommands command)
        {
            try
            {
                // Example: maxBookmarkCount 9 gives the new bookmark pair id 10; on insertion the
                // ref value is then overwritten by InsertParagraph.
                maxBookmarkCount = maxBookmarkCount + 1;
                m_bookmarkIncrementor = maxBookmarkCount;
                XElement bkStart = OpenXMLLibrary.GenerateBookmarkStart(bookmarkName, maxBookmarkCount);
                XElement bkEnd = OpenXMLLibrary.GenerateBookmarkEnd(maxBookmarkCount);
                XElement body = openXML.Descendants(CommonTag.Body).FirstOrDefault().Descendants(Paragraph.p).FirstOrDefault();
                // RemoveAll strips the paragraph's attributes as well as its children.
                body.ElementsAfterSelf().Remove();
                body.RemoveAll();

                Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                XElement paragraphXML = XElement.Parse("<dummy><w:p xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">\r\n" +
                                                    "<w:bookmarkStart w:id=\"0\" w:name=\"dummy\" />        \r\n" +
                                                    "<w:bookmarkEnd w:id=\"0\" />\r\n" +
                                                   "</w:p></dummy>");
                XElement bookmarkStart = paragraphXML.Descendants(BookmarkStart.bookmarkStart).FirstOrDefault();

                if (command == ModifyWordMLCommands.Insertion)
                {
                    InsertParagraph(paragraph, bookmarkStart, true, ref imageInfo, ref maxBookmarkCount, null);
                }
                else if (command == ModifyWordMLCommands.Deletion)
                {
                    WordProcessingLibrary.DeleteParagraph(bookmarkStart, paragraph.ParagraphTemplate.TextWhenHidden);
                }
                // The dummy start is looked up again by name, since the rendering above can move
                // or copy the element held in bookmarkStart.
                bookmarkStart = paragraphXML.Descendants(BookmarkStart.bookmarkStart).Where(ee => ee.Attribute(Name.name).Value == "dummy").FirstOrDefault();
                XElement bookmarkEnd = paragraphXML.Descendants(BookmarkEnd.bookmarkEnd).Where(ee => ee.Attribute(ID.id).Value == bookmarkStart.Attribute(ID.id).Value).FirstOrDefault();

                bookmarkStart.ReplaceWith(bkStart);
                bookmarkEnd.ReplaceWith(bkEnd);
                // The children still belong to the scratch paragraph, so body receives copies of
                // them.
                body.Add(paragraphXML.Descendants(Paragraph.p).FirstOrDefault().Elements());
                // Parsing the serialized XML gives a new document, so the rels part found below is
                // changed in that copy, and the returned root carries both the paragraph and the
                // relationships.
                XDocument res = XDocument.Parse(openXML.ToString());
                if (imageInfo != null && imageInfo.Count > 0)
                {
                    XElement packagerelembStyleDocPart = res.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/_rels/document.xml.rels").FirstOrDefault();
                    WordProcessingLibrary.ProcessPackageRelationshipsForImages(imageInfo, res, packagerelembStyleDocPart);

                }

                return res.Root.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Renders a workpaper paragraph at the document bookmark bkStart. Empty text hands the
        /// skeleton's content back to the service through RenderAndGrabParagraphFromSkeleton; text
        /// starting OPENXML# is inserted before the matching bookmark end; a MultiPara template
        /// replaces the host paragraph outright; anything else goes through RenderNormalPara. A tip
        /// picture follows when the element template has a tip expression. maxCount receives the
        /// counter only when the method reaches its end; exceptions are traced with the element id
        /// and not rethrown.
        /// </summary>
        public void InsertParagraph(WorkpaperParagraph paragraph, XElement bkStart, bool isOpenedDocument, ref Dictionary<string, string> imageDictionary, ref int maxCount, List<XElement> bookmarkStartList = null)
        {
            try
            {
                m_bookmarkIncrementor = maxCount;
                m_bookmarkIncrementor = m_bookmarkIncrementor + 1;
                // The counter is seeded before this check, so an early return leaves it at
                // maxCount + 1 while maxCount itself stays unchanged.
                if (paragraph == null || paragraph.ParagraphTemplate == null || bkStart == null)
                {
                    return;
                }

                bool IsStatic = false;
                bool IsParagraphStyle = false;
                bool IsParagraphStyleApplicable = false;
                string text = paragraph.Data.Text;
                XElement templateXML = XElement.Parse(OpenXMLLibrary.GetSampleParaOpenXML(paragraph.ParagraphTemplate.ParagraphTemplateOpenXML));
                // numPr is removed so the rendered paragraph does not join the template's list
                // numbering.
                templateXML.Descendants(CommonTag.w + "numPr").Remove();

                XElement bookMarkStart = templateXML.Descendants(BookmarkStart.bookmarkStart).FirstOrDefault();
                XElement bookMarkEnd = templateXML.Descendants(BookmarkEnd.bookmarkEnd).Where(p => p.Attribute(ID.id).Value == bookMarkStart.Attribute(ID.id).Value).FirstOrDefault();
                if (bookMarkStart == null || bookMarkEnd == null)
                {
                    GaldalinTrace.WriteLine("Invalid Open XML for the paragraph which is from the table template document");
                    return;
                }
                //Remove unnecessery run elements
                IsParagraphStyle = OpenXMLLibrary.RemoveUnnecessaryRunElements(bookMarkStart, bookMarkEnd);

                if (bkStart.Parent != null && bkStart.Ancestors().LastOrDefault() != null)
                {

                    // The matching end is searched from the root of bkStart's tree, since it can
                    // sit in a different paragraph than the start.
                    XElement bkEnd =
                        bkStart.Ancestors()
                            .Last()
                            .Descendants(BookmarkEnd.bookmarkEnd)
                            .Where(p => p.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value)
                            .FirstOrDefault();
                    if (string.IsNullOrEmpty(text))
                    {

                        RenderAndGrabParagraphFromSkeleton(paragraph, bkStart);
                    }
                    else
                    {
                        OpenXMLLibrary.ClearBookmark(bkStart);
                        XElement paraElement = bkStart.Ancestors(Paragraph.p).FirstOrDefault();
                        if (paraElement != null)
                        {
                            XElement paraParent = bookMarkStart.Ancestors(Paragraph.p).FirstOrDefault();
                            if (text.StartsWith("OPENXML#"))
                            {
                                RenderOpenXMLPara(text, bkEnd);

                            }
                            else if (templateXML.Name.LocalName == "MultiPara")
                            {
                                // The document's bookmarks still have parents, so copies of them
                                // take the template bookmarks' places; the host paragraph is then
                                // swapped for all top-level elements of the template.
                                bookMarkStart.ReplaceWith(bkStart);
                                bookMarkEnd.ReplaceWith(bkEnd);
                                paraElement.ReplaceWith(templateXML.Elements());
                            }
                            else
                            {
                                RenderNormalPara(paragraph, ref imageDictionary, bkStart,
                                                    bookmarkStartList,
                                                    IsParagraphStyle, ref IsStatic,
                                                    ref IsParagraphStyleApplicable, text,
                                                    templateXML, bookMarkStart, bookMarkEnd,
                                                    bkEnd, paraElement);
                            }

                            // The tip goes into the template paragraph that held the template
                            // bookmark, after its last run.
                            if (paraParent != null && !string.IsNullOrEmpty(paragraph.ElementTemplate.TipExpression))
                            {
                                RenderTipInsideParaGraph(paraParent, paragraph, imageDictionary);
                            }
                        }
                    }
                }

                maxCount = m_bookmarkIncrementor;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("ElementID=" + ((BaseWorkpaperElementData)paragraph).ElementId);

            }
        }

        /// <summary>
        /// Handles a paragraph without text of its own: whatever the skeleton holds at the bookmark
        /// is taken, [[ ]] references in it are rendered in place, and the paragraph is saved as
        /// OPENXML#&lt;xml&gt; through ClientServices.UpdateParagraph. When the end bookmark is
        /// preceded by sibling paragraphs, the last of them is saved; otherwise the paragraph
        /// holding the end bookmark is. The first PR_ bookmark pair is removed from the saved copy
        /// only. Exceptions are traced, not rethrown.
        /// </summary>
        public void RenderAndGrabParagraphFromSkeleton(WorkpaperParagraph processingPara, XElement bkStart)
        {
            try
            {
                XElement bkEnd = bkStart.Ancestors().Last().Descendants(BookmarkEnd.bookmarkEnd).Where(fPoint => fPoint.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value).FirstOrDefault();

                // get all the elements between start boonkmark and end bokmark
                IEnumerable<XElement> allElements = bkEnd.ElementsBeforeSelf(Run.r).Where(fPoint => fPoint.IsAfter(bkStart));
                IEnumerable<XElement> paragraphElement = bkEnd.ElementsBeforeSelf(Paragraph.p);
                XElement ppr = null;

                if (paragraphElement != null && paragraphElement.Count() > 0)
                {
                    ppr = paragraphElement.LastOrDefault();
                    allElements = ppr.Descendants(Run.r);
                }

                //check whether the bookmark end has any content in the text box - 
                if (allElements.Count() > 0)
                {
                    // A run counts as holding a reference when its first w:t contains "[["; a run
                    // without w:t counts as empty text.
                    IEnumerable<XElement> bkElements = allElements.Where(fPoint => ((string)fPoint.Descendants(Text.t).FirstOrDefault() ?? string.Empty).Contains("[["));

                    if (bkElements.Count() > 0)
                    {
                        this.RenderWPRefRunElementsFromSkeleton(bkElements.ToList(), true);
                    }
                }

                if (ppr == null)
                {
                    ppr = bkEnd.Parent;
                }

                // Parsing the string gives a detached copy, so removing the PR_ bookmarks below
                // leaves the document untouched.
                XDocument doc = XDocument.Parse(ppr.ToString());
                IEnumerable<XElement> shieldedBookMarkStart = doc.Descendants(BookmarkStart.bookmarkStart).Where(fPointer => fPointer.Attribute(Name.name).Value.StartsWith("PR_"));
                if (shieldedBookMarkStart != null && shieldedBookMarkStart.Count() > 0)
                {
                    XElement bkElement = shieldedBookMarkStart.FirstOrDefault();
                    if (bkElement != null)
                    {
                        XElement associtedBookmarkEnd = doc.Descendants(BookmarkEnd.bookmarkEnd).Where(bk => bk.Attribute(ID.id).Value == bkElement.Attribute(ID.id).Value).FirstOrDefault();
                        if (associtedBookmarkEnd != null)
                        {
                            associtedBookmarkEnd.Remove();
                        }
                    }

                    if (bkElement != null)
                    {
                        bkElement.Remove();
                    }
                }

                // The references rendered above are already in the paragraph, so the saved content
                // includes them.
                string edittedParaContent = "OPENXML#" + doc.ToString();

                ClientServices.UpdateParagraph(m_processingBinderID, m_processingWorkPaperInstanceID,
                                                 processingPara.Data.Id, edittedParaContent);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Turns [[prefix#…]] text spread over one or more runs into reference elements. The
        /// closing "]]" is looked for in the starting run, which is then split in two, or else in
        /// the next later sibling run containing "]]". Runs in between are merged into the parsed
        /// text and removed; a closing run holding only "]]" is removed, and text after "]]" stays
        /// in its run. The built elements replace the starting run, with the text that preceded
        /// "[[" placed in the first of them. Example: one run "See [[WP#A|B]] now" becomes "See "
        /// plus a space, the reference elements, then a run " now".
        /// </summary>
        public void RenderWPRefRunElementsFromSkeleton(List<XElement> wpRefRunElements, bool isPartOfpara)
        {
            List<WrapRunElement> wrapRunElements = new List<WrapRunElement>();
            try
            {
                List<WrapRunElement> workpaperRefRunElements = new List<WrapRunElement>();
                string endTextOftheBlock = string.Empty;
                foreach (XElement runElement in wpRefRunElements)
                {
                    // Outside a paragraph render, a run preceded in its parent by a PR_ bookmark
                    // start is skipped and left as it is.
                    if (!isPartOfpara)
                    {
                        IEnumerable<XElement> prevBookmarkStart = runElement.ElementsBeforeSelf(BookmarkStart.bookmarkStart);
                        if (prevBookmarkStart != null && prevBookmarkStart.Count() > 0)
                        {
                            if (prevBookmarkStart.Count(p => p.Attribute(CommonTag.name).Value.StartsWith("PR_")) > 0)
                            {
                                continue;
                            }
                        }
                    }
                    XElement openingText = runElement.Descendants(Text.t).FirstOrDefault();
                    // The search for "]]" starts at "[[", so a "]]" earlier in the same run is
                    // ignored.
                    int sameRunClose = openingText.Value.IndexOf("]]", openingText.Value.IndexOf("[["));
                    XElement closingBlockElement;
                    if (sameRunClose >= 0)
                    {
                        // The closing brackets sit in the same run, so that run is split in two.
                        closingBlockElement = new XElement(runElement);
                        // The copy keeps the run properties; it takes the text from "]]" on while
                        // the original keeps the text before it, so both halves are styled alike.
                        closingBlockElement.Descendants(Text.t).First().Value = openingText.Value.Substring(sameRunClose);
                        openingText.Value = openingText.Value.Substring(0, sameRunClose);
                        runElement.AddAfterSelf(closingBlockElement);
                    }
                    else
                    {
                        closingBlockElement = runElement.ElementsAfterSelf(Run.r).Where(fPoint => fPoint.Value.Contains("]]")).FirstOrDefault();
                    }
                    IEnumerable<XElement> allElements = closingBlockElement.ElementsBeforeSelf(Run.r).Where(fPointer => fPointer.IsAfter(runElement));
                    WrapRunElement startPartionOfSplittedContent = new WrapRunElement(runElement);
                    // beforeText holds the part from "[[" on, which opens the parsed text, and
                    // afterText holds the part before "[[", which is put back in front of the
                    // reference.
                    string beforeText = startPartionOfSplittedContent.TextElement.Value.Substring(startPartionOfSplittedContent.TextElement.Value.IndexOf("[["));

                    string afterText = startPartionOfSplittedContent.TextElement.Value.Substring(0, startPartionOfSplittedContent.TextElement.Value.IndexOf("[["));
                    StringBuilder contentTobeParsed = new StringBuilder(beforeText);
                    workpaperRefRunElements.Add(startPartionOfSplittedContent);
                    foreach (XElement ele in allElements)
                    {
                        WrapRunElement temp = new WrapRunElement(ele);
                        contentTobeParsed.Append(temp.TextValue);
                    }
                    // The merged runs are removed from the document here, after their text was
                    // appended.
                    allElements.Remove();
                    WrapRunElement endPartionOfSplittedContent = new WrapRunElement(closingBlockElement);
                    if (endPartionOfSplittedContent.TextElement.Value.Trim() == "]]")
                    {
                        endTextOftheBlock = endPartionOfSplittedContent.TextElement.Value;
                        endPartionOfSplittedContent.RunElement.Remove();
                    }
                    else
                    {
                        // Example: closing text "]] now" gives "]]" to the parsed text and leaves
                        // " now" in the run.
                        endTextOftheBlock = endPartionOfSplittedContent.TextElement.Value.Substring(0, endPartionOfSplittedContent.TextElement.Value.IndexOf("]]") + "]]".Length);
                        endPartionOfSplittedContent.TextValue = endPartionOfSplittedContent.TextElement.Value.Substring(endPartionOfSplittedContent.TextElement.Value.IndexOf("]]") + "]]".Length);
                    }

                    contentTobeParsed.Append(endTextOftheBlock);

                    IList<WrapRunElement> subWpRefRunElements = new List<WrapRunElement>();

                    // Leading and trailing whitespace is trimmed before the text is parsed into
                    // tokens.
                    CellDataTokenList listOfWorkpaperRefsInSelectedSubString = WordProcessingLibrary.CreateWorkPaperRefrenceRegions(contentTobeParsed.ToString().Trim());
                    if (listOfWorkpaperRefsInSelectedSubString != null)
                    {
                        List<XElement> workpaperRefrenceElements = CreateWPRefElements(listOfWorkpaperRefsInSelectedSubString);
                        WrapRunElement wref = new WrapRunElement(workpaperRefrenceElements[0]);
                        wref.TextElement.Value = afterText + " ";
                        foreach (XElement newNode in workpaperRefrenceElements)
                        {
                            runElement.AddBeforeSelf(newNode);
                        }
                        runElement.Remove();

                    }

                } //end of WpRef processing

            }
            catch (Exception ex)
            {
                // An exception ends the loop, so runs after a failing one, for example one whose
                // "]]" cannot be found, stay unconverted while earlier runs keep their changes.
                GaldalinTrace.WriteException(ex);

            }
        }
        
        /// <summary>
        /// Renders every [[ reference run left anywhere in a document, skipping runs that follow a
        /// PR_ bookmark. The counter is seeded one above maxBookmarkCount and written back only on
        /// success; CreateWorkPaperRefElement increments before use, so with maxBookmarkCount 30
        /// the first reference bookmark gets 32.
        /// </summary>
        public void RenderWPRefFromSkeleton(XDocument totalDocument, ref int maxBookmarkCount)
        {
            try
            {
                m_bookmarkIncrementor = maxBookmarkCount + 1;
                // Only runs whose first w:t contains "[[" are picked, and the query is
                // materialized with ToList before the document is changed.
                IEnumerable<XElement> wpRefRunElement = totalDocument.Descendants(Run.r).Where(fPoint => fPoint.Descendants(Text.t).Count() > 0 && fPoint.Descendants(Text.t).FirstOrDefault().Value.Contains("[["));
                if (wpRefRunElement.Count() > 0)
                {
                    RenderWPRefRunElementsFromSkeleton(wpRefRunElement.ToList(), false);
                }
                maxBookmarkCount = m_bookmarkIncrementor;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region Private Member functions

        // Only Renders Pwrogram text; doesn't create paragraph renders
        private void RenderNormalPara(WorkpaperParagraph paragraph, ref Dictionary<string, string> imageDictionary,
                                XElement bkStart,
                                List<XElement> bookmarkStartList,
                                bool IsParagraphStyle,
                                ref bool IsStatic,
                                ref bool IsParagraphStyleApplicable,
                                string text,
                                XElement templateXML,
                                XElement bookMarkStart,
                                XElement bookMarkEnd,
                                XElement bkEnd,
                                XElement parentPara)
        {
            // Fills the bookmark range with plain paragraph text. The host paragraph counts as
            // free for the template's paragraph style only when, outside the bkStart–bkEnd range,
            // it has no non-blank runs, no bookmark starts except TP_ ones and no counted bookmark
            // ends. Text with [[ references is rendered as reference elements and saved back as
            // OPENXML#…ACTUALTEXT#<text>. Otherwise a free host with a styled template goes
            // through RenderParaWithStyle, and in the remaining case the template runs, with the
            // text written unless the template bookmark name starts ps_, are copied in after
            // bkStart.
            try
            {
                IEnumerable<XElement> contentBefore = parentPara.Elements(Run.r).Where(element => (element.IsBefore(bkStart) || element.IsAfter(bkEnd)) &&
                    (element.Element(Text.t) == null || element.Element(Text.t).Value.Trim().Length > 0));
                XElement bookMarkParent = bookMarkStart.Ancestors(Paragraph.p).FirstOrDefault();

                IEnumerable<XElement> bookMarkStartBefore = parentPara.Elements(BookmarkStart.bookmarkStart).Where(element => !element.Attribute(Name.name).Value.StartsWith("TP_") && (element.IsBefore(bkStart) || element.IsAfter(bkEnd)));
                // By operator precedence this reads A || (B && C): an end before bkStart always
                // counts, while an end after bkEnd counts only when no start with its id is in the
                // paragraph.
                IEnumerable<XElement> bookMarkEndBefore = parentPara.Elements(BookmarkEnd.bookmarkEnd).Where(element => element.IsBefore(bkStart) || element.IsAfter(bkEnd) && parentPara.Elements(BookmarkStart.bookmarkStart).Where(pred => pred.Attribute(ID.id).Value == element.Attribute(ID.id).Value).Count() == 0);

                if (contentBefore == null || contentBefore.Count() == 0)
                {
                    if (bookMarkStartBefore == null || bookMarkStartBefore.Count() == 0)
                    {
                        if (bookMarkEndBefore == null || bookMarkEndBefore.Count() == 0)
                        {
                            IsParagraphStyleApplicable = true;
                        }
                    }
                }

                // A template bookmark named ps_ marks static text: the template's runs are used as
                // they are and the paragraph's own text is not written into them.
                if (bookMarkStart.Attribute(CommonTag.name).Value.ToLower().StartsWith("ps_"))
                {
                    IsStatic = true;
                }
                // If this paragraph has a [[ reference to a workpaper
                if (WordProcessingLibrary.HasWpReferenceInText(text))
                {
                    List<XElement> workpaperRefrenceElements = null;
                    // Get begin and end indices for each [[ and ]] reference area
                    // counting skipping any escaped blocks in square brackets [[v[[]]]]
                    CellDataTokenList listOfWorkpaperRefsInSelectedSubString =
                        WordProcessingLibrary.CreateWorkPaperRefrenceRegions(text);

                    // Zip through this list; if reference type is workpaper; provide a bookmark; otherwise grab the text value
                    workpaperRefrenceElements = CreateWPRefElements(listOfWorkpaperRefsInSelectedSubString);

                    if (IsParagraphStyle && IsParagraphStyleApplicable)
                    {
                        XElement tempPara = templateXML.Element(Paragraph.pPr);
                        if (tempPara != null)
                        {
                            bkEnd.AddBeforeSelf(tempPara);
                        }
                    }
                    if (workpaperRefrenceElements != null)
                    {
                        foreach (XElement node in workpaperRefrenceElements)
                        {
                            bkEnd.AddBeforeSelf(node);
                        }
                    }

                    // Workpaper reference elements would be inserted when rendering entire binder;  Incorporate the elements into an OPENXML#
                    // Construct XML Structure
                    XElement body = null;
                    body = new XElement(CommonTag.w + "body");
                    XElement paragraphElement = new XElement(Paragraph.p);
                    foreach (XElement wpRefElement in workpaperRefrenceElements)
                    {
                        // These elements were already inserted before bkEnd, so Add copies them
                        // into the new body; the document and the saved content each get their own
                        // elements.
                        paragraphElement.Add(wpRefElement);
                    }
                    body.Add(paragraphElement);

                    // Example: text "See [[WP#x|y]]" is saved as
                    // OPENXML#<w:body><w:p>…</w:p></w:body>ACTUALTEXT#See [[WP#x|y]], so the
                    // original text travels with the rendered XML.
                    String parText = "OPENXML#" + body.ToString() + "ACTUALTEXT#" + text;

                    ClientServices.UpdateParagraph(m_processingBinderID, m_processingWorkPaperInstanceID,
                                                    paragraph.Data.Id, parText);

                }
                else if (IsParagraphStyle && IsParagraphStyleApplicable)
                {
                    RenderParaWithStyle(bkStart, IsStatic,
                                        text, templateXML, bookMarkStart,
                                        bookMarkEnd, bkEnd, parentPara, bookmarkStartList);
                }
                else
                {
                    // The query is evaluated lazily, so it sees the template after the run
                    // trimming below, when it is enumerated for the copy.
                    IEnumerable<XElement> allRunsBetweenTemplBookmarks = bookMarkStart.ElementsAfterSelf().Where(element => element.IsBefore(bookMarkEnd));

                    // Eliminate extraneous (carried in from insertion templates) unused / ununsed template name element character blocks
                    if (!IsStatic)
                    {
                        XElement existingNamedElement = OpenXMLLibrary.RemoveAllRunExceptFirst(allRunsBetweenTemplBookmarks);
                        if (existingNamedElement == null)
                        {
                            existingNamedElement = new XElement(Run.r);
                            bookMarkStart.AddAfterSelf(existingNamedElement);
                        }
                        OpenXMLLibrary.AssignText(existingNamedElement, text);
                    }
                    if (parentPara != null)
                    {
                        // The runs belong to the template, so AddAfterSelf inserts copies after
                        // bkStart.
                        bkStart.AddAfterSelf(allRunsBetweenTemplBookmarks);
                    }
                    else
                    {
                        var paraEle = new XElement(Paragraph.p);
                        paraEle.Add(allRunsBetweenTemplBookmarks);
                        bkStart.AddAfterSelf(paraEle);
                    }
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Appends a locked tip picture content control after the paragraph's last run. Its tag is
        /// "&lt;element id&gt;,Tip", it uses the RTip image, and its drawing id is the m_docPrId
        /// left by the last token processed rather than a new one. With no run in the paragraph the
        /// exception is traced and nothing is added.
        /// </summary>
        private void RenderTipInsideParaGraph(XElement paraElement, WorkpaperParagraph paragraphData, Dictionary<string, string> imageDictionary)
        {
            try
            {
                XElement paraGraphLastRun = paraElement.Descendants(Run.r).LastOrDefault();
                string BundleName = "RTip";
                if (imageDictionary != null)
                {
                    // The entry records that the RTip image is used; with a null dictionary
                    // nothing is recorded.
                    imageDictionary[ActionType.Tip.ToString()] = BundleName;
                }
                string tagValue = paragraphData.ElementId + "," + ActionType.Tip.ToString();

                XElement sdtElement = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(),
                    tagValue,
                    BundleName, m_docPrId.ToString(),
                    "Pic " + m_docPrId.ToString(), "104762",
                    "104762",
                    "19050",
                    "8908",
                    "0",
                    "0",
                    "9525");
                OpenXMLLibrary.LockContentControl(sdtElement);

                paraGraphLastRun.AddAfterSelf(sdtElement);
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Inserts formatted paragraph content before bkEnd. The markers are stripped and bookmarks
        /// renumbered, with bkEnd renumbered too when the content opens a bookmark carrying its id.
        /// When the content has its own pPr, the host's pPr elements go and a single blank run
        /// before bkEnd is dropped. Only the first paragraph of the content is used: with
        /// references rendered, its children, pPr included, are inserted before bkEnd.
        /// </summary>
        private void RenderOpenXMLPara(string text, XElement bkEnd)
        {
            try
            {
                string temp = text.Trim();
                temp = temp.Remove(0, "OPENXML#".Length);
                if (temp.Contains("ACTUALTEXT#"))
                {
                    temp = temp.Remove(temp.IndexOf("ACTUALTEXT#"),
                        temp.Length - temp.IndexOf("ACTUALTEXT#"));
                }
                // Example: content opening bookmark 5 with no end, bkEnd id 5 and the counter at
                // 30 — both become 31, keeping the pair matched across the two trees.
                temp = ProcessBookmarksInFormattedText(temp, bkEnd);
                XDocument doc = XDocument.Parse(temp);
                if (doc.Descendants(Paragraph.pPr) != null &&
                    doc.Descendants(Paragraph.pPr).Count() > 0)
                {
                    if (bkEnd.Parent.Descendants(Paragraph.pPr) != null)
                    {
                        bkEnd.Parent.Descendants(Paragraph.pPr).Remove();
                    }

                    try
                    {
                        var existingRun = bkEnd.ElementsBeforeSelf(Run.r);
                        // Only a lone run is considered, and it is removed only when its text is
                        // blank; a run without w:t throws and the empty catch skips this step.
                        if (existingRun != null && existingRun.Count() == 1)
                        {
                            foreach (var run in existingRun)
                            {
                                if (string.IsNullOrEmpty(run.Element(Text.t).Value.Trim()))
                                {
                                    run.Remove();
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                var docElements = doc.Descendants(Paragraph.p);
                XElement paraElement = docElements.FirstOrDefault();
                XElement newData = CheckAndAddWPReference(paraElement);
                if (docElements.Count() > 0)
                {
                    foreach (XElement pEle in newData.Elements())
                        bkEnd.AddBeforeSelf(pEle);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
        }

        /// <summary>
        /// Replaces the host paragraph with the styled template paragraph. Unless static, the
        /// template runs between its bookmarks are cut to the first, which receives the text. The
        /// template's bookmarks are swapped for copies of bkStart and bkEnd; when the first
        /// bookmark start after bkEnd in the host is a TP_ one, everything after bkEnd is carried
        /// over after the template's end. The host is then replaced by templateXML, and
        /// bookmarkStartList is pointed at the TP_ start now inside the template.
        /// </summary>
        private void RenderParaWithStyle(XElement bkStart, bool IsStatic,
                                string text,
                                XElement templateXML,
                                XElement bookMarkStart,
                                XElement bookMarkEnd,
                                XElement bkEnd,
                                XElement parentPara,
                                List<XElement> bookmarkStartList)
        {
            try
            {
                if (!IsStatic)
                {
                    XElement existingNamedElement = OpenXMLLibrary.RemoveAllRunExceptFirst(bookMarkStart.ElementsAfterSelf().Where(element => element.IsBefore(bookMarkEnd)));
                    if (existingNamedElement == null)
                    {
                        existingNamedElement = new XElement(Run.r);
                        bookMarkStart.AddAfterSelf(existingNamedElement);
                    }
                    OpenXMLLibrary.AssignText(existingNamedElement, text);
                }

                // bkStart still sits in the host paragraph, so the template receives a copy; the
                // original goes when the host is replaced below.
                bookMarkStart.ReplaceWith(bkStart);

                // Remove the Empty Prog template bookmark and bring in the added one - only for empty case
                // Handling this case so that an empty program shows up correctly when the binder is edit locked and selective rendering occurs.
                XElement insertedBookmarkStart = null;
                string insertedBookmarkName = string.Empty;
                IEnumerable<XElement> bookMarkEndelements = bkEnd.ElementsAfterSelf(BookmarkStart.bookmarkStart);
                if (bookMarkEndelements != null && bookMarkEndelements.Count() > 0)
                {
                    insertedBookmarkStart = bookMarkEndelements.First();
                    insertedBookmarkName = string.Empty;
                    if (insertedBookmarkStart != null)
                    {
                        insertedBookmarkName = insertedBookmarkStart.Attribute(Name.name).Value;
                    }

                    if (insertedBookmarkName != string.Empty &&
                        insertedBookmarkName.StartsWith("TP_"))
                    {
                        var elementsAfter = bkEnd.ElementsAfterSelf();
                        if (elementsAfter != null && elementsAfter.Count() > 0)
                        {
                            // These elements still sit after bkEnd in the host, so copies land
                            // after the template's bookmark end, carrying the trailing TP_
                            // bookmark and content into the new paragraph.
                            bookMarkEnd.AddAfterSelf(elementsAfter);
                        }
                    }
                }
                bookMarkEnd.ReplaceWith(bkEnd);

                // templateXML was parsed on its own and has no parent, so the element itself
                // enters the document rather than a copy, and the lookup below finds live
                // elements.
                parentPara.ReplaceWith(templateXML);

                if (insertedBookmarkStart != null && insertedBookmarkName != string.Empty &&
                    insertedBookmarkName.StartsWith("TP_") &&
                    bookmarkStartList != null)
                {
                    // The list held the TP_ start from the replaced host paragraph; it is swapped,
                    // by name compared trimmed and upper-cased, for the matching start inside
                    // templateXML, so later work on the list reaches the element in the document.
                    bookmarkStartList.Remove(bookmarkStartList.Find(pred => pred.Attribute(Name.name).Value.Trim().ToUpper() == insertedBookmarkName.Trim().ToUpper()));
                    insertedBookmarkStart = templateXML.Elements(BookmarkStart.bookmarkStart).Where(pred => pred.Attribute(Name.name).Value.Trim().ToUpper() == insertedBookmarkName.Trim().ToUpper()).First();
                    bookmarkStartList.Add(insertedBookmarkStart);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
        }

        /// <summary>
        /// Adds a tip picture content control to a template paragraph, unless the document is
        /// already open. Two ids are drawn from RandomNumber, so the drawing id and the content
        /// control id differ, and the dictionary gets the Tip entry for the RTip image, created
        /// when null. The control goes before the template's first bookmark end.
        /// </summary>
        private void CreateTipImageInParagraph(WorkpaperParagraph paragraph,
                                                XElement templateXML,
                                                bool isOpenedDoc,
                                               ref Dictionary<string, string> imageDictionary)
        {
            try
            {
                if (isOpenedDoc)
                {
                    return;
                }
                string BundleName = "RTip";
                if (imageDictionary == null)
                {
                    imageDictionary = new Dictionary<string, string>();
                }
                imageDictionary[ActionType.Tip.ToString()] = BundleName;
                string tagValue = paragraph.Data.Id + "," + ActionType.Tip.ToString();

                int docPrId = RandomNumber();
                XElement sdtElement = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                    tagValue,
                    "RTip", 
                    docPrId.ToString(),
                    "Pic " + docPrId.ToString(), 
                    "171429",
                    "171429",
                    "19050",
                    "8908",
                    "0",
                    "0",
                    "9525");

                XElement paraToHold = new XElement(Run.r);
                paraToHold.Add(sdtElement);

                templateXML.Descendants(BookmarkEnd.bookmarkEnd).FirstOrDefault().AddBeforeSelf(
                    sdtElement);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
        }

        /// <summary>
        /// Replaces a template paragraph with one paragraph per cell data token, in token order
        /// after it. Each is a copy of the template, runs included, followed by a two-space run, a
        /// drill-down picture content control and the token text. For Chart and Grid tables every
        /// further line of the token text gets its own paragraph, copied from the template with its
        /// runs removed. The template paragraph is removed at the end; exceptions are traced and
        /// rethrown.
        /// </summary>
        private void AddCellDataTokens(Dictionary<string, string> imageDictionary, CellData cd, XElement paragrpah, WorkpaperTable workpaperTable)
        {
            try
            {
                int CCCounter = 0;
                // Splitting on the characters of NewLine rather than the string means "a\r\nb",
                // where NewLine is \r\n, yields "a", "" and "b", giving three paragraphs with an
                // empty one in the middle.
                char[] splitCharacters = System.Environment.NewLine.ToCharArray();

                XElement existing = paragrpah;

                foreach (CellDataToken cdToken in cd.CellDataTokens)
                {

                    // Each token gets a fresh drawing id, and the content control id is drawn
                    // separately in the call below, so each token takes two ids.
                    m_docPrId = RandomNumber();
                    string tagValue = cdToken.Id + "," + ActionType.DrillDown.ToString();

                    if (imageDictionary != null)
                    {
                        // The dictionary maps the token's action id to the image for its action
                        // type; the exact type comparison means subclasses of these action types
                        // get no entry.
                        if (cdToken.CellRegionAction.ActionData.GetType() == typeof(DrillDownActionData))
                        {
                            imageDictionary[cdToken.CellRegionAction.ActionId] = "RDrillDown";
                        }
                        else if (cdToken.CellRegionAction.ActionData.GetType() == typeof(TipActionData))
                        {
                            imageDictionary[cdToken.CellRegionAction.ActionId] = "RTip";
                        }
                    }

                    // Open XML insertion
                    XElement element = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                        tagValue,
                        "RDrillDown", 
                        m_docPrId.ToString(),
                        "Pic " + m_docPrId.ToString(), 
                        "104762",
                        "104762",
                        "19050",
                        "8908",
                        "0",
                        "0",
                        "9525");

                    if (element != null)
                    {
                        XElement newpara = new XElement(paragrpah);
                        newpara.Add(new XElement(CommonTag.w + "r", (new XElement(CommonTag.w + "t", "  "))));
                        newpara.Add(element);
                        existing.AddAfterSelf(newpara);
                        XElement lastPara = newpara;

                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);
                        if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                        {
                            string[] stringArray = cdToken.Text.Split(splitCharacters);
                            for (int j = 0; j < stringArray.Length; j++)
                            {
                                if (j == 0)
                                {
                                    newpara.Add(new XElement(Run.r, new XElement(Text.t, stringArray[j])));
                                }
                                else
                                {
                                    XElement tempPara = new XElement(paragrpah);
                                    tempPara.Descendants(Run.r).Remove();
                                    tempPara.Add(new XElement(Run.r, new XElement(Text.t, stringArray[j])));
                                    lastPara.AddAfterSelf(tempPara);
                                    lastPara = tempPara;
                                }
                            }
                        }
                        else
                        {
                            newpara.Add(new XElement(CommonTag.w + "r", (new XElement(CommonTag.w + "t", cdToken.Text))));
                        }

                        // The next token's paragraphs go after the last paragraph made for this
                        // one, so tokens keep their order.
                        existing = lastPara;
                    }

                    CCCounter++;

                }

                paragrpah.Remove();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Records one rendered reference for EndRenderingTransaction. ARM links store the bookmark
        /// name and the link; workpaper links store the bookmark name, the reference text and the
        /// workpaper id as WorkpaperIndex. Other link types are not recorded.
        /// </summary>
        private void InsertWorkPaperreference(string refString, string bindingKey, string bookmarkName, ReferenceLinkType linkType)
        {
            if (linkType == ReferenceLinkType.ARM)
            {

                WorkpaperReferenceDetail wpaperRefDetail = new WorkpaperReferenceDetail();
                wpaperRefDetail.ReferenceID = bookmarkName;
                wpaperRefDetail.Link = refString;
                wpaperRefDetail.ReferenceLinkType = linkType;
                listWorkPaperReferenceDetail.Add(wpaperRefDetail);

            }
            else if (linkType == ReferenceLinkType.WorkPaper)
            {
                WorkpaperReferenceDetail wpRef = new WorkpaperReferenceDetail();
                wpRef.ReferenceID = bookmarkName;
                wpRef.WorkpaperReferenceTag = refString;
                wpRef.ReferenceLinkType = linkType;
                wpRef.WorkpaperIndex = bindingKey;

                listWorkPaperReferenceDetail.Add(wpRef);
            }
        }

        /// <summary>
        /// Wraps a template cell in a content control through AddTableCellToTheRow and, for the
        /// listed cell types, fills it: content first, then pictures, then locking for read-only
        /// cells and diagnostic formatting. Cell types outside the list are wrapped but keep only
        /// their emptied paragraph. tableCell is passed by ref so the later steps work on the cell
        /// inside the content control.
        /// </summary>
        private void ProcessTableCell(WorkpaperTable workpaperTable, Dictionary<string, string> imageDictionary, List<XElement> CellsInsideRowList, ref XElement mainContentControlsdtElement, int ccCounter, CellData cd, RowData rowData, ref XElement tableCell)
        {
            try
            {
                XElement changeTableCell = AddTableCellToTheRow(CellsInsideRowList, ref mainContentControlsdtElement, ccCounter, cd, ref tableCell);

                if (cd != null)
                {
                    TemplateCellType tct = cd.CellType;
                    switch (tct)
                    {

                        case TemplateCellType.DECORATIVE:
                        case TemplateCellType.LABEL_HEADER:
                        case TemplateCellType.LABEL:
                        case TemplateCellType.ROWINDEX_HEADER:
                        case TemplateCellType.ROWINDEX:
                        case TemplateCellType.UNCONSTRAINED_INPUT:
                        case TemplateCellType.UNCONSTRAINED_INPUT_HEADER:
                        case TemplateCellType.VALUE:
                            {
                                ProcessTableCellContent(workpaperTable, imageDictionary, cd, rowData, tableCell);
                                ProcessImages(workpaperTable, imageDictionary, cd, tableCell);

                                // Locking is skipped when no content control was created for the
                                // cell.
                                if (!cd.IsEditable && changeTableCell != null)
                                {
                                    changeTableCell = OpenXMLLibrary.LockContentControl(changeTableCell);
                                }
                                if (cd.HasDiagnostic)
                                {
                                    OpenXMLLibrary.AddDiagnosticFormattingToCell(tableCell);
                                }
                            }
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Adds up to three picture content controls to the cell's last paragraph: a tip when the
        /// cell has a tip source, and a keep or reset picture when the table shows that response
        /// and the cell has the matching cached setting. Each image used is recorded in the
        /// dictionary under its action type.
        /// </summary>
        private void ProcessImages(WorkpaperTable workpaperTable, Dictionary<string, string> imageDictionary, CellData cd, XElement tableCell)
        {
            try
            {
                String tagValue = cd.Id;
                if (!string.IsNullOrEmpty(cd.TipSource))
                {
                    string bundleName = "RTip";
                    if (imageDictionary != null)
                    {
                        imageDictionary[ActionType.Tip.ToString()] = bundleName;
                    }
                    // The tag is extended in place, so the later pictures inherit it: for cell
                    // "C7" with a tip, the keep and reset pictures are tagged "C7,Tip" as well.
                    tagValue = tagValue + "," + ActionType.Tip.ToString();
                    DisplayImageForCell(cd, tableCell, bundleName, tagValue);
                }

                if (workpaperTable.ViewKeepResponse && cd.CachedKeepRFSettings)
                {
                    if (imageDictionary != null)
                    {
                        imageDictionary[ActionType.KeepCustomization.ToString()] = "KeepCustomization";
                    }
                    string bundleName = "KeepCustomization";
                    DisplayImageForCell(cd, tableCell, bundleName, tagValue);
                }

                if (workpaperTable.ViewResetResponse && cd.CachedResetRFSettings)
                {
                    if (imageDictionary != null)
                    {
                        imageDictionary[ActionType.ResetCustomization.ToString()] = "ResetCustomization";
                    }
                    string bundleName = "ResetCustomization";
                    DisplayImageForCell(cd, tableCell, bundleName, tagValue);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The last paragraph of the cell is used so pictures follow the cell text; a cell without
        /// paragraphs throws, and the exception is traced and rethrown.
        /// </summary>
        private void DisplayImageForCell(CellData cd, XElement tableCell, string imageRelationshipId, string tagValue)
        {
            try
            {
                XElement existing = tableCell.Descendants(Paragraph.p).Last();

                DisplayImageForParagraph(existing, imageRelationshipId, tagValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends a locked picture content control to the paragraph. The control id is new while
        /// the drawing id reuses m_docPrId; failures are traced and ignored, so the cell's other
        /// content is kept.
        /// </summary>
        private void DisplayImageForParagraph(XElement paragraph, string imageRelationshipId, string tagValue)
        {
            try
            {
                XElement element = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                    tagValue,
                    imageRelationshipId, 
                    m_docPrId.ToString(), 
                    "Pic " + m_docPrId.ToString(), 
                    "104762",
                    "104762",
                    "19050",
                    "8908",
                    "0",
                    "0",
                    "9525");


                OpenXMLLibrary.LockContentControl(element);

                paragraph.Add(element);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes a cell's value into its paragraph, with the order of checks deciding the format:
        /// tokens produce picture paragraphs; Chart and Grid tables get one paragraph per line;
        /// text with [[ references but no OPENXML# marker is parsed into references; OPENXML# or
        /// OpenXMLText content is expanded; text with "\n" becomes runs joined by breaks; anything
        /// else is one run. Cells whose references were rendered are recorded in cellInfoList.
        /// Exceptions are traced and swallowed, so the rest of the row still renders.
        /// </summary>
        private void ProcessTableCellContent(WorkpaperTable workpaperTable, Dictionary<string, string> imageDictionary, CellData cd, RowData rowData, XElement tableCell)
        {
            try
            {
                if (tableCell != null)
                {
                    XElement existing = tableCell.Descendants(Paragraph.p).FirstOrDefault();
                    if (cd.CellDataTokens != null && cd.CellDataTokens.Count > 0)
                    {
                        ProcessCellDataTokesForCell(workpaperTable, imageDictionary, cd, tableCell, existing);
                    }
                    else
                    {
                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);
                        if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                        {
                            // The original paragraph only serves as the model for the new ones and
                            // is removed after them.
                            OpenXMLLibrary.AddCarriageReturnParagraphs(existing, cd.Text);
                            existing.Remove();
                        }
                        else if (WordProcessingLibrary.HasWpReferenceInText(cd.Text) && !(cd.Text.StartsWith("OPENXML#")))
                        {

                            // The tokens are stored on the cell data object, so the parsed form
                            // stays with it after this call.
                            cd.CellDataTokens = WordProcessingLibrary.CreateWorkPaperRefrenceRegions(cd.Text);
                            if (cd.CellDataTokens != null)
                            {
                                this.AttachworkpaperReference(cd, tableCell, existing);
                                // The paragraph's parent is the cell's tc, so the stored value
                                // carries the cell markup around the paragraph, and ACTUALTEXT#
                                // keeps the original [[ ]] text.
                                string newValue = "OPENXML#" + existing.Parent.ToString() + "ACTUALTEXT#" + cd.Text;
                                cellInfoList.Add(new CellDataInfo()
                                {
                                    TableID = ((BaseWorkpaperElementData)workpaperTable).ElementId.ToString(),
                                    RowID = rowData.Id,
                                    CellID = cd.Id,
                                    CellValue = newValue
                                }
                                );
                            }
                            else
                                existing.Add(new XElement(Run.r, new XElement(Text.t, cd.Text)));
                        }
                        else if (cd.Text.StartsWith("OPENXML#") || cd.ContentFormatType == ContentFormatTypes.OpenXMLText)
                        {
                            ReplaceParagraphElements(existing, cd.Text);
                            if (WordProcessingLibrary.HasWpReferenceInText(cd.Text))
                            {
                                // Example: "OPENXML#<x/>ACTUALTEXT#See [[WP#a|b]]" is stored as
                                // OPENXML#<the cell's tc>ACTUALTEXT#See [[WP#a|b]]; without an
                                // ACTUALTEXT# part the whole input text follows the marker.
                                string newValue = "OPENXML#" + existing.Parent.ToString();
                                if (cd.Text.Contains("ACTUALTEXT#"))
                                {
                                    int index = cd.Text.IndexOf("ACTUALTEXT#");
                                    index = index + "ACTUALTEXT#".Length;
                                    string actualText = cd.Text.Substring(index, cd.Text.Length - index);
                                    newValue = newValue + "ACTUALTEXT#" + actualText;
                                }
                                else
                                {
                                    newValue = newValue + "ACTUALTEXT#" + cd.Text;
                                }

                                cellInfoList.Add(new CellDataInfo()
                                                {
                                                    TableID = ((BaseWorkpaperElementData)workpaperTable).ElementId.ToString(),
                                                    RowID = rowData.Id,
                                                    CellID = cd.Id,
                                                    CellValue = newValue
                                                }
                                );
                            }
                        }
                        else if (cd.Text.Contains("\n"))
                        {
                            // Example: "a\nb\nc" gives a run "a" with a break, a run "b" with a
                            // break and a run "c"; the last piece has no break after it.
                            string[] stringArray = cd.Text.Split(new char[] { '\n' });
                            {
                                int j = 1;
                                foreach (string temptext in stringArray)
                                {
                                    if (j == stringArray.Count())
                                    {
                                        existing.Add(new XElement(Run.r, new XElement(Text.t, temptext)));
                                    }
                                    else
                                    {
                                        existing.Add(new XElement(Run.r, new XElement(Text.t, temptext), new XElement(CommonTag.w + "br")));
                                    }

                                    j++;
                                }
                            }
                        }
                        else
                        {
                            existing.Add(new XElement(Run.r, new XElement(Text.t, cd.Text)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine("~~~~~ Error Rendering Cell Content ~~~~");
            }
        }

        /// <summary>
        /// Appends the reference elements built from the cell's tokens to the paragraph. Null cell
        /// data or a null cell raises ArgumentException, which is traced and rethrown.
        /// </summary>
        private void AttachworkpaperReference(CellData cellData, XElement tableCell, XElement paragraph)
        {
            try
            {
                if (cellData == null)
                {
                    throw new ArgumentException("CellData");
                }
                if (tableCell == null)
                {
                    throw new ArgumentException("table cell ");
                }

                string linkString = string.Empty;
                string bkName = string.Empty;

                List<XElement> workpaperRefrences = this.CreateWPRefElements(cellData.CellDataTokens);

                foreach (XElement wpRef in workpaperRefrences)
                {
                    paragraph.Add(wpRef);

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns parsed [[ ]] tokens into run-level elements. A reference token's text is split at
        /// "#" into a prefix and the rest: ARM looks up link data by reference tag and title, WP
        /// reads "text|link|workpaper id" and fetches the name from BinderServices when the text is
        /// empty, and EXP asks ClientServices for the expression value and gets no bookmark. ARM
        /// and WP are also recorded through InsertWorkPaperreference. Other tokens with text become
        /// plain runs; tokens with empty text are dropped.
        /// </summary>
        private List<XElement> CreateWPRefElements(CellDataTokenList cellDataTokenList)
        {
            try
            {
                if (cellDataTokenList == null)
                {
                    throw new ArgumentException("CellData");
                }

                string bkName = string.Empty;
                string uniqueId = string.Empty;

                ReferenceLinkType linkType = ReferenceLinkType.None;

                string prifix = string.Empty;
                string postfix = string.Empty;

                string linkText = string.Empty;
                string workpaperId = string.Empty;
                string tagValue = string.Empty;
                List<XElement> newNodesToInsert = new List<XElement>();
                BinderServices binderServices = new BinderServices();
                foreach (CellDataToken cellToken in cellDataTokenList)
                {
                    if (cellToken.CellRegionAction.ActionData is WorkPaperReferenceActionData)
                    {
                        uniqueId = Guid.NewGuid().ToString();

                        string[] param = { "#" };
                        // The token text needs at least one "#"; without one, arrTemp has a single
                        // element, the index below throws, and the exception is traced and
                        // rethrown.
                        string[] arrTemp = cellToken.Text.Split(param, StringSplitOptions.None);
                        prifix = arrTemp[0];
                        postfix = arrTemp[1];
                        // The ARM check trims and upper-cases the prefix before comparing.
                        if (prifix.Trim().ToUpper() == "ARM")
                        {
                            bool armType = false;
                            // With "|ARMType" present, only the part before the first "|" is the
                            // reference tag, and the link's display text becomes the shown text.
                            if (postfix.Contains("ARMType"))
                            {
                                armType = true;
                                string[] separators = { "|" };
                                string[] arrArmTemp = postfix.Split(separators, StringSplitOptions.None);
                                postfix = arrArmTemp[0];
                            }

                            // Example: "ABCARM0-7" has "ARM0" at index 3, so it becomes "ARM #"
                            // plus the text from index 8, giving "ARM #7".
                            if (postfix.LastIndexOf("ARM0") == 3)
                            {
                                postfix = "ARM #" + postfix.Substring(postfix.LastIndexOf("ARM0") + 5);
                            }
                            ArmLinkData armLinkData = null;

                            armLinkData = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetArmLinkDataByReftag(postfix, ProcessingTitleID);

                            if (armLinkData != null)
                            {
                                // Without ARMType the shown text is the raw prefix before "#".
                                tagValue = armType == true ? armLinkData.DisplayText : arrTemp[0];
                                linkText = armLinkData.URL;
                            }
                            else
                            {
                                tagValue = "Not found.";
                                GaldalinTrace.WriteLine("Content Warning! ARM Link not found :" + postfix);
                            }

                        }
                        else if (postfix.Contains("|"))
                        {
                            string[] arrText1 = postfix.Split('|');
                            tagValue = arrText1[0];
                            linkText = arrText1[1];
                            // Example: "Cash|L1|W9" gives shown text "Cash", link "L1" and
                            // workpaper id "W9"; a two-part value leaves the workpaper id empty.
                            workpaperId = arrText1.Length > 2 ? arrText1[2] : string.Empty;

                            if (tagValue != null && tagValue.Trim() == string.Empty)
                            {
                                // GetWorkpaperName can also fill in linkText and workpaperId
                                // through its ref parameters.
                                tagValue = BinderServices.GetWorkpaperName(ProcessingTitleID, ref linkText, ref workpaperId, true);
                                if (tagValue.Trim() == string.Empty)
                                {
                                    tagValue = "Not found.";
                                }
                            }
                        }
                        else
                        {
                            tagValue = postfix;
                        }

                        // The GUID makes each reference bookmark name unique, even for repeated
                        // references to one workpaper.
                        bkName = WordProcessingLibrary.GenerateBookmarkName(uniqueId, "WorkPapaerReference");

                        switch (prifix)
                        {
                            case "ARM":
                                linkType = ReferenceLinkType.ARM;
                                this.InsertWorkPaperreference(linkText, string.Empty, bkName, linkType);
                                break;
                            case "WP":
                                linkType = ReferenceLinkType.WorkPaper;
                                this.InsertWorkPaperreference(linkText, workpaperId, bkName, linkType);

                                break;
                            case "EXP":
                                linkType = ReferenceLinkType.None;
                                tagValue = ClientServices.GetExpressionValue(m_processingBinderID,
                                    m_processingWorkPaperInstanceID, tagValue);
                                break;
                        }

                        // Every reference token goes through CreateWorkPaperRefElement, so each
                        // one uses a bookmark id from the counter.
                        this.CreateWorkPaperRefElement(tagValue, linkType, string.Empty, bkName, ref  newNodesToInsert);

                    }
                    else if (!string.IsNullOrEmpty(cellToken.Text))
                    {
                        newNodesToInsert.Add(new XElement(Run.r, new XElement(Text.t, cellToken.Text)));

                    }
                }

                return newNodesToInsert;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Add Tip if the table contains a non empty TipExpression value.
        /// </summary>
        /// <param name="wpTable">workpapertable</param>
        /// <param name="xlmTable">table element xml</param>
        /// <param name="imageDictionary"></param>
        private void AddTipImageIfAny(WorkpaperTable wpTable, XElement xlmTable, ref Dictionary<string, string> imageDictionary)
        {
            // Replaces the table's tip picture when its template has a tip expression. The last
            // bookmark end is first repositioned by PlaceBookmarkEndCorrectly, an existing control
            // tagged with the table's tip tag is removed (errors in that search are ignored), and
            // a new locked RTip control in its own paragraph goes just before the last bookmark
            // end. Running it again therefore replaces an existing picture rather than adding a
            // second one.
            try
            {
                XElement sdtElement = null;
                bool ccrefound = false;
                // Tipexpression set on table template - insert the tip image - check to make sure not already inserted
                if (!string.IsNullOrEmpty(wpTable.TableTemplate.TipExpression))
                {
                    // WE had one case of the table where the bookmark end tag was misplaced once we opened the bookmark up to allow cut and paste.
                    WordProcessingLibrary.PlaceBookmarkEndCorrectly(xlmTable);

                    XElement bookmarkEnd = xlmTable.Descendants(BookmarkEnd.bookmarkEnd).Last();
                    XElement finalCloseLast_W_T =
                        bookmarkEnd.ElementsBeforeSelf(BookmarkEnd.bookmarkEnd).LastOrDefault();
                    if (bookmarkEnd != null)
                    {
                        try
                        {
                            // Find existing one
                            string tagValue = WordProcessingLibrary.GetTipTagValue(((BaseWorkpaperElementData)wpTable).ElementId);
                            // The filter reads the tag of every content control in the table; a
                            // control without one throws here, and the empty catch below skips the
                            // removal.
                            IEnumerable<XElement> listOfPreviousTipContentControl = xlmTable.Descendants(ContentControl.sdt).Where(p => p.Descendants(ContentControl.tag).FirstOrDefault().Attribute(CommonTag.val).Value == tagValue);
                            if (listOfPreviousTipContentControl != null && listOfPreviousTipContentControl.Count() > 0)
                            {
                                sdtElement = listOfPreviousTipContentControl.FirstOrDefault();
                            }


                            // remove existing one
                            if (sdtElement != null)
                            {
                                sdtElement.Remove();
                            }
                        }
                        catch
                        {
                        }
                        if (!ccrefound)
                        {
                            string bundleName = "RTip";
                            if (imageDictionary != null)
                            {
                                imageDictionary[ActionType.Tip.ToString()] = bundleName;
                            }
                            string tagValue = WordProcessingLibrary.GetTipTagValue(((BaseWorkpaperElementData)wpTable).ElementId);

                            // The drawing id reuses m_docPrId from the last token rendered, while
                            // the content control id is new.
                            sdtElement = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                                tagValue,
                                "RTip", 
                                m_docPrId.ToString(),
                                "Pic " + m_docPrId.ToString(), 
                                "104762",
                                "104762",
                                "19050",
                                "8908",
                                "0",
                                "0",
                                "9525");
                            OpenXMLLibrary.LockContentControl(sdtElement);


                            XElement paraToHold = OpenXMLLibrary.CreateParaElement();
                            paraToHold.Add(sdtElement);

                            bookmarkEnd.AddBeforeSelf(paraToHold);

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
        /// Add a workpaper reference
        /// </summary>
        /// <param name="referenceString">The display text for the reference</param>
        /// <param name="refLinkType">the typoe of reference</param>
        /// <param name="styleRefXML">style of the text before</param>
        /// <param name="generatedBookMark">the bookmarkname of hte reference</param>
        /// <param name="generatedElements">adds to this element list described.</param>
        private void CreateWorkPaperRefElement(string referenceString, ReferenceLinkType refLinkType, string styleRefXML, string generatedBookMark,
                                                    ref List<XElement> generatedElements)
        {
            // Appends, in order: a copy of styleRefXML's first pPr when given, a space element, a
            // bookmark start, the run with the trimmed text, another space element and the
            // bookmark end. Link type None gets no bookmark pair, yet the counter is incremented
            // on every call: with the counter at 14 the pair gets id 15.
            try
            {
                string htmlRef = string.Empty;

                XElement runStyleElementPTemplate = null;
                XElement refTextEle = null;
                XElement refLink = null;
                m_bookmarkIncrementor++;

                if (!string.IsNullOrEmpty(styleRefXML))
                {
                    XElement sampleStyle = new XElement(OpenXMLLibrary.GetFirstParagraphElementForSelectedRange(styleRefXML).Descendants(Paragraph.pPr).FirstOrDefault());
                    generatedElements.Add(sampleStyle);
                }


                // replacing with space
                XElement para1 = OpenXMLLibrary.CreateParagraphTextElement(" ", true);
                generatedElements.Add(para1);

                if (refLinkType != ReferenceLinkType.None)
                {
                    XElement bkStartElement = OpenXMLLibrary.GenerateBookmarkStart(generatedBookMark,
                                                                        m_bookmarkIncrementor);
                    generatedElements.Add(bkStartElement);
                }


                switch (refLinkType)
                {
                    case ReferenceLinkType.WorkPaper:
                        // WorkPaper and ARM runs differ in one flag passed to
                        // GenerateStyleElement; None runs get no run properties.
                        runStyleElementPTemplate = OpenXMLLibrary.GenerateStyleElement("0000FF", true, true, false, false);
                        break;
                    case ReferenceLinkType.ARM:
                        runStyleElementPTemplate = OpenXMLLibrary.GenerateStyleElement("0000FF", true, true, true, false);
                        break;
                    case ReferenceLinkType.None:
                        break;
                }



                refTextEle = new XElement(Run.r);
                if (runStyleElementPTemplate != null)
                {
                    refTextEle.Add(runStyleElementPTemplate);
                }

                // the actual text
                refTextEle.Add(new XElement(Text.t, referenceString.Trim()));
                generatedElements.Add(refTextEle);


                XElement bkEndElement = null;
                if (refLinkType != ReferenceLinkType.None)
                {
                    bkEndElement = OpenXMLLibrary.GenerateBookmarkEnd(m_bookmarkIncrementor);
                }
                // replacing with space
                para1 = OpenXMLLibrary.CreateParagraphTextElement(" ", true);
                generatedElements.Add(para1);

                if (bkEndElement != null)
                {
                    generatedElements.Add(bkEndElement);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// similar to GetActualTextFromSpreadSheetCellFormat; can factor in binders
        /// specific bookmarkstart and end elements
        /// </summary>
        /// <param name="openXMLString"></param>
        /// <returns></returns>
        private string ProcessBookmarksInFormattedText(string openXMLString, XElement parentBookmarkEnd)
        {
            // Gives every bookmark in a formatted fragment a fresh id from the counter, so its ids
            // follow on from those already used in the target. Each start and the first end
            // carrying its old id get the same new id; a start with no end inside the fragment can
            // be paired with parentBookmarkEnd when their ids match. Example: starts 3 and 9 with
            // the counter at 20 become 21 and 22. On any exception null is returned and only a
            // trace line is written.
            try
            {
                XDocument temp = XDocument.Parse(openXMLString);
                List<XElement> bookMarkStarts = temp.Descendants(BookmarkStart.bookmarkStart).ToList();
                XElement bookmarkEnd = null;
                foreach (XElement bkStart in bookMarkStarts)
                {
                    m_bookmarkIncrementor++;
                    bookmarkEnd = temp.Descendants(BookmarkEnd.bookmarkEnd).FirstOrDefault(bk => bk.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value);

                    // If bookmarkEnd was not found in the cell content ; parent para of the content is the bookmarkend , take it and update it
                    if (bookmarkEnd == null)
                    {
                        if (parentBookmarkEnd != null && parentBookmarkEnd.Attribute(ID.id).Value == bkStart.Attribute(ID.id).Value)
                        {
                            bookmarkEnd = parentBookmarkEnd;
                        }
                    }

                    bkStart.Attribute(ID.id).Value = m_bookmarkIncrementor.ToString(); ;
                    if (bookmarkEnd != null)
                    {
                        bookmarkEnd.Attribute(ID.id).Value = m_bookmarkIncrementor.ToString();
                    }
                }
                return temp.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("Some exception processing bookmarks in formatted tex" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the next XML formatted paragraph (-s) and inserts it at "this" paragraph XML node
        /// </summary>
        public void ReplaceParagraphElements(XElement paragraphElement, string openXMLString)
        {
            // Writes text into an existing paragraph. For OPENXML# content the markers are
            // stripped and bookmarks renumbered, then the children of its first paragraph, with
            // references rendered, are appended to paragraphElement and each further paragraph is
            // appended to the parent as a whole paragraph. Text with "\n" becomes runs joined by
            // breaks, and other text one run. Null or empty text changes nothing.
            try
            {
                if (string.IsNullOrEmpty(openXMLString))
                {
                    return;
                }

                object missing = Type.Missing;

                // If the text is to be taken from Open XML - then replace this.Data.OpenXML into the Para
                //OpenXMLString = "OPENXML" %D %L %L (start of actual openxml) <data> (end of the actual openxml) %D %L "ACTUALTEXT" %D %L %L (start of actual text) <data> (end of the actual text)
                if (openXMLString.StartsWith("OPENXML#"))
                {
                    openXMLString = openXMLString.Remove(0, "OPENXML#".Length);
                    if (openXMLString.Contains("ACTUALTEXT#"))
                    {
                        openXMLString = openXMLString.Remove(openXMLString.IndexOf("ACTUALTEXT#"),
                                                                   openXMLString.Length - openXMLString.IndexOf("ACTUALTEXT#"));
                    }
                    openXMLString = ProcessBookmarksInFormattedText(openXMLString, null);
                    XDocument doc = XDocument.Parse(openXMLString);
                    doc.Descendants(Text.t);

                    var docElements = doc.Descendants(Paragraph.p);
                    XElement paraElement = docElements.FirstOrDefault();
                    // Appending keeps whatever paragraphElement already held, so callers remove
                    // its runs first when the old text must go.
                    paragraphElement.Add(CheckAndAddWPReference(paraElement).Elements());

                    // Since the current paragraphElement passed in has been used; the new paragraphs must be inserted after
                    foreach (var para in docElements.Skip(1))
                    {
                        XElement newData = CheckAndAddWPReference(para);
                        // Further paragraphs go to the end of the parent, after every existing
                        // sibling, not directly after paragraphElement.
                        paragraphElement.Parent.Add(newData);
                    }
                    return;
                }
                else if (openXMLString.Contains("\n"))
                {
                    string[] stringArray = openXMLString.Split(new char[] { '\n' });
                    {
                        int j = 1;
                        foreach (string temptext in stringArray)
                        {
                            if (j == stringArray.Count())
                            {
                                paragraphElement.Add(new XElement(Run.r, new XElement(Text.t, temptext)));
                            }
                            else
                            {
                                paragraphElement.Add(new XElement(Run.r, new XElement(Text.t, temptext), new XElement(CommonTag.w + "br")));
                            }

                            j++;
                        }
                    }
                }
                else
                {
                    paragraphElement.Add(new XElement(Run.r, new XElement(Text.t, openXMLString)));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns a copy of the paragraph with [[ ]] references rendered; the input paragraph is
        /// not modified. When none of its texts holds a reference, the copy is returned as it is.
        /// Otherwise all runs of the copy are removed and rebuilt from the texts that hold
        /// references, each parsed into reference elements or, when parsing yields nothing, copied
        /// as its original run.
        /// </summary>
        private XElement CheckAndAddWPReference(XElement paragraph)
        {
            try
            {
                IEnumerable<XElement> texts = paragraph.Descendants(Text.t).Where(pred => WordProcessingLibrary.HasWpReferenceInText(pred.Value));
                XElement newData = new XElement(paragraph);
                if (texts != null && texts.Count() > 0)
                {
                    List<XElement> newNodesToInsert = new List<XElement>();
                    newData.Descendants(Run.r).Remove();

                    foreach (XElement ele in texts)
                    {
                        if (WordProcessingLibrary.HasWpReferenceInText(ele.Value))
                        {
                            CellDataTokenList listOfWorkpaperRefsInSelectedSubString = WordProcessingLibrary.CreateWorkPaperRefrenceRegions(ele.Value);
                            if (listOfWorkpaperRefsInSelectedSubString != null)
                            {
                                newNodesToInsert.AddRange(CreateWPRefElements(listOfWorkpaperRefsInSelectedSubString));
                            }
                            else
                            {
                                newNodesToInsert.Add(ele.Parent);
                            }
                        }
                        else
                        {
                            newNodesToInsert.Add(ele.Parent);
                        }
                    }

                    foreach (XElement pEle in newNodesToInsert)
                        newData.Add(pEle);
                }
                return newData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Renders a cell's tokens. The cell's paragraph is detached first and then used as the
        /// model for one new paragraph per token, appended to the cell. Each token draws a new
        /// drawing id and records its image in the dictionary, with a token lacking action data
        /// mapped to RDrillDown.
        /// </summary>
        private void ProcessCellDataTokesForCell(WorkpaperTable workpaperTable, Dictionary<string, string> imageDictionary, CellData cd, XElement tableCell, XElement paragrpah)
        {
            try
            {
                paragrpah.Remove();
                foreach (CellDataToken cdToken in cd.CellDataTokens)
                {
                    m_docPrId = RandomNumber();
                    string tagValue = cdToken.Id + "," + ActionType.DrillDown.ToString();

                    if (imageDictionary != null)
                    {
                        if (cdToken.CellRegionAction != null && cdToken.CellRegionAction.ActionData != null)
                        {
                            if (cdToken.CellRegionAction.ActionData.GetType() == typeof(DrillDownActionData))
                            {
                                imageDictionary[cdToken.CellRegionAction.ActionId] = "RDrillDown";
                            }
                            else if (cdToken.CellRegionAction.ActionData.GetType() == typeof(TipActionData))
                            {
                                imageDictionary[cdToken.CellRegionAction.ActionId] = "RTip";
                            }
                        }
                        // Means its from a customizaiton paste..has already defaulted to drilldown
                        else
                        {
                            imageDictionary[cdToken.CellRegionAction.ActionId] = "RDrillDown";
                        }

                    }

                    AddPictureContentControlsToCell(workpaperTable, tableCell, paragrpah, cdToken, tagValue);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Appends one token paragraph to the cell: a copy of the model paragraph with a two-space
        /// run, a drill-down picture control and the token text. Chart and Grid tables split the
        /// text on OpenXMLConstants.chaArray into further paragraphs after it; other tables take
        /// the plain text of OPENXML content and turn "\n" into breaks within the one paragraph.
        /// </summary>
        private void AddPictureContentControlsToCell(WorkpaperTable workpaperTable, XElement tableCell, XElement paragrpah, CellDataToken cellToken, string tagValue)
        {
            try
            {
                // Open XML insertion
                XElement element = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                    tagValue,
                    "RDrillDown", 
                    m_docPrId.ToString(),
                    "Pic " + m_docPrId.ToString(), 
                    "104762",
                    "104762",
                    "19050",
                    "8908",
                    "0",
                    "0",
                    "9525");

                if (element != null)
                {
                    XElement newpara = new XElement(paragrpah);
                    newpara.Add(new XElement(CommonTag.w + "r", (new XElement(CommonTag.w + "t", "  "))));
                    newpara.Add(element);
                    tableCell.Add(newpara);
                    XElement lastPara = newpara;

                    TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);
                    if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                    {
                        string[] stringArray = cellToken.Text.Split(OpenXMLConstants.chaArray);
                        for (int j = 0; j < stringArray.Length; j++)
                        {
                            if (j == 0)
                            {
                                newpara.Add(new XElement(Run.r, new XElement(Text.t, stringArray[j])));
                            }
                            else
                            {
                                // The model paragraph had its runs removed in
                                // AddTableCellToTheRow, so each copy starts with only its
                                // paragraph properties.
                                XElement tempPara = new XElement(paragrpah);
                                tempPara.Add(new XElement(Run.r, new XElement(Text.t, stringArray[j])));
                                lastPara.AddAfterSelf(tempPara);
                                lastPara = tempPara;
                            }
                        }
                    }
                    else
                    {
                        string actualText = CommonFunctions.GetActualTextFromOpenXMLFormat(cellToken.Text);

                        if (actualText.Contains("\n"))
                        {
                            string[] stringArray = actualText.Split(new char[] { '\n' });
                            {
                                int j = 1;
                                foreach (string temptext in stringArray)
                                {
                                    if (j == stringArray.Count())
                                    {
                                        newpara.Add(new XElement(Run.r, new XElement(Text.t, temptext)));
                                    }
                                    else
                                    {
                                        newpara.Add(new XElement(Run.r, new XElement(Text.t, temptext), new XElement(CommonTag.w + "br")));
                                    }

                                    j++;
                                }
                            }
                        }
                        else
                        {
                            newpara.Add(new XElement(Run.r, new XElement(Text.t, actualText)));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Prepares the ccCounter-th template cell: its paragraphs are reduced to one copy of the
        /// first paragraph without runs, keeping its properties, and the cell is wrapped in a new
        /// content control tagged with the cell id. Adding the still-attached cell to sdtContent
        /// puts a copy there, ReplaceWith swaps the original out, and tableCell is re-pointed to
        /// the copy inside the control. Returns the content control, or null when the row has no
        /// cells.
        /// </summary>
        private XElement AddTableCellToTheRow(List<XElement> CellsInsideRowList,
            ref XElement mainContentControlsdtElement, int ccCounter, CellData cd, ref XElement tableCell)
        {
            try
            {
                XElement changeTableCell = null;

                if (CellsInsideRowList.Count > 0 && CellsInsideRowList[ccCounter] != null)
                {
                    tableCell = CellsInsideRowList[ccCounter];
                    if (tableCell != null)
                    {
                        // First throws for a cell without a paragraph; the exception is traced and
                        // rethrown.
                        XElement paragrpah = new XElement(tableCell.Descendants(Paragraph.p).First());

                        if (paragrpah != null)
                        {
                            paragrpah.Descendants(Run.r).Remove();
                            tableCell.Descendants(Paragraph.p).Remove();
                            tableCell.Add(paragrpah);
                        }

                        changeTableCell = OpenXMLLibrary.GenerateContentControl(RandomNumber(), cd.Id, true, cd.IsEditable);
                        if (changeTableCell != null)
                        {
                            mainContentControlsdtElement = changeTableCell.Descendants(ContentControl.sdtContent).FirstOrDefault();

                            if (mainContentControlsdtElement != null)
                            {
                                mainContentControlsdtElement.Add(tableCell);
                                tableCell.ReplaceWith(changeTableCell);
                                tableCell = null;
                                tableCell = changeTableCell.Descendants(Table.tc).FirstOrDefault();
                            }

                        }
                    }
                }
                return changeTableCell;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Applies row changes in a fixed order: deleted rows, then added rows, then modified rows,
        /// which are deleted and added again. The bookmark maximum is passed through each pass and
        /// returned.
        /// </summary>
        private int ProcessTableRefresh(WorkpaperTable table, int maxBookmarkID, XElement tableElement, XElement stylesPckgPart, XElement numberingPckgPart, Dictionary<string, string> imageDictionary)
        {
            try
            {
                // Deleted Rows
                IEnumerable<RowContainer> rows = table.Rows.Where(row => row.State == State.Deleted);
                maxBookmarkID = ProcessRows(table, maxBookmarkID, tableElement, stylesPckgPart, numberingPckgPart, imageDictionary, rows);

                // Added Rows
                IEnumerable<RowContainer> rowsAdded = table.Rows.Where(row => row.State == State.Added);
                maxBookmarkID = this.ProcessRows(table, maxBookmarkID, tableElement, stylesPckgPart, numberingPckgPart, imageDictionary, rowsAdded);

                // Updated Rows
                IEnumerable<RowContainer> modifiedRows = table.Rows.Where(row => row.State == State.Modified);
                maxBookmarkID = ProcessRows(table, maxBookmarkID, tableElement, stylesPckgPart, numberingPckgPart, imageDictionary, modifiedRows);
                return maxBookmarkID;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Rows whose first RowData is a column header use bookmark "HeaderRow" names. Other rows
        /// use "&lt;ItemIndexNumber&gt;_&lt;rowId&gt;" with "DataRow". Exceptions are traced and the
        /// highest bookmark id reached is returned.
        /// </summary>
        private int ProcessRows(WorkpaperTable table, int maxBookmarkID, XElement tableElement, XElement stylesPckgPart, XElement numberingPckgPart, Dictionary<string, string> imageDictionary, IEnumerable<RowContainer> rows)
        {
            // For each row the bookmark name is built, the row templates reloaded and the change
            // made by state; other states do nothing. While a refresh is marked in progress, the
            // pre-refresh state records what happened, and LastInsertedRow is set only for the
            // first row added to the table recorded as LastSelectedTableID, compared trimmed and
            // case-insensitively.
            try
            {
                foreach (RowContainer row in rows)
                {
                    int rowEnumNumber = table.TableTemplate.ItemIndexNumber;
                    string rowName = row.Id;
                    // RowDataList needs at least one entry; an empty list throws and the catch
                    // ends the pass.
                    if (row.RowDataList[0].RowType == TemplateRowType.COLUMN_HEADER)//spl handling of column headers
                    {
                        rowName = WordProcessingLibrary.GenerateBookmarkName(rowName, "HeaderRow");
                    }
                    else
                    {
                        rowName = rowEnumNumber.ToString() + "_" + rowName;
                        rowName = WordProcessingLibrary.GenerateBookmarkName(rowName, "DataRow");
                    }
                    string customErrorMessage = string.Empty;

                    Dictionary<string, string> rowOpenXMLTable = WordProcessingLibrary.FillOpenXmlRowsByRowtemplateIds(table.TableTemplate, ref customErrorMessage);

                    switch (row.State)
                    {
                        case State.Added:
                            this.AddRowDataToExistingTable(table, row, rowName, tableElement,
                                 ref maxBookmarkID, stylesPckgPart, numberingPckgPart,
                                 imageDictionary,
                                 rowOpenXMLTable);

                            if (this.WorkPaperPreRefreshState != null && this.WorkPaperPreRefreshState.IsRefreshing)
                            {
                                this.WorkPaperPreRefreshState.IsRowInserted = true;
                                if (((BaseWorkpaperElementData)table).ElementId.ToString().Trim().ToUpper() == this.WorkPaperPreRefreshState.LastSelectedTableID.Trim().ToUpper() && string.IsNullOrEmpty(this.WorkPaperPreRefreshState.LastInsertedRow))
                                {
                                    this.WorkPaperPreRefreshState.LastInsertedRow = rowName;
                                }
                            }

                            break;
                        case State.Deleted:
                            this.DeleteRowFromTable(rowName, tableElement);

                            if (this.WorkPaperPreRefreshState != null && this.WorkPaperPreRefreshState.IsRefreshing)
                            {
                                this.WorkPaperPreRefreshState.IsRowDeleted = true;
                            }

                            break;
                        case State.Modified:
                            // A modified row is removed and rendered again under the same bookmark
                            // name.
                            this.DeleteRowFromTable(rowName, tableElement);
                            this.AddRowDataToExistingTable(table, row, rowName, tableElement,
                                ref maxBookmarkID, stylesPckgPart, numberingPckgPart,
                                 imageDictionary,
                                rowOpenXMLTable);

                            if (this.WorkPaperPreRefreshState != null && this.WorkPaperPreRefreshState.IsRefreshing)
                            {
                                this.WorkPaperPreRefreshState.IsRowUpdated = true;
                                this.WorkPaperPreRefreshState.LastUpdatedRowID = rowName;
                            }
                            break;
                    }
                }
                return maxBookmarkID;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // An exception ends the pass for the remaining rows, and the larger of the passed
                // maximum and the counter is returned so ids already used are not handed out
                // again.
                return Math.Max(maxBookmarkID, m_bookmarkIncrementor);
            }
        }

        /// <summary>
        /// Places a tip picture for a picture element in an open document: a run with a locked RTip
        /// control goes right after bkStart, followed by a bookmark end with id maxBookmarkCount.
        /// Only the first cell data token is used, and its action id is mapped to RTip so the
        /// relationship is added to the package's rels part. Exceptions are traced only.
        /// </summary>
        private void ProcessCellDataTokensInWhileDocumentIsOpen(WorkpaperPicture picture, int maxBookmarkCount, XDocument rowTotalDocument, XElement bkStart)
        {
            try
            {
                if (picture.Data.CellDataTokens != null && picture.Data.CellDataTokens.Count > 0)
                {
                    CellDataToken cdToken = picture.Data.CellDataTokens[0];
                    if (cdToken != null)
                    {
                        string tagValue = picture.ElementId.ToString() + "," + ActionType.Tip.ToString();



                        int docPrId = RandomNumber();
                        XElement sdtElement = OpenXMLLibrary.GeneratePictureContentControl(RandomNumber(), 
                            tagValue,
                            "RTip", 
                            docPrId.ToString(),
                            "Pic " + docPrId.ToString(), 
                            "171429",
                            "171429",
                            "0",
                            "0",
                            "0",
                            "0",
                            "9525");
                        OpenXMLLibrary.LockContentControl(sdtElement);
                        XElement paraToHold = new XElement(Run.r);
                        paraToHold.Add(sdtElement);
                        bkStart.AddAfterSelf(paraToHold);

                        XElement bookmarkEnd = OpenXMLLibrary.GenerateBookmarkEnd(maxBookmarkCount);
                        paraToHold.AddAfterSelf(bookmarkEnd);

                        Dictionary<string, string> imageInfo = new Dictionary<string, string>();
                        imageInfo[cdToken.CellRegionAction.ActionId] = "RTip";

                        XElement packageStyleDocPart = rowTotalDocument.Descendants(OXNameSpaces.pckg + "part").Where(bkE => bkE.Attribute(OXNameSpaces.pckg + "name").Value == "/word/_rels/document.xml.rels").FirstOrDefault();

                        WordProcessingLibrary.ProcessPackageRelationshipsForImages(imageInfo, rowTotalDocument, packageStyleDocPart);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Renders every RowContainer of the table, in order, into the table element, passing the
        /// template's ItemIndexNumber (0 without a template) for data row bookmark names.
        /// returnValue is passed along so bookmark ids keep rising.
        /// </summary>
        private void RenderPrototypeDataRowTotable(WorkpaperTable workpaperTable,
            ref int returnValue, XElement styleDoc, XElement numDoc, XElement table,
            ref bool IsTableRestartedNumbering, Dictionary<string, string> imageDictionary)
        {
            try
            {
                if (workpaperTable != null && workpaperTable.Rows != null && workpaperTable.Rows.Count > 0)
                {
                    int rowEnumNumber = 0;
                    if (workpaperTable.TableTemplate != null)
                        rowEnumNumber = workpaperTable.TableTemplate.ItemIndexNumber;

                    foreach (RowContainer node in workpaperTable.Rows)
                    {
                        this.AddRowDataToTableWhileRendering(workpaperTable, ref returnValue, styleDoc, numDoc,
                                table, ref IsTableRestartedNumbering,
                                rowEnumNumber, node, imageDictionary);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        ///  Row Render Refresh or rendering entire work paper
        /// </summary>
        /// <param name="workpaperTable"></param>
        /// <param name="returnValue"></param>
        /// <param name="styleDoc"></param>
        /// <param name="numDoc"></param>
        /// <param name="table"></param>
        /// <param name="IsTableRestartedNumbering"></param>
        /// <param name="enumIndex"></param>
        /// <param name="node"></param>
        /// <param name="imageDictionary"></param>
        private void AddRowDataToTableWhileRendering(WorkpaperTable workpaperTable, ref int returnValue,
            XElement styleDoc, XElement numDoc, XElement table,
            ref bool IsTableRestartedNumbering, int enumIndex, RowContainer node, Dictionary<string, string> imageDictionary)
        {
            // Adds one container's rows to a table being built. Only the first RowData gets a
            // bookmark: the HeaderRow name for column headers, otherwise "<enumIndex>_<container
            // id>" as a DataRow name, for example "3_R9". In an empty table the start uses the
            // current counter and stays open; otherwise AddBKStartAndBKEndWhileRendringTable opens
            // the new range and closes the previous one at the same spot. Later RowData rows get
            // no bookmark and fall inside the container's range. Rows with cell data are filled,
            // numbered and, for Chart and Grid data rows, bolded.
            try
            {
                int rowIndex = 0;
                if (node != null && node.RowDataList != null && node.RowDataList.Count > 0)
                {
                    foreach (RowData rd in node.RowDataList)
                    {
                        rowIndex++;
                        XElement rowElement = null;

                        if (rowIndex <= 1)
                        {
                            string rowID = node.Id;
                            if (rd.RowType == TemplateRowType.COLUMN_HEADER)//spl handling of column headers
                            {
                                rowID = WordProcessingLibrary.GenerateBookmarkName(rowID, "HeaderRow");
                            }
                            else
                            {

                                rowID = enumIndex.ToString() + "_" + rowID;
                                rowID = WordProcessingLibrary.GenerateBookmarkName(rowID, "DataRow");
                            }

                            // Find this row template character block for this row and attach the bookmark start and bookmark end around the row 
                            if (m_RowOpenXMLTable != null && m_RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                            {
                                rowElement = XElement.Parse(m_RowOpenXMLTable[rd.RowTemplateID]);

                                // The table has no row yet, so there is no earlier range to close;
                                // the id is remembered for the end that closes the table.
                                if (table.Descendants(Table.tr).Count() == 0)
                                {
                                    rowElement.AddFirst(OpenXMLLibrary.GenerateBookmarkStart(rowID, m_bookmarkIncrementor));
                                    m_LastRowBookmarkId = m_bookmarkIncrementor;
                                }
                                else
                                {
                                    rowElement = AddBKStartAndBKEndWhileRendringTable(rowID, ref returnValue, rowElement);
                                }
                            }
                        }

                        else if (m_RowOpenXMLTable != null && m_RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                        {
                            rowElement = XElement.Parse(m_RowOpenXMLTable[rd.RowTemplateID]);

                        }


                        if (rowElement != null && rd.CellDataList != null && rd.CellDataList.Count > 0)
                        {
                            rowElement.Descendants(Table.tcBorders).Remove();
                            if (rd.RowType == TemplateRowType.COLUMN_HEADER)
                            {
                                AddCellDataToHeaderRow(rowElement, rd.CellDataList, rd,
                                    workpaperTable);
                            }
                            else
                            {
                                rowElement = AddCellDataToRow(rowElement, rd.CellDataList, rd,
                                    workpaperTable, imageDictionary);

                            }
                            // Numbering is worked out against the rows already in the table, so
                            // each row's result depends on the rows added before it.
                            WordProcessingLibrary.ProcessNumberingWhileRenderingTable(rowElement, table, rd,
                                styleDoc, numDoc,
                                ref IsTableRestartedNumbering);
                            TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);
                            if (tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid)
                            {
                                if (rd.RowType != TemplateRowType.COLUMN_HEADER)
                                {
                                    OpenXMLLibrary.BoldFirstParagraphContent(rowElement);
                                }
                            }
                        }


                        // A row whose template is missing is skipped, and for the first RowData
                        // that also means the container gets no bookmark.
                        if (rowElement != null)
                        {
                            table.Add(rowElement);
                        }
                    }
                }

                rowIndex = 1;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a header row from the template's first row. The table bookmark, copied from
        /// start, and a HeaderRow bookmark named from start's name with "TD_" removed go first; a
        /// start named "TD_42" gives a HeaderRow name built from "42". Each column, matched to a
        /// cell by position, either wraps that cell in a content control tagged with the column id
        /// or removes it when hidden. The row must have at least as many cells as the table has
        /// columns.
        /// </summary>
        private void RenderHeaderRowToTable(XElement start, WorkpaperTable workpaperTable,
            XDocument tableOpenXML, XElement table)
        {
            try
            {
                XElement rowElement = null;
                rowElement = new XElement(tableOpenXML.Descendants(Table.tr).FirstOrDefault());
                rowElement.Descendants(Table.tcBorders).Remove();
                XElement table2bkStart = null;
                XElement hrbkStart = null;

                bool ccrefound = false;

                table2bkStart = OpenXMLLibrary.GenerateBookmarkStart(start.Attribute(Name.name).Value,
                                            int.Parse(start.Attribute(ID.id).Value));
                string headerRowid = string.Empty;

                hrbkStart =
                   OpenXMLLibrary.GenerateBookmarkStart(
                   WordProcessingLibrary.GenerateBookmarkName(start.Attribute(Name.name).Value.Replace("TD_", ""), "HeaderRow"), m_bookmarkIncrementor);

                // The cells are listed before any change, so wrapping or removing one does not
                // shift the positions of the rest.
                List<XElement> newCells = new List<XElement>(rowElement.Descendants(CommonTag.w + "tc").InDocumentOrder());
                int index = 0;
                XElement newCell = null;

                // Always add Headers for all elements, but hide columns when attached to empty columns and don't show content controls which are locked down as uneditable 

                foreach (ColumnData columnData in workpaperTable.Columns)
                {
                    // Modifying the current row - without Body; hence cannot use ReplaceText
                    newCell = newCells[index];

                    if (!columnData.HideColumn)
                    {
                        XElement contentControl = OpenXMLLibrary.GenerateContentControl(RandomNumber(),
                            columnData.ID,
                            true, false);

                        XElement contentControlSdtContent = contentControl.Descendants(ContentControl.sdtContent).FirstOrDefault();
                        if (contentControlSdtContent != null)
                        {
                            contentControlSdtContent.Add(newCell);
                            newCell.ReplaceWith(contentControl);
                        }
                    }

                    // not showing the header cell - remove it
                    else
                    {
                        newCell.Remove();
                    }

                    index++;
                }

                rowElement.AddFirst(table2bkStart);
                table2bkStart.AddAfterSelf(hrbkStart);

                if (rowElement != null)
                {
                    table.Add(rowElement);

                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens a new row bookmark range and closes the previous one at the same spot. The counter
        /// is incremented, the row gets a start with that id as its first child and, right after
        /// it, the end of the previous row's range, and the new id becomes both returnValue and the
        /// open range. Example: with open range 41 and counter 41, the row begins with start 42
        /// then end 41, and 42 stays open. An empty name or null row returns null without changing
        /// anything.
        /// </summary>
        private XElement AddBKStartAndBKEndWhileRendringTable(string name, ref int returnValue, XElement thisRow)
        {
            try
            {
                if (!string.IsNullOrEmpty(name) && thisRow != null)
                {
                    m_bookmarkIncrementor++;
                    int tempbkstartCount = m_bookmarkIncrementor;
                    XElement addbkStart = new XElement(BookmarkStart.bookmarkStart,
                                                new XAttribute(Name.name, name),
                                                new XAttribute(ID.id, tempbkstartCount.ToString())
                                                );
                    returnValue = tempbkstartCount;

                    thisRow.AddFirst(addbkStart);
                    
                    XElement lastbkEnd = new XElement(BookmarkEnd.bookmarkEnd,
                                                   new XAttribute(ID.id, m_LastRowBookmarkId.ToString())
                                                   );

                    addbkStart.AddAfterSelf(lastbkEnd);
                    m_LastRowBookmarkId = returnValue;

                    return thisRow;
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts a container before the table's current first row. The first RowData gets a named
        /// bookmark start with the next counter id; when the old first row holds the TD_ table
        /// bookmark start, that start moves to the very front of the new row and an end with the
        /// new id is placed at the start of the old first row, so the new row's range ends where
        /// the old first row begins. Example: maxbkStartCount 30 gives id 31, and 31 is handed
        /// back. Further RowData rows follow in order. The numbering flag is returned because it is
        /// a value parameter here.
        /// </summary>
        private bool AddRowAtFirstIndex(WorkpaperTable table,
           RowContainer row, XElement tblElement,
           XElement styleDocPart, XElement numberingDocPart,
           Dictionary<string, string> imageDictionary,
           Dictionary<string, string> RowOpenXMLTable,
           bool IsTableRestartedNumbering, ref int maxbkStartCount, string rowId)
        {
            try
            {
                m_bookmarkIncrementor = maxbkStartCount;
                XElement preTableElement = tblElement.Descendants(Table.tr).FirstOrDefault();
                m_bookmarkIncrementor++;
                string name = string.Empty;
                XElement outputRowXmlParsing = null;
                if (preTableElement != null)
                {
                    int rowEnumNumber = table.TableTemplate.ItemIndexNumber;
                    int rowIndex = 0;
                    foreach (RowData rd in row.RowDataList)
                    {
                        // for the first node , we have to render it separately.

                        rowIndex++;
                        if (rowIndex <= 1)
                        {
                            if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                            {
                                if (rd.RowType == TemplateRowType.COLUMN_HEADER)
                                {
                                    name = WordProcessingLibrary.GenerateBookmarkName(row.Id, "HeaderRow");
                                }
                                else
                                {
                                    name = rowEnumNumber.ToString() + "_" + row.Id;
                                    name = WordProcessingLibrary.GenerateBookmarkName(name, "DataRow");
                                }

                                outputRowXmlParsing = XElement.Parse(RowOpenXMLTable[rd.RowTemplateID]);
                                outputRowXmlParsing.AddFirst(OpenXMLLibrary.GenerateBookmarkStart(name, m_bookmarkIncrementor));
                                XElement old = preTableElement.Descendants(BookmarkStart.bookmarkStart).Where(bks => bks.Attribute(Name.name).Value.StartsWith("TD_")).FirstOrDefault();
                                if (old != null)
                                {
                                    old.Remove();
                                    // old was detached just above, so the element itself moves
                                    // rather than a copy, and AddFirst puts it ahead of the row's
                                    // own start so the table bookmark opens first.
                                    outputRowXmlParsing.AddFirst(old);
                                    preTableElement.AddFirst(OpenXMLLibrary.GenerateBookmarkEnd(m_bookmarkIncrementor));
                                }

                                if (rd.RowType == TemplateRowType.COLUMN_HEADER)
                                {
                                    this.AddCellDataToHeaderRow(outputRowXmlParsing, rd.CellDataList, rd, table);
                                }
                                else
                                {
                                    outputRowXmlParsing = AddCellDataToRow(outputRowXmlParsing, rd.CellDataList, rd, table, imageDictionary);
                                }
                                WordProcessingLibrary.ProcessNumberingOnRefresh(outputRowXmlParsing, tblElement, rd, styleDocPart, numberingDocPart, ref IsTableRestartedNumbering);

                                preTableElement.AddBeforeSelf(outputRowXmlParsing);
                                TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(table.TableTemplate);
                                if ((tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid) && rd.RowType != TemplateRowType.COLUMN_HEADER)
                                {
                                    OpenXMLLibrary.BoldFirstParagraphContent(outputRowXmlParsing);
                                }
                            }
                        }

                        else if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rd.RowTemplateID))
                        {
                            var temp = XElement.Parse(RowOpenXMLTable[rd.RowTemplateID]);
                            temp.Descendants(Table.tcBorders).Remove();
                            temp = AddCellDataToRow(temp, rd.CellDataList, rd, table, imageDictionary);
                            WordProcessingLibrary.ProcessNumberingOnRefresh(temp, tblElement, rd, styleDocPart, numberingDocPart, ref IsTableRestartedNumbering);
                            outputRowXmlParsing.AddAfterSelf(temp);
                            // The next RowData row goes after this one, so the rows keep their order.
                            outputRowXmlParsing = temp;
                            TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(table.TableTemplate);
                            if ((tableType == TemplateTableType.Chart || tableType == TemplateTableType.Grid) && rd.RowType != TemplateRowType.COLUMN_HEADER)
                            {
                                OpenXMLLibrary.BoldFirstParagraphContent(temp);
                            }
                        }
                    }
                }
                maxbkStartCount = m_bookmarkIncrementor;
                return IsTableRestartedNumbering;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        
        #endregion



    }


    /// <summary>
    /// Tells ModifyWordXML whether to render the paragraph through InsertParagraph or remove it
    /// through DeleteParagraph.
    /// </summary>
    public enum ModifyWordMLCommands
    {
        Insertion,
        Deletion

    }

}

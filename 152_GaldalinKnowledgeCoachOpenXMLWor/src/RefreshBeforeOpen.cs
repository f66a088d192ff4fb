/*
 * Opens a WordprocessingML package for editing and applies binder data to it, either as a full
 * refresh of every element or as targeted edits to paragraphs, tables, rows, columns, cells and
 * tip pictures. The three-argument constructor opens the file, loads the main document, style and
 * numbering parts into XDocuments, and creates the WordWorkpaperProcessor that most edits delegate
 * to. Each edit finds its target through a bookmark name built from the element id with
 * GenerateBookmarkName and a kind string such as "Table", "Paragraph", "TIP", "HeaderRow" or
 * "DataRow", then changes the in-memory XDocuments. Edits reach the file only when SaveWorkpaper
 * writes the three parts back, and Dispose then closes the package. The running highest bookmark
 * id, seeded from the body and footers at open time, is passed by ref to the processor's insert
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.CommonLibrary.Tracing;
using System.Collections;
using DocumentFormat.OpenXml.Packaging;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using DocumentFormat.OpenXml;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// This class supports the refresh of OpenXML document before opening.
    /// All the refresh methods will refresh the relevant elements in OpenXML document from binder.
    /// </summary>
    public class RefreshBeforeOpen : IRefreshableWorkpaper, IDisposable
    {
        /// <summary>
        /// Creates an instance with no package opened, so m_doc, the three XDocuments and
        /// m_WorkpaperHelper stay null. With this constructor SaveWorkpaper writes nothing and
        /// Dispose closes nothing. Calls that reach m_WorkpaperHelper, such as
        /// BeginRefreshTransaction, need the three-argument constructor.
        /// </summary>
        public RefreshBeforeOpen()
        {

        }

        #region Private members

        // Local variables for handling Openxml
        private int docPrId;

        /// <summary>
        /// Processor created at the end of InitWorkpaper with the last content control id, binder
        /// id, instance id and title id. It does the row, table and paragraph building, runs the
        /// rendering transaction, and supplies LastContentControlId when saving.
        /// </summary>
        private WordWorkpaperProcessor m_WorkpaperHelper;

        /// <summary>
        /// Package opened for editing by InitWorkpaper and closed by Dispose. It is also used
        /// directly to check for and add the image parts that picture content controls refer to.
        /// </summary>
        DocumentFormat.OpenXml.Packaging.WordprocessingDocument m_doc = null;
        /// <summary>
        /// In-memory copy of the main document part, loaded once at open time. Every bookmark
        /// lookup and edit in this class works on this copy, and SaveWorkpaper writes it back.
        /// </summary>
        XDocument m_xDocument = null;
        /// <summary>
        /// Style part loaded at open time. Its Root is passed to row building and numbering, and
        /// SaveWorkpaper saves it back.
        /// </summary>
        XDocument m_styleDoc = null;
        /// <summary>
        /// Numbering part loaded at open time. It is passed to table and row building so that list
        /// numbering can be adjusted, and SaveWorkpaper saves it back.
        /// </summary>
        XDocument m_numDoc = null;

        // This variable stores the max bookmark count
        private int m_maxBookmarkCount;

        #region Render Template Row

        /// <summary>
        /// Row template OpenXML strings keyed by row template id. The map is replaced on each
        /// RefreshInsertedRow call and then read when rows are parsed from their templates.
        /// </summary>
        private Dictionary<string, string> RowOpenXMLTable;

        #endregion

        /// <summary>
        /// Backing value for TitleId. It starts empty, so InitWorkpaper hands an empty title id to
        /// the processor unless something has set TitleId before then.
        /// </summary>
        private string m_TitleID = string.Empty;

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the path and ids first and then opens the package. InitWorkpaper reads FilePath,
        /// BinderId and WorkpaperInstanceId, so this order matters. A failure during opening is
        /// traced and rethrown, so no half-initialised instance is returned.
        /// </summary>
        public RefreshBeforeOpen(string fileSavePath, string binderId, string workPaperInstanceID)
        {
            // Times the whole construction and labels the timing with the file path.
            using (new FunctionTimer(fileSavePath))
            {
                try
                {
                    this.FilePath = fileSavePath;
                    this.WorkpaperInstanceId = workPaperInstanceID;
                    this.BinderId = binderId;
                    // Opens the file and loads its parts. After a successful return, m_doc, the
                    // three XDocuments and m_WorkpaperHelper are all set.
                    InitWorkpaper();
                }
                catch (System.Exception ex)
                {
                    // The exception is traced and then rethrown unchanged, so the caller still
                    // sees the original failure.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }

        #region Properties

        /// <summary>
        /// Passed to the WordWorkpaperProcessor when it is created, so setting this after
        /// construction does not change the value the processor already holds.
        /// </summary>
        public string WorkpaperInstanceId
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to the WordWorkpaperProcessor when it is created, so setting it later has no
        /// effect on that processor.
        /// </summary>
        public string BinderId
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other ids, a new value is also pushed into the existing processor. A title id
        /// set after construction therefore still reaches the row and table building code.
        /// </summary>
        public string TitleId
        {
            get
            {
                return m_TitleID;
            }
            set
            {
                m_TitleID = value;
                // Before InitWorkpaper has run, and with the parameterless constructor, there is
                // no processor yet. The value is then only kept in m_TitleID, and InitWorkpaper
                // passes it on when it creates the processor.
                if (m_WorkpaperHelper != null)
                {
                    m_WorkpaperHelper.ProcessingTitleID = m_TitleID;
                }
            }
        }

        public string WorkpaperFullName
        {
            get;
            set;
        }

        /// <summary>
        /// Plain storage for code that receives this instance through the IRefreshableWorkpaper
        /// calls that pass this.
        /// </summary>
        public WorkpaperDataStore WorkpaperDefinitionWithData
        {
            get;
            set;
        }

        public TableRFSettingsViewStateList TableRFSettingViewStateList
        {
            get;
            set;
        }

        /// <summary>
        /// Path of the package opened by InitWorkpaper. The row and cell methods also treat an
        /// empty path as a reason to do nothing.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// This method refreshes all the elements of the workpaper with the binder data.
        /// </summary>
        public void RefreshWorkPaper()
        {
            try
            {
                // The transaction has to be open before any element is refreshed. A failed element
                // is traced and skipped by RefreshElements. If loading the data throws,
                // EndRefreshTransaction is skipped and the exception is passed on to the caller.
                BeginRefreshTransaction();
                // The data is gathered by passing this instance, so the properties set on it at
                // that point can shape what is loaded.
                BinderWorkpaperDataStore dataStore = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                // The element list is cast with as. If it is not a WorkpaperElementList, null is
                // passed, and RefreshElements traces the resulting exception and returns without
                // refreshing anything; EndRefreshTransaction still runs afterwards.
                RefreshElements(((WorkpaperDataStore)dataStore).WorkpaperElementList as WorkpaperElementList);
                // Closes the transaction opened above. This is reached only when loading the data
                // did not throw.
                EndRefreshTransaction();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method saves the main document, style and numbering parts of the workpaper.
        /// </summary>
        public void SaveWorkpaper()
        {
            // Times the save without a label, unlike the constructor, which is labelled with the
            // path.
            using (new FunctionTimer())
            {
                try
                {
                    // Saving needs the package and all three loaded parts. If any of them is null,
                    // for example after the parameterless constructor, the method returns without
                    // writing anything.
                    if (m_doc != null && m_xDocument != null && m_styleDoc != null && m_numDoc != null)
                    {
                        //Remove unwanted attributes
                        m_xDocument.Descendants(BookmarkStart.bookmarkStart).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                        // The displacedByCustomXml attribute is removed from every bookmark start
                        // and end in the main document before it is written. RefreshDeletedRow and
                        // RefreshInsertedRow strip the same attribute inside a single table.
                        m_xDocument.Descendants(BookmarkEnd.bookmarkEnd).Attributes(CommonTag.w + "displacedByCustomXml").Remove();

                        //Store the last content control id
                        OpenXMLLibrary.SetCustomProperty(m_doc, CustomDocProperties.LastContentControlId, m_WorkpaperHelper.LastContentControlId, PropertyTypes.Int32);

                        // The custom property holding the processor's last content control id is
                        // set before the parts are written. InitWorkpaper reads that property on
                        // the next open, so content control ids continue from where this session
                        // stopped.
                        OpenXMLLibrary.SaveXDocument(m_doc.MainDocumentPart, m_xDocument);
                        // The style and numbering parts are saved after the main part, from the
                        // same XDocuments that the row and table insertions changed.
                        OpenXMLLibrary.SaveXDocument(m_doc.MainDocumentPart.StyleDefinitionsPart, m_styleDoc);
                        OpenXMLLibrary.SaveXDocument(m_doc.MainDocumentPart.NumberingDefinitionsPart, m_numDoc);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor. It cleans shapes for one Office version, opens the
        /// package, finds the highest bookmark id, ensures the required images exist, loads the
        /// style and numbering parts, and creates the processor from the stored content control id.
        /// </summary>
        private void InitWorkpaper()
        {
            using (new FunctionTimer())
            {
                try
                {
                    //For office 2016 delete the unwanted shapes before opening the document.
                    if (CommonFunctions.GetOfficeVersion().IsStringEqual("16.0"))
                    {
                        // Shape cleanup has its own catch. A failure there is traced, and opening
                        // the document continues without the cleanup.
                        try
                        {
                            // Works on the file at FilePath before it is opened below, so the
                            // package is not yet held open by this class.
                            WordProcessingLibrary.DeleteUnwantedShapes(FilePath);
                        }
                        catch (Exception ex)
                        {
                            // The path is logged before the exception so the trace shows which
                            // file failed.
                            GaldalinTrace.WriteLine("Unable to delete unwanted shapes : " + FilePath);
                            GaldalinTrace.WriteException(ex);
                        }
                    }

                    // The label includes the path, so slow opens can be tied to a specific file in
                    // the trace.
                    using (new ScopeTimer("WordprocessingDocument.Open(" + FilePath + ")"))
                    {
                        // Opened with the editable flag set, so the parts loaded below can be
                        // saved back to the same file.
                        m_doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(FilePath, true);
                    }
                    // Open either returns a document or throws. The throw is handled by the outer
                    // catch, so this test only guards against a null return.
                    if (m_doc != null)
                    {
                        //Load flat Xdocument
                        m_xDocument = OpenXMLLibrary.LoadXDocument(m_doc.MainDocumentPart);

                        //Fetch max bookmark count
                        List<XElement> BookmarkStartElements = m_xDocument.Root.Element(CommonTag.Body).Descendants(BookmarkStart.bookmarkStart).InDocumentOrder().ToList();

                        // Bookmark starts from every footer part are added to the body's list, so
                        // the highest id covers the body and the footers. Each footer is loaded
                        // into its own XDocument, which is used only for this scan.
                        foreach (FooterPart footerPart in m_doc.MainDocumentPart.FooterParts.ToList())
                        {
                            var footerPartDoc = OpenXMLLibrary.LoadXDocument(footerPart);
                            foreach (var bookmarkStart in footerPartDoc.Descendants(BookmarkStart.bookmarkStart).ToList())
                            {
                                // Keeps the list usable before footer bookmark starts are added to
                                // it.
                                if (BookmarkStartElements == null)
                                {
                                    BookmarkStartElements = new List<XElement>();
                                }

                                // Only the footer element itself is referenced here; the footer
                                // XDocument is never saved by this class.
                                BookmarkStartElements.Add(bookmarkStart);
                            }
                        }

                        // With no bookmark starts in the body or footers, m_maxBookmarkCount stays
                        // 0.
                        if (BookmarkStartElements.Count > 0)
                        {
                            // Takes the largest id as an integer; for example, ids 0, 5 and 12
                            // give 12. A bookmark start that lacks the id attribute, or has a
                            // non-integer value, makes the cast throw, which fails the constructor
                            // through the outer catch.
                            m_maxBookmarkCount = BookmarkStartElements.Max(f => (int)f.Attribute(ID.id));
                        }
                        // Ensures the image parts the document needs are present before any
                        // element is refreshed.
                        WordProcessingLibrary.CheckAndAddRequiredImages(m_doc);

                        //Load Style Document
                        m_styleDoc = OpenXMLLibrary.LoadXDocument(m_doc.MainDocumentPart.StyleDefinitionsPart);

                        //Load Number Document
                        m_numDoc = OpenXMLLibrary.LoadXDocument(m_doc.MainDocumentPart.NumberingDefinitionsPart);

                        //Get the content control ID's already created in the word document template
                        int lastContentControlId = Convert.ToInt32(OpenXMLLibrary.GetCustomDocumentProperty(CustomDocProperties.LastContentControlId, PropertyTypes.Int32, m_doc));

                        //Initialize word processor for this document.
                        m_WorkpaperHelper = new WordWorkpaperProcessor(lastContentControlId, BinderId, this.WorkpaperInstanceId, TitleId);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure here, apart from the shape cleanup, is traced and rethrown to
                    // the constructor, which traces and rethrows it again.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// This method accepts workpaperElementList and refreshes all the elements in it.
        /// </summary>
        public void RefreshElements(WorkpaperElementList listToRefresh)
        {
            // Elements are refreshed by kind, first pictures, then tables, then paragraphs, rather
            // than in list order. Each kind is picked out with OfType, so entries of other types
            // in the list are ignored.
            try
            {
                // Each element has its own catch. A failure is traced and the next element is
                // still refreshed, so the workpaper is refreshed as far as it can be and can
                // still be saved and opened.
                #region Pictures
                foreach (WorkpaperPicture wpPicture in listToRefresh.OfType<WorkpaperPicture>())
                {
                    // Debug tracing is enabled for the element before its refresh, and the refresh
                    // is given this instance so that it can call back into the public insert and
                    // delete methods.
                    try
                    {
                        //**** DEBUGGING ***///
                        WordProcessingLibrary.EnableDebugForElement(wpPicture, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.RefreshBeforOpen.RefreshElements()");
                        // A picture that fails is traced in the catch below, and the loop moves on
                        // to the next picture.
                        WordProcessingLibrary.RefreshPicture(wpPicture, this);
                    }
                    catch (System.Exception ex)
                    {
                        // Not rethrown, so one bad picture does not stop the tables and paragraphs
                        // from being refreshed.
                        GaldalinTrace.WriteException(ex);
                    }
                }
                #endregion

                #region Tables
                // Tables are refreshed after every picture has been handled.
                foreach (WorkpaperTable wpTable in listToRefresh.OfType<WorkpaperTable>())
                {
                    try
                    {
                        //**** DEBUGGING ***///
                        WordProcessingLibrary.EnableDebugForElement(wpTable, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.RefreshBeforOpen.RefreshElements()");
                        // The table refresh receives this instance, whose RefreshTable and row
                        // methods edit m_xDocument.
                        WordProcessingLibrary.RefreshTable(wpTable, this);
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
                #endregion

                #region Paragraph
                // Paragraphs are refreshed last, after the pictures and tables.
                foreach (WorkpaperParagraph wpParagraph in listToRefresh.OfType<WorkpaperParagraph>())
                {
                    try
                    {
                        //**** DEBUGGING ***///
                        WordProcessingLibrary.EnableDebugForElement(wpParagraph, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.RefreshBeforOpen.RefreshElements()");
                        // As with the other kinds, a failing paragraph is traced and skipped.
                        WordProcessingLibrary.RefreshParagraph(wpParagraph, this);
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                // This catch handles failures outside the per-element blocks, such as a null list.
                // The failure is traced and not rethrown, so the caller carries on as if the
                // refresh had completed.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method marks start of refresh elements from template step
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void BeginRefreshTransaction()
        {
            // Opens the processor's rendering transaction. It must come before any element is
            // refreshed, as RefreshWorkPaper does, and it needs the processor that the
            // three-argument constructor creates.
            m_WorkpaperHelper.BeginRenderingTransaction();
        }

        /// <summary>
        /// This method marks end of refresh elements from template step
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void EndRefreshTransaction()
        {
            // Closes the processor's rendering transaction and pairs with BeginRefreshTransaction.
            m_WorkpaperHelper.EndRenderingTransaction();
        }

        /// <summary>
        /// Refresh cell implementation for Open XML renderer.
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void RefreshUpdatedCell(WorkpaperTable table, RowContainer row, CellData cellData)
        {
            // Rewrites one cell in place. It finds the table by its table bookmark, then the row
            // by its header-row or data-row bookmark inside that table, then the cell's content
            // control by cell id, and passes that control to UpdateCell.
            try
            {
                // If the table, row or cell data is null, or the file path is empty, the method
                // does nothing and returns without an error.
                if (table != null && row != null && cellData != null && !string.IsNullOrEmpty(this.FilePath))
                {
                    // Tables are located by bookmark name, not by position, so the name built from
                    // ElementId must match the one used when the table was rendered.
                    string tableBookmarkName = table.ElementId.ToString();
                    string rowBookMarkable = row.Id;

                    //Find out the template item index
                    int itemIndex = table.TableTemplate.ItemIndexNumber;

                    // The row name depends on the first RowData's type. A header row uses the row
                    // id with the "HeaderRow" kind, and a data row uses item index, underscore and
                    // row id with "DataRow"; for example, index 2 and row id R7 give the base
                    // "2_R7".
                    tableBookmarkName = tableBookmarkName.GenerateBookmarkName("Table");

                    //Get the rowbokmark id by using the row id
                    rowBookMarkable = (row.RowDataList[0].RowType == TemplateRowType.Header) ? (row.Id).GenerateBookmarkName("HeaderRow") : (itemIndex.ToString() + "_" + row.Id).GenerateBookmarkName("DataRow");

                    //Get the data document
                    if (m_xDocument != null)
                    {
                        // The table element stays null when the table bookmark is missing or is
                        // not inside a w:tbl, and in both cases the cell is left untouched.
                        XElement tbl = null;
                        // Searches the whole main document for the table's bookmark start.
                        XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(tableBookmarkName);
                        if (tableLevelBookMark != null)
                        {
                            // The first ancestor is the innermost one, so a bookmark inside a
                            // nested table resolves to that nested table.
                            tbl = tableLevelBookMark.Ancestors(Table.tbl).FirstOrDefault();

                        }
                        // The row bookmark is looked for only inside the table found above, so a
                        // bookmark with the same name in another table is not matched.
                        XElement rowBookmarkStart = null;
                        XElement tr = null;

                        if (tbl != null)
                        {
                            // Names are compared case-insensitively, and the first match in
                            // document order is used.
                            rowBookmarkStart = tbl.Descendants(BookmarkStart.bookmarkStart).Where(bkstart => bkstart.Attribute(Name.name).Value.ToLower() == rowBookMarkable.ToLower()).FirstOrDefault();
                            if (rowBookmarkStart != null)
                            {
                                if (rowBookmarkStart.Ancestors(Table.tr) != null)
                                {
                                    // The nearest enclosing w:tr is the row that holds the
                                    // bookmark start.
                                    tr = rowBookmarkStart.Ancestors(Table.tr).FirstOrDefault();
                                }
                                if (tr != null)
                                {
                                    // The content control is matched by the cell's id within that
                                    // row only.
                                    XElement curCell = OpenXMLLibrary.FindContentControl(tr, cellData.Id);
                                    // If no content control matched, UpdateCell receives null and
                                    // changes nothing.
                                    curCell = UpdateCell(curCell, cellData, table);
                                }
                            }
                        }

                    }
                }

            }

            catch (System.Exception ex)
            {
                // Errors are traced and rethrown to the caller.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }
        /// <summary>
        /// Refresh deleted row implementation for Open XML renderer.
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void RefreshDeletedRow(WorkpaperTable wpTable, RowContainer row)
        {
            // Removes the row marked by the row's bookmark from its table. If the table ends up
            // with no rows, the table-level bookmark is restored. Failures are traced but not
            // rethrown.
            try
            {
                // Null inputs and an empty file path are handled by the nested checks below: the
                // method returns without doing anything.
                if (wpTable != null)
                {
                    if (row != null)
                    {
                        if (!string.IsNullOrEmpty(FilePath))
                        {
                            string tableBookmarkName = wpTable.ElementId.ToString();
                            string rowBookMarkable = row.Id;

                            tableBookmarkName = tableBookmarkName.GenerateBookmarkName("Table");
                            int itemIndex = wpTable.TableTemplate.ItemIndexNumber;

                            // Header rows and data rows use different bookmark names. This must
                            // match the name used when the row was inserted, or the row will not
                            // be found.
                            if (row.RowDataList[0].RowType == TemplateRowType.Header)
                            {
                                //Get the rowbookmark id by using the row id
                                rowBookMarkable = (rowBookMarkable).GenerateBookmarkName("HeaderRow");
                            }
                            else
                            {
                                //Get the rowbookmark id by using the row id
                                rowBookMarkable = (itemIndex.ToString() + "_" + row.Id).GenerateBookmarkName("DataRow");
                            }

                            // The table element is set only when the table bookmark start sits
                            // inside a w:tbl.
                            XElement tbl = null;

                            //Get the element given by the bookmark name
                            XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(tableBookmarkName);
                            // If the table bookmark is missing, nothing is deleted.
                            if (tableLevelBookMark != null)
                            {
                                tbl = tableLevelBookMark.Ancestors(Table.tbl).FirstOrDefault();
                                if (tbl != null)
                                {
                                    // Checks whether the end of the table bookmark, matched by the
                                    // same id, lies inside the table. If it does not, the bookmark
                                    // ends that directly follow the table are moved into it before
                                    // the row is deleted.
                                    if (tbl.Descendants(BookmarkEnd.bookmarkEnd).Where(bkid => bkid.Attribute(ID.id).Value == tableLevelBookMark.Attribute(ID.id).Value).FirstOrDefault() == null)
                                    {
                                        List<XElement> listBookMarkStart = new List<XElement>();
                                        // Only the next sibling and the one after it are examined,
                                        // so at most two bookmark ends are moved. The collection
                                        // stops at the first sibling that is not a bookmarkEnd.
                                        XElement nextElement = tbl.NextNode as XElement;
                                        if (nextElement != null && nextElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName)
                                        {
                                            listBookMarkStart.Add(nextElement);
                                            XElement followingElement = nextElement.NextNode as XElement;
                                            if (followingElement != null && followingElement.Name.LocalName == BookmarkEnd.bookmarkEnd.LocalName)
                                            {
                                                listBookMarkStart.Add(followingElement);
                                            }
                                        }
                                        // Each end is detached and appended as the table's last
                                        // child, after its rows, so the table element holds these
                                        // bookmark ends while rows are removed.
                                        foreach (XElement item in listBookMarkStart)
                                        {
                                            item.Remove();
                                            tbl.Add(item);
                                        }
                                    }
                                }
                                // The processor does the row removal and is given the row bookmark
                                // name together with the table element.
                                m_WorkpaperHelper.DeleteRowFromTable(rowBookMarkable, tbl);


                                #region Update bookmark inside table

                                // When no w:tr is left, the table-level bookmark is put back
                                // through RestoreBookmarkForTable, so the table can be found again
                                // under the same name later.
                                if (tbl != null && tbl.Descendants(Table.tr).Count() == 0)
                                {

                                    //Restore table level bookmark into custom XML block.
                                    WordProcessingLibrary.RestoreBookmarkForTable(tableLevelBookMark, tbl, wpTable);
                                }

                                #endregion
                                //Remove unwanted attributes

                                tbl.Descendants(BookmarkStart.bookmarkStart).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                                // Strips displacedByCustomXml from the bookmarks inside this table
                                // after the deletion, as SaveWorkpaper does for the whole
                                // document.
                                tbl.Descendants(BookmarkEnd.bookmarkEnd).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Not rethrown. A failed delete is traced, and a caller such as RecreateRow still
                // continues with its insert.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refresh inserted row implementation for Open XML renderer.
        /// Called only by MergePingCoreService.dll, please the check reference before changing this method.
        /// </summary>
        public void RefreshInsertedRow(WorkpaperTable table, RowContainer row)
        {
            // Adds a row to its table, or refreshes it in place when the table already contains
            // that row's bookmark. If the table bookmark exists but is no longer inside a table,
            // the table is inserted again with this row.
            try
            {
                if (row != null)
                {
                    if (table != null)
                    {
                        if (!string.IsNullOrEmpty(FilePath))
                        {
                            // Guards against null inputs and an empty file path: the method
                            // returns without changes when any of them is missing.
                            string tableBookmarkName = table.ElementId.ToString();
                            string rowID = string.Empty;

                            // Reloads the row template XML map for this table's template on every
                            // call. rowID is passed by ref to the fill call.
                            RowOpenXMLTable = WordProcessingLibrary.FillOpenXmlRowsByRowtemplateIds(table.TableTemplate, ref rowID);

                            //Add the table id to generate the bookmark
                            tableBookmarkName = tableBookmarkName.GenerateBookmarkName("Table");

                            //Find out the template item index
                            int itemIndex = table.TableTemplate.ItemIndexNumber;

                            // The row bookmark name is built the same way as in RefreshUpdatedCell
                            // and RefreshDeletedRow.
                            string rowBookMarkable = (row.RowDataList[0].RowType == TemplateRowType.Header) ? (row.Id).GenerateBookmarkName("HeaderRow") : (itemIndex.ToString() + "_" + row.Id).GenerateBookmarkName("DataRow");

                            XElement tbl = null;
                            // The flag is set to true only when a bookmark for this row already
                            // exists in the table, and it selects between updating and appending.
                            bool isTableRestartedNumbering = false;

                            //Get the element given by the bookmark name
                            XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(tableBookmarkName);

                            // Looks up the enclosing table only when the table bookmark was found;
                            // otherwise the table element stays null.
                            if (tableLevelBookMark != null)
                            {
                                tbl = tableLevelBookMark.Ancestors(Table.tbl).FirstOrDefault();
                            }

                            XElement rowBookmarkStart = null;
                            // If the table bookmark is missing entirely, no row or table is added.
                            if (tableLevelBookMark != null)
                            {
                                // A bookmark with no enclosing w:tbl leads to
                                // InsertTableWithGivenRow, which builds the table around this one
                                // row, sharing the bookmark id counter.
                                if (tbl != null)
                                {
                                    // Looks for the row bookmark inside this table, comparing
                                    // names case-insensitively, as the other row methods do.
                                    rowBookmarkStart = tbl.Descendants(BookmarkStart.bookmarkStart).Where(bkS => bkS.Attribute(Name.name).Value.ToLower() == rowBookMarkable.ToLower()).FirstOrDefault();
                                    if (rowBookmarkStart != null)
                                    {
                                        isTableRestartedNumbering = true;
                                    }
                                    // An existing row bookmark means the rows are updated in
                                    // place, cell by cell. Otherwise new rows are appended.
                                    if (isTableRestartedNumbering)
                                    {
                                        //insert cell one by one and update the bookmark id with the given id
                                        UpdateRowDataToExistingTable(table, row, rowBookmarkStart);
                                    }
                                    else
                                    {
                                        // The processor appends the row using the row templates,
                                        // the style and numbering roots, and the shared bookmark
                                        // counter passed by ref, so the ids it assigns continue
                                        // from m_maxBookmarkCount.
                                        m_WorkpaperHelper.AddRowDataToExistingTable(table, row, rowBookMarkable, tbl, ref m_maxBookmarkCount, m_styleDoc.Root, m_numDoc.Root, null, RowOpenXMLTable);

                                        // Bug fix 724 : Remove the unwanted displaybycustom XML attribute from bookmarks
                                        tbl.Descendants(BookmarkStart.bookmarkStart).Attributes(CommonTag.w + "displacedByCustomXml").Remove();
                                        // The displacedByCustomXml attribute is removed from the
                                        // bookmarks in this table after the append.
                                        tbl.Descendants(BookmarkEnd.bookmarkEnd).Attributes(CommonTag.w + "displacedByCustomXml").Remove();

                                    }
                                }
                                else
                                {
                                    //Insert table
                                    m_WorkpaperHelper.InsertTableWithGivenRow(table, m_xDocument, ref m_maxBookmarkCount, m_styleDoc, m_numDoc, row);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Traced and rethrown, unlike RefreshDeletedRow, so a failed insert reaches
                // RecreateRow and RefreshTable.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// This method deletes the paragraph
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void DeleteParagraph(WorkpaperParagraph paragraph)
        {
            // Checked before the try block, so a null paragraph raises ArgumentNullException
            // without a trace entry here.
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }

            // Bookmark lookup and content removal are traced and rethrown on failure.
            try
            {
                // The bookmark name uses the "Paragraph" kind, the same one InsertParagraph uses,
                // so the two methods address the same bookmark.
                string bookmarkName = paragraph.ElementId.ToString();
                bookmarkName = bookmarkName.GenerateBookmarkName("Paragraph");
                XElement bookmarkForParagraph;

                // With no main document loaded, nothing is deleted.
                if (m_xDocument != null)
                {
                    bookmarkForParagraph = m_xDocument.FindBookmarkStart(bookmarkName);
                    // The content removal is given the paragraph template's TextWhenHidden, so the
                    // deletion uses the text configured for hidden paragraphs.
                    if (bookmarkForParagraph != null)
                    {
                        WordProcessingLibrary.DeleteParagraph(bookmarkForParagraph, paragraph.ParagraphTemplate.TextWhenHidden);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method insert the paragraph
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>  
        public void InsertParagraph(WorkpaperParagraph paragraph)
        {
            // The null check is outside the try block, so it is not traced here.
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            try
            {
                // Targets the same "Paragraph" bookmark that DeleteParagraph cleared.
                string bookmarkName = paragraph.ElementId.ToString();
                bookmarkName = bookmarkName.GenerateBookmarkName("Paragraph");

                XElement bookmarkForParagraph;

                // With no main document or no bookmark, nothing is inserted.
                if (m_xDocument != null)
                {
                    bookmarkForParagraph = m_xDocument.FindBookmarkStart(bookmarkName);
                    if (bookmarkForParagraph != null)
                    {
                        // Template OpenXML that is present and not blank is rendered by the
                        // processor. A missing or whitespace-only template falls back to a single
                        // plain text run.
                        if (paragraph.ParagraphTemplate != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML != null && paragraph.ParagraphTemplate.ParagraphTemplateOpenXML.Trim().Length > 0)
                        {
                            // A fresh, empty mapping dictionary is passed by ref for this one
                            // call, and its contents are not used afterwards.
                            Dictionary<string, string> mappingdict = new Dictionary<string, string>();

                            // The processor inserts at the bookmark with the shared bookmark
                            // counter passed by ref, so any bookmarks it creates get ids from
                            // m_maxBookmarkCount.
                            m_WorkpaperHelper.InsertParagraph(paragraph, bookmarkForParagraph, false, ref mappingdict, ref m_maxBookmarkCount);
                        }
                        else
                        {
                            // The fallback first clears what lies inside the bookmark and then
                            // puts one unformatted run with the paragraph's data text directly
                            // after the bookmark start.
                            bookmarkForParagraph.RemoveAllElementsInsideBookMark();
                            XElement newEle = new XElement(Run.r);
                            XElement text = new XElement(Text.t);
                            text.Value = paragraph.Data.Text;
                            newEle.Add(text);
                            // The run is added directly after the bookmark start, so it sits
                            // inside the bookmark range that was just cleared.
                            bookmarkForParagraph.AddAfterSelf(newEle);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method insert the table
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void InsertTable(WorkpaperTable table)
        {
            // Unlike the paragraph methods, the null check is inside the try block, so a null
            // table is traced and then rethrown.
            try
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                // Only m_xDocument is checked, but InitWorkpaper sets it together with m_doc, so
                // m_doc is also set here.
                if (m_xDocument != null)
                {
                    // Adds the "RDrillDown" and "RTip" image parts when they are missing, before
                    // the table is built. The images are disposed right after they are added.
                    if (!m_doc.CheckImages("RDrillDown"))
                    {
                        using (Image img = Factory.GetResourceHelper().GetImage("RDrillDown"))
                        {
                            m_doc.AddImagePart("RDrillDown", img);
                        }
                    }
                    if (!m_doc.CheckImages("RTip"))
                    {
                        using (Image img = Factory.GetResourceHelper().GetImage("RTip"))
                        {
                            m_doc.AddImagePart("RTip", img);
                        }
                    }
                    // The processor builds the table into the main document using the style and
                    // numbering documents and the shared bookmark counter passed by ref.
                    m_WorkpaperHelper.InsertTable(table, m_xDocument, ref m_maxBookmarkCount, m_styleDoc, m_numDoc);
                }


            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method deletes the column
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void DeleteColumn(WorkpaperTable table, List<string> cellIds)
        {
            // Finds the position of a content control whose tag matches one of the given cell ids,
            // then removes the control at that position from every row of the table. A table with
            // one row or fewer is left unchanged.
            try
            {
                // A null table makes this line throw. The exception is traced and rethrown by the
                // catch below.
                string bkTableName = table.ElementId.ToString().GenerateBookmarkName("Table");
                // The value -1 means no match. ElementAtOrDefault(-1) returns null, so in that
                // case no control is removed.
                int deletedColumnIndex = -1;
                // The table is found through its "Table" bookmark in the main document, as in the
                // other table methods.
                XElement tableBookMark = m_xDocument.FindBookmarkStart(bkTableName);

                if (tableBookMark != null)
                {
                    XElement tableElement = tableBookMark.Ancestors(CommonTag.w + "tbl").FirstOrDefault();

                    if (tableElement != null)
                    {
                        // Collects every w:tr under the table, including rows of nested tables.
                        // The count below is taken over this same sequence.
                        IEnumerable<XElement> rows = tableElement.Descendants(CommonTag.w + "tr").InDocumentOrder();

                        //To handle second row deleted in case of historicalTable
                        if (rows.Count() > 1)
                        {
                            // Every row is searched. A later row that contains a matching id
                            // overwrites the index, so the last row with a match decides the
                            // column.
                            foreach (XElement singleRow in rows)
                            {
                                if (singleRow != null)
                                {
                                    // Lists all content controls in the row in document order,
                                    // including nested ones, and these positions are what the
                                    // index counts.
                                    List<XElement> contControl = singleRow.Descendants(CommonTag.w + "sdt").InDocumentOrder().ToList();
                                    if (cellIds != null && cellIds.Count > 0)
                                    {
                                        foreach (var item in cellIds)
                                        {
                                            // Within a row, the first id in cellIds that matches
                                            // wins. For example, with ids [c3] and tags a, b, c3,
                                            // the index is 2.
                                            int columnCounter = 0;
                                            bool isFound = false;
                                            foreach (var ele in contControl)
                                            {
                                                // A content control without a tag value is skipped.
                                                if ((ele.Elements(ContentControl.sdtPr).
                                                    Elements(ContentControl.tag).Attributes(CommonTag.w + "val").Select(a => a.Value).FirstOrDefault() ?? string.Empty).
                                                    ToLower() == item.ToLower())
                                                {
                                                    // The position among the row's content controls
                                                    // becomes the column to remove, and the break below
                                                    // stops the search of this row.
                                                    deletedColumnIndex = columnCounter;
                                                    isFound = true;
                                                    break;
                                                }
                                                columnCounter++;
                                            }
                                            if (isFound)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The same position is removed from every row, counted by content
                            // control order. The removal assumes that every row lists its controls
                            // in the same column order. If no id matched, nothing is removed.
                            foreach (var item in rows)
                            {
                                // Takes the control at the same position in each row. A row with
                                // fewer controls than that index is skipped.
                                XElement ele = item.Descendants(CommonTag.w + "sdt").ElementAtOrDefault(deletedColumnIndex);
                                if (ele != null)
                                {
                                    ele.Remove();
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// This method delete the table
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void DeleteTable(WorkpaperTable table)
        {
            // Restores the table-level bookmark in place of the table through
            // RestoreBookmarkForTable. A null table throws, and the exception is traced and
            // rethrown.
            try
            {
                string bkTableName = table.ElementId.ToString().GenerateBookmarkName("Table");

                // If the bookmark is not found, nothing happens.
                XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(bkTableName);
                if (tableLevelBookMark != null)
                {
                    // When the bookmark is not inside a table, null is passed to the restore call
                    // as the table element.
                    XElement tableElement = tableLevelBookMark.Ancestors(CommonTag.w + "tbl").FirstOrDefault();
                    WordProcessingLibrary.RestoreBookmarkForTable(tableLevelBookMark, tableElement, table);
                }

            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method refresh the paragraph
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void RefreshParagraph(WorkpaperParagraph paragraph)
        {
            // Clears the paragraph's bookmark and inserts it again unless the paragraph is hidden,
            // in which case it stays deleted. Any failure, including the ArgumentNullException for
            // a null paragraph, is traced and not rethrown.
            try
            {
                //First delete existing paragraph
                DeleteParagraph(paragraph);

                //Now insert paragraph again.
                if (!paragraph.HideElement)
                {
                    // The insert runs only after the delete has returned; a delete that throws
                    // skips it.
                    InsertParagraph(paragraph);
                }
            }
            catch (Exception ex)
            {
                // Swallowed so that one paragraph does not stop its caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method inserts the picture
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void InsertPicture(WorkpaperPicture wpPicture)
        {
            // Clears the tip bookmark and puts a locked picture content control after it when the
            // picture has data tokens.
            try
            {
                // The null check is inside the try block, so it is traced and rethrown.
                if (wpPicture == null)
                {
                    throw new ArgumentNullException("wpPicture");
                }
                string bookmarkName = string.Empty;
                XElement bookmarkForTip = null;

                // The "RTip" image part must exist, because the content control created below
                // refers to it by that name.
                if (!m_doc.CheckImages("RTip"))
                {
                    using (Image img = Factory.GetResourceHelper().GetImage("RTip"))
                    {
                        // Add the image to document.
                        m_doc.AddImagePart("RTip", img);
                    }
                }

                bookmarkName = wpPicture.ElementId.ToString();

                // If the element id gives an empty string, nothing is changed.
                if (!string.IsNullOrEmpty(bookmarkName))
                {
                    // Tip pictures are bookmarked with the "TIP" kind, which DeletePicture uses as
                    // well.
                    bookmarkName = bookmarkName.GenerateBookmarkName("TIP");

                    if (m_xDocument != null)
                    {
                        bookmarkForTip = m_xDocument.FindBookmarkStart(bookmarkName);

                        if (bookmarkForTip != null)
                        {
                            // The bookmark contents are removed first, so repeated calls do not
                            // pile up pictures.
                            bookmarkForTip.RemoveAllElementsInsideBookMark();

                            // When there are no data tokens, the bookmark is left empty after
                            // clearing.
                            if (wpPicture.Data.CellDataTokens != null && wpPicture.Data.CellDataTokens.Count > 0)
                            {
                                // The helper adds one control after the bookmark start.
                                InsertTipPictureContentControl(wpPicture, bookmarkForTip);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method deletes tip picture
        /// </summary>
        /// <param name="wpPicture"></param>
        public void DeletePicture(WorkpaperPicture wpPicture)
        {
            // Replaces the tip picture with a formatted run that shows the template's
            // TextWhenHidden.
            try
            {
                if (wpPicture == null)
                {
                    throw new ArgumentNullException("wpPicture");
                }
                string bookmarkName = string.Empty;
                XElement bookmarkForTip = null;
                // Uses the same "TIP" bookmark name as InsertPicture.
                bookmarkName = wpPicture.ElementId.ToString();
                if (!string.IsNullOrEmpty(bookmarkName))
                {
                    bookmarkName = bookmarkName.GenerateBookmarkName("TIP");
                    if (m_xDocument != null)
                    {
                        bookmarkForTip = m_xDocument.FindBookmarkStart(bookmarkName);
                        if (bookmarkForTip != null)
                        {
                            bookmarkForTip.RemoveAllElementsInsideBookMark();
                            // The new run carries italics, a text colour and a striped shading in
                            // its run properties. It is placed directly after the bookmark start,
                            // inside the range that was just cleared.
                            bookmarkForTip.AddAfterSelf(new XElement(Run.r, new XElement(Run.rPr, new XElement(Italics.I), new XElement(CommonTag.w + "color", new XAttribute(CommonTag.w + "val", "000000")), new XElement(CommonTag.w + "shd", new XAttribute(CommonTag.w + "val", "thinReverseDiagStripe"), new XAttribute(CommonTag.w + "color", "C0C0C0"), new XAttribute(CommonTag.w + "fill", "auto"))), new XElement(Text.t, wpPicture.ElementTemplate.TextWhenHidden)));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method refreshes the row
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void RecreateRow(WorkpaperTable table, RowContainer row)
        {
            // Both null checks run before the try block and throw ArgumentNullException untraced.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            try
            {
                // The delete runs first. It traces and swallows its own errors, so the insert
                // below runs even if the delete failed.
                RefreshDeletedRow(table, row);
                // The insert then updates in place if the row bookmark still exists in the table,
                // or appends new rows if it does not.
                RefreshInsertedRow(table, row);

            }
            catch (System.Exception ex)
            {
                // Errors from the insert are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;

            }

        }

        /// <summary>
        /// This method refreshes the table
        /// Called only by MergePingCoreService.dll, pleaase the check reference before changing this method.
        /// </summary>
        public void RefreshTable(WorkpaperTable table)
        {
            // Chooses between rebuilding the whole table and applying each row's state. The null
            // check comes before the try block.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {

                //Get the table id to generate the bookmark
                string tableBookmarkName = table.ElementId.ToString();

                //Add the table id to generate the bookmark
                tableBookmarkName = tableBookmarkName.GenerateBookmarkName("Table");

                //Get the element given by the bookmark name
                XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(tableBookmarkName);
                // A missing table bookmark is logged and the method returns, so none of the
                // table's rows are processed.
                if (tableLevelBookMark == null)
                {
                    //This path does not occur, just a safety code to avoid unexpected publish failures.
                    GaldalinTrace.WriteLine("(KnowledgeCoach) RENDERING ERROR! : BOOKMARK NOT FOUND IN THE DOCUMENT, THIS TABLE WILL NOT GET RENDER CORRECTLY");
                    // Returns without an error, so callers see no failure.
                    return;
                }
                //Fetch row count
                int rowCount = tableLevelBookMark.Ancestors(Table.tbl).Take(1).Descendants(Table.tr).Count();


                //Find count of the updated operation needed in the table.
                int insertOpCount = table.Rows.Where(p => p.State == State.New).Count();
                // Counts rows by state. The counts are compared with the number of w:tr under the
                // nearest table, which includes header rows and rows of nested tables.
                int updateOpCount = table.Rows.Where(p => p.State == State.Customized).Count();
                int deleteOpCount = table.Rows.Where(p => p.State == State.Removed).Count();

                // The table is rebuilt only when nothing is added or removed and the count of
                // customised rows equals the w:tr count; for example, 3 rows with 3 customised
                // qualifies. With 4 w:tr and 3 customised rows, each row is handled by the switch
                // below.
                if (deleteOpCount == 0 && insertOpCount == 0 && rowCount == updateOpCount)
                {
                    //to handle column update = if no rows are added or removed and every row is customized then delete and recreate table
                    DeleteTable(table);
                    // The delete restores the table bookmark so that the insert can build the
                    // table afresh.
                    InsertTable(table);
                }
                else
                {
                    //For every row in the table
                    foreach (RowContainer row in table.Rows)
                    {
                        // Rows are handled in the order of table.Rows. Each state goes to its own
                        // method, and a failure in an insert or recreate ends the loop through the
                        // rethrow.
                        switch (row.State)
                        {
                            case State.New:
                                // New rows are added through the insert path.
                                RefreshInsertedRow(table, row);
                                break;
                            case State.Removed:
                                // Removed rows are deleted; the delete path traces its errors and
                                // does not stop the loop.
                                RefreshDeletedRow(table, row);
                                break;
                            case State.Customized:
                                // Customised rows are deleted and then inserted again.
                                RecreateRow(table, row);
                                break;
                            // Unchanged rows and any other state are left as they are.
                            case State.Unchanged:
                            default:
                                break;
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// This method gets the total row count of a table
        /// Called only by MergePingCoreService.dll, please check reference before changing this method.
        /// </summary>
        public int GetRowCount(WorkpaperTable table)
        {
            // Counts every w:tr under the table that holds the table bookmark, including rows of
            // nested tables.
            try
            {
                // When no main document is loaded, the method falls through to return 0.
                if (m_xDocument != null)
                {
                    //Get the table id to generate the bookmark
                    string tableBookmarkName = table.ElementId.ToString();

                    //Add the table id to generate the bookmark
                    tableBookmarkName = tableBookmarkName.GenerateBookmarkName("Table");

                    //Get the element given by the bookmark name
                    XElement tableLevelBookMark = m_xDocument.FindBookmarkStart(tableBookmarkName);
                    if (tableLevelBookMark != null)
                    {
                        XElement tbl = tableLevelBookMark.Ancestors(Table.tbl).FirstOrDefault();
                        if (tbl != null)
                        {
                            return tbl.Descendants(Table.tr).Count();
                        }
                    }
                }
                // Returns 0 when the document, the bookmark or the enclosing table is missing.
                return 0;
            }
            catch (Exception ex)
            {
                // A null table throws when its id is read. The exception is traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method is a stub method
        /// </summary>
        public void RefreshCompleted()
        {

        }

        /// <summary>
        /// This method recreates the table
        /// Called only by MergePingCoreService.dll, please check reference before changing this method.
        /// </summary>
        public void RecreateTable(WorkpaperTable table)
        {
            // The null check is made before the try block.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {
                // The table is removed with its bookmark restored first, and then it is inserted
                // again.
                DeleteTable(table);
                InsertTable(table);
            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        #region Not implemented on refresh from template flow
        /// <summary>
        /// Closes the package opened by InitWorkpaper. Changes made only to the XDocuments reach
        /// the package only if SaveWorkpaper has run before this.
        /// </summary>
        public void Dispose()
        {
            if (m_doc != null)
            {
                // Does nothing when no package was opened, as with the parameterless constructor.
                m_doc.Close();
            }
        }

        #endregion

        #endregion

        #region Private Helper methods

        /// <summary>
        /// This method inserts the ContentControls
        /// </summary>
        /// <param name="wpPicture"></param>
        /// <param name="bookmarkForTip"></param>
        private void InsertTipPictureContentControl(WorkpaperPicture wpPicture, XElement bookmarkForTip)
        {
            // Builds a locked picture content control that uses the "RTip" image and places it
            // directly after the tip bookmark start.
            try
            {
                // Only the first token is tested, and one control is created whatever the token
                // count.
                if (wpPicture.Data.CellDataTokens[0] != null)
                {
                    // Identify the tag(token id and action type) to be stored in the content control.
                    string id = wpPicture.ElementId.ToString() + "," + ActionType.zOOM.ToString();
                    // The tag is the element id, a comma and the zOOM action name; for example, id
                    // 42 gives "42,zOOM". Two random numbers are drawn: this one sets the picture
                    // name "Pic n", and the other is the first argument to the generator.
                    int picId = m_WorkpaperHelper.RandomNumber();
                    // Generate picture content control.
                    XElement pictureCC = OpenXMLLibrary.GeneratePictureContentControl(m_WorkpaperHelper.RandomNumber(), id, "RTip", picId.ToString(), "Pic " + picId.ToString(), "171429", "171429", "0", "0", "0", "0", "9525");
                    // The control is locked before it is placed.
                    OpenXMLLibrary.LockContentControl(pictureCC);
                    // It goes directly after the bookmark start, which InsertPicture has already
                    // emptied.
                    bookmarkForTip.AddAfterSelf(pictureCC);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;

            }
        }

        /// <summary>
        /// This method updates the the cell content
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="cellData"></param>
        /// <returns></returns>
        private XElement UpdateCell(XElement cell, CellData cellData, WorkpaperTable workpaperTable)
        {
            // Rebuilds the cell's content from cellData. It keeps the first paragraph, stripped of
            // runs and nested content controls, as a template, removes all other paragraphs and
            // controls, and writes new text or token controls into that paragraph.
            try
            {
                if (cellData == null)
                {
                    throw new ArgumentNullException("cellData");
                }

                // A null cell, such as when no content control matched, is returned unchanged.
                if (cell != null)
                {
                    // The first paragraph is kept so that the rebuilt content keeps its paragraph
                    // properties once the runs and controls are stripped.
                    XElement p = cell.Descendants(Paragraph.p).FirstOrDefault();
                    p.Descendants(Run.r).Remove();
                    p.Descendants(ContentControl.sdt).Remove();

                    // The kept paragraph is detached here along with the others. It is then added
                    // back on its own to the first w:tc, which becomes the cell's only paragraph.
                    cell.Descendants(Paragraph.p).Remove();
                    cell.Descendants(ContentControl.sdt).Remove();

                    // The first w:tc under the content control receives the rebuilt paragraph and
                    // any token paragraphs.
                    XElement tcElement = cell.Descendants(CommonTag.w + "tc").FirstOrDefault();
                    tcElement.Add(p);

                    // Cells with data tokens get drill-down picture controls. Cells without tokens
                    // get their text written according to the table type.
                    if (cellData.CellDataTokens != null && cellData.CellDataTokens.Count > 0)
                    {
                        ProcessCellDataTokensInCellUpdate(cellData, workpaperTable, p, tcElement);
                    }
                    else
                    {
                        #region if no Cell Token Data exits

                        // Rollforward and historical rollforward tables split the text into
                        // carriage-return paragraphs, and the emptied template paragraph is then
                        // removed.
                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);

                        if (tableType == TemplateTableType.Rollforward || tableType == TemplateTableType.RollforwardHistorical)
                        {
                            OpenXMLLibrary.AddCarriageReturnParagraphs(p, cellData.Text);
                            p.Remove();
                        }
                        else if (cellData.Text.StartsWith("OPENXML#"))
                        {
                            // Text that starts with "OPENXML#" is handed to the processor to
                            // replace the paragraph's elements, instead of being written as
                            // literal text.
                            m_WorkpaperHelper.ReplaceParagraphElements(p, cellData.Text);
                        }
                        else
                        {
                            // Any other text becomes a single plain run in the kept paragraph.
                            p.Add(new XElement(Run.r, new XElement(Text.t, cellData.Text)));
                        }
                        #endregion

                    }

                    // Diagnostic formatting is applied after the content, on the whole cell
                    // element.
                    if (cellData.HasDiagnostic)
                    {
                        OpenXMLLibrary.AddDiagnosticFormattingToCell(cell);
                    }
                }
                // The same cell element is returned, now changed in place.
                return cell;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method processes the Celldatatokens on content update
        /// </summary>
        /// <param name="cellData"></param>
        /// <param name="workpaperTable"></param>
        /// <param name="paragrpah"></param>
        /// <param name="tcElement"></param>
        private void ProcessCellDataTokensInCellUpdate(CellData cellData, WorkpaperTable workpaperTable, XElement paragrpah, XElement tcElement)
        {
            // For each token, copies the template paragraph and adds two spaces, a drill-down
            // picture control and the token's text. The copy goes into the cell, so the template
            // paragraph stays in place ahead of the token paragraphs.
            try
            {
                foreach (CellDataToken cellDataToken in cellData.CellDataTokens)
                {
                    // The random id is stored in the docPrId field and reused below for the
                    // picture name, "Pic " followed by the id.
                    docPrId = m_WorkpaperHelper.RandomNumber();
                    string id = cellDataToken.Id + "," + ActionType.Customize;
                    // The tag joins the token id and the Customize action with a comma, following
                    // the same id, comma and action form as the tip picture.
                    XElement pictureCC = OpenXMLLibrary.GeneratePictureContentControl(m_WorkpaperHelper.RandomNumber(), id, "RDrillDown", docPrId.ToString(), "Pic " + docPrId.ToString(), "104762", "104762", "19050", "8908", "0", "0", "9525");

                    if (pictureCC != null)
                    {
                        // The XElement copy constructor gives each token a separate deep copy of
                        // the template paragraph.
                        XElement newParagraph = new XElement(paragrpah);

                        // Two spaces are placed before the picture, and the token text goes after
                        // the picture.
                        newParagraph.Add(new XElement(Run.r, new XElement(Text.t, "  ")));
                        newParagraph.Add(pictureCC);

                        // The token paragraph is added to the cell only when a w:tc was found.
                        if (tcElement != null)
                        {
                            tcElement.Add(newParagraph);
                        }

                        // The table type decides whether the token text is split across
                        // paragraphs.
                        TemplateTableType tableType = WordProcessingLibrary.GetTabletemplateType(workpaperTable.TableTemplate);

                        if (tableType == TemplateTableType.Rollforward || tableType == TemplateTableType.RollforwardHistorical)
                        {
                            #region fix for Open XML token value \n not working for Rollforward table
                            //Get the token value
                            string[] newLinesArray = cellDataToken.Text.Split(OpenXMLConstants.chaArray);
                            // Tracks the last paragraph written so each new line can be placed
                            // after it.
                            XElement lastLineParagraph = newParagraph;

                            // For example, if the split gives A, B and C, the first paragraph gets
                            // the picture and A, and copies holding B and then C follow it.
                            for (int i = 0; i < newLinesArray.Length; i++)
                            {
                                // The first piece shares the paragraph that holds the picture
                                // control.
                                if (i == 0)
                                {
                                    //Add the run first
                                    newParagraph.Add(new XElement(Run.r, new XElement(Text.t, newLinesArray[i])));
                                }
                                else
                                {
                                    //Copy the parent paragraph element
                                    XElement newParagraphAfter = new XElement(paragrpah);
                                    // Each later piece goes into a fresh copy of the template
                                    // paragraph, without a picture.
                                    newParagraphAfter.Add(new XElement(Run.r, new XElement(Text.t, newLinesArray[i])));
                                    // Each later line is added directly after the previous line's
                                    // paragraph, so the lines keep their order.
                                    lastLineParagraph.AddAfterSelf(newParagraphAfter);
                                    lastLineParagraph = newParagraphAfter;
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // Other table types write the whole token text as one run after the
                            // picture.
                            newParagraph.Add(new XElement(Run.r, new XElement(Text.t, cellDataToken.Text)));
                        }

                    }

                }

            }
            catch (System.Exception ex)
            {
                // Errors are traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// This method adds rows based on rowIndex
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="tblElement"></param>
        /// <param name="currentBookmarkStartID"></param>
        /// <param name="IsTableRestartedNumbering"></param>
        /// <param name="rowAfterWhichNxtRowToBeAdded"></param>
        /// <param name="bookmarkStart"></param>
        /// <param name="insertedRow"></param>


        private void AddRowDataToTableOnRefresh(WorkpaperTable table, RowContainer row, XElement tblElement, string currentBookmarkStartID, ref bool IsTableRestartedNumbering, XElement rowAfterWhichNxtRowToBeAdded, XElement bookmarkStart, ref XElement insertedRow)
        {
            // Builds the rows for one RowContainer from the row template XML. The first RowData
            // becomes insertedRow, which carries the row bookmark start and a new end with the
            // given id and is placed after the given row; later RowData rows are placed after
            // insertedRow.
            try
            {
                // The index starts at 1, so only the first RowData takes the bookmark-and-anchor
                // branch.
                int rowIndex = 1;

                foreach (RowData rowData in row.RowDataList)
                {
                    XElement curRow = null;

                    if (rowIndex <= 1)
                    {
                        // When the template exists, the row is parsed fresh from its XML and its
                        // cell borders are removed. When it does not, insertedRow keeps the value
                        // passed in by ref.
                        if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rowData.RowTemplateID))
                        {
                            insertedRow = XElement.Parse(RowOpenXMLTable[rowData.RowTemplateID]);
                            insertedRow.Descendants(Table.tcBorders).Remove();
                        }

                        //Add the bookmark
                        insertedRow.AddFirst(bookmarkStart);

                        // The new bookmark end reuses currentBookmarkStartID, pairing it with the
                        // bookmark start added as the row's first child.
                        XElement newRowBookmarkEnd = new XElement(BookmarkEnd.bookmarkEnd, new XAttribute(ID.id, currentBookmarkStartID));

                        //Insert row bookmark end after the bookmarkstart
                        bookmarkStart.AddAfterSelf(newRowBookmarkEnd);

                        //Add after last row
                        rowAfterWhichNxtRowToBeAdded.AddAfterSelf(insertedRow);

                    }
                    else
                    {
                        // Later rows are parsed from their own template ids and have their cell
                        // borders removed in the same way.
                        if (RowOpenXMLTable != null && RowOpenXMLTable.ContainsKey(rowData.RowTemplateID))
                        {
                            curRow = XElement.Parse(RowOpenXMLTable[rowData.RowTemplateID]);
                            curRow.Descendants(Table.tcBorders).Remove();
                        }
                        // Each later row is placed directly after insertedRow.
                        insertedRow.AddAfterSelf(curRow);
                    }

                    if (rowIndex <= 1)
                    {
                        if (insertedRow != null && rowData.CellDataList != null && rowData.CellDataList.Count > 0)
                        {
                            // Cells are filled only when the row exists and has cell data. The
                            // processor returns the filled row, which replaces insertedRow.
                            insertedRow = m_WorkpaperHelper.AddCellDataToRow(insertedRow, rowData.CellDataList, rowData, table);
                            // Numbering is updated against the table and the style and numbering
                            // roots, and the restart flag is passed by ref between rows.
                            WordProcessingLibrary.ProcessNumberingOnRefresh(insertedRow, tblElement, rowData, m_styleDoc.Root, m_numDoc.Root, ref IsTableRestartedNumbering);

                        }
                    }
                    else
                    {
                        if (curRow != null && rowData.CellDataList != null && rowData.CellDataList.Count > 0)
                        {
                            curRow = m_WorkpaperHelper.AddCellDataToRow(curRow, rowData.CellDataList, rowData, table);
                            WordProcessingLibrary.ProcessNumberingOnRefresh(curRow, tblElement, rowData, m_styleDoc.Root, m_numDoc.Root, ref IsTableRestartedNumbering);
                        }
                    }
                    // Moves the counter on so that every RowData after the first takes the
                    // later-row branch.
                    rowIndex++;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method updates the row data in an existing a table
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="bookMarkForTheRowContainer"></param>
        private void UpdateRowDataToExistingTable(WorkpaperTable table, RowContainer row, XElement bookMarkForTheRowContainer)
        {
            // Writes each RowData into the existing row at the same position, starting at the row
            // that holds the bookmark. Each cell is updated through UpdateCell, and each row then
            // gets its previous data and customisation styling.
            try
            {
                // Collects the rows that belong to this row container, starting with the one
                // holding the bookmark start.
                List<XElement> rowsToBeUpdated = GetAllRowsTobeUpdatedInsideThisBookmark(bookMarkForTheRowContainer);
                if (rowsToBeUpdated != null && rowsToBeUpdated.Count > 0)
                {
                    int rowIndex = 0;
                    foreach (RowData rowData in row.RowDataList)
                    {
                        // The i-th RowData maps to the i-th collected row. With more RowData
                        // entries than rows, the indexer throws, and the exception is traced and
                        // rethrown.
                        XElement curRow = rowsToBeUpdated[rowIndex];
                        foreach (CellData cellData in rowData.CellDataList)
                        {
                            #region From CC search the content control
                            // Cells are found by content control id within that row; UpdateCell
                            // ignores ids that are not found.
                            XElement curCell = OpenXMLLibrary.FindContentControl(curRow, cellData.Id);
                            curCell = UpdateCell(curCell, cellData, table);
                            #endregion
                        }
                        // The earlier cell data is recorded first, and then the row is styled by
                        // its customisation status.
                        m_WorkpaperHelper.AddPreviousCellDataBeforeCustomized(curRow, rowData);
                        m_WorkpaperHelper.DecorateRowByCustomizationStatus(curRow, rowData.CustomizeStatus);
                        // Moves on to the next collected row for the next RowData.
                        rowIndex++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method gets all the rows inside bookmark
        /// </summary>
        /// <param name="bookMarkForTheRowContainer"></param>
        /// <returns></returns>
        private static List<XElement> GetAllRowsTobeUpdatedInsideThisBookmark(XElement bookMarkForTheRowContainer)
        {
            // Returns the row holding the bookmark start plus the following sibling w:tr elements,
            // up to but not including the first one that contains the bookmark end with the same
            // id. For example, start in row 1 and end in row 3 gives rows 1 and 2.
            try
            {
                //Get the row for given bookmark
                XElement row = bookMarkForTheRowContainer.Ancestors(Table.tr).FirstOrDefault();
                XElement currRow = null;
                List<XElement> rows = new List<XElement>();
                // The starting row is always the first entry.
                rows.Add(row);

                // Only direct siblings are walked, so the walk stays within one table level.
                currRow = row.NextNode as XElement;
                // The walk also stops at the first sibling that is not a tr, compared by local
                // name, or at the end of the parent.
                while (currRow != null && currRow.Name.LocalName == "tr")
                {
                    // The row containing the matching bookmark end is excluded. If no later row
                    // has it, every following sibling row is collected.
                    if (currRow.Descendants(BookmarkEnd.bookmarkEnd).Where(bke => bke.Attribute(ID.id).Value == bookMarkForTheRowContainer.Attribute(ID.id).Value).FirstOrDefault() != null)
                    {
                        break;
                    }
                    rows.Add(currRow);
                    currRow = currRow.NextNode as XElement;
                }

                // The list always has at least the starting row.
                return rows;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion
    }
}

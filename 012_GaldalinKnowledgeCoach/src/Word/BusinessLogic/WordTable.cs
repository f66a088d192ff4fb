/*
 * Keeps a bookmarked table in a Word document in step with a workpaper table, holding both the
 * live Interop table and a detached Open XML copy of it in m_TableElement. Row add, row delete and
 * refresh first choose a path with WordLibrary.IsRFTable; the RF path lifts read-only protection,
 * runs the normal path, then puts protection back. Full rebuilds in AddContent and
 * RefreshTableForNormalTable delete the Word table, place m_TableElement as the first body child
 * of the shared WorkpaperUI.DocumentOpenXml, insert that XML at a range, copy FirstTable back out
 * and then clear the shared document. Row work first runs Initialize once, guarded by
 * m_Initialized, and the Rows collection is kept current by row event handlers. Window painting is
 * suspended with LockWindowUpdate and released in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using InteropWord = Microsoft.Office.Interop.Word;
using OpenXml = Galdalin.KnowledgeCoach.OpenXmlAPI;
using ToolsWord = Microsoft.Office.Tools.Word;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public partial class WordTable : WordWorkpaperElement
    {
        /// <summary>
        /// Set only by Row_OnWordElementSelected from the name of the selected row bookmark, so it
        /// stays null until a row has been selected.
        /// </summary>
        private WordRow m_SelectedRow;
        /// <summary>
        /// Guards the one-time Initialize call. Row operations, GetRowCount and Element_Selected
        /// test it first. AddContent sets it after it has built the table.
        /// </summary>
        private bool m_Initialized;
        /// <summary>
        /// Detached XML of the table. The constructor, AddContent and the refresh copy it with new
        /// XElement, so ClearDocument on the shared document does not empty it.
        /// </summary>
        private XElement m_TableElement;

        /// <summary>
        /// Win32 lookup of a top-level window by class name, used only as the first step of
        /// GetCurrentWindowHandle.
        /// </summary>
        [DllImport("user32", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Win32 child window lookup. GetCurrentWindowHandle nests it to walk down from the
        /// top-level window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Passing a window handle suspends painting of that window, and IntPtr.Zero releases the
        /// lock. Each method that locks releases it in a finally block.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        /// <summary>
        /// Cached on first use by whichever method needs to lock painting, then reused for the life
        /// of the object.
        /// </summary>
        private IntPtr m_WindowHandle = IntPtr.Zero;

        public WordTable(InteropWord.Bookmark tableBookmark, IWorkpaperUI workpaperUI)
            : base(tableBookmark, workpaperUI)
        {
            // A failure here is traced and rethrown, so no partly built WordTable reaches the
            // caller.
            try
            {
                Rows = new WordRowCollection();
                // The document store is indexed by the bookmark name to get this table's XML. That
                // XML is copied, so the instance owns its own tree.
                m_TableElement = new XElement(workpaperUI.DocumentOpenXml[tableBookmark.Name]);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the names of the WPR_ bookmarks inside the first matching table row. It stops at
        /// the first RowContainer that matches. It returns null when either input is null, when no
        /// row matches, or on any exception, so callers cannot tell these cases apart.
        /// </summary>
        public List<string> GetTableBookmarkWPRNames(WorkpaperTable workpaperTable)
        {
            try
            {
                if (workpaperTable != null && m_TableElement != null)
                {
                    foreach (RowContainer rowContainer in workpaperTable.Rows)
                    {
                        // Example: an Id of "a1-b2" becomes "a1_b2", and that string is then
                        // searched for in the row bookmark names.
                        string rowId = rowContainer.Id.ToString().Replace("-", "_");
                        // Picks the first row whose first bookmarkStart name contains the row id
                        // with dashes turned into underscores. A row with no bookmarkStart child
                        // is skipped.
                        XElement rowElement = m_TableElement.Descendants(OpenXml.Table.tr).InDocumentOrder().ToList()
                            .Where(x => x.Element(OpenXml.BookmarkStart.bookmarkStart) != null && x.Element(OpenXml.BookmarkStart.bookmarkStart).Attribute(OpenXml.Name.name).Value.ToString().Contains(rowId))
                            .FirstOrDefault();
                        if (rowElement != null)
                        {
                            // Unlike the match above, which looks only at a row's direct first
                            // bookmarkStart, this collects bookmarkStart elements at any depth in
                            // the row, in document order.
                            return rowElement.Descendants(OpenXml.BookmarkStart.bookmarkStart).InDocumentOrder().ToList()
                                .Where(x => x.Attribute(OpenXml.Name.name).Value.ToString().StartsWith("WPR_"))
                                .Select(x => x.Attribute(OpenXml.Name.name).Value)
                                .ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public WordRow SelectedRow
        {
            get { return m_SelectedRow; }
        }

        public WordRowCollection Rows { get; set; }

        public override WordElementType Type
        {
            get { return WordElementType.Table; }
        }

        public void UpdateCellText(string rowId, string cellId, string newText, bool isFormattedText = false)
        {
            // Makes sure the in-memory XML exists and passes the bookmarking check before the
            // helper edits it.
            FillInMemoryTableElement();
            if (isFormattedText)
            {
                // Formatted text can bring new bookmarks, so the helper needs the highest id
                // already in use. That is the larger of the table's highest id and the document's.
                // Example: table 40 and document 35 gives 40, while document 52 gives 52.
                int tableMaxBookmarkId = 0;
                List<XElement> bookmarkStarts = m_TableElement.Descendants(OpenXml.BookmarkStart.bookmarkStart).InDocumentOrder().ToList();
                // Max on an empty sequence throws, so a table with no bookmarks keeps 0 as its own
                // maximum.
                if (bookmarkStarts.Count > 0)
                {
                    tableMaxBookmarkId = bookmarkStarts.Max(bookmark => (int)bookmark.Attribute(OpenXml.ID.id));
                }
                int maxBookmarkId = 0;
                if (WorkpaperUI.DocumentOpenXml.MainDocumentXml.MaxBookmarkId > tableMaxBookmarkId)
                {
                    maxBookmarkId = WorkpaperUI.DocumentOpenXml.MainDocumentXml.MaxBookmarkId;
                }
                else
                {
                    maxBookmarkId = tableMaxBookmarkId;
                }
                this.Word.WorkpaperHelper.UpdateCellTextInTable(m_TableElement, rowId, cellId, newText, isFormattedText, maxBookmarkId);
                return;
            }
            // Plain text passes 0 as the highest bookmark id.
            this.Word.WorkpaperHelper.UpdateCellTextInTable(m_TableElement, rowId, cellId, newText, isFormattedText, 0);
        }

        /// <summary>
        /// Removes the table and leaves the bookmark holding the template's TextWhenHidden, styled
        /// in bold italic black with gray diagonal shading. On success, m_TableElement is re-read
        /// and Rows is emptied. Errors are traced and not rethrown.
        /// </summary>
        public void DeleteContent(WorkpaperTable workpapertable)
        {
            try
            {
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                // A collapsed range at the bookmark start is captured before the delete, so
                // RecreateElementBookmar can put the bookmark back at the same place.
                InteropWord.Range startRange = WordLibrary.CreateRange(Document, ElementBookmark.Range.Start, ElementBookmark.Range.Start);
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                // Content controls in the bookmark range are unlocked so that the table delete
                // below can remove them.
                WordLibrary.UnLockAllContentControls(ElementBookmark.Range);
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                // The name is read before the table delete, because later steps look the bookmark
                // up by this name.
                string bookmarkName = ElementBookmark.Name;
                if (ElementBookmark != null && ElementBookmark.Range != null && ElementBookmark.Range.Tables.Count > 0)
                {
                    WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                    if (m_WindowHandle == IntPtr.Zero)
                    {
                        m_WindowHandle = GetCurrentWindowHandle();
                    }
                    // Painting stays locked through the delete and restyle, and the finally block
                    // releases it.
                    LockWindowUpdate(m_WindowHandle);
                    try
                    {
                        ElementBookmark.Range.Tables[1].Delete();
                        WordLibrary.DeleteElementTipControls(this.Word, workpapertable);
                    }
                    catch
                    {
                        // If the first attempt throws, the delete is tried again, and tip content
                        // controls are also cleared before the element's tip controls are deleted.
                        ElementBookmark.Range.Tables[1].Delete();
                        DeleteTipContentcontrolsIfAny();
                        WordLibrary.DeleteElementTipControls(this.Word, workpapertable);
                    }
                    WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                    RecreateElementBookmar(startRange);
                    ToolsWord.Bookmark bookmark;
                    // The VSTO host control is reused if one exists under this name. Otherwise the
                    // Interop bookmark is wrapped as one, so its Text, Font and Shading can be
                    // set.
                    if (this.Word.WorkPaperDocument.Controls.Contains(bookmarkName))
                    {
                        bookmark = this.Word.WorkPaperDocument.Controls[bookmarkName] as ToolsWord.Bookmark;
                    }
                    else
                    {
                        bookmark = this.Word.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bookmarkName);
                    }
                    bookmark.Text = workpapertable.TableTemplate.TextWhenHidden;
                    bookmark.Font.Italic = 1;
                    bookmark.Font.Color = InteropWord.WdColor.wdColorBlack;
                    bookmark.Font.Bold = -1;
                    bookmark.Shading.Texture = InteropWord.WdTextureIndex.wdTextureDiagonalDown;
                    bookmark.Shading.ForegroundPatternColor = InteropWord.WdColor.wdColorGray25;
                    WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                    // The XML is re-read for the now table-less bookmark range, and Rows is
                    // cleared because no row bookmarks remain.
                    m_TableElement = new XElement(WorkpaperUI.DocumentOpenXml[ElementBookmark.Name]);
                    Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// The RF path differs only by the protection toggle and comment handling. Every other
        /// table takes the numbering path.
        /// </summary>
        public WordRow AddRow(RowContainer row, WorkpaperTable table)
        {
            if (WordLibrary.IsRFTable(table))
            {
                return AddRowForRFTable(row, table);
            }
            return AddRowForNumberingTable(row, table);
        }

        /// <summary>
        /// Same split as AddRow. Both paths end in DeleteRowForNormalTable.
        /// </summary>
        public void DeleteRow(RowContainer row, WorkpaperTable table)
        {
            if (WordLibrary.IsRFTable(table))
            {
                DeleteRowForRFTable(row, table);
                return;
            }
            DeleteRowForNormalTable(row, table);
        }

        /// <summary>
        /// Same split as AddRow. Both paths end in RefreshTableForNormalTable.
        /// </summary>
        public void RefreshTable(WorkpaperTable table)
        {
            if (WordLibrary.IsRFTable(table))
            {
                RefreshTableForRFTable(table);
                return;
            }
            RefreshTableForNormalTable(table);
        }

        /// <summary>
        /// Builds the table from scratch where the bookmark sits. A null table throws before the
        /// try block. Every later failure is only traced. A table with no rows only logs a warning
        /// and leaves m_Initialized unchanged.
        /// </summary>
        public void AddContent(WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {
                if (table.Rows.Count > 0)
                {
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    string bookmarkName = ElementBookmarkName;
                    ToolsWord.Bookmark bookmark;
                    if (this.Word.WorkPaperDocument.Controls.Contains(bookmarkName))
                    {
                        bookmark = this.Word.WorkPaperDocument.Controls[bookmarkName] as ToolsWord.Bookmark;
                    }
                    else
                    {
                        bookmark = this.Word.WorkPaperDocument.Controls.AddBookmark(ElementBookmark, bookmarkName);
                    }
                    // Empties the bookmark, so the later insert starts from an empty spot at its
                    // start.
                    bookmark.Text = "";
                    // The start is the position where the table XML is inserted later, and the end
                    // is where a trailing paragraph is added.
                    object start = ElementBookmark.Start;
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    object end = ElementBookmark.Range.End;
                    InteropWord.Range endRange = Document.Range(ref end, ref end);
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    endRange.InsertParagraph();
                    InteropWord.Range insertRange;
                    // If the new paragraph carries bookmarks, each one's start is pushed one
                    // character later and a further paragraph is added at the same position.
                    if (endRange.Paragraphs[1].Range.Bookmarks.Count > 0)
                    {
                        foreach (InteropWord.Bookmark paragraphBookmark in endRange.Paragraphs[1].Range.Bookmarks)
                        {
                            paragraphBookmark.Start += 1;
                        }
                        Document.Range(ref end, ref end).InsertParagraph();
                    }
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    // The element bookmark is removed before the XML insert and recreated around
                    // the new table.
                    ElementBookmark.Delete();
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    // The shared Open XML document is seeded with the current table element.
                    // InsertTable then builds the table's rows into that document, using the
                    // document's bookmark count.
                    WorkpaperUI.DocumentOpenXml.MainDocumentXml.Body.AddFirst(m_TableElement);
                    insertRange = Document.Range(ref start, ref start);
                    WorkpaperHelper.InsertTable(table, Document.Bookmarks.Count, WorkpaperUI.DocumentOpenXml);
                    // The whole shared document is inserted as XML at the collapsed start
                    // position.
                    insertRange.InsertXML(WorkpaperUI.DocumentOpenXml.ToString(), ref missing);
                    // Deletes at the position one past the inserted table's end, trimming what
                    // follows the table.
                    if (insertRange.Tables[1] != null && insertRange.Tables[1].Range != null)
                    {
                        object tableEnd = insertRange.Tables[1].Range.End;
                        endRange = Document.Range(ref tableEnd, ref tableEnd);
                        endRange.Start = endRange.Start + 1;
                        endRange.Delete(ref missing, ref missing);
                    }
                    // FirstTable must be copied out before ClearDocument empties the shared
                    // document on the next line.
                    m_TableElement = new XElement(WorkpaperUI.DocumentOpenXml.MainDocumentXml.FirstTable);
                    WorkpaperUI.DocumentOpenXml.ClearDocument();
                    // Clears Word's undo stack, so none of these steps can be undone from the user
                    // interface.
                    Document.UndoClear();
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    // The bookmark is recreated over the whole new table. Initialize then builds
                    // row objects from it, and the flag records that this has been done.
                    RecreateElementBookmar(insertRange.Tables[1].Range);
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    Initialize();
                    WordLibrary.SetStatusBar(this.Word, "Msg_InsTableNoitification");
                    m_Initialized = true;
                }
                else
                {
                    GaldalinTrace.WriteLine(string.Concat("WARNING: No rows found for the table ", table.ElementId.ToString(), " "));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Marks the second row (index 1) as a repeating header row. This happens only when one of
        /// its direct bookmarkStart children has a name starting with TH_, and the row already has
        /// a trPr element. A tblHeader element with val on is added unless one exists. Any
        /// exception leaves the XML unchanged.
        /// </summary>
        private void Make2ndRowHeaderRow(XElement xmlTable)
        {
            if (xmlTable == null)
            {
                return;
            }
            try
            {
                // Only direct tr children are read, so rows of nested tables are never changed.
                List<XElement> tableRows = xmlTable.Elements(OpenXml.Table.tr).InDocumentOrder().ToList();
                if (tableRows != null && tableRows.Count() > 1)
                {
                    if (tableRows[1].Elements(OpenXml.BookmarkStart.bookmarkStart).FirstOrDefault(x => x.Attribute(OpenXml.Name.name).Value.StartsWith("TH_")) != null)
                    {
                        XElement rowProperties = tableRows[1].Elements(OpenXml.Table.trPr).FirstOrDefault();
                        if (rowProperties != null)
                        {
                            XElement tableHeader = rowProperties.Elements(OpenXml.Table.tblHeader).FirstOrDefault();
                            if (tableHeader == null)
                            {
                                tableHeader = new XElement(OpenXml.Table.tblHeader, new XAttribute(OpenXml.CommonTag.val, "on"));
                                rowProperties.Add(tableHeader);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the Word table from the in-memory XML after deleting the current one. It then
        /// updates Rows only for rows marked Added or Deleted. Errors, including the
        /// ArgumentNullException for a null table, are traced and swallowed, and painting is always
        /// unlocked in finally.
        /// </summary>
        public void RefreshTableForNormalTable(WorkpaperTable table)
        {
            try
            {
                WordLibrary.SetStatusBar(this.Word, "Msg_RefreshTableNoitification");
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                if (!m_Initialized)
                {
                    Initialize();
                    m_Initialized = true;
                }
                // Tip controls are removed and the XML is made valid before the live table is
                // deleted, so nothing is read from a table that is gone.
                DeleteTipContentcontrolsIfAny();
                FillInMemoryTableElement();
                if (m_WindowHandle == IntPtr.Zero)
                {
                    m_WindowHandle = GetCurrentWindowHandle();
                }
                LockWindowUpdate(m_WindowHandle);
                WordLibrary.UnLockAllContentControls(ElementBookmark.Range);
                InteropWord.Range paragraphRange = null;
                // paragraphRange receives the range that RefreshAndInsertXML later inserts the
                // table into.
                AddPargraphToAvoidBookmarkSwap(out paragraphRange);
                WordLibrary.UnLockAllContentControls(ElementBookmark.Range);
                // Content controls are unlocked again just before the delete, because adding the
                // paragraph runs in between.
                ElementBookmark.Range.Tables[1].Delete();
                WordLibrary.DeleteElementTipControls(this.Word, table);
                LockWindowUpdate(m_WindowHandle);
                // Header marking is applied to the XML before that XML is placed in the shared
                // document body.
                Make2ndRowHeaderRow(m_TableElement);
                WorkpaperUI.DocumentOpenXml.MainDocumentXml.Body.AddFirst(m_TableElement);
                int maxBookmarkId = WorkpaperUI.DocumentOpenXml.MainDocumentXml.MaxBookmarkId;
                InteropWord.Range insertedRange = WordLibrary.RefreshAndInsertXML(this.Word, table, paragraphRange, maxBookmarkId);
                Document.UndoClear();
                // Copied out before ClearDocument, as in AddContent, so m_TableElement survives
                // the clear.
                m_TableElement = new XElement(WorkpaperUI.DocumentOpenXml.MainDocumentXml.FirstTable);
                WorkpaperUI.DocumentOpenXml.ClearDocument();
                // Same trim after the table as in AddContent, applied to the range returned by
                // RefreshAndInsertXML.
                if (insertedRange.Tables[1] != null && insertedRange.Tables[1].Range != null)
                {
                    object tableEnd = insertedRange.Tables[1].Range.End;
                    InteropWord.Range endRange = Document.Range(ref tableEnd, ref tableEnd);
                    endRange.Start = endRange.Start + 1;
                    endRange.Delete(ref missing, ref missing);
                }
                // Rows was not rebuilt, so only rows whose State is Added or Deleted change the
                // collection.
                ProcessBookmarkForRows(table);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Protection is removed only when the document is read-only, and reapplied only in that
        /// case. RefreshTableForNormalTable swallows its own exceptions, so protection is reapplied
        /// even when the refresh fails.
        /// </summary>
        public void RefreshTableForRFTable(WorkpaperTable table)
        {
            try
            {
                InteropWord.WdProtectionType protectionType = WorkpaperUI.WorkPaperDocument.ProtectionType;
                if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                {
                    WordLibrary.RemoveReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                }
                RefreshTableForNormalTable(table);
                if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                {
                    WordLibrary.ApplyReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs the lazy Initialize and returns 0 when Rows is null. Unlike most methods here, it
        /// rethrows after tracing.
        /// </summary>
        public int GetRowCount()
        {
            try
            {
                int rowCount = 0;
                if (!m_Initialized)
                {
                    Initialize();
                    m_Initialized = true;
                }
                if (Rows != null)
                {
                    rowCount = Rows.Count;
                }
                return rowCount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Argument checks sit outside the try block, so they reach the caller. Other failures are
        /// traced and give null. The finally block unlocks painting that AddRowInternal locked.
        /// </summary>
        private WordRow AddRowForNormalTable(RowContainer row, WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            WordRow wordRow = null;
            InteropWord.Row lastRow = null;
            try
            {
                if (!m_Initialized)
                {
                    Initialize();
                    m_Initialized = true;
                }
                if (m_WindowHandle == IntPtr.Zero)
                {
                    m_WindowHandle = GetCurrentWindowHandle();
                }
                // The new row is placed relative to the last Word row covered by the bookmark that
                // GetSelectedBookmark returns for this row.
                InteropWord.Bookmark selectedBookmark = GetSelectedBookmark(row);
                lastRow = selectedBookmark.Range.Rows.Last;
                InteropWord.Range bookmarkRange = WordLibrary.GetBookmarkRange(this.Word, selectedBookmark);
                InteropWord.Range lockRange = WordLibrary.GetLockRangeForRowInsertion(this.Word, selectedBookmark);
                // Controls in the lock range are unlocked for the insert, and their saved states
                // are restored afterwards.
                List<ControlLockState> controlStates = WordLibrary.UnlockContentControlInRange(lockRange);
                InteropWord.Table wordTable = lastRow.Range.Tables[1];
                wordRow = AddRowInternal(row, table, lastRow, selectedBookmark, bookmarkRange, wordTable);
                WordLibrary.RestoreControlStateInRange(lockRange, controlStates);
                // The table bookmark is laid over the whole table as it stands after the insert.
                AdjustTableBookmarkAfterRowAddition(wordTable);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
            }
            return wordRow;
        }

        /// <summary>
        /// Finds the row by a bookmark name built from the row Id, the Row element type and the
        /// template ItemIndexNumber. If no WordRow has that name, nothing happens. A match is
        /// removed from Rows and then deleted from the document.
        /// </summary>
        private void DeleteRowForNormalTable(RowContainer row, WorkpaperTable table)
        {
            try
            {
                if (!m_Initialized)
                {
                    Initialize();
                    m_Initialized = true;
                }
                string bookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(row.Id, UIElementType.Row, table.TableTemplate.ItemIndexNumber);
                WordRow wordRow = Rows[bookmarkName];
                if (wordRow != null)
                {
                    Rows.Remove(wordRow);
                    wordRow.Delete();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Wraps the normal add with the read-only toggle. If a row was added, it unprotects the
        /// row range and attaches the comments of any resolved rolled-forward item for that row.
        /// That item is then removed from the list, so its comments are added only once. Exceptions
        /// give null.
        /// </summary>
        private WordRow AddRowForRFTable(RowContainer row, WorkpaperTable table)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    InteropWord.WdProtectionType protectionType = WorkpaperUI.WorkPaperDocument.ProtectionType;
                    if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                    {
                        WordLibrary.RemoveReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                    }
                    WordRow wordRow = AddRowForNormalTable(row, table);
                    if (wordRow != null)
                    {
                        WordLibrary.Unprotect(wordRow.ElementBookmark.Range, this.Word);
                        RolledForwardItemInfo rolledForwardItem = WordLibrary.GetResolvedRolledForwardItem(this.Word, row);
                        if (rolledForwardItem != null)
                        {
                            WordLibrary.AddCommentToRange(wordRow.ElementBookmark.Range, this.Word, rolledForwardItem.Comments);
                            this.Word.ResolvedRolledForwardItemList.Remove(rolledForwardItem);
                        }
                    }
                    if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                    {
                        WordLibrary.ApplyReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                    }
                    return wordRow;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// The same read-only toggle as RefreshTableForRFTable, placed around the normal delete.
        /// </summary>
        private void DeleteRowForRFTable(RowContainer row, WorkpaperTable table)
        {
            using (new FunctionTimer(null))
            {
                try
                {
                    InteropWord.WdProtectionType protectionType = WorkpaperUI.WorkPaperDocument.ProtectionType;
                    if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                    {
                        WordLibrary.RemoveReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                    }
                    DeleteRowForNormalTable(row, table);
                    if (protectionType == InteropWord.WdProtectionType.wdAllowOnlyReading)
                    {
                        WordLibrary.ApplyReadonlyProtection(WorkpaperUI.WorkPaperDocument, this.Word);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// After the normal add, it pairs each Word row of the new row bookmark with RowDataList by
        /// position: the first Word row goes with index 0, and so on. A row at level 1 or 2 that is
        /// in a list restarts numbering in its first cell when no earlier row with the same level
        /// is found before previousRow.
        /// </summary>
        private WordRow AddRowForNumberingTable(RowContainer row, WorkpaperTable table)
        {
            WordRow wordRow = AddRowForNormalTable(row, table);
            if (wordRow == null)
            {
                return null;
            }
            int rowDataIndex = 0;
            InteropWord.Row previousRow = null;
            try
            {
                // previousRow is the table row just before the new row. The Index read probes it,
                // and any failure there is ignored.
                previousRow = wordRow.ElementBookmark.Range.Rows.First.Previous;
                _ = previousRow.Index;
            }
            catch
            {
            }
            foreach (InteropWord.Row currentRow in wordRow.ElementBookmark.Range.Rows)
            {
                RowData rowData = row.RowDataList[rowDataIndex++];
                InteropWord.Table wordTable = ElementBookmark.Range.Tables[1];
                if (rowData != null)
                {
                    if (rowData.Level == 1 || rowData.Level == 2)
                    {
                        if (WordLibrary.GetRowListLevel(currentRow) != -1 && WordLibrary.GetPreviousRowWithSameLevel(wordTable, previousRow.Index, rowData.Level) == null)
                        {
                            WordLibrary.RestartNumbering(currentRow.Cells[1].Range);
                        }
                    }
                }
            }
            return wordRow;
        }

        private void FillInMemoryTableElement()
        {
            // The XML is rebuilt from the live range's WordOpenXML only when it is missing or
            // fails the bookmarking check. Otherwise the existing element is kept.
            if (m_TableElement == null || !OpenXmlDocument.VerifyTableForProperBookmarking(m_TableElement))
            {
                OpenXmlDocument openXmlDocument = new OpenXmlDocument(ElementBookmark.Range.WordOpenXML);
                m_TableElement = openXmlDocument.MainDocumentXml.FirstTable;
            }
        }

        /// <summary>
        /// If the target row is not the table's last row, the table is split after it, so the row
        /// content is assigned at the end of the first part. Example: in a 5-row table with the
        /// target at index 3, rows 1 to 3 stay in wordTable and rows 4 and 5 move to splitTable.
        /// isSplit tells the helper which case applies.
        /// </summary>
        private WordRow AddRowInternal(RowContainer row, WorkpaperTable table, InteropWord.Row wordRow, InteropWord.Bookmark selectedBookmark, InteropWord.Range previousBookmarkRange, InteropWord.Table wordTable)
        {
            try
            {
                WordRow newRow = null;
                InteropWord.Table splitTable = null;
                bool isSplit = false;
                string selectedBookmarkName = selectedBookmark.Name;
                if (wordRow.Index < wordTable.Rows.Last.Index)
                {
                    LockWindowUpdate(m_WindowHandle);
                    object nextRow = wordTable.Rows[wordRow.Index + 1];
                    splitTable = wordTable.Split(ref nextRow);
                    isSplit = true;
                }
                // The selected bookmark is removed during the assignment. The finally block
                // re-adds it under the same name on its earlier range, even if the assignment
                // throws.
                selectedBookmark.Delete();
                LockWindowUpdate(m_WindowHandle);
                try
                {
                    WordLibrary.AssignValueToWordGenericRow(this.Word, table, wordRow, row, isSplit);
                }
                finally
                {
                    previousBookmarkRange.Bookmarks.Add(selectedBookmarkName, ref missing);
                }
                // The handlers keep Rows and SelectedRow in step with later selection and deletion
                // of this row.
                newRow = new WordRow(WordLibrary.AddRowBookmark(this.Word, row, table, wordRow, wordTable), WorkpaperUI);
                newRow.OnWordElementSelected += new WordElementSelected(Row_OnWordElementSelected);
                newRow.OnWordElementDeleted += new WordElementDeleted(Row_OnWordElementDeleted);
                Rows.Add(newRow);
                // Deletes what lies between the two parts, so Word joins them back into one table.
                if (splitTable != null)
                {
                    WordLibrary.CreateRange(Document, wordTable.Range.End, splitTable.Range.Start).Delete(ref missing, ref missing);
                }
                return newRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Walks down from the top-level window of class OpusApp through the first child of class
        /// _WwF, then _WwB, then _WwG, and returns the last handle found.
        /// </summary>
        private IntPtr GetCurrentWindowHandle()
        {
            try
            {
                return FindWindowEx(FindWindowEx(FindWindowEx(FindWindow("OpusApp", null), IntPtr.Zero, "_WwF", null), IntPtr.Zero, "_WwB", null), IntPtr.Zero, "_WwG", null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Keeps the bookmark name, deletes the bookmark, and re-adds it over the whole given table
        /// range. A failure is rethrown to AddRowForNormalTable, which traces it.
        /// </summary>
        private void AdjustTableBookmarkAfterRowAddition(InteropWord.Table wordTable)
        {
            try
            {
                string bookmarkName = ElementBookmark.Name;
                ElementBookmark.Delete();
                object tableRange = wordTable.Range;
                Document.Bookmarks.Add(bookmarkName, ref tableRange);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// For an Added row, a WordRow is created and wired only if its bookmark is found inside
        /// the element bookmark range. For a Deleted row, the name is traced and the matching
        /// WordRow, if any, is removed. Rows in any other state are skipped.
        /// </summary>
        private void ProcessBookmarkForRows(WorkpaperTable table)
        {
            try
            {
                foreach (RowContainer rowContainer in table.Rows.Where(pred => pred.State == State.Added || pred.State == State.Deleted))
                {
                    string bookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(rowContainer.Id, UIElementType.Row, table.TableTemplate.ItemIndexNumber);
                    switch (rowContainer.State)
                    {
                        case State.Added:
                            InteropWord.Bookmark bookmark = WordLibrary.GetBookmark(ElementBookmark.Range.Bookmarks, bookmarkName);
                            if (bookmark != null)
                            {
                                WordRow addedRow = new WordRow(bookmark, WorkpaperUI);
                                addedRow.OnWordElementSelected += new WordElementSelected(Row_OnWordElementSelected);
                                addedRow.OnWordElementDeleted += new WordElementDeleted(Row_OnWordElementDeleted);
                                Rows.Add(addedRow);
                            }
                            break;
                        case State.Deleted:
                            GaldalinTrace.WriteLine("---" + bookmarkName + "---");
                            WordRow deletedRow = Rows[bookmarkName];
                            if (deletedRow != null)
                            {
                                Rows.Remove(deletedRow);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The sender is the VSTO bookmark of a row. SelectedRow becomes whatever Rows returns for
        /// its name.
        /// </summary>
        private void Row_OnWordElementSelected(object sender, ToolsWord.SelectionEventArgs e)
        {
            try
            {
                ToolsWord.Bookmark bookmark = (ToolsWord.Bookmark)sender;
                WordRow wordRow = Rows[bookmark.Name];
                m_SelectedRow = wordRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the row stored under the deleted element's bookmark name, keeping Rows in step
        /// with the document.
        /// </summary>
        private void Row_OnWordElementDeleted(WordWorkpaperElement element)
        {
            try
            {
                WordRow wordRow = Rows[element.ElementBookmark.Name];
                Rows.Remove(wordRow);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rows are initialized before the base selection handling runs. Exceptions from either
        /// step are traced and not rethrown.
        /// </summary>
        protected override void Element_Selected(object sender, ToolsWord.SelectionEventArgs e)
        {
            try
            {
                if (!m_Initialized)
                {
                    Initialize();
                    m_Initialized = true;
                }
                base.Element_Selected(sender, e);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}

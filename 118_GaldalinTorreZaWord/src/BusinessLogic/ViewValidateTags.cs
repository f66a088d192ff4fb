/*
 * Validates the tags of the active Word workpaper against its stored workpaper data, marks each
 * problem with a Word comment, and saves the problem counts into the document's workpaper
 * metadata. GetTagInformation is the single entry point: it clears comments left by earlier runs,
 * then calls the checks in a fixed order: untagged tables, undefined tags, tip links, list links,
 * then other errors. Each check returns or accumulates a count. Each check that comments first
 * switches the Word application user to a fixed pseudo-author, so a later run can delete exactly
 * those comments by author; the real user is saved first and restored in a finally block. The
 * m_RunHidden flag is shared by the checks and, when set, suppresses the user switch and every
 * comment made through AddComment while counts are still computed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.DataAccess;
using System.Data;
using Galdalin.TorreZa.Word;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Holds no state of its own besides the hidden-mode flag; each count property reads and writes
    /// the shared workpaper metadata instance, so the values outlive this object and are seen by
    /// any other code reading that metadata.
    /// </summary>
    class ViewValidateTags
    {
        public ViewValidateTags()
        {
        }

        /// <summary>
        /// The validation date is read-only here; nothing in this class assigns it.
        /// </summary>
        public DateTime       TagValidationDate       { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTagValidationDate;      } }
        /// <summary>
        /// Each count below passes straight through to a field of the workpaper metadata, written
        /// by GetTagInformation after the matching check finishes; if a check throws, its field and
        /// the fields of later checks keep the values of the previous run.
        /// </summary>
        public int            UndefinedTagsCount      { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STUndefinedTags;           } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STUndefinedTags              = value;       } }
        public int            InvalidTipAssociationsCount { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STInvalidTipAssoc;           } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STInvalidTipAssoc          = value;       } }
        public int            InvalidListAssociationsCount{ get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STInvalidListAssoc;          } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STInvalidListAssoc         = value;       } }
        public int            OtherErrorsCount        { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTagValidationOtherErrors; } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTagValidationOtherErrors   = value;       } }
        public int            UntaggedTablesCount     { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STUntaggedTables;          } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STUntaggedTables             = value;       } }
        public int            ValidTipAssociationsCount { get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STValidTipAssoc;            } set { KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STValidTipAssoc             = value;       } }
        /// <summary>
        /// Sum of the four error kinds that are reported as problems; untagged tables and valid tip
        /// associations are not included. Example: 2 undefined tags, 1 invalid tip, 0 invalid lists
        /// and 3 other errors give 6.
        /// </summary>
        public int            TotalErrorsCount        { get { return UndefinedTagsCount + InvalidTipAssociationsCount + InvalidListAssociationsCount + OtherErrorsCount;} }

        /// <summary>
        /// Setting this turns on hidden mode, in which every count is still computed but AddComment
        /// adds nothing and the checks leave the Word application user unchanged.
        /// </summary>
        public bool RunValidateInHiddenMode
        {
            set 
            {
                m_RunHidden = true;
            }
        }

        /// <summary>
        /// Runs the whole validation; callers read the count properties afterwards. An error from
        /// any check stops the remaining checks, is traced and shown to the user in a message box
        /// instead of being thrown, so the caller gets no exception and only counts set before the
        /// failure are updated.
        /// </summary>
        public void GetTagInformation()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                string strCurUser;
                string strCurInitials;
                string strCurAddress;
                // The current user name, initials and address are saved before any check changes
                // them, because the checks author their comments under pseudo-users; the finally
                // block puts them back even if a check fails.
                WordLibrary.GetApplicationUser(out strCurUser, out strCurInitials, out strCurAddress);
                try
                {
                    // The document is re-activated before each step, as every step works through
                    // Globals.ThisDocument and its active window.
                    Globals.ThisDocument.ReactivateIfNotActive();
                    Tables tables = Globals.ThisDocument.Tables;

                    // Comments from the previous run are found by author, using the same
                    // pseudo-user names the checks pass to ChangeApplicationUser; removing them
                    // first keeps markers from piling up across runs. Comments made under any
                    // other author are left alone.
                    WordLibrary.RemoveAllCommentsByUser("UndefinedTags");
                    Globals.ThisDocument.ReactivateIfNotActive();
                    WordLibrary.RemoveAllCommentsByUser("InvalidTip");
                    Globals.ThisDocument.ReactivateIfNotActive();
                    WordLibrary.RemoveAllCommentsByUser("InvalidList");
                    Globals.ThisDocument.ReactivateIfNotActive();
                    WordLibrary.RemoveAllCommentsByUser("OtherErrors");
                    Globals.ThisDocument.ReactivateIfNotActive();

                    // Comments are made visible so the markers added by the checks show in the
                    // active window.
                    Globals.ThisDocument.ActiveWindow.View.ShowComments = true;
                    Globals.ThisDocument.ActiveWindow.View.ShowRevisionsAndComments = true;

                    Globals.ThisDocument.ReactivateIfNotActive();
                    
                    // Untagged tables are counted first; this step adds no comments, so it runs
                    // under the real user.
                    UntaggedTablesCount = GetUntaggedTables(tables);

                    Globals.ThisDocument.ReactivateIfNotActive();
                    
                    // From here on each check switches the comment author itself, unless hidden
                    // mode is on.
                    UndefinedTagsCount = GetUndefinedTags(tables);

                    Globals.ThisDocument.ReactivateIfNotActive();
                    
                    // Both counters start at zero and are accumulated by reference across the
                    // table tips and the non-table tips.
                    int nValid = 0;
                    int nInvalid = 0;
                    // The tip association supplies the list of known HTML paths that every
                    // non-empty tip link must match.
                    TipAssociation tipAssociation = new TipAssociation();
                    ValidateTips(tipAssociation.HtmlFullPathArray, ref nValid, ref nInvalid);
                    InvalidTipAssociationsCount = nInvalid;
                    ValidTipAssociationsCount   = nValid;

                    Globals.ThisDocument.ReactivateIfNotActive();
                    
                    InvalidListAssociationsCount = GetInvalidListAssociation();

                    Globals.ThisDocument.ReactivateIfNotActive();
                    
                    OtherErrorsCount = GetOtherErrors();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
                finally
                {
                    // Runs whether or not a check threw, so Word gets back the user it had before
                    // validation.
                    Globals.ThisDocument.ReactivateIfNotActive();
                    WordLibrary.ChangeApplicationUser(strCurUser, strCurInitials, strCurAddress);
                }
            }
        }

        /// <summary>
        /// Counts Word tables that have no matching workpaper table. It adds no comments, so
        /// untagged tables are not marked in the document. Any error is traced and rethrown to
        /// GetTagInformation.
        /// </summary>
        private int GetUntaggedTables(Microsoft.Office.Interop.Word.Tables tables)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                int nNumOfUntaggedTables = 0;
                Table table;
                try
                {
                    foreach (Microsoft.Office.Interop.Word.Table wordTable in tables)
                    {
                        table = wordTable as Microsoft.Office.Interop.Word.Table;
                        // A null lookup result is what makes a table count as untagged.
                        if (WordToDataAccess.GetWorkpaperTable(table) == null)
                        {
                            GaldalinTrace.WriteLine("Untagged table found");
                            nNumOfUntaggedTables++;
                        }
                    }

                    return nNumOfUntaggedTables;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds up undefined columns, rows and cells over every tagged Word table. A table with
        /// vertically or horizontally merged cells is skipped entirely here; GetOtherErrors reports
        /// such tables instead and also skips its per-cell checks for them.
        /// </summary>
        private int GetUndefinedTags(Microsoft.Office.Interop.Word.Tables tables)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                if (!m_RunHidden)
                {
                    // Comments added below are authored as this pseudo-user so the next run's
                    // cleanup can find and remove them.
                    WordLibrary.ChangeApplicationUser("UndefinedTags", "Undefined", "");
                }

                int nNumOfUndefinedTags = 0;
                WorkpaperTable workpaperTable = null;
                try
                {
                    foreach (Table wordTable in tables)
                    {
                        workpaperTable = WordToDataAccess.GetWorkpaperTable(wordTable);
                        // Together with the nested test, a table is only examined when it has
                        // workpaper data and neither kind of merged cell.
                        if ((workpaperTable != null) &&
                            (!WordLibrary.IsTableHasVerticalMergedCells(wordTable)))
                        {
                            if (!WordLibrary.IsTableHasHorizontalMergedCells(wordTable))
                            {
                                nNumOfUndefinedTags += GetUndefinedColumns(workpaperTable, wordTable);
                                nNumOfUndefinedTags += GetUndefinedRows(workpaperTable, wordTable);
                                nNumOfUndefinedTags += GetUndefinedCells(workpaperTable, wordTable);
                            }
                        }
                    }

                    return nNumOfUndefinedTags;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Counts workpaper columns whose type is Undefined and comments on one Word cell in each
        /// such column. The position in the workpaper column collection is used as the Word column
        /// index, counted from 1 as Word's Cell(row, column) expects.
        /// </summary>
        private int GetUndefinedColumns(WorkpaperTable wpTable, Table table)
        {
            using (FunctionTimer timer = new FunctionTimer(wpTable.BookmarkName))
            {
                int nNumOfUndefinedColumns = 0;
                int nColumnIndex = 0;
                try
                {
                    foreach (WorkpaperColumn workpaperColumn in wpTable.Columns)
                    {
                        nColumnIndex++;
                        if (workpaperColumn.Type == ColumnType.Undefined)
                        {
                            nNumOfUndefinedColumns++;
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Undefined column " + workpaperColumn.ID);
                            // A column beyond the Word table's column count is still counted but
                            // gets no comment, since there is no cell to put it on.
                            int wpColCount = table.Columns.Count;
                            int wpRowCount = table.Rows.Count;
                            if (nColumnIndex <= wpColCount)
                            {
                                // The comment goes on the first row whose cell count equals the
                                // table's column count, so the column index lands on the intended
                                // cell. Example: with 4 columns where row 1 has 3 cells and row 2
                                // has 4, column 3 is marked at Cell(2, 3). If no row matches, the
                                // column is counted without a comment.
                                for (int i = 1; i <= wpRowCount; i++)
                                {
                                    if (table.Rows[i].Cells.Count == wpColCount)
                                    {
                                        AddComment(table.Cell(i, nColumnIndex).Range, "Undefined column");
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    return nNumOfUndefinedColumns;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Counts workpaper rows of type Undefined and marks the whole Word row found for each one.
        /// </summary>
        private int GetUndefinedRows(WorkpaperTable wpTable, Table table)
        {
            using (FunctionTimer timer = new FunctionTimer(wpTable.BookmarkName))
            {
                try
                {
                    int nNumOfUndefinedRows = 0;
                    foreach (WorkpaperRow workpaperRow in wpTable.Rows)
                    {
                        if (workpaperRow.Type == RowType.Undefined)
                        {
                            nNumOfUndefinedRows++;
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Undefined row " + workpaperRow.BookmarkName);
                            AddComment(DataAccessToWord.GetWordRow(workpaperRow).Range, "Undefined row");
                        }
                    }

                    return nNumOfUndefinedRows;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Walks every cell of every workpaper row; each Undefined cell is counted once and marked
        /// on its own Word cell.
        /// </summary>
        private int GetUndefinedCells(WorkpaperTable wpTable, Table table)
        {
            using (FunctionTimer timer = new FunctionTimer(wpTable.BookmarkName))
            {
                try
                {
                    int nNumOfUndefinedCells = 0;
                    foreach (WorkpaperRow wpRow in wpTable.Rows)
                    {
                        foreach (WorkpaperCell workpaperCell in wpRow.Cells)
                        {
                            if (workpaperCell.Type == CellType.Undefined)
                            {
                                nNumOfUndefinedCells++;
                                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Undefined cell " + workpaperCell.BookmarkName);
                                AddComment(DataAccessToWord.GetWordCell(workpaperCell).Range, "Undefined cell");
                            }
                        }
                    }

                    return nNumOfUndefinedCells;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks tip links in two passes, tips attached to table rows and tips outside tables,
        /// which share the same valid and invalid counters and the same comment author.
        /// </summary>
        private void ValidateTips(ArrayList arrHtmlFullPaths, ref int nValid, ref int nInvalid)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                if (!m_RunHidden)
                {
                    WordLibrary.ChangeApplicationUser("InvalidTip", "Inv. tip", "");
                }

                try
                {
                    ValidateTableTips(arrHtmlFullPaths, ref nValid, ref nInvalid);
                    ValidateTipsNotInTables(arrHtmlFullPaths, ref nValid, ref nInvalid);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// A row with a tips collection counts as one association, valid or invalid, however many
        /// of its tip slots are used; rows without a collection and tables with no Word counterpart
        /// count as neither.
        /// </summary>
        private void ValidateTableTips(ArrayList arrHtmlFullPaths, ref int nValid, ref int nInvalid)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                string strHtmlFullPath = null;
                bool tipValid;
                try
                {
                    // Only tables known to the data layer are visited, in the order of their GUID
                    // keys; Word tables without workpaper data are not seen here.
                    SortedList<Guid, WorkpaperTable> wpTablesCollection = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();
                    foreach (WorkpaperTable workpaperTable in wpTablesCollection.Values)
                    {
                        Table wordTable = DataAccessToWord.GetWordTable(workpaperTable);
                        if (wordTable != null)
                        {
                            foreach (WorkpaperRow workpaperRow in workpaperTable.Rows)
                            {
                                WorkpaperTipsCollection tipsCollection = workpaperRow.TipsCollection;
                                if (tipsCollection != null)
                                {
                                    tipValid = true;
                                    // The loop reads tip slots 0 to 4 of the collection.
                                    for (int nTipNumber = 0; nTipNumber < 5; nTipNumber++)
                                    {
                                        strHtmlFullPath = (tipsCollection.Tips[nTipNumber] as WorkpaperTip).HtmlLink;
                                        // An empty link marks an unused slot and is skipped; a
                                        // non-empty link must appear in the known-path list,
                                        // matched by ArrayList.Contains with exact, case-sensitive
                                        // string equality. Example: links "a.htm", "", "b.htm"
                                        // with only "a.htm" known make the row invalid at the
                                        // third slot.
                                        if (strHtmlFullPath != string.Empty && !arrHtmlFullPaths.Contains(strHtmlFullPath))
                                        {
                                            tipValid = false;
                                            break;
                                        }
                                    }

                                    if (tipValid)
                                    {
                                        nValid++;
                                    }
                                    else
                                    {
                                        nInvalid++;
                                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid tip " + workpaperRow.BookmarkName);
                                        // The comment marks the whole Word row that carries the
                                        // tips.
                                        AddComment(DataAccessToWord.GetWordRow(workpaperRow).Range, "Invalid tip");
                                    }
                                }
                            }
                        }
                        else
                        {
                            #region Just For Debugging
                            // The workpaper table is skipped and its rows are not counted at all.
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Word table corresponding to " + workpaperTable.TableGuid.ToString() + " not found");
                            #endregion
                        }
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
        /// Applies the same five-slot rule to tip collections that sit outside tables; each
        /// collection is located in the document by its bookmark name.
        /// </summary>
        private void ValidateTipsNotInTables(ArrayList arrHtmlFullPaths, ref int nValid, ref int nInvalid)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                string strHtmlFullPath = null;
                bool tipValid;
                try
                {
                    // Collections are visited by index through Values, in the sorted order of
                    // their keys.
                    SortedList<string, WorkpaperTipsCollection> wpTipsCollection = Globals.ThisDocument.KTDataAccess.GetWorkpaperNonTableTipsCollections();
                    for (int i = 0; i < wpTipsCollection.Count; i++)
                    {
                        WorkpaperTipsCollection tipsCollection = wpTipsCollection.Values[i];
                        if (tipsCollection != null)
                        {
                            tipValid = true;
                            for (int nTipNumber = 0; nTipNumber < 5; nTipNumber++)
                            {
                                strHtmlFullPath = (tipsCollection.Tips[nTipNumber] as WorkpaperTip).HtmlLink;
                                if (strHtmlFullPath != string.Empty && !arrHtmlFullPaths.Contains(strHtmlFullPath))
                                {
                                    tipValid = false;
                                    break;
                                }
                            }

                            if (tipValid)
                            {
                                nValid++;
                            }
                            else
                            {
                                // An invalid collection is only counted and marked when its
                                // bookmark still exists in the document; if the bookmark is gone
                                // the collection adds to neither counter.
                                Bookmark bookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, tipsCollection.Bookmark);
                                if (bookmark != null)
                                {
                                    nInvalid++;
                                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid tip " + tipsCollection.Bookmark);
                                    AddComment(bookmark.Range, "Invalid tip");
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
        }

        /// <summary>
        /// Counts cells whose associated list ID names no known title list, and marks each such
        /// cell. A cell with an empty list ID has no association and is skipped.
        /// </summary>
        private int GetInvalidListAssociation()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                if (!m_RunHidden)
                {
                    WordLibrary.ChangeApplicationUser("InvalidList", "Inv. list", "");
                }

                int nTotalInvalid = 0;

                try
                {
                    // The title lists are fetched once before the loops, so each cell is checked
                    // with a single hashtable key lookup on its list ID.
                    Hashtable titleLists = Globals.ThisDocument.KTDataAccess.GetAllTitleLists();

                    SortedList<Guid, WorkpaperTable> wpTablesCollection = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();
                    foreach (WorkpaperTable workpaperTable in wpTablesCollection.Values)
                    {
                        Table wordTable = DataAccessToWord.GetWordTable(workpaperTable);
                        if (wordTable != null)
                        {
                            int nLine = 0;
                            foreach (WorkpaperRow workpaperRow in workpaperTable.Rows)
                            {
                                nLine++;
                                int nNumOfCell = 0;
                                foreach (WorkpaperCell cell in workpaperRow.Cells)
                                {
                                    nNumOfCell++;
                                    if (cell.AssociatedListID != string.Empty && !titleLists.ContainsKey(cell.AssociatedListID))
                                    {
                                        nTotalInvalid++;
                                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid list " + cell.AssociatedListID);
                                        AddComment(DataAccessToWord.GetWordCell(cell).Range, "Invalid list");
                                    }
                                }
                            }
                        }
                        else
                        {
                            #region Just for Debugging
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Word table corresponding to " + workpaperTable.TableGuid.ToString() + " not found");
                            #endregion
                        }
                    }

                    return nTotalInvalid;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gathers the remaining checks into one count: per-table structure and default-value
        /// checks, then required workpaper references, related references and workpaper properties.
        /// Comments from this method and from GetInvalidRequiredWPReferences and
        /// GetInvalidWPProperties are authored as the OtherErrors pseudo-user, since neither helper
        /// changes the user.
        /// </summary>
        private int GetOtherErrors()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                if (!m_RunHidden)
                {
                    WordLibrary.ChangeApplicationUser("OtherErrors", "Errors", "");
                }

                int nNumOfErrors = 0;

                try
                {
                    //Check for consistency
                    SortedList<Guid, WorkpaperTable> wpTablesCollection = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();
                    foreach (WorkpaperTable workpaperTable in wpTablesCollection.Values)
                    {
                        Table wordTable = DataAccessToWord.GetWordTable(workpaperTable);
                        if (wordTable != null)
                        {
                            // A table whose row count or column count disagrees with its workpaper
                            // data adds one error, marked on the whole table, whether one count is
                            // wrong or both are.
                            if (!(ConsistencyChecks.CheckRowCountInTable(workpaperTable, wordTable, false)
                                && ConsistencyChecks.CheckColumnCountInTable(workpaperTable, wordTable, false)))
                            {
                                nNumOfErrors++;
                                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Consistency error in table " + workpaperTable.BookmarkName);
                                AddComment(wordTable.Range, "Consistency error in table.");
                            }

                            // Each kind of merging adds its own error, so a table can add up to
                            // three structural errors. Any merging sets this flag, and the
                            // default-value checks below are then skipped for that table, as
                            // GetUndefinedTags skips it too.
                            bool blnCheckRequired = false;
                            if (WordLibrary.IsTableHasVerticalMergedCells(wordTable))
                            {
                                nNumOfErrors++;
                                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Vertically merged cells" + workpaperTable.BookmarkName);
                                AddComment(wordTable.Range, "This table contains vertically merged cells.");
                                blnCheckRequired = true;
                            }

                            if (WordLibrary.IsTableHasHorizontalMergedCells(wordTable))
                            {
                                nNumOfErrors++;
                                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Horizontally merged cells" + workpaperTable.BookmarkName);
                                AddComment(wordTable.Range, "This table contains horizontally merged cells.");
                                blnCheckRequired = true;
                            }

                            if (!blnCheckRequired)
                            {
                                foreach (WorkpaperRow row in workpaperTable.Rows)
                                {
                                    foreach (WorkpaperCell cell in row.Cells)
                                    {
                                        // Only non-text cells tied to a list have their default
                                        // value checked against that list.
                                        if ((!string.Empty.Equals(cell.AssociatedListID)) && (cell.Type != CellType.Text))
                                        {
                                            WorkpaperList list = Globals.ThisDocument.KTDataAccess.GetTitleListByID(cell.AssociatedListID);
                                            // A cell is checked if it has a non-empty default, or
                                            // if its type is none of the four exempt types; an
                                            // exempt-type cell with no default is skipped.
                                            // Example: a Hyperlink cell with a null default is
                                            // skipped, while a list cell of another type with a
                                            // null default is checked through
                                            // DefaultValueOrEmptyString.
                                            if ((cell.DefaultValue != null && cell.DefaultValue.ToString() != "") ||
                                                (cell.Type != CellType.CreditFile &&
                                                    cell.Type != CellType.SingleHyperlink &&
                                                    cell.Type != CellType.Hyperlink &&
                                                    cell.Type != CellType.SFRiskAssessmentTable))
                                            {
                                                // For a multi-value default, the first value missing
                                                // from the list adds one error and ends the scan, so
                                                // a cell adds at most one error however many of its
                                                // values are wrong.
                                                if (cell.DefaultValue is ArrayList)
                                                {
                                                    foreach (string strValue in (cell.DefaultValue as ArrayList))
                                                    {
                                                        if (!IsValueInWorkpaperList(list, strValue))
                                                        {
                                                            nNumOfErrors++;
                                                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid default value " + strValue);
                                                            AddComment(DataAccessToWord.GetWordCell(cell).Range, "Invalid default value " + strValue);
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A single default is compared as text, so a
                                                    // non-string default is checked by its ToString
                                                    // form.
                                                    string strValue = cell.DefaultValueOrEmptyString.ToString();
                                                    if (!IsValueInWorkpaperList(list, strValue))
                                                    {
                                                        nNumOfErrors++;
                                                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid default value " + strValue);
                                                        AddComment(DataAccessToWord.GetWordCell(cell).Range, "Invalid default value " + strValue);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            #region Just for Debugging.
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Word table corresponding to " + workpaperTable.TableGuid.ToString() + " not found");
                            #endregion
                        }
                    }

                    // These three checks cover the document as a whole rather than a single table;
                    // their counts are added to the table errors.
                    nNumOfErrors += GetInvalidRequiredWPReferences();

                    // The related-reference check receives the inverse of the hidden-mode flag.
                    nNumOfErrors += WPReference.VerifyRelatedWorkpaperReferences(!m_RunHidden);

                    nNumOfErrors += GetInvalidWPProperties();

                    return nNumOfErrors;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Counts related workpaper references whose target workpaper is missing or marked deleted
        /// in the binder that holds this document, and marks each at its bookmark. Returns 0
        /// without checking when no binder is found for the document path or a database query
        /// fails.
        /// </summary>
        private int GetInvalidRequiredWPReferences()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                int nNumOfErrors = 0;
                try
                {
                    DBAccessMgr dbAc = new DBAccessMgr();
                    Guid biderGuid = new Guid();
                    System.Data.DataSet dSet = new DataSet();
                    try
                    {
                        string strErrMessage = "";
                        bool booSuccess = dbAc.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref biderGuid, out strErrMessage);

                        if (!booSuccess)
                        {
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Skipping validation (not an Engagement workpaper)");
                            return 0;
                        }

                        // A failure here is thrown and caught just below, where it is traced and 0
                        // is returned, the same as any other error from the two queries.
                        booSuccess = dbAc.GetSmartToolWorkpapersInBinder(dbAc.LocalDBServer, biderGuid, dbAc.CurrentProfileGuid, false, ref dSet, ref strErrMessage);
                        if (!booSuccess)
                            throw new Galdalin.CommonLibrary.GaldalinApplicationException(strErrMessage);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        return 0;
                    }

                    //Check if Required Workpapers are available
                    foreach (WorkpaperReference wpRef in Globals.ThisDocument.KTDataAccess.GetWorkpaperReferences().Values)
                    {
                        if (wpRef.Related)
                        {
                            bool booFound = false;
                            // The first table of the result set is searched for a row whose did
                            // column, as text, equals the reference's workpaper value as text.
                            for (int i = 0; i < dSet.Tables[0].Rows.Count; i++)
                            {
                                if (dSet.Tables[0].Rows[i]["did"].ToString().Equals(wpRef.Workpaper.ToString()))
                                {
                                    // A matching row marked deleted ends the search with the
                                    // reference still not found, so a deleted workpaper is
                                    // reported the same way as a missing one.
                                    if (Convert.ToBoolean(dSet.Tables[0].Rows[i]["deleted"].ToString()))
                                        break;

                                    booFound = true;
                                    break;
                                }
                            }

                            if (!booFound)
                            {
                                Bookmark bookmark = null;
                                // A bookmark lookup error is traced and that reference is skipped
                                // without counting, so one bad bookmark does not stop the others;
                                // a missing bookmark likewise adds no error.
                                try
                                {
                                    bookmark = WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks, wpRef.Bookmark);

                                    if (bookmark != null)
                                    {
                                        nNumOfErrors++;
                                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("Invalid Workpaper Reference " + wpRef.Workpaper.ToString());
                                        AddComment(bookmark.Range, "Invalid Workpaper Reference");

                                    }
                                }
                                catch (Exception ex)
                                {
                                    GaldalinTrace.WriteException(ex);
                                }
                            }
                        }
                    }

                    return nNumOfErrors;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds at most one error for the whole document, marked at the collapsed range from
        /// position 1 to 1 near its start.
        /// </summary>
        private int GetInvalidWPProperties()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Range takes its start and end by reference as objects, so they are held in
                    // boxed locals.
                    object start = 1;
                    object end = 1;
                    WorkpaperProperties wpProperties = new WorkpaperProperties();

                    if (!wpProperties.IsValid())
                    {
                        AddComment(Globals.ThisDocument.Range(ref start, ref end), "Invalid Workpaper Properties");
                        return 1;
                    }
                    
                    return 0;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Linear search over the list items with exact, case-sensitive string equality; an empty
        /// list gives false.
        /// </summary>
        private bool IsValueInWorkpaperList(WorkpaperList list, string strValue)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    foreach (WorkpaperListItem item in list.Items)
                    {
                        if (item.Value == strValue)
                            return true;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        // AddComment: Adds a comment at the range provided.
        private void AddComment(Range range, string strText)
        {
            // The comment text also labels the timer. Any error from Word while adding the comment
            // is traced and swallowed, so one failed comment does not stop the counting, and the
            // caller still counts the error.
            using (FunctionTimer timer = new FunctionTimer(strText))
            {
                try
                {
                    if (!m_RunHidden)
                    {
                        WordLibrary.AddComment(range, strText);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Starts false; only RunValidateInHiddenMode sets it, to true, and each commenting check
        /// and AddComment read it.
        /// </summary>
        bool m_RunHidden = false;
    }
}

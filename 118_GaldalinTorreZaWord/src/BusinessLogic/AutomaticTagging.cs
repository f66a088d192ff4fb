/*
 * Turns Word tables in the active document into stored workpaper tables, as either program-step or
 * question tables, by reading the paragraph styles in the tables. RunAutomaticTagging first asks
 * the user to confirm which tables to use, either the selected ones or every table in the
 * document, and stores them in m_SelectedTable. It then strips earlier tagging from each stored
 * table. Last, it tries each table first as a program-step table and then as a question table, and
 * reports the counts. Screen updating is held off for the whole run, and the undo history is
 * cleared afterwards.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using System.Collections;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Format;

namespace Galdalin.TorreZa.Word.BusinessLogic
{    
    public class AutomaticTagging
    {
        /// <summary>
        /// Paragraph style names matched against table content. The first two decide the table
        /// kind, and the rest decide each row's type.
        /// </summary>
        private const String ePAProgramStepStyle = "Galdalin Program Step";
        private const String ePAQuestionStyle = "Galdalin Question";
        private const String ePASignOffStyle = "Galdalin Sign-off";
        private const String ePATableSectionHeadingStyle = "Galdalin Table Section Heading";
        private const String ePATableCommentsStyle = "Galdalin Table Comments Field";
        private const String ePARelatedWPStyle = "Galdalin Related WP";
        private const String ePAProgramStepTable = "ProgramStep";
        private const String ePABothModules = "Both modules";

        /// <summary>
        /// Set by the parameterless IsValidSelection and read by GetTablesForTagging. It is true
        /// only when the selection held no tables and the user agreed to tag every table in the
        /// document.
        /// </summary>
        private bool m_AllTableSelected = false;
        /// <summary>
        /// Holds Interop Table objects added by GetTablesForTagging. RemoveTagging and ApplyTagging
        /// walk it in the same order, and ApplyTagging reports its Count as the total number of
        /// tables.
        /// </summary>
        private ArrayList m_SelectedTable = new ArrayList();
        private TableProperties m_tbProperties = null;
       
        #region Constructors
        public AutomaticTagging()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                m_tbProperties = new TableProperties();
            }
        }

        #endregion

        #region Public Method
        /// <summary>
        /// Returns false when the document has no tables or the user cancels a prompt, and true
        /// once tagging has run. Any exception is traced, shown to the user and rethrown. Removal
        /// must come before application so that a table that was already tagged loses its old
        /// workpaper record and bookmarks before a new record is created for it.
        /// </summary>
        public bool RunAutomaticTagging()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                // The screen-updating scope wraps all three steps, so the setting it changes is
                // restored when the block exits, whether by return or by exception.
                using (WordScreenUpdating s = new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                {
                    try
                    {
                        // A false result here means nothing was gathered, so neither removal nor
                        // tagging touches the document.
                        if (GetTablesForTagging() == false) { return false; }
                        RemoveTagging();
                        ApplyTagging();
                        return true;
                    }
                    catch (Exception err)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                        WordMessageBox.ShowError(err.Message);
                        throw;
                    }
                    finally
                    {
                        // Runs on every exit path, including a cancelled prompt and a rethrown
                        // exception.
                        WordLibrary.UndoClear();
                    }                    
                }
            }            
        }        
        #endregion

        #region Private method
        /// <summary>
        /// Fills m_SelectedTable after the user confirms. Document order is used when tagging all
        /// tables, and the selection's table order otherwise. It returns false only when
        /// IsValidSelection does.
        /// </summary>
        private bool GetTablesForTagging()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    // This call both validates the selection and sets m_AllTableSelected, so the
                    // branch below depends on it running first.
                    if (IsValidSelection() == false) { return false; }

                    // Example: with the cursor outside any table and the user pressing OK, every
                    // table in the document is added, for instance all 4 tables of a 4-table
                    // document.
                    if (m_AllTableSelected)
                    {
                        foreach (Microsoft.Office.Interop.Word.Table tb in Globals.ThisDocument.Tables)
                        {
                            m_SelectedTable.Add(tb);
                        }
                    }
                    else
                    {
                        foreach (Microsoft.Office.Interop.Word.Table tb in Globals.ThisDocument.ThisApplication.Selection.Tables)
                        {
                            m_SelectedTable.Add(tb);
                        }
                    }

                    return true;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw err;
                }
            }            
        }
        /// <summary>
        /// Has three outcomes. If the document has no tables, an info message is shown and false is
        /// returned. If the selection has no tables, the user is asked whether to tag all tables.
        /// Otherwise the user confirms the selected tables. Cancel returns false and leaves
        /// m_AllTableSelected unchanged. OK sets the flag to match the chosen scope.
        /// </summary>
        private bool IsValidSelection()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    //No Word tables
                    if (Globals.ThisDocument.Tables.Count == 0)
                    {
                        WordMessageBox.ShowInfo(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_AutoTagging_NoTables);
                        return false;
                    }

                    //No word tables selected, ask user tagging all word tables                
                    if (Globals.ThisDocument.ThisApplication.Selection.Tables.Count == 0)
                    {
                        if (WordMessageBox.ShowOKCancel(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_AutoTagging_AllTables,
                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                            return false;
                        else
                        {
                            // The caller switches to the whole-document table list when this flag
                            // is set.
                            m_AllTableSelected = true;
                            return true;
                        }
                    }

                    //Tell the user which tables are going to be tagged
                    if (WordMessageBox.ShowOKCancel(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_AutoTagging_SelectedTables,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                        return false;

                    // Cleared explicitly, so GetTablesForTagging reads the selection's tables
                    // instead of all of them.
                    m_AllTableSelected = false;
                    return true;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }            
        }           
        /// <summary>
        /// Layout check used only by ApplyTagging. A table is rejected when its cells have mixed
        /// widths or any row contains merged cells, and the check stops at the first offending row.
        /// A rejected table has already had its tagging removed by RemoveTagging, and it is counted
        /// as untagged.
        /// </summary>
        private bool IsValidSelection(Microsoft.Office.Interop.Word.Table table)
        {
            if (WordLibrary.IsTableHasMixedCellWidth(table))
            {
                return false;
            }

            foreach (Row row in table.Rows)
            {
                if (WordLibrary.IsMergeCellInCollection(row.Cells))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// For each gathered table, looks up its stored workpaper table. If one exists, its tips
        /// are removed, tip associations are turned into bookmark tips, and the record is deleted.
        /// The Word table's bookmarks are removed in every case. A failure on one table is shown
        /// with its stack trace and does not stop the loop. Only errors outside the per-table block
        /// are rethrown.
        /// </summary>
        private void RemoveTagging()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    foreach (object obTable in m_SelectedTable)
                    {
                        // The list only ever receives Table objects from GetTablesForTagging, so
                        // this cast yields a Table.
                        Microsoft.Office.Interop.Word.Table table = obTable as Microsoft.Office.Interop.Word.Table;

                        try
                        {
                            // A null result means the Word table has no stored workpaper table.
                            // Only its bookmarks are then cleared.
                            Galdalin.TorreZa.DataAccess.WorkpaperTable currentTable = WordToDataAccess.GetWorkpaperTable(table);

                            //Workpaper table
                            if (currentTable != null)
                            {
                                //Remove all tips
                                TipIndicator.RemoveAllFromTaggedTable(currentTable);

                                //Convert tips to tip bookmarks
                                TipAssociationConvert.ConvertToBookmarkTip(table, currentTable);

                                //Delete the workpaper table
                                currentTable.Remove();
                            }

                            //Remove the word table bookmarks
                            BookmarkManager.RemoveBookmarks(table);
                        }
                        catch (Exception err)
                        {
                            // Caught per table so that the remaining tables are still processed.
                            // The outer RunAutomaticTagging still goes on to ApplyTagging.
                            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                            
                            //Remove table tagging error
                            Galdalin.TorreZa.Word.Common.WordMessageBox.ShowError("Error removing table tagging\n" + err.StackTrace);
                        }
                    }
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }            
        }       
        /// <summary>
        /// Classifies and tags each gathered table, then shows a summary. Each table raises exactly
        /// one of the two counters, so tagged plus untagged always equals m_SelectedTable.Count
        /// unless an exception aborts the loop. Program-step detection is tried first, so a table
        /// that would satisfy both tests becomes a program-step table.
        /// </summary>
        private bool ApplyTagging()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                // Counts tables that became program-step or question tables.
                int cntTagged = 0;                //Number of tables tagged
                // Counts tables that failed the layout check or matched neither table kind.
                int cntUnTagged = 0;                    //Number of tables could not be tagged

                try
                {
                    foreach (object obTable in m_SelectedTable)
                    {
                        // Bookmarks are removed again just below, because RemoveTagging may have
                        // skipped a table after a per-table error.
                        Microsoft.Office.Interop.Word.Table table = obTable as Microsoft.Office.Interop.Word.Table;
                        //check if it can be tagged
                        if (IsValidSelection(table) == false)
                        {
                            cntUnTagged++;
                        }
                        else
                        {
                            //Remove any existing bookmarks
                            BookmarkManager.RemoveBookmarks(table);

                            //count the table's column and row number exclude spacer
                            int colCount = table.Columns.Count - WordLibrary.GetSpacerColumns(table).ToArray().Length;
                            // Spacer rows and columns are left out of these counts. Example: a
                            // table with 7 columns, 2 of them spacers, gives colCount 5 and still
                            // passes both size ranges.
                            int rowCount = table.Rows.Count - WordLibrary.GetSpacerRows(table).ToArray().Length;
                            // The Is...Table checks tag the table as a side effect when they
                            // match. A true result means tagging has already happened.
                            if (IsProgramStepTable(table, colCount, rowCount))
                            {
                                cntTagged++;
                            }
                            else if (IsQuestionTable(table, colCount, rowCount))
                            {
                                cntTagged++;
                            }
                            else
                            {
                                cntUnTagged++;
                            }
                        }
                    }

                    // Clears the undo history before the summary is shown. RunAutomaticTagging
                    // clears it again in its finally block.
                    WordLibrary.UndoClear();

                    // The message resource uses "•" as a line-break marker and contains the
                    // placeholder words totaltables, tabletagged and tableuntagged. Each is
                    // replaced by plain string substitution.
                    String strCompleted = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_AutoTagging_Completed.
                        Replace("•", Environment.NewLine);
                    // Example: 4 gathered tables with 3 tagged and 1 rejected gives the values 4,
                    // 3 and 1 in the message.
                    strCompleted = strCompleted.Replace("totaltables", m_SelectedTable.Count.ToString());
                    strCompleted = strCompleted.Replace("tabletagged", cntTagged.ToString());
                    strCompleted = strCompleted.Replace("tableuntagged", cntUnTagged.ToString());

                    WordMessageBox.ShowInfo(strCompleted);

                    return true;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }            
        }

        /// <summary>
        /// Accepts only 3 to 5 non-spacer columns and at least 2 non-spacer rows. The style is then
        /// compared at position 1 and then at position 2, and the first match decides which column
        /// layout TagAsProgramStepTable applies. The boolean returned by TagAsProgramStepTable is
        /// not used, because that method either returns true or throws.
        /// </summary>
        private bool IsProgramStepTable(Microsoft.Office.Interop.Word.Table table, int colCount, int rowCount)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer(table.ToString()))
            {
                try
                {
                    //check table size
                    if (colCount >= 3 && colCount <= 5 && rowCount >= 2)
                    {
                        //is program step table?
                        if (WordLibrary.CompareStyle(table, 1, ePAProgramStepStyle))
                        {
                            TagAsProgramStepTable(table, true); return true;
                        }

                        if (WordLibrary.CompareStyle(table, 2, ePAProgramStepStyle))
                        {
                            TagAsProgramStepTable(table, false); return true;
                        }

                        return false;
                    }

                    return false;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }            
        }
        /// <summary>
        /// Same flow as IsProgramStepTable, but with the question style and a lower bound of 2
        /// columns. A table with exactly 2 non-spacer columns can therefore only ever become a
        /// question table.
        /// </summary>
        private bool IsQuestionTable(Microsoft.Office.Interop.Word.Table table, int colCount, int rowCount)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer(table.ToString()))
            {
                try
                {
                    //check table size
                    if (colCount >= 2 && colCount <= 5 && rowCount >= 2)
                    {
                        //is question table?
                        if (WordLibrary.CompareStyle(table, 1, ePAQuestionStyle))
                        {
                            TagAsQuestionTable(table, true); return true;
                        }

                        if (WordLibrary.CompareStyle(table, 2, ePAQuestionStyle))
                        {
                            TagAsQuestionTable(table, false); return true;
                        }

                        return false;
                    }

                    return false;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }            
        }
        /// <summary>
        /// Physically deletes spacer columns and rows, appends a footer row, and creates a stored
        /// program-step table sized to the cleaned Word table plus that footer. It then adds hosted
        /// bookmarks, applies the record's auto format when that style exists, and assigns column
        /// and row types. If the record comes back null, the footer row stays in the Word table and
        /// the method still returns true.
        /// </summary>
        private bool TagAsProgramStepTable(Microsoft.Office.Interop.Word.Table table, bool col1ePAProgramStep)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer(table.ToString() + " - " + col1ePAProgramStep.ToString()))
            {
                try
                {
                    // Spacers are deleted here, which is why the counts read on the next lines
                    // equal the colCount and rowCount computed in ApplyTagging.
                    WordLibrary.DeleteSpacerColumns(table);
                    WordLibrary.DeleteSpacerRows(table);

                    // Read after the spacer deletion and before the footer insertion, so rowCt
                    // excludes the footer. The stored table is created with rowCt + 1 rows to
                    // cover it.
                    int colCt = table.Columns.Count;
                    int rowCt = table.Rows.Count;

                    //Insert footer row, always insert to the bottom
                    WordLibrary.InsertRow(table.Rows.Last, InsertDirection.Below);

                    //Insert new table
                    Galdalin.TorreZa.DataAccess.WorkpaperTable tb = Globals.ThisDocument.KTDataAccess.
                        InsertWorkpaperTable(Galdalin.TorreZa.DataAccess.TableType.ProgramStepTable, colCt,
                        rowCt + 1, true, true);

                    //Succeed in creating a workpaper table in storage
                    if (tb != null)
                    {
                        //Create host bookmarks
                        BookmarkManager.CreateHostedBookmarks(tb, table, true);

                        //Set table format to its auto style
                        String autoFormat = tb.TableAutoFormat;
                        // The auto format is applied only when a style of that name exists, so a
                        // missing style leaves the table's current formatting in place.
                        if (WordLibrary.IsStyleExist(autoFormat))
                        {
                            WordLibrary.SetStyle(table.Range, autoFormat);
                        }

                        //Set column type
                        if (col1ePAProgramStep)
                        {
                            // Layout when position 1 matched: the first column holds program
                            // steps, the second comments, and the third and fourth normal content.
                            for (int i = 0; i < colCt; i++)
                            {
                                if (i == 0)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ePAProgramStep;
                                }
                                else if (i == 1)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Comments;
                                }
                                else if ((i == 2) | (i == 3))
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Normal;
                                }
                            }
                        }
                        else
                        {
                            // Layout when position 2 matched: references come first, then program
                            // steps, comments, and up to two normal columns.
                            for (int i = 0; i < colCt; i++)
                            {
                                if (i == 0)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.WPReferences;
                                }
                                else if (i == 1)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ePAProgramStep;
                                }
                                else if (i == 2)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Comments;
                                }
                                else if ((i == 3) | (i == 4))
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Normal;
                                }
                            }
                        }

                        //Set row type
                        foreach (Row row in table.Rows)
                        {
                            // Word row indexes start at 1 while tb.Rows is indexed from 0, so Word
                            // row n maps to stored row n - 1. The stored table has the same row
                            // count because it was created with rowCt + 1 rows.
                            Galdalin.TorreZa.DataAccess.WorkpaperRow wpRow = tb.Rows[row.Index - 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;

                            //Host row
                            if (row.Index == 1)
                            {
                                // The first Word row is always the host row, whatever its style.
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Host;
                            }
                            //Footer row
                            else if (row.Index == rowCt + 1)
                            {
                                // Row rowCt + 1 is the footer inserted above. Example: 4 rows
                                // after spacer removal give a footer at index 5, and rows 2 to 4
                                // are typed by style.
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Footer;
                            }
                            //Program step row
                            else if (WordLibrary.CompareStyle(row.Range, ePASignOffStyle) || WordLibrary.CompareStyle(row.Range, ePAProgramStepStyle))
                            {
                                // The style tests run in a fixed order and the first match wins. A
                                // row styled as sign-off is treated as a program step, the same as
                                // the program-step style.
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.ProgramStep;
                            }
                            //Heading row
                            else if (WordLibrary.CompareStyle(row.Range, ePATableSectionHeadingStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Heading;
                            }
                            //Comment row
                            else if (WordLibrary.CompareStyle(row.Range, ePATableCommentsStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Comments;
                            }
                            //Related WP row
                            else if (WordLibrary.CompareStyle(row.Range, ePARelatedWPStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.RelatedWP;
                            }
                            //Normal row
                            else
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Normal;
                            }

                            // Runs after the row type is set, for every row including the host and
                            // footer rows.
                            ColumnRowProperties.ApplyCellStyle(row, tb);
                        }
                    }

                    return true;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }        
        }
        /// <summary>
        /// Mirrors TagAsProgramStepTable for question tables. Spacers are deleted, a footer row is
        /// added, a stored question table of colCt columns and rowCt + 1 rows is created, and then
        /// bookmarks, auto format, column types, row types and cell styles are applied. Here the
        /// match position picks between a question-first and a reference-first column layout.
        /// </summary>
        private bool TagAsQuestionTable(Microsoft.Office.Interop.Word.Table table, bool col1ePAQuestion)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer ft = new Galdalin.CommonLibrary.Tracing.FunctionTimer(table.ToString() + " - " + col1ePAQuestion.ToString()))
            {
                try
                {
                    // Must run before the counts below so that the stored table's size matches the
                    // cleaned Word table.
                    WordLibrary.DeleteSpacerColumns(table);
                    WordLibrary.DeleteSpacerRows(table);

                    int colCt = table.Columns.Count;
                    int rowCt = table.Rows.Count;

                    //Insert footer row, always insert to the bottom
                    WordLibrary.InsertRow(table.Rows.Last, InsertDirection.Below);

                    //Insert new table
                    Galdalin.TorreZa.DataAccess.WorkpaperTable tb = Globals.ThisDocument.KTDataAccess.
                        InsertWorkpaperTable(Galdalin.TorreZa.DataAccess.TableType.QuestionTable, colCt,
                        rowCt + 1, true, true);

                    //Succeed in creating a workpaper table in storage
                    if (tb != null)
                    {
                        //Create host bookmarks
                        BookmarkManager.CreateHostedBookmarks(tb, table, true);

                        //Set table format to its auto style
                        String autoFormat = tb.TableAutoFormat;
                        // As in the program-step case, a missing auto-format style leaves the
                        // table's formatting untouched.
                        if (WordLibrary.IsStyleExist(autoFormat))
                        {
                            WordLibrary.SetStyle(table.Range, autoFormat);
                        }

                        //Set column type                    
                        if (col1ePAQuestion)
                        {
                            // Layout when position 1 matched: the question comes first, then the
                            // client answer, then up to two normal columns.
                            for (int i = 0; i < colCt; i++)
                            {
                                if (i == 0)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ePAQuestion;
                                }
                                else if (i == 1)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ClientAnswer;
                                }
                                else if ((i == 2) | (i == 3))
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Normal;
                                }
                            }
                        }
                        else
                        {
                            // Layout when position 2 matched: references come first, then
                            // question, client answer, and up to two normal columns.
                            for (int i = 0; i < colCt; i++)
                            {
                                if (i == 0)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.WPReferences;
                                }
                                else if (i == 1)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ePAQuestion;
                                }
                                else if (i == 2)
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.ClientAnswer;
                                }
                                else if ((i == 3) | (i == 4))
                                {
                                    (tb.Columns[i] as Galdalin.TorreZa.DataAccess.WorkpaperColumn).Type = Galdalin.TorreZa.DataAccess.ColumnType.Normal;
                                }
                            }
                        }

                        //Set row type
                        foreach (Row row in table.Rows)
                        {
                            // Converts the 1-based Word row index to the 0-based stored row index.
                            // This works because the stored table has exactly one row per Word
                            // row, including the footer.
                            Galdalin.TorreZa.DataAccess.WorkpaperRow wpRow = tb.Rows[row.Index - 1] as Galdalin.TorreZa.DataAccess.WorkpaperRow;

                            //Host row
                            if (row.Index == 1)
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Host;
                            }
                            //Footer row
                            else if (row.Index == rowCt + 1)
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Footer;
                            }
                            //Question row
                            else if (WordLibrary.CompareStyle(row.Range, ePAQuestionStyle))
                            {
                                // Only the question style marks a question row. Unlike the
                                // program-step method, sign-off-styled rows fall through to the
                                // later tests.
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Question;
                            }
                            //Heading row
                            else if (WordLibrary.CompareStyle(row.Range, ePATableSectionHeadingStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Heading;
                            }
                            //Comment row
                            else if (WordLibrary.CompareStyle(row.Range, ePATableCommentsStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Comments;
                            }
                            //Related WP row
                            else if (WordLibrary.CompareStyle(row.Range, ePARelatedWPStyle))
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.RelatedWP;
                            }
                            //Normal row
                            else
                            {
                                wpRow.Type = Galdalin.TorreZa.DataAccess.RowType.Normal;
                            }

                            // Applied after the row type is assigned, once per Word row.
                            ColumnRowProperties.ApplyCellStyle(row, tb);
                        }
                    }

                    return true;
                }
                catch (Exception err)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
                    throw;
                }
            }        
        }
        
        #endregion
    }
}

/*
 * Applies an XML change set to an Excel worksheet through COM interop, and can also append every
 * row of a full result set below a given range. The first RefreshSheet works through the delta's
 * columndelta and rowdelta sections in a fixed order: column deletes, inserts and moves, then row
 * deletes, inserts, updates, visibility changes and moves, then column visibility, and finally
 * header bolding or width fixes. The progress bar is advanced from 55 to 95 percent between these
 * steps. The column and row helpers share the column-name list and a last-row index computed up
 * front. The shared header-position map is emptied after each column move. The second RefreshSheet
 * chains UpdateRow calls, so each written row is anchored on the range the previous call returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Windows.Forms;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.Engine.ExcelWorkpaperLangManager;
using Galdalin.TrialBalance.Reports.Integration;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Delta;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.UI;
using Range = Microsoft.Office.Interop.Excel.Range;
using Galdalin.CommonLibrary.Tracing;
using DatetimeExtendMethod;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Excel.ExcelReportHelper;
using Galdalin.TrialBalance.Reports.Engine.Excel;

        namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
        {
            public partial class ExcelWorkSheetBLItem
            {
                /// <summary>
                /// Expects deltaElement to hold columndelta with deleted, inserted, moved,
                /// insertedaftermove and visiblechange children, and rowdelta with deleted,
                /// inserted, updated, visiblechange, moved and insertedaftermove children. If any
                /// of these is missing, Element returns null and the chained call throws; that
                /// exception, like any other here, is traced and rethrown.
                /// </summary>
                private void RefreshSheet(Worksheet sheet, XElement xmlCurOutput, XElement xmlReportParam, XElement deltaElement)
                {
                    using (var cmdTimer = new FunctionTimer())
                    {
        
                        try
                        {
                            // Builds one generated column name per column element anywhere in
                            // m_ColElements, then drops the first four (index 0 to 3). With 6
                            // column elements, only the fifth and sixth names remain, so
                            // colNameList[0] is the fifth generated name.
                            List<string> colNameList = ExcelStringHelper.ExcelColumnNames(this.m_ColElements.Descendants("column").Count()).Where((cellName, index) => index > 3).ToList();

                            // Computed once and passed to every column step and to the row steps
                            // up to the inserts; row inserts can move the last row, so it is read
                            // again before the updates.
                            int lastRowIndex = GetLastRowIndex(sheet);

                            bool deleteColumn = false;

                            // These are deferred LINQ sequences over the delta XML, so every
                            // Count() in the timer labels walks the children again.
                            IEnumerable<XElement> deletedCols = deltaElement.Element("columndelta").Element("deleted").Elements();
                            IEnumerable<XElement> insertedCols = deltaElement.Element("columndelta").Element("inserted").Elements();
                            if (m_IsTbWorkpaper)
                            {
                                // Six fixed columns are subtracted from the worksheet's column
                                // count at the last row, so 10 columns give 4 existing data
                                // columns.
                                int existingColumnCount = this.GetColumnsInWorkSheet(lastRowIndex) - 6;
                                // The flag means the deletion pass is skipped, not run. It is set
                                // when there are no data columns, or when the delta deletes every
                                // existing one and inserts the same number. For example, with 4
                                // existing, 4 deleted and 4 inserted, the inserts alone replace
                                // the block.
                                if (existingColumnCount == 0)
                                {
                                    deleteColumn = true;
                                }
                                else
                                {
                                    if (deletedCols.Count() == existingColumnCount && deletedCols.Count() == insertedCols.Count())
                                    {
                                        deleteColumn = true;
                                    }
                                }
                            }

                            // For non-TB workpapers the flag stays false, so listed deletions
                            // always run.
                            if (!deleteColumn)
                            {
                                GaldalinTrace.WriteLine("Delete Column");
                                using ((new ScopeTimer("Deleting " + deletedCols.Count() + " columns")))
                                {
                                    foreach (XElement deletedCol in deletedCols)
                                    {
                                        DeleteColumn(sheet, colNameList, deletedCol, lastRowIndex);
                                    }
                                }
                            }

                            // Each step reports a fixed fraction of this refresh, scaled by
                            // CalcPercentInRefresh into m_ProgressPercentRange.
                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.55, this.m_ProgressPercentRange));

                            using ((new ScopeTimer("Inserting " + insertedCols.Count() + " columns")))
                            {
                                //Excel column count is 1-based, use to proper position columns
                                //Note that ExcelWorkSheet DeleteColumn and InsertColumn isn't Like what Spread Column do. It is 1-based!!!
                                int insertColumnIndex = 1;
                                // The counter advances once per inserted column, so the third
                                // inserted column is given position 3 regardless of what its XML
                                // says; the deletion decision is passed along as well.
                                foreach (XElement insertedCol in insertedCols)
                                {
                                    InsertColumn(sheet, colNameList, insertedCol, insertColumnIndex, lastRowIndex, deleteColumn);
                                    insertColumnIndex = insertColumnIndex + 1;
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.6, this.m_ProgressPercentRange));

                            IEnumerable<XElement> movedCols = deltaElement.Element("columndelta").Element("moved").Elements();
                            using ((new ScopeTimer("Moving " + movedCols.Count() + " columns")))
                            {
                                foreach (XElement movedCol in movedCols)
                                {
                                    // Moves run after all deletes and inserts, so they act on the
                                    // final set of columns, and the map is cleared after each one.
                                    MoveColumn(sheet, colNameList, movedCol, lastRowIndex);
                                    m_mapColHeaderPosition.Clear();
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.65, this.m_ProgressPercentRange));

                            IEnumerable<XElement> movedInsertedCols = deltaElement.Element("columndelta").Element("insertedaftermove").Elements();
                            using ((new ScopeTimer("Inserting " + movedInsertedCols.Count() + " columns after move")))
                            {
                                foreach (XElement movedinsertedcol in movedInsertedCols)
                                {
                                    // Columns inserted after a move get position 0 and a false
                                    // flag, unlike the main insert pass; any moves nested under
                                    // such a column are applied right after it is inserted.
                                    InsertColumn(sheet, colNameList, movedinsertedcol, 0, lastRowIndex, false);

                                    //We also handle moved columns that were inserted after the move
                                    if (movedinsertedcol.Element("moved") != null)
                                    {
                                        if (movedinsertedcol.Element("moved").Elements().Count() > 0)
                                        {
                                            foreach (XElement movedCol in movedinsertedcol.Element("moved").Elements())
                                            {
                                                MoveColumn(sheet, colNameList, movedCol, lastRowIndex);
                                                m_mapColHeaderPosition.Clear();
                                            }
                                        }
                                    }
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.7, this.m_ProgressPercentRange));

                            IEnumerable<XElement> deletedRows = deltaElement.Element("rowdelta").Element("deleted").Elements();
                            using ((new ScopeTimer("Deleting " + deletedRows.Count() + " rows")))
                            {
                                // Row deletes run before inserts and all use the last-row index
                                // taken before any row changes.
                                foreach (XElement deletedRow in deletedRows)
                                {
                                    DeleteRow(sheet, deletedRow, lastRowIndex);
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.75, this.m_ProgressPercentRange));

                            IEnumerable<XElement> insertedRows = deltaElement.Element("rowdelta").Element("inserted").Elements();
                            using ((new ScopeTimer("Inserting " + insertedRows.Count() + " rows")))
                            {
                                foreach (XElement insertedRow in insertedRows)
                                {
                                    // Inserted rows also receive colNameList so their cells can be
                                    // filled per column.
                                    InsertRow(sheet, colNameList, insertedRow, lastRowIndex);
                                }
                            }
                            // Re-read because inserts may have added rows below the old last row;
                            // updates, visibility changes, moves and the later column steps use
                            // this new value.
                            lastRowIndex = GetLastRowIndex(sheet);

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.8, this.m_ProgressPercentRange));

                            IEnumerable<XElement> updatedRows = deltaElement.Element("rowdelta").Element("updated").Elements();
                            using ((new ScopeTimer("Updating " + updatedRows.Count() + " rows")))
                            {
                                GaldalinTrace.WriteLine("Update Rows : " + updatedRows.Count());
                                // k counts processed rows. The "..." line is written only once,
                                // when k reaches exactly 100, while the plain count line is
                                // written after every row.
                                int k = 0;

                                foreach (XElement updatedRow in updatedRows)
                                {
                                    UpdateRow(sheet, colNameList, updatedRow, lastRowIndex);
                                    if (++k == 100)
                                    {
                                        GaldalinTrace.WriteLine("Updated " + k + " rows...");
                                    }
                                    GaldalinTrace.WriteLine("Updated " + k + " rows");
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.85, this.m_ProgressPercentRange));

                            IEnumerable<XElement> visibleChangeRows = deltaElement.Element("rowdelta").Element("visiblechange").Elements();
                            using ((new ScopeTimer("Changing visibility of " + visibleChangeRows.Count() + " rows")))
                            {
                                foreach (var visibleChangeRow in visibleChangeRows)
                                {
                                    VisibleChangeRow(sheet, visibleChangeRow, lastRowIndex);
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.9, this.m_ProgressPercentRange));

                            IEnumerable<XElement> movedRows = deltaElement.Element("rowdelta").Element("moved").Elements();
                            using ((new ScopeTimer("Moving " + movedRows.Count() + " rows")))
                            {
                                foreach (XElement movedRow in movedRows)
                                {
                                    // Row moves come after updates and visibility changes, and use
                                    // the last-row index refreshed after the inserts.
                                    MoveRow(sheet, movedRow, lastRowIndex);
                                }
                            }

                            this.ProgressBar.Update(ProgressBarManager.CalcPercentInRefresh(.95, this.m_ProgressPercentRange));

                            IEnumerable<XElement> movedInsertedRows = deltaElement.Element("rowdelta").Element("insertedaftermove").Elements();
                            using ((new ScopeTimer("Inserting " + movedInsertedRows.Count() + " rows after move")))
                            {
                                foreach (XElement movedInsertedRow in movedInsertedRows)
                                {
                                    // Rows inserted after a move may carry their own moved list,
                                    // which is replayed straight after that insert.
                                    InsertRow(sheet, colNameList, movedInsertedRow, lastRowIndex);

                                    //We also handle moved rows that inserted after the move
                                    if (movedInsertedRow.Element("moved") != null)
                                    {
                                        if (movedInsertedRow.Element("moved").Elements().Count() > 0)
                                        {
                                            foreach (XElement movedRow in movedInsertedRow.Element("moved").Elements())
                                            {
                                                MoveRow(sheet, movedRow, lastRowIndex);
                                            }
                                        }
                                    }
                                }
                            }

                            // Column visibility is applied last among the delta steps, after all
                            // row changes, using the refreshed last row.
                            var visibleColumnElements = deltaElement.Element("columndelta").Element("visiblechange").Elements();
                            using ((new ScopeTimer("Changing visibility of " + visibleColumnElements.Count() + " columns")))
                            {
                                foreach (var visibleColumn in visibleColumnElements)
                                {
                                    VisibleChangeColumn(sheet, colNameList, visibleColumn, lastRowIndex);
                                }
                            }


                            using ((new ScopeTimer("Calculating Usercolumns")))
                            {
                                if (m_IsTbWorkpaper)
                                {
                                    // For TB workpapers, the header cell in each column from
                                    // colNameList[2] onward is read from the header row. The whole
                                    // column is bolded when its text contains "FS" or "FT"; with 8
                                    // names, indices 2 to 7 are checked.
                                    Range hr = GetColHeaderRow(sheet, colNameList, lastRowIndex);
                                    Range hc = null;
                                    string cellValue = null;
                                    string colName = null;

                                    for (int index = 2; index < colNameList.Count(); index++)
                                    {
                                        colName = colNameList[index];
                                        hc = hr.Cells[missing, colName];
                                        // Value2 is converted to text, so numeric or date header
                                        // cells are read as text; empty headers come back empty
                                        // and are not bolded.
                                        cellValue = Convert.ToString((object)hc.Value2);
                                        if (cellValue != null)
                                        {
                                            if (cellValue.Contains("FS") || cellValue.Contains("FT"))
                                            {
                                                sheet.Columns[colName, Type.Missing].EntireColumn.Font.Bold = true;
                                            }
                                        }
                                    }
                                }
                                else if (xmlReportParam.Attribute("type") != null && (WorkpaperTypeInFund)Enum.Parse(typeof(WorkpaperTypeInFund), xmlReportParam.Attribute("type").Value) != WorkpaperTypeInFund.CurATB)
                                {
                                    // This branch runs only when the report type attribute exists
                                    // and parses to a value other than CurATB. Enum.Parse throws
                                    // on text that is not a member name, and that exception is
                                    // caught and rethrown below. Widths are taken from the
                                    // children of every parameter named usercolumns and matched in
                                    // order to colNameList[2], [3] and so on in row 1. More user
                                    // columns than names left in the list makes the indexer throw.
                                    int index = 2;
                                    foreach (XElement usercolumn in (from p in xmlReportParam.Element("parameters").Elements("parameter")
                                                                    where p.Attribute("name") != null && p.Attribute("name").Value.IsStringEqual("usercolumns")
                                                                    select p).Elements())
                                    {
                                        Range hc = sheet.Cells[1, colNameList[index]];
                                        double colwidth = 0;
                                        if (usercolumn != null && usercolumn.Attribute("colWidth") != null)
                                        {
                                            colwidth = Convert.ToDouble(usercolumn.Attribute("colWidth").Value);
                                            // The width is written only when it differs, which
                                            // avoids a COM write for columns that already match.
                                            if (colwidth != hc.ColumnWidth)
                                            {
                                                hc.ColumnWidth = (object)colwidth;
                                            }
                                        }

                                        index++;
                                    }
                                }
                            }
                        }
                        catch (Exception ex1)
                        {
                            // Plain throw keeps the original stack trace after the exception is
                            // traced.
                            GaldalinTrace.WriteException(ex1);
                            throw;
                        }
                    }
                }

                /// <summary>
                /// Writes every row element of xmlCurrentElemnt as a new worksheet row and returns
                /// the range of the last row written. If the rows element is empty, the incoming
                /// rowRange is returned unchanged; a missing columns or rows element throws, and
                /// the exception is traced and rethrown.
                /// </summary>
                private Range RefreshSheet(Worksheet sheet, XElement instanceXMLElement, XElement parameterXML, XElement xmlCurrentElemnt, Range rowRange)
                {
                    using (var cmdTimer = new FunctionTimer())
                    {           
                        try
                        {

                            var columns = xmlCurrentElemnt.Element("columns").Elements("column");

                            var allRows = xmlCurrentElemnt.Element("rows").Elements("row");
 
                            // Uses the same rule as above, with one generated name per column
                            // element and the first four dropped, but counted from this element's
                            // own columns.
                            List<string> ColExcelNames = ExcelStringHelper.ExcelColumnNames(columns.Count()).Where((cellName, index) => index > 3).ToList();
                            // With a null rowRange the first row goes to worksheet row 1;
                            // otherwise it goes one below the passed range. For example,
                            // rowRange.Row of 10 puts the first row at 11, and each later row is
                            // placed under the range the previous UpdateRow returned.
                            foreach (var row in allRows)
                            {
                                //It will append a row return below current row
                                rowRange = UpdateRow(sheet, ColExcelNames, columns, row, rowRange == null ? 1 : rowRange.Row + 1);                                                                
                            }
                             
                            // The returned range lets a caller chain another call to continue
                            // below the last written row.
                            return rowRange;
                        }
                        catch (Exception ex1)
                        {
                            GaldalinTrace.WriteException(ex1);
                            throw;
                                               
                        }

                    }        
                }
            }

        }

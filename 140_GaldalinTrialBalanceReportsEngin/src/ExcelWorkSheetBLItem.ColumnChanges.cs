using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using System.Linq;
using Galdalin.TrialBalance.Reports.Resources.Strings;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using Galdalin.CommonLibrary.Tracing;

    public partial class ExcelWorkSheetBLItem
    {

        /// <summary>
        /// Inserts the columns based on config.
        /// <para>The position at which the column to be inserted is based on its previous or next tag and creates a new entry.</para>
        /// </summary>
        /// <param name="sheet">The excel sheet</param>
        /// <param name="cellNames">The existing column cell names in excel worksheet</param>
        /// <param name="insertedColumn">The inserted config element</param>
        private void InsertColumn(Worksheet sheet, List<string> cellNames, XElement insertedColumn, int colCount, int lastIndex, bool onlyInsert)
        {
            try
            {
                using (new FunctionTimer())
                {
                    string Cellname = null;
                    string tag = insertedColumn.Attribute("tag").Value;
                    string ntag = insertedColumn.Attribute("ntag") != null ? insertedColumn.Attribute("ntag").Value : null;
                    string ptag = insertedColumn.Attribute("ptag") != null ? insertedColumn.Attribute("ptag").Value : null;
                    Range colheaderRow = GetColHeaderRow(sheet, cellNames, lastIndex);
                    if (!onlyInsert)
                    {
                        if (!string.IsNullOrEmpty(ptag))
                        {
                            Cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, ptag, lastIndex);
                            // The slot after the previous-tag column is where the new column goes;
                            // an IndexOf result of -1 gives index 0, so a tag that is not found
                            // lands on the first name in the list.
                            Cellname = cellNames[cellNames.IndexOf(Cellname) + 1];
                        }

                        // The next tag is used only when no previous tag was given, placing the
                        // new column at the next-tag column so that column shifts right.
                        if (string.IsNullOrEmpty(Cellname) && !string.IsNullOrEmpty(ntag))
                        {
                            Cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, ntag, lastIndex);
                        }

                        Range startRange = sheet.Cells[1, Cellname];
                        Range lastRange = sheet.Cells[lastIndex, Cellname];
                        Range selectedRange = sheet.Range[startRange, lastRange];
                        // Only rows 1 to lastIndex are shifted right, not the whole column, so
                        // cells below the report keep their places.
                        selectedRange.Insert(Type.Missing, XlInsertShiftDirection.xlShiftToRight);
                        selectedRange.EntireColumn.Hidden = false;

                        if (!m_IsTbWorkpaper)
                        {
                            if (insertedColumn.Attribute("colWidth") != null)
                                selectedRange.EntireColumn.ColumnWidth = Convert.ToDouble(insertedColumn.Attribute("colWidth").Value);
                        }
                        else
                        {
                            // Workpaper sheets always get the fixed fund-sheet width and ignore
                            // any colWidth in the config.
                            if (selectedRange.EntireColumn.ColumnWidth != TBFundSheetDefaultColWidth)
                                selectedRange.EntireColumn.ColumnWidth = TBFundSheetDefaultColWidth;
                        }

                        // The references are rebuilt from the cell name after the insert, so they
                        // point at the new blank column and not at the shifted cells.
                        startRange = sheet.Cells[1, Cellname];
                        // Rows above the column header row take the header style; the header row
                        // and the rows below it down to lastIndex get Normal.
                        lastRange = sheet.Cells[colheaderRow.Row - 1, Cellname];
                        selectedRange = sheet.Range[startRange, lastRange];
                        selectedRange.Style = "ReportHeaderRowCol.*";

                        startRange = sheet.Cells[colheaderRow.Row, Cellname];
                        lastRange = sheet.Cells[lastIndex, Cellname];
                        selectedRange = sheet.Range[startRange, lastRange];
                        selectedRange.Style = "Normal";
                        // The leading apostrophe makes the spreadsheet keep the tag as literal
                        // text instead of parsing it as a number or formula.
                        this.RenderCell(sheet, colheaderRow, Cellname, "'" + tag, "ColumnMetadataRowBalanceCol");
                    }
                    else
                    {
                        // With onlyInsert set, no cells are shifted; the column just after the
                        // current colCount is unhidden and tagged, which relies on cellNames
                        // having more than colCount + 1 entries.
                        int colPos = colCount + 1;
                        Cellname = cellNames[colPos];
                        sheet.Cells[1, Cellname].EntireColumn.Hidden = false;
                        RenderCell(sheet, colheaderRow, Cellname, "'" + tag, "ColumnMetadataRowBalanceCol");
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes the columns based on config row.
        /// <para>This method will look up the column in the sheet whose tag matches the tag name to be deleted.</para>
        /// <para>The column entry is then removed from the sheet.</para>
        /// </summary>
        /// <param name="sheet">The excel worksheet</param>
        /// <param name="cellNames">The existing column cell names in excel worksheet</param>
        /// <param name="deletedColumn">The deleted config element</param>
        private void DeleteColumn(Worksheet sheet, List<string> cellNames, XElement deletedColumn, int lastIndex)
        {
            try
            {
                using (new FunctionTimer())
                {

                    string oldtag = deletedColumn.Attribute("oldtag").Value;
                    string cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, oldtag, lastIndex);
                    Range selectedRange = sheet.Cells[1, cellname];
                    // The tag is dropped from the header position map before the column is
                    // deleted, so later lookups do not resolve to a column that no longer exists.
                    m_mapColHeaderTagPosition.Remove(oldtag);
                    // The whole column is deleted, including any cells below lastIndex, and the
                    // columns to its right shift left.
                    selectedRange.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Moves the columns based on the config file.
        /// <para>If the column to be moved is present in the sheet it will be moved based on its next and previous tag.</para>
        /// </summary>
        /// <param name="sheet">The excel worksheet</param>
        /// <param name="cellNames">The existing column cell names in excel worksheet</param>
        /// <param name="movedColumn">The move config element</param>
        private void MoveColumn(Worksheet sheet, List<string> cellNames, XElement movedColumn, int lastIndex)
        {
            try
            {
                using (new FunctionTimer())
                {
                    Range startRange = null;
                    Range lastRange = null;
                    Range selectedRange = null;
                    Range newselectedrange = null;

                    string tag = movedColumn.Attribute("tag") != null ? movedColumn.Attribute("tag").Value : null;
                    string ntag = movedColumn.Attribute("ntag") != null ? movedColumn.Attribute("ntag").Value : null;
                    string ptag = movedColumn.Attribute("ptag") != null ? movedColumn.Attribute("ptag").Value : null;

                    string cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, tag, lastIndex);

                    startRange = sheet.Cells[1, cellname];
                    lastRange = sheet.Cells[lastIndex, cellname];
                    selectedRange = sheet.Range[startRange, lastRange];

                    if (selectedRange != null)
                    {
                        // we need to find next tag name and previous tag name in the new sheet.
                        if (!string.IsNullOrEmpty(ptag))
                        {
                            // The target is found while the moved column is still in place, so it
                            // is the position in the sheet as it stands before the move.
                            cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, ptag, lastIndex);
                            cellname = cellNames[cellNames.IndexOf(cellname) + 1];
                        }

                        // The next tag is only consulted when no previous tag was given, matching
                        // the target that InsertColumn opens.
                        if (string.IsNullOrEmpty(ptag) && !string.IsNullOrEmpty(ntag))
                        {
                            cellname = GetCorrectCellpositionBasedOnTag(sheet, cellNames, ntag, lastIndex);
                        }

                        if (!string.IsNullOrEmpty(cellname))
                        {
                            // InsertColumn works out the same target from the ptag and ntag of the
                            // moved element and opens a blank styled column there. If that column
                            // lies left of the source, the source cells shift right while
                            // selectedRange still addresses the old cells.
                            this.InsertColumn(sheet, cellNames, movedColumn, 0, lastIndex, false);
                            startRange = sheet.Cells[1, cellname];
                            lastRange = sheet.Cells[lastIndex, cellname];
                            newselectedrange = sheet.Range[startRange, lastRange];

                            // Copying before the delete keeps the values and formats of the moved
                            // column, and the tag is then dropped from the position map.
                            selectedRange.Copy(newselectedrange);
                            m_mapColHeaderTagPosition.Remove(tag);
                            selectedRange.Delete(Type.Missing);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Gets the last row index.
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        private int GetLastRowIndex(Worksheet sheet)
        {
            int lastIndex = 0;
            try
            {
                // Searching backwards for "*" from the first cell wraps round to the last used
                // cell in the sheet, so its row is the last used row. If the sheet is empty, Find
                // returns null and reading Row throws.
                lastIndex = sheet.Cells.Find("*", sheet.Cells[1, Type.Missing], Type.Missing, Type.Missing, Type.Missing, XlSearchDirection.xlPrevious).Row;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
            return lastIndex;
        }

        /// <summary>
        /// Gets the last data row index.
        /// <para>It searches for the first empty cell in the 1st column of the sheet and returns its row.</para>
        /// </summary>
        /// <param name="sheet">The worksheet in which search needs to be performed.</param>
        private int GetReportLastRowIndex(Worksheet sheet)
        {
            int lastIndex = 0;

            try
            {
                // The search of column A for an empty value gives the row of the first empty cell
                // found there, which is taken as the end of the report data.
                lastIndex = sheet.Columns["A"].Cells.Find(string.Empty).Row;

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }

            return lastIndex;
        }
    }
}

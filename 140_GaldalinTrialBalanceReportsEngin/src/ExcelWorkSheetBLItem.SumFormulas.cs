/*
 * Writes report rows described by XML row and cell elements into an Excel worksheet through Office
 * COM interop, and puts SUM formulas into total rows. One UpdateRow overload builds the row at a
 * given sheet index and records its range under the row tag in m_ExcelRowRanges. The other refills
 * cells of a row found by its tag. Both finish with GetEmptyAndZeroCellElement for zero and blank
 * columns. UpdateSumFormulas turns sumFormulaTags into a compact row-number list via
 * GenerateFormulaRowIndexes, then into one =SUM per column via GenerateSumFormula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Xml.Linq;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Excel;
using Galdalin.CommonLibrary.Tracing;
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    // Base class helper for transforming sheet.xml -> sheetbl.xml -> Excel Spreadsheet
    public partial class ExcelWorkSheetBLItem
    {
        #region Sum rows
        /// <summary>
        /// Update cells for rows with SumFormula attribute
        /// </summary>
        /// <param name="sumRows"></param>
        /// <param name="sheet"></param>
        /// <param name="lastIndex"></param>
        private void UpdateSumFormulas(IEnumerable<XElement> sumRows, Worksheet sheet, int lastIndex, List<string> cellNames, IEnumerable<XElement> colElements)
        {
            try
            {
                // The number of sum rows is passed to FunctionTimer, and Count() enumerates
                // sumRows once more before the loop starts.
                using (new FunctionTimer("", "count=" + sumRows.Count().ToString()))
                {
                    string funcName = string.Empty;
                    foreach (XElement rowElement in sumRows)
                    {
                        string strTag = rowElement.Attribute("tag").Value;

                        // A row whose tag has no range on the sheet is skipped, so its cells are
                        // left untouched.
                        Range rangeRow = GetRowRange(sheet, strTag, lastIndex);
                        if (rangeRow != null)
                        {
                            // The same row-number list, such as "10:12,15", is used for every
                            // column of this row; only the column name changes per column.
                            funcName = GenerateFormulaRowIndexes(sheet, rowElement, lastIndex);
                            string strSumFormula = string.Empty;

                            IEnumerable<XElement> xeCells = rowElement.Elements("cell");
                            List<int> colCells = new List<int>();
                            foreach (XElement cellelm in xeCells)
                            {

                                XAttribute xaCellvalue = cellelm.Attribute("v");
                                XElement xeColumnlm = colElements.FirstOrDefault(pre => pre.Attribute("pos").Value
                                     == cellelm.Attribute("col").Value);
                                double dinput = 0;
                                // A cell is chosen only if it lies past column 2, its column
                                // definition (matched on the pos attribute) has no formula
                                // attribute, and its v value parses as a number; text cells and
                                // formula columns keep what they have.
                                if (cellelm.Attribute("col") != null && Convert.ToInt32(cellelm.Attribute("col").Value) > 2
                                    && xeColumnlm != null && xeColumnlm.Attribute("formula") == null &&
                                    xaCellvalue != null && double.TryParse(xaCellvalue.Value, out dinput))
                                {
                                    colCells.Add(Convert.ToInt32(cellelm.Attribute("col").Value));
                                }

                            }
                            // Columns listed in zv, as comma-separated 1-based positions, are also
                            // summed, so a total row whose own values were zero still receives
                            // formulas there.
                            if (rowElement.Attribute("zv") != null && !string.IsNullOrEmpty(rowElement.Attribute("zv").Value))
                            {
                                foreach (string colPositions in rowElement.Attribute("zv").Value.Split(','))
                                {
                                    colCells.Add(Convert.ToInt32(colPositions));
                                }
                            }
                            

                            // Columns are handled in ascending order; a column present both as a
                            // numeric cell and in zv is visited twice and gets the same formula
                            // twice.
                            foreach (int colCellPos in colCells.OrderBy(param => param))
                            {
                                // colCellPos is 1-based while cellNames is 0-based, hence the
                                // minus one: column 4 uses cellNames[3].
                                strSumFormula = GenerateSumFormula(cellNames, colCellPos - 1, funcName);
                                string cellAddress = GetCorrectCellpositionBasedOnIndex(sheet, cellNames, colCellPos.ToString(), lastIndex);
                                if (cellAddress != null)
                                {
                                    Range oRng = (Range)rangeRow.Cells[missing, cellAddress];
                                    // When sumFormulaTags is empty, any existing formula in these
                                    // cells is cleared instead of a new one being written.
                                    if (string.IsNullOrEmpty(rowElement.Attribute("sumFormulaTags").Value))
                                    {
                                        if (oRng.HasFormula)
                                        {
                                            oRng.Formula = "";
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(strSumFormula))
                                    {
                                        // An empty formula string, which results when none of the
                                        // tagged rows resolved to a range, leaves the cell as it
                                        // is.
                                        oRng.Formula = strSumFormula;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with throw;, which keeps the original stack
                // trace; every method here follows this pattern.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Generate sum formula for a given column
        /// </summary>
        /// <param name="cIndex"></param>
        /// <param name="formulaRowIndexes"></param>
        /// <returns></returns>
        private static string GenerateSumFormula(List<string> cellNames, int cIndex, string formulaRowIndexes)
        {
            // Prefixes every row number in the list with the column name and wraps the whole in
            // =SUM(...). With cellNames[cIndex] = "D" and "10:12,15", splitting on ':' gives "10"
            // and "12,15", producing "D10:" then "D12,D15:"; the trailing ':' is trimmed, giving
            // "=SUM(D10:D12,D15)".
            string funcName;
            try
            {
                funcName = string.Empty;
                // A null or empty row list returns an empty string, not "=SUM()", which
                // UpdateSumFormulas treats as no formula.
                if (!string.IsNullOrEmpty(formulaRowIndexes))
                {
                    if (formulaRowIndexes.Contains(':'))
                    {
                        foreach (string strRowIndex in formulaRowIndexes.Split(':'))
                        {
                            // A ':'-piece that holds commas ends one range and then lists single
                            // rows; each number gets the column prefix, and the appended ':' joins
                            // the last one to the next piece, so "10:12,15:16" becomes
                            // "D10:D12,D15:D16".
                            if (strRowIndex.Contains(","))
                            {
                                foreach (string strVal in strRowIndex.Split(','))
                                {
                                    funcName += cellNames[cIndex] + strVal + ",";
                                }
                                funcName = funcName.TrimEnd(',');
                                funcName += ":";
                            }
                            else
                            {
                                funcName += cellNames[cIndex] + strRowIndex + ":";
                            }
                        }
                        funcName = funcName.TrimEnd(':');
                    }
                    else if (formulaRowIndexes.Contains(","))
                    {
                        // Without ':' a comma list such as "10,15" becomes "D10,D15", and a single
                        // row "10" falls to the else branch and becomes "D10".
                        foreach (string strRowIndex in formulaRowIndexes.Split(','))
                        {
                            funcName += cellNames[cIndex] + strRowIndex + ",";
                        }
                        funcName = funcName.TrimEnd(',');
                    }
                    else
                        funcName += cellNames[cIndex] + formulaRowIndexes;
                }
                if (!string.IsNullOrEmpty(funcName))
                    funcName = "=SUM(" + funcName + ")";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return funcName;
        }

        /// <summary>
        /// Generates a usable Range address list given rows with
        /// SumFormulaTags, which are comma separated names of other
        /// rows.
        /// The range address list is also comma separated to the left
        /// column of the range
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowElement"></param>
        /// <param name="lastIndex"></param>
        /// <returns></returns>
        private string GenerateFormulaRowIndexes(Worksheet sheet, XElement rowElement, int lastIndex)
        {
            // Resolves each tag in sumFormulaTags to its sheet row through GetRowRange and
            // collapses runs of consecutive rows into "first:last" pieces separated by commas.
            // Tags with no range are skipped, and a missing or empty sumFormulaTags yields an
            // empty string.
            string strRowIndex;
            try
            {
                strRowIndex = string.Empty;
                if (rowElement.Attribute("sumFormulaTags") != null && !string.IsNullOrEmpty(rowElement.Attribute("sumFormulaTags").Value))
                {
                    string[] arrTags = rowElement.Attribute("sumFormulaTags").Value.Split(',');
                    // Despite its name, column holds the row number of the previously resolved
                    // tag; 0 means no tag has resolved yet.
                    int column = 0;

                    foreach (string tag in arrTags)
                    {
                        // Runs are only detected when tags are listed in ascending rows one apart:
                        // rows 12 then 11 give "12,11", not a range.
                        Range r = GetRowRange(sheet, tag, lastIndex);
                        if (r != null)
                        {
                            // Consecutive tag rows collapse into a range: for tags on rows 10, 11,
                            // 12 and 15 the result builds as "10," then "10:" then "10:" again,
                            // then "10:12,15,", so it yields "10:12,15".
                            if (column != 0 && column == r.Row - 1)
                            {
                                //multiple ": no need to append,"
                                strRowIndex = strRowIndex.TrimEnd(',').TrimEnd(':') + ":";
                            }
                            else
                            {
                                // When an open run has just ended, its "first:" is closed with the
                                // previous row before the new row is appended.
                                if (strRowIndex.EndsWith(":"))
                                    strRowIndex += column + ",";
                                strRowIndex += r.Row + ",";
                            }
                            column = r.Row;
                        }
                    }
                    // A run still open at the end is closed with the last row, so tags on rows 10
                    // and 11 give "10:11"; otherwise the trailing comma is dropped.
                    if (strRowIndex.ToString().EndsWith(":"))
                        strRowIndex += column;
                    else
                        strRowIndex = strRowIndex.TrimEnd(',');
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return strRowIndex;
        }
        #endregion

        #region By Row

        private void UpdateRow(Worksheet sheet, List<string> cellNames, XElement rowElement, int lastIndex)
        {
            // Refills an existing row, located by its tag, from its cell elements; a row with no
            // range on the sheet is skipped.
            try
            {
                string strTag = rowElement.Attribute("tag") != null ? rowElement.Attribute("tag").Value : null;
                Range rangeRow = GetRowRange(sheet, strTag, lastIndex);

                if (rangeRow != null)
                {
                    foreach (XElement cellElement in rowElement.Elements("cell"))
                    {
                        string strColIndex = cellElement.Attribute("col").Value;
                        string strValue = string.Empty;

                        // When isfunction is "True", v is written as a formula with a leading '='
                        // only if OpenXMLRender.checkValidFunction accepts it; otherwise the cell
                        // is written empty.
                        if (cellElement.Attribute("isfunction") != null && cellElement.Attribute("isfunction").Value.IsStringEqual(bool.TrueString))
                        {
                            if (!new OpenXMLRender().checkValidFunction(cellElement.Attribute("v").Value))
                            {
                                strValue = string.Empty;
                            }
                            else
                            {
                                strValue = "=" + cellElement.Attribute("v").Value;
                            }
                        }
                        else
                            strValue = cellElement.Attribute("v").Value;

                        // A leading apostrophe makes Excel keep the value as text, so values in
                        // this metadata row are not read as numbers or formulas.
                        if (strTag.IsStringEqual("Col_Metadata_row_2"))
                            strValue = @"'" + strValue;
                        // We have precalculated the style value
                        // and stored it here
                        string cellStyle = cellElement.Attribute("style").Value;

                        // The cell's 1-based col attribute is turned into a column address by
                        // GetCorrectCellpositionBasedOnIndex, which also receives lastIndex.
                        RenderCell(sheet, rangeRow, GetCorrectCellpositionBasedOnIndex(sheet, cellNames, strColIndex, lastIndex), strValue, cellStyle);
                    }
                    // Runs after the cell loop so the zero and blank columns listed on the row
                    // overwrite whatever the loop wrote there.
                    GetEmptyAndZeroCellElement(sheet, rangeRow, cellNames, m_ColElements.Elements("column"), rowElement);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        // Tree nodes are of different length when opened or closed, so names change
        private Range UpdateRow(Worksheet sheet, List<string> cellNames, IEnumerable<XElement> colElements, XElement rowElement, int rowIndex)
        {
            // Builds the sheet row at rowIndex from the row element and returns its range, which
            // is also kept under the row's tag.
            Range newRowRange = null;

            try
            {
                //
                // Last stands for the number or cells in row,however we use the cells column position to fetch cellname
                // strarting from A.so we dont to worry about last index.
                // We only need cell count to determine last extra cells if iit is thre
                //
                IEnumerable<XElement> rowCellElements = rowElement.Elements("cell");
                string strTag = rowElement.Attribute("tag") != null ? rowElement.Attribute("tag").Value : null;

                // Not Optimized, because we don't know what is in sheet
                // new row range
                newRowRange = (Range)sheet.Rows[rowIndex, missing];
                

                int colsCount = 0;

                // The row is unhidden first so a reused row starts visible; hideRow or grouprows
                // may hide it again at the end.
                newRowRange.Hidden = false;

                // New rows indentation is done here

                RenderCell(sheet, newRowRange, "A", strTag, null);
                string cellValue = string.Empty;
                XElement xeColumn = null;
                XAttribute stXattr = null;
                XAttribute stXattrCellFunc = null;
                string style = null;
                string styleOverRide = null;

                //Render only actual populated cell rows
                foreach (XElement cellElement in rowCellElements)
                {
                    // col is 1-based; colElements and cellNames are both indexed with col - 1, so
                    // the nth column element must describe column n.
                    colsCount = Convert.ToInt32(cellElement.Attribute("col").Value);
                    stXattr = cellElement.Attribute("v");
                    stXattrCellFunc = cellElement.Attribute("f");
                    cellValue = string.Empty;
                    // Cells with neither v nor f are still rendered with an empty value, so their
                    // style is still applied.
                    if (stXattr != null || stXattrCellFunc!=null)
                    {
                        xeColumn = colElements.ElementAt(colsCount - 1);
                        double result = 0;
                        //if this column is there in the column list then get the style of that column in consideration
                        if (colsCount > 2 && xeColumn != null && xeColumn.Attribute("formula") == null &&
                            stXattr != null && Double.TryParse(stXattr.Value, out result))
                        {
                            // Precedence: a numeric v in a non-formula column past column 2 is
                            // written as-is; otherwise f becomes the formula "=" + f; otherwise v
                            // is written as text.
                            cellValue = cellElement.Attribute("v").Value;
                        }
                        else if (stXattrCellFunc != null)
                        {
                            cellValue = "=" + cellElement.Attribute("f").Value;
                        }
                        else
                        {
                            cellValue = stXattr.Value.ToString();
                        }
                    }

                    // Styles are concatenated strings: the row style followed by the cell's
                    // styleoverride, or the row style followed by the column's style when there is
                    // no override.
                    if (cellElement.Attribute("styleoverride") != null)
                    {
                        // The cell style should consider the row's style attribute because it might have been styled to get the parent row style
                        styleOverRide = (rowElement.Attribute("style") != null ? rowElement.Attribute("style").Value : string.Empty) + cellElement.Attribute("styleoverride").Value;
                    }
                    else if (rowElement.Attribute("style") != null)
                        styleOverRide = rowElement.Attribute("style").Value + colElements.ElementAt(colsCount - 1).Attribute("style").Value;

                    if (strTag.IsStringEqual("Col_Metadata_row_2"))
                        cellValue = @"'" + cellValue;
                    RenderCell(sheet, newRowRange, cellNames[colsCount - 1], cellValue, styleOverRide);

                    // A special attribute "span" in output Sheetbl.xml merges cells
                    if (cellElement.Attribute("span") != null)
                    {
                        // span counts the cell itself: a cell at col 3 with span 2 merges
                        // cellNames[2] through cellNames[3], that is columns 3 and 4.
                        int span = Convert.ToInt32(cellElement.Attribute("span").Value);
                        ((Range)sheet.Range[newRowRange.Cells[missing, cellNames[colsCount - 1]], newRowRange.Cells[missing, cellNames[colsCount - 1 + span - 1]]]).Merge(System.Type.Missing);
                    }

                   
                }

                // grab metadata attributes and render empty cells
                GetEmptyAndZeroCellElement(sheet, newRowRange, cellNames, m_ColElements.Elements("column"), rowElement);

                // hideRow is compared against "True"; a hidden row keeps its content.
                if (rowElement.Attribute("hideRow") != null && rowElement.Attribute("hideRow").Value.IsStringEqual("True"))
                {
                    newRowRange.Hidden = true;
                }

                //#1 If rows has grouprows,Then rows has to be grouped together with some offset.
                //#2 We are grouping rows by calling group() method.default offset is 1

                if (rowElement.Attribute("grouprows") != null && rowElement.Attribute("grouprows").Value.IsStringEqual("True"))
                {
                    // Grouped rows get outline level 1 and start collapsed and hidden, so they can
                    // be expanded through the Excel outline control.
                    newRowRange.OutlineLevel = 1;
                    newRowRange.Group(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                    newRowRange.Hidden = true;
                }

                // The range is stored under the row's tag after all rendering, hiding and grouping
                // are done.
                m_ExcelRowRanges.Add(strTag, newRowRange);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return newRowRange;
        }


        // Helpers
        private void GetEmptyAndZeroCellElement(Worksheet sheet, Range newRowRange, List<string> cellNames, IEnumerable<XElement> colElements, XElement rowElement)
        {
            try
            {
                // Writes the text "0.00" into each column listed in zv and an empty string into
                // each column listed in ev, both given as comma-separated 1-based positions.
                // Because ev is handled second, a column listed in both ends blank.
                string setValue = null;
                int colIndexInt = 0;
                string formattingString = null;
                if (rowElement.Attribute("zv") != null && !string.IsNullOrEmpty(rowElement.Attribute("zv").Value))
                {
                    string[] arrZeroVals = rowElement.Attribute("zv").Value.Split(',');
                    setValue = "0.00";
                    foreach (string strZero in arrZeroVals)
                    {
                        colIndexInt = Convert.ToInt32(strZero);
                        if (rowElement.Attribute("style") != null)
                        {
                            // With a row style present, each cell's format is the row style
                            // followed by that column's style, the same rule UpdateRow uses for
                            // cells without an override.
                            formattingString = rowElement.Attribute("style").Value + colElements.ElementAt(colIndexInt - 1).Attribute("style").Value;
                        }
                        RenderCell(sheet, newRowRange, cellNames[colIndexInt - 1], setValue, formattingString);
                    }
                }

                // blank
                if (rowElement.Attribute("ev") != null && !string.IsNullOrEmpty(rowElement.Attribute("ev").Value))
                {
                    string[] arrBlankVals = rowElement.Attribute("ev").Value.Split(',');
                    setValue = string.Empty;

                    foreach (string strBlank in arrBlankVals)
                    {
                        colIndexInt = Convert.ToInt32(strBlank);
                        if (rowElement.Attribute("style") != null)
                        {
                            // Blank cells take the same combined row and column format as zero
                            // cells, so a cleared cell keeps the row's look.
                            formattingString = rowElement.Attribute("style").Value + colElements.ElementAt(colIndexInt - 1).Attribute("style").Value;
                        }
                        RenderCell(sheet, newRowRange, cellNames[colIndexInt - 1], setValue, formattingString);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

    }
}

#pragma warning disable 1591

using System;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using OffFx = Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using System.Linq;
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
         #region private methods
        private void InsertRow(Worksheet sheet, List<string> cellNames, XElement rowElement, int lastIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //the parent tag is the position in the sheet where we will insert this row
                    string rParentTag = rowElement.Attribute("ptag") != null ? rowElement.Attribute("ptag").Value : null;

                    // If the parent tag cannot be found, nothing is inserted and no error is
                    // raised.
                    Range cloneFrom = GetRowRange(sheet, rParentTag, lastIndex);
                    if (cloneFrom != null)
                    {
                        //Write an empty row
                       
                        if ((sheet.Rows[cloneFrom.Row + 1, Type.Missing]).EntireRow.Insert(missing, false))
                        {
                            // The new empty row sits directly under the parent. The parent's own
                            // row number does not change, because the insert happens below it.
                            Range cloneRowTo = (Range)sheet.Rows[cloneFrom.Row + 1, Type.Missing];

                            //this means it doesn;t have any cells but only a row. we will take the style form the parent tag element
                            IEnumerable<XElement> cells = rowElement.Elements("cell");
                            // The row-level style is used only when the row has no cell elements.
                            // Otherwise each cell carries its own style.
                            if (cells.Count() == 0)
                            {
                                if(rowElement.Attribute("style") != null)
                                {
                                    try
                                    {
                                        // A style name that Excel rejects is ignored, and the row
                                        // keeps its inherited formatting.
                                        cloneRowTo.Style = rowElement.Attribute("style").Value;
                                    }
                                    catch(Exception)
                                    {
                                        
                                    }
                                }
                            }
                            //process descriptive text cell
                            RenderCell(sheet, cloneRowTo, "A", rowElement.Attribute("tag").Value, string.Empty);
                            foreach (XElement cell in cells)
                            {
                                string col = cell.Attribute("col").Value;
                                string value = cell.Attribute("f") != null ? "=" + cell.Attribute("f").Value : cell.Attribute("v").Value;
                                if (cell.Attribute("f") != null)
                                {
                                    OpenXMLRender m_render = new OpenXMLRender();
                                    // Every '=' is turned into a space only for the validity
                                    // check, and Trim removes the leading one. The value written
                                    // to the cell keeps the original formula.
                                    string formula = value.Replace('=', ' ');
                                    if (!m_render.checkValidFunction(formula.Trim()))
                                    {
                                        // A formula whose function fails the check is written as
                                        // an empty cell rather than left out, so the cell still
                                        // gets its style.
                                        value = string.Empty;
                                    }
                                }
                                string style = cell.Attribute("style").Value;
                                RenderCell(sheet, cloneRowTo, GetCorrectCellpositionBasedOnIndex(sheet, cellNames, col, lastIndex), value, style);
                                if (cell.Attribute("span") != null)
                                {
                                    // The span counts cells including the starting one, and "col"
                                    // is 1-based. For example, col=3 with span=2 merges
                                    // cellNames[2] through cellNames[3]; span=1 merges a single
                                    // cell.
                                    int Length = Convert.ToInt32(cell.Attribute("span").Value);
                                    int Destination = Convert.ToInt32(col);
                                    ((Range)(((Worksheet)sheet).Range[cloneRowTo.Cells[missing, cellNames[Destination - 1]], cloneRowTo.Cells[missing, cellNames[Destination - 1 + Length - 1]]])).Merge(Type.Missing);
                                }
                            }
                          
                            // render empty cells with 0  and apply formatting to leftover none default cells
                            GetEmptyAndZeroCellElement(sheet, cloneRowTo, cellNames, m_ColElements.Elements("column"), rowElement);
                            if(rowElement.Attribute("hideRow") != null && rowElement.Attribute("hideRow").Value.IsStringEqual("True"))
                            {
                                    cloneRowTo.Hidden = true;
                            }
                            //Handle grouping
                            if (rowElement.Attribute("grouprows") != null && rowElement.Attribute("grouprows").Value.IsStringEqual("True"))
                            {
                                // Grouped rows go one outline level below the parent, so
                                // collapsing the parent hides them. Their hidden state is copied
                                // from the parent, so a collapsed group stays collapsed.
                                cloneRowTo.OutlineLevel = 2;
                                //Group expand-collapse follows parents hidden-ness
                                cloneRowTo.Hidden = cloneFrom.Hidden;
                            }
                            else
                            {
                                // for row to be shown with parent collapse-expand, outline level should be same as parent 1 in this case
                                cloneRowTo.OutlineLevel = 1;
                            }

                            // Dictionary.Add throws on a duplicate tag. The exception is logged
                            // and rethrown below, after the row has already been inserted into the
                            // sheet.
                            m_ExcelRowRanges.Add(rowElement.Attribute("tag").Value, cloneRowTo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged here and rethrown with "throw;" so the caller still
                    // sees the original stack trace.
                    GaldalinTrace.WriteException(ex);

                    throw;
                }
            }
        }
        private void DeleteRow(Worksheet sheet, XElement rowElement, int lastIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //we need to find the tag for the row
                    string rTag = rowElement.Attribute("tag") != null ? rowElement.Attribute("tag").Value : null;

                    Range r = GetRowRange(sheet, rTag,lastIndex);
                    if (r != null)
                    {
                        //Delete the row
                        m_ExcelRowRanges.Remove(rTag);
                        // The index is decremented together with the delete so that it stays in
                        // step with the rows shifting up by one.
                        m_LastVisitedRowIndex--;
                        // Rows below shift up, so any stored ranges for them keep pointing at
                        // their own rows.
                        r.Delete(XlDeleteShiftDirection.xlShiftUp );
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    throw;
                }
            }
        }

        private void VisibleChangeRow(Worksheet sheet, XElement rowElement, int lastIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //we need to find the tag for the row
                    string rTag = rowElement.Attribute("tag") != null ? rowElement.Attribute("tag").Value : null;

                    Range r = GetRowRange(sheet, rTag,lastIndex);
                    if (r != null)
                    {
                        // The "hideRow" attribute must be present. Without it, reading Value
                        // throws and the exception is rethrown.
                        r.Hidden =CommonLibrary.CommonFunctions.GetBoolSafely(rowElement.Attribute("hideRow").Value, true);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    throw;
                }
            }
        }

        private void VisibleChangeColumn(Worksheet sheet, List<string> cellNames, XElement colElement, int lastIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //we need to find the tag for the column
                    string colname = colElement.Attribute("tag") != null ? colElement.Attribute("tag").Value : null;
                    //This is to ensure grouping works fine for grey columns. 
                    //sheet.Cells.Columns could be null if the sheet is protected. so get the respective range and then change the columns.
                    string position = GetCorrectCellpositionBasedOnTag(sheet, cellNames, colname, lastIndex);
                    // The column range is limited to rows 1 through lastIndex, not the whole
                    // column, as the comment above explains for protected sheets.
                    Range startcell = (Range)sheet.Cells[1, position];
                    Range endcell = (Range)sheet.Cells[lastIndex, position];
                    Range targetcell = ((Worksheet)sheet).Range[startcell, endcell];
                    if (targetcell != null)
                    { 
                        // Columns read the same "hideRow" attribute name as rows.
                        targetcell.EntireColumn.Hidden = CommonLibrary.CommonFunctions.GetBoolSafely(colElement.Attribute("hideRow").Value, true);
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
        /// Moves an existing row below its parent row. A two way move is not possible in an excel sheet,
        /// so a new row is inserted below the parent, the contents of the row are copied into it and the
        /// old row is removed. Child rows are moved the same way afterwards.
        /// </summary>
        private void MoveRow(Worksheet sheet, XElement rowElement, int lastIndex)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //we need to find the tag for the row
                    string rTag = rowElement.Attribute("tag") != null ? rowElement.Attribute("tag").Value : null;
                    //the parent tag is the position in the sheet where we will insert this row
                    string rParentTag = rowElement.Attribute("ptag") != null ? rowElement.Attribute("ptag").Value : null;
                    Range rangeToMove = GetRowRange(sheet, rTag,lastIndex);
                    if (rangeToMove != null)
                    {
                        Range cloneFrom = GetRowRange(sheet, rParentTag,lastIndex);                
                        // A row that already sits directly below its parent is left in place,
                        // which avoids an insert-and-delete cycle.
                        if (cloneFrom != null && rangeToMove.Row != cloneFrom.Row +1)
                        {                   
                            ((Range)sheet.Rows[cloneFrom.Row + 1, Type.Missing]).Insert(missing, false);
                            Range sheetRowToInsert = (Range)sheet.Rows[cloneFrom.Row + 1, Type.Missing];
                            rangeToMove.Copy(sheetRowToInsert);
                            // Removing the source row shifts the rows beneath it up by one.
                            rangeToMove.Delete(Type.Missing);
                            //Update Dictionary.
                            m_ExcelRowRanges[rTag] = sheetRowToInsert;
                        }
                        
                    }
                    //now move the child rows if there are any
                    IEnumerable<XElement> childrows = null;
                    XElement childElem = rowElement.Element("childrows");
#pragma warning disable 168
                    if (childElem != null)
#pragma warning restore 168
                    {
                        childrows = childElem.Elements("row");
                        if (childrows != null)
                        {
                            foreach (XElement childRow in childrows)
                            {
                                // Each child is placed under its own "ptag" in document order.
                                // Children are moved after their parent so that the parent's new
                                // position is already recorded.
                                MoveRow(sheet, childRow, lastIndex);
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
        
        #endregion
    }
}
#pragma warning restore 1591

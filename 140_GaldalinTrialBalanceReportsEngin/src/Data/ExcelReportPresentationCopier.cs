/*
 * Applies the differences between a newly produced Excel report sheet (the new presentation) to an
 * existing one (the old presentation), editing the old sheet in place through Excel COM interop.
 * The overrides take zero-based row and column indexes and add one to reach Excel's one-based rows
 * and columns. Most of the structural edits then call a matching UpdateTagsFor method with the
 * same indexes. UpdateDataBlock merges cell values and formulas but keeps what unlocked old cells
 * hold wherever the new cell is empty. Row inserts and moves respect Excel outline groups, and
 * PresentationSpecificPostSteps aligns row visibility and then hides columns A to D.
 */
using System;
using Microsoft.Office.Interop.Excel;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    /// <summary>
    /// PostSharp's Log aspect adds logging around the members of the class.
    /// </summary>
    [Log]
    public class ExcelReportPresentationCopier : BlandeTiartPresentationCopier
    {
        /// <summary>
        /// Source sheet; every use here only reads from it.
        /// </summary>
        private readonly IExcelReportPresentation _newPresentation;
        /// <summary>
        /// Target sheet that every change is written into; the same object is handed to the base
        /// constructor.
        /// </summary>
        private readonly IExcelReportPresentation _oldPresentation;

        public ExcelReportPresentationCopier(IExcelReportPresentation newPresentation,
                                             IExcelReportPresentation oldPresentation) : base(oldPresentation)
        {
            _newPresentation = newPresentation;
            _oldPresentation = oldPresentation;
        }

        public override void UpdateDataBlock(int newRowStartIndex, int newColumnStartIndex, int oldRowStartIndex,
                                             int oldColumnStartIndex, int rowLength,
                                             int columnLength)
        {
            // Each range spans rows start+1 to start+rowLength; for example, newRowStartIndex 2
            // with rowLength 3 covers rows 3 to 5.
            Range newRange = _newPresentation.Sheet.Range[_newPresentation.Sheet.Cells[newRowStartIndex + 1, newColumnStartIndex + 1],
                                                          _newPresentation.Sheet.Cells[newRowStartIndex + rowLength, newColumnStartIndex + columnLength]];
            Range oldRange = _oldPresentation.Sheet.Range[_oldPresentation.Sheet.Cells[oldRowStartIndex + 1,
                                                                                      oldColumnStartIndex + 1],
                                                        _oldPresentation.Sheet.Cells[oldRowStartIndex + rowLength,
                                                                                     oldColumnStartIndex +
                                                                                     columnLength]];

            // For a single cell, Value2 and Formula come back as a scalar rather than an
            // object[,], so they are copied directly without the merge rules below.
            if (rowLength == 1 && columnLength == 1)
            {
                oldRange.Value2 = newRange.Value2;
                oldRange.Formula = newRange.Formula;
            }
            else
            {
                // Excel returns these arrays one-based, which is why both loops run from 1 to the
                // length inclusive.
                object[,] newValues = newRange.Value2;
                object[,] newFormulaValues = newRange.Formula;

                object[,] oldValues = oldRange.Value2;
                object[,] oldFormulaValues = oldRange.Formula;
                bool valuesChanged = false;
                bool formulasChanged = false;

                for (int ii = 1; ii <= rowLength; ii++)
                {
                    for (int jj = 1; jj <= columnLength; jj++)
                    {
                        object newValue = newValues[ii, jj];
                        object oldValue = oldValues[ii, jj];
                        // Nulls become empty strings, so a blank cell and an empty text compare as
                        // equal.
                        string newValueString = newValue == null
                                                    ? string.Empty
                                                    : (newValue is string
                                                           ? (string)newValue
                                                           : newValue.ToString());
                        string oldValueString = oldValue == null
                                                    ? string.Empty
                                                    : (oldValue is string
                                                           ? (string)oldValue
                                                           : oldValue.ToString());
                        if (string.Compare(newValueString, oldValueString) != 0)
                        {
                            // An empty new value over an unlocked old cell puts the old value back
                            // in the array, so entries typed into unlocked cells survive; this
                            // case alone does not set valuesChanged.
                            if (string.IsNullOrEmpty(newValueString) && !oldRange[ii, jj].Locked)
                            {
                                if (oldValue is string)
                                {
                                    // Strings get a leading apostrophe so Excel stores them as
                                    // text instead of converting text such as 00123 into a number.
                                    newValues[ii, jj] = "'" + oldValueString;
                                }
                                else
                                {
                                    newValues[ii, jj] = oldValue;
                                }
                            }
                            else
                            {
                                if (newValue is string)
                                {
                                    newValues[ii, jj] = "'" + newValueString;
                                }

                                // One differing cell is enough to write the whole array back, and
                                // this includes locked cells whose new value is empty.
                                valuesChanged = true;
                            }
                        }
                        else if (newValue is string)
                        {
                            // Unchanged strings need the prefix too, because the whole array is
                            // rewritten whenever any other cell changed.
                            newValues[ii, jj] = "'" + newValueString;
                        }

                        // Formulas - don't set for locked
                        object newFormulaValue = newFormulaValues[ii, jj];
                        object oldFormulaValue = oldFormulaValues[ii, jj];
                        string newFormulaString = newFormulaValue == null
                                                      ? string.Empty
                                                      : (newFormulaValue is string
                                                             ? (string)newFormulaValue
                                                             : newFormulaValue.ToString());
                        string oldFormulaString = oldFormulaValue == null
                                                      ? string.Empty
                                                      : (oldFormulaValue is string
                                                             ? (string)oldFormulaValue
                                                             : oldFormulaValue.ToString());
                        if (string.Compare(newFormulaString, oldFormulaString) != 0)
                        {
                            if (string.IsNullOrEmpty(newFormulaString) && !oldRange[ii, jj].Locked)
                            {
                                // An old constant entry with no = in it is restored from the old
                                // value with the apostrophe; an old formula is kept as it was.
                                if (!oldFormulaString.Contains("=") && oldValue is string)
                                {
                                    newFormulaValues[ii, jj] = "'" + oldValueString;
                                }
                                else
                                {
                                    newFormulaValues[ii, jj] = oldFormulaValue;
                                }
                            }
                            else
                            {
                                // Only plain text values are prefixed here; a formula string
                                // containing = is left as it is so Excel evaluates it.
                                if ((string.IsNullOrEmpty(newFormulaString) ||
                                     !newFormulaString.Contains("=")) && newValue is string)
                                {
                                    newFormulaValues[ii, jj] = "'" + newValueString;
                                }

                                formulasChanged = true;
                            }
                        }
                        else if ((string.IsNullOrEmpty(newFormulaString) ||
                                  !newFormulaString.Contains("=")) && newValue is string)
                        {
                            newFormulaValues[ii, jj] = "'" + newValueString;
                        }
                    }
                }

                // Nothing is written when no cell differed, which avoids rewriting the block.
                if (valuesChanged)
                {
                    oldRange.Value2 = newValues;
                }
                // The formula array is written after Value2, so cells that carry a formula end up
                // with that formula; it is also rewritten when only values changed.
                if (formulasChanged || valuesChanged)
                {
                    oldRange.Formula = newFormulaValues;
                }
            }
        }

        public override void DeleteRow(int index)
        {
            // Rows below the deleted row move up; the index is zero-based, hence the +1.
            _oldPresentation.Sheet.Rows[index + 1].EntireRow.Delete(XlDirection.xlUp);
            UpdateTagsForDeleteRow(index);
        }

        public override void DeleteColumn(int index)
        {
            _oldPresentation.Sheet.Columns[index + 1].EntireColumn.Delete(XlDirection.xlToLeft);
            UpdateTagsForDeleteColumn(index);
        }

        public override void MoveRowBlock(int startIndex, int length, int newIndex)
        {
            // Extends the block so that a summary row at its end takes its grouped detail rows
            // along. Example: startIndex 4 with length 2 ends at row 6; if row 6 is a summary
            // whose details in rows 7 and 8 are grouped and row 9 is not, length becomes 8 - 4 =
            // 4, which moves rows 5 to 8.
            length = FindLastGroupedRowIndex(_oldPresentation.Sheet, startIndex + length) - startIndex;

            // A single row is addressed by its number; a larger block is addressed by a row
            // address such as "5:8".
            Range moveRange = length == 1
                                ? _oldPresentation.Sheet.Rows[startIndex + 1].EntireRow
                                : _oldPresentation.Sheet.Rows[string.Format("{0}:{1}", startIndex + 1,
                                                                                startIndex + length)]. EntireRow;
            Range insertBeforeRange = _oldPresentation.Sheet.Rows[newIndex + 1].EntireRow;

            // Inserts as many blank rows as the block holds at the target row, making room for the
            // copy without overwriting existing rows.
            for (int ii = 0; ii < length; ii++)
            {
                insertBeforeRange.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
            }
            // The destination is taken after the inserts, so it names the blank rows that now
            // start at newIndex+1.
            Range destinationRange = length == 1
                                       ? _oldPresentation.Sheet.Rows[newIndex + 1].EntireRow
                                       : _oldPresentation.Sheet.Rows[string.Format("{0}:{1}", newIndex + 1,
                                                                                   newIndex + length)].EntireRow;

            moveRange.Copy(destinationRange);
            // The copy places content and formatting in the new position; deleting the source rows
            // afterwards closes the gap they leave.
            moveRange.EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
            // Passes the extended length, so the tag update covers the same rows that moved on the
            // sheet.
            UpdateTagsForMoveRowBlock(startIndex, length, newIndex);
        }

        public override void MoveColumnBlock(int startIndex, int length, int newIndex)
        {
            // Unlike MoveRowBlock, the column block is not widened for outline groups.
            Range source = length == 1
                             ? _oldPresentation.Sheet.Columns[startIndex + 1].EntireColumn
                             : _oldPresentation.Sheet.Columns[string.Format("{0}:{1}", startIndex + 1, startIndex + length)].
                                   EntireColumn;
             Range insertBefore = _oldPresentation.Sheet.Columns[newIndex + 1].EntireColumn;

            for (int i = 0; i < length; i++)
				insertBefore.Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);

            Range destination = length == 1
                             ? _oldPresentation.Sheet.Columns[newIndex + 1].EntireColumn
                             : _oldPresentation.Sheet.Columns[string.Format("{0}:{1}", newIndex + 1, newIndex + length)].
                                   EntireColumn;
            
            source.Copy(destination);
            source.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
            UpdateTagsForMoveColumnBlock(startIndex, length, newIndex);
        }

        public override void InsertColumnPhase1(int index, string tag)
        {
            // Only opens an empty column; its content is filled in by InsertColumnPhase2.
            _oldPresentation.Sheet.Columns[index + 1].EntireColumn.Insert(XlInsertShiftDirection.xlShiftToRight,
                                                                          Type.Missing);
            UpdateTagsForInsertColumn(index, tag);
        }

        public override void InsertRow(int newIndex, int oldInsertIndex, string tag)
        {
            Range copyRange = _newPresentation.Sheet.Rows[newIndex + 1].EntireRow;
            Range destination = _oldPresentation.Sheet.Rows[oldInsertIndex + 1].EntireRow;
            destination.Insert(XlInsertShiftDirection.xlShiftDown, Type.Missing);
            // The row is fetched again after Insert, so destination names the new blank row at
            // oldInsertIndex+1 and not the row that was pushed down.
            destination = _oldPresentation.Sheet.Rows[oldInsertIndex + 1].EntireRow;
            copyRange.Copy(destination);

            UpdateTagsForInsertRow(newIndex, oldInsertIndex, tag);
            // Runs after the tag update because it looks up tags in both presentations to find
            // where the group starts.
            GroupJeDetailRowIfNeeded(newIndex, oldInsertIndex, copyRange);
        }

        /// <summary>
        /// Groups a newly inserted row in the old sheet when the new sheet has that row inside an
        /// outline group and the old sheet does not.
        /// </summary>
        private void GroupJeDetailRowIfNeeded(int newIndex, int oldInsertIndex, Range copyRange)
        {
            if (IsRowGrouped(copyRange))
            {
                Range destinationRange = _oldPresentation.Sheet.Rows[oldInsertIndex + 1].EntireRow;
                if (!IsRowGrouped(destinationRange))
                {
                    // Walks up from the copied row to the first row of its grouped run;
                    // subtracting one turns that one-based row into a RowTags index. Example:
                    // newIndex 9 (row 10) inside grouped rows 8 to 10, with row 7 ungrouped, gives
                    // 8, so RowTags[7] is read.
                    int destinationGroupHeaderRowIndex = FindFirstGroupedRowIndex(_newPresentation.Sheet, newIndex + 1, 1) - 1;
                    var tag = _newPresentation.RowTags[destinationGroupHeaderRowIndex];
                    // Searches the old presentation for that tag, starting at the insert position
                    // and going backwards.
                    int headerIndex = _oldPresentation.ReverseFindRow(tag, oldInsertIndex);

                    // Groups every row from the found row through the inserted row.
                    Range group = _oldPresentation.Sheet.Rows[string.Format("{0}:{1}", headerIndex + 1, oldInsertIndex + 1)].EntireRow;
                    group.Group();
                    // Places summary rows above their detail rows, the same layout the group
                    // searches below expect.
                    _oldPresentation.Sheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                
                }
             }
        }

        public override void InsertColumnPhase2(int newIndex, int oldIndex)
        {
            Range copyRange = _newPresentation.Sheet.Columns[newIndex + 1].EntireColumn;
            Range destination = _oldPresentation.Sheet.Columns[oldIndex + 1].EntireColumn;
            // Overwrites the column at oldIndex+1 without inserting, so that column must already
            // exist, for example after InsertColumnPhase1.
            copyRange.Copy(destination);
        }

        public override void PresentationSpecificPostSteps()
        {
            // The last match carries forward, so each FindRow search starts where the previous one
            // ended and matches are found in tag order.
            int oldPresentationRowIndex = 0;
            for (int ii = 0; ii < _newPresentation.RowTags.Count; ii++)
            {
                var tag = _newPresentation.RowTags[ii];
                if (!string.IsNullOrEmpty(tag))
                {
                    bool newRowHidden = _newPresentation.Sheet.Rows[ii + 1].EntireRow.Hidden;
                    oldPresentationRowIndex = _oldPresentation.FindRow(tag, oldPresentationRowIndex);
                    Range newDetailRange = _oldPresentation.Sheet.Rows[oldPresentationRowIndex+1].EntireRow;
                    // Only rows outside groups are synced one by one; grouped detail rows are
                    // handled through their summary row.
                    if (!IsRowGrouped(newDetailRange))
                    {
                        if (newDetailRange.Hidden != newRowHidden)
                        {
                            newDetailRange.Hidden = newRowHidden;
                        }
                        if (newDetailRange.Summary)
                        {
                            // Despite its name, true means hide: details are hidden when the old
                            // summary is collapsed or when the matching new row is hidden.
                            bool showDetail = !newDetailRange.ShowDetail || newRowHidden;
                            // Passes the summary's one-based row number and gets back the last
                            // detail row's number, bounded by the tag count. Example: a summary at
                            // index 4 (row 5) with details in rows 6 to 8 gives 8, so jj runs from
                            // 5 to 7 and covers rows 6 to 8; a result of -1 skips the loop.
                            var oldLastDetailRowIndex = FindLastGroupedRowIndex(_oldPresentation.Sheet, oldPresentationRowIndex + 1, _oldPresentation.RowTags.Count + 1);
                            for (int jj = oldPresentationRowIndex + 1; jj < oldLastDetailRowIndex; jj++)
                            {
                                Range jeDetailRange = _oldPresentation.Sheet.Rows[jj+1].EntireRow;
                                // Hidden is written only when it differs, which avoids needless
                                // COM writes.
                                if (jeDetailRange.Hidden != showDetail)
                                {
                                    jeDetailRange.Hidden = showDetail;
                                }
                            }
                        }
                    }
                }
            }

            // Runs once, after every row has been handled.
            HideFirstFourColumns();
        }

        private void HideFirstFourColumns()
        {
            _oldPresentation.Sheet.Columns[1].Hidden = true;
            _oldPresentation.Sheet.Columns[2].Hidden = true;
            _oldPresentation.Sheet.Columns[3].Hidden = true;
            _oldPresentation.Sheet.Columns[4].Hidden = true;
        }

        private static bool IsRowGrouped(Range range)
        {
            // Outline level 1 means not grouped; any deeper level means the row is inside a group.
            return range.OutlineLevel > 1;
        }

        /// <summary>
        /// Works in one-based rows. Returns startIndex when that row is not grouped; otherwise
        /// walks up and returns the row just below the first ungrouped row, or -1 if every row down
        /// to stopIndex is grouped. Example: with rows 8 to 10 grouped and row 7 not, a start of 10
        /// returns 8.
        /// </summary>
        private static int FindFirstGroupedRowIndex(_Worksheet worksheet, int startIndex, int stopIndex = 1)
        {
            if (!IsRowGrouped(worksheet.Rows[startIndex].EntireRow))
            {
                return startIndex;
            }
            for (int ii = startIndex - 1; ii >= stopIndex; ii--)
            {
                if (!IsRowGrouped(worksheet.Rows[ii].EntireRow))
                {
                    return ii + 1;
                }
            }
            return -1;

        }

        /// <summary>
        /// Works in one-based rows. A row that is neither a summary nor grouped is its own end;
        /// otherwise walks down and returns the row before the first ungrouped one, or -1 if
        /// stopIndex is passed without finding one. A summary row with no grouped row after it
        /// returns itself.
        /// </summary>
        private static int FindLastGroupedRowIndex(_Worksheet worksheet, int startIndex, int stopIndex = int.MaxValue)
        {
            Range range = worksheet.Rows[startIndex].EntireRow;
            if (!range.Summary && !IsRowGrouped(range))
            {
                return startIndex;
            }
            for (int ii = startIndex+1; ii <= stopIndex; ii++)
            {
                range = worksheet.Rows[ii].EntireRow;
                if (!IsRowGrouped(range))
                {
                    return ii-1;
                }

            }
            return -1;

        }
    }
}

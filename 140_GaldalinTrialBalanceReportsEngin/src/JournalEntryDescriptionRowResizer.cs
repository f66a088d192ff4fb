using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    /// <summary>
    /// Encapsulates the logic for resizing journal entry description rows.
    /// </summary>
    internal class JournalEntryDescriptionRowResizer
    {
        #region Private Constants
        private const int RowTagColumnIndex = 1;
        private const int AccountColumnIndex = 5;
        private const int DescriptionColumnIndex = 6;

        // regular expression to catch our JE row tags:
        // JE_ at the start, followed by anything, followed by _D at the end
        private const string JournalEntryDescriptionRowTagRegEx = @"^JE_.*_D$";
        #endregion

        #region Public Methods
        /// <summary>
        /// resize any Journal Entry description rows on the worksheet where the
        /// Account Number contains additional width for "overflow"
        /// </summary>
        public static void ResizeJournalEntryDescriptionRows(_Worksheet worksheet)
        {
            var jeDescriptionRowRegEx = new Regex(JournalEntryDescriptionRowTagRegEx);

            Range rowTagColumn = worksheet.Columns[RowTagColumnIndex];
            Range accountColumn = worksheet.Columns[AccountColumnIndex];
            Range descriptionColumn = worksheet.Columns[DescriptionColumnIndex];


            // increase the size of the description field to allow for the full
            // width of the account number column
            var accountColumnWidth = accountColumn.ColumnWidth;
            double newColumnWidth = accountColumnWidth + descriptionColumn.ColumnWidth;
            // The first empty tag cell marks the end of the data. Rows from that one on are not
            // examined.
            var lastRow = (int)rowTagColumn.Cells.Find(string.Empty).Row;

            // While the loop runs, the account column is as wide as account plus description, so
            // an auto-fit wraps the text over the full merged width. The scope puts the old width
            // back afterwards.
            using (new ScopeVariable<double>(() => accountColumn.ColumnWidth, value => accountColumn.ColumnWidth = (object)value, newColumnWidth))
            {
                // The row index starts at 1 because the tag column is column 1 and rows are
                // 1-based in Excel.
                for (var rowIndex = RowTagColumnIndex; rowIndex < lastRow; rowIndex++)
                {
                    string rowTagValue = rowTagColumn.Cells[rowIndex].Value2;
                    if (jeDescriptionRowRegEx.IsMatch(rowTagValue))
                    {
                        ResizeJournalEntryDescriptionRow(worksheet, rowIndex);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resize the journal entry description row to add space for multiline text.
        /// </summary>
        private static void ResizeJournalEntryDescriptionRow(_Worksheet worksheet, int row)
        {
            // determine if the account is merged
            if (worksheet.Cells[row, AccountColumnIndex].MergeCells)
            {
                // if so we must unmerge, autofit then
                // reapply the merge
                worksheet.Cells[row, AccountColumnIndex].UnMerge();
                // Auto-fit ignores merged cells, so the row is measured while the account cell
                // stands alone.
                worksheet.Rows[row].EntireRow.AutoFit();
                var oldHeight = worksheet.Rows[row].RowHeight;
                worksheet.Range[worksheet.Cells[row, AccountColumnIndex], worksheet.Cells[row, DescriptionColumnIndex]].Merge();
                // Merging can shrink the row back, so the height measured after the auto-fit is
                // put back explicitly.
                worksheet.Rows[row].RowHeight = oldHeight;
            }
        }
        #endregion
    }
}

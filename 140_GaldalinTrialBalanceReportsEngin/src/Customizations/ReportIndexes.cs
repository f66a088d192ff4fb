/*
 * Keeps the row and column bounds of a report area in an old and a new state, and derives from
 * them an outside block to the right of and below that area. Only the start row and the last
 * inside row and column are stored; every outside start, end and count is computed on each read
 * from those values and the two constants, so nothing here validates or caches.
 */
using System;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    public class ReportIndexes
    {
        /// <summary>
        /// Added to an outside start row to give the last outside row, so the span runs over 101
        /// rows inclusive while the row count reports 100.
        /// </summary>
        public const int MaximumOutsideUserRows = 100;
        public const int MaximumOutsideUserColumns = 50;

        /// <summary>
        /// Backing field for NewStartRow; it stays null until a value is assigned.
        /// </summary>
        private int? startRow;

        public int NewInsideLastColumn { get; set; }

        public int? NewStartRow
        {
            get { return startRow; }
            set { startRow = value; }
        }

        public int NewInsideLastRow { get; set; }

        /// <summary>
        /// For example, NewInsideLastColumn 10 gives an outside start column of 11 and an outside
        /// last column of 61.
        /// </summary>
        public int NewOutsideStartColumn
        {
            get { return NewInsideLastColumn + 1; }
        }

        public int NewOutsideLastColumn
        {
            get
            {
                return NewOutsideStartColumn + MaximumOutsideUserColumns;
            }
        }
        public int NewOutsideStartRow
        {
            get { return NewInsideLastRow + 1; }
        }

        public int OldInsideLastColumn { get; set; }
        public int? OldStartRow { get; set; }
        public int OldInsideLastRow { get; set; }
        public int OldOutsideStartColumn
        {
            get { return OldInsideLastColumn + 1; }
        }

        public int OldOutsideLastColumn
        {
            get
            {
                return OldOutsideStartColumn + MaximumOutsideUserColumns;
            }
        }

        /// <summary>
        /// The start column cancels out, so this is always MaximumOutsideUserColumns (50), whatever
        /// OldInsideLastColumn holds.
        /// </summary>
        public int OldOutsideColumnCount
        {
            get
            {
                return OldOutsideLastColumn - (OldOutsideStartColumn);
            }
        }

        /// <summary>
        /// For example, OldInsideLastRow 20 gives an outside start row of 21, a last row of 121 and
        /// a row count of 100.
        /// </summary>
        public int OldOutsideLastRow
        {
            get
            {
                return OldOutsideStartRow + MaximumOutsideUserRows;
            }
        }

        public int OldOutsideStartRow
        {
            get { return OldInsideLastRow + 1; }
        }

        public int OldOutsideRowCount
        {
            get
            {
                return OldOutsideLastRow - (OldOutsideStartRow);
            }
        }

        /// <summary>
        /// Null start rows print as empty text, and NewOutsideLastColumn is not included in the
        /// output.
        /// </summary>
        public override string ToString()
        {
            return Environment.NewLine 
                + string.Format("NewInsideLastColumn: {0}, ", NewInsideLastColumn)
                + string.Format("NewStartRow: {0}, ", NewStartRow)
                + string.Format("NewInsideLastRow: {0}, ", NewInsideLastRow)
                + Environment.NewLine 
                + string.Format("NewOutsideStartColumn: {0}, ", NewOutsideStartColumn)
                + string.Format("NewOutsideStartRow: {0}, ", NewOutsideStartRow)
                + Environment.NewLine 
                + string.Format("OldInsideLastColumn: {0}, ", OldInsideLastColumn)
                + string.Format("OldStartRow: {0}, ", OldStartRow)
                + string.Format("OldInsideLastRow: {0}, ", OldInsideLastRow)
                + Environment.NewLine 
                + string.Format("OldOutsideStartColumn: {0}, ", OldOutsideStartColumn)
                + string.Format("OldOutsideLastColumn: {0}, ", OldOutsideLastColumn)
                + string.Format("OldOutsideColumnCount: {0}, ", OldOutsideColumnCount)
                + Environment.NewLine
                + string.Format("OldOutsideStartRow: {0}, ", OldOutsideStartRow)
                + string.Format("OldOutsideLastRow: {0}, ", OldOutsideLastRow)
                + string.Format("OldOutsideRowCount: {0}, ", OldOutsideRowCount)
                + Environment.NewLine 
                ;
        }
    }
}

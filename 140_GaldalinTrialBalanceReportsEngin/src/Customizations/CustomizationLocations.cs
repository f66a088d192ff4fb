/*
 * Matches the tagged columns and rows of an old report worksheet to the positions that carry the
 * same tags in a new report, so old content can be placed in the new layout. Setup stores both
 * ReportCounts and finds each sheet's first-row marker. It then runs SetupColumns and SetupRows,
 * which read the tag lists, drop old entries with no counterpart, write TranslatedExcelIndex onto
 * the rest and group them into blocks. Results go to the public lists and blocks and to the shared
 * Indexes object, which also supplies the outside bounds used for the outside blocks. Setup must
 * run before any of these properties are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    public class CustomizationLocations
    {
        /// <summary>
        /// Shared with the setup code, which writes start rows and last columns and rows into it
        /// and reads outside start and last values from it that this class never sets.
        /// </summary>
        public ReportIndexes Indexes = new ReportIndexes();

        #region indexes

        public List<Coordinate> NewInsideColumns { get; set; }
        public List<Coordinate> NewInsideRows { get; set; }
        public List<Coordinate> OldInsideAllColumns { get; set; }
        public List<Coordinate> OldInsideEditableValueColumns { get; set; }
        public List<CoordinateBlock> OldInsideAllColumnBlocks { get; set; }
        public CoordinateBlock OldOutsideColumnBlock { get; set; }
        public List<Coordinate> OldInsideAllRows { get; set; }
        public List<CoordinateBlock> OldInsideRowBlocks { get; set; }
        public CoordinateBlock OldOutsideRowBlock { get; set; }
        public CoordinateBlock OldHeaderRowBlock { get; set; }
        public ReportCounts OldReportCounts { get; set; }
        public ReportCounts NewReportCounts { get; set; }

        /// <summary>
        /// Maps each position in a column tag list to an Excel column by adding 5, so list entry 0
        /// is column 5, and skips blank tags. For example, tags ["", "Amt@", "Name"] give Amt@ at
        /// column 6 and Name at column 7.
        /// </summary>
        private List<Coordinate> GetReportColumns(List<string> columnTags)
        {
            var coordinates = new List<Coordinate>();

            // An empty tag list yields an empty result without looping.
            if (!columnTags.Any())
            {
                return coordinates;
            }


            for (var i = 0; i < columnTags.Count; i++)
            {
                var tag = columnTags[i];

                if (!String.IsNullOrWhiteSpace(tag))
                {
                    var coordinate = new Coordinate
                    {
                        ExcelIndex = i + 5,
                        Tag = tag
                    };
                    coordinates.Add(coordinate);
                }
            }

            return coordinates;
        }

        /// <summary>
        /// Returns the 1-based row of the first occurrence of the tag, or null after a trace line
        /// when it is absent. For example, "T_First" at list position 1 gives row 2.
        /// </summary>
        private static int? GetExcelRowIndex(List<string> rowTags, string rowTag)
        {
            int rowWithTagIndex = rowTags.IndexOf(rowTag);
            if (rowWithTagIndex == -1)
            {
                GaldalinTrace.WriteLine("no row found for tag: " + rowTag);
                return null;
            }
            return rowWithTagIndex + 1;
        }

        /// <summary>
        /// Collects tagged rows strictly below the FirstReportRowTag row, with Excel row equal to
        /// list position + 1. Tags ["H", "T_First", "", "A"] give only A, at row 4. If the marker
        /// is missing, no rows are returned at all.
        /// </summary>
        private List<Coordinate> GetReportRows(List<string> rowTags)
        {
            var coordinates = new List<Coordinate>();

            int index = rowTags.IndexOf(FirstReportRowTag);
            if (index == -1)
            {
                return coordinates;
            }

            for (var i = index + 1; i < rowTags.Count; i++)
            {
                var tag = rowTags[i];

                if (!String.IsNullOrWhiteSpace(tag))
                {
                    var coordinate = new Coordinate
                    {
                        ExcelIndex = i + 1,
                        Tag = tag
                    };
                    coordinates.Add(coordinate);
                }
            }

            return coordinates;
        }

        public const string FirstReportRowTag = "T_First";
        public const string ColumnInfoRowTag = "Col_Metadata_row_2";

        /// <summary>
        /// Overwrites each old coordinate's TranslatedExcelIndex in place. Every tag must be a key,
        /// or the indexer throws KeyNotFoundException, which is why both callers remove unmatched
        /// coordinates first.
        /// </summary>
        private void TranslateIndexes(List<Coordinate> oldCoordinates, Dictionary<string, int> newCoordinateTagHash)
        {
            foreach (var coordinate in oldCoordinates)
            {
                coordinate.TranslatedExcelIndex = newCoordinateTagHash[coordinate.Tag];
            }
        }

        #endregion

        public override string ToString()
        {
            var builder = new StringBuilder();

            return builder.ToString();
        }

        #region setup

        /// <summary>
        /// Counts and start rows must be set before SetupColumns and SetupRows, because both read
        /// the counts and SetupRows needs both start rows for the header block.
        /// </summary>
        public void Setup(
            Worksheet oldWorksheet,
            Worksheet tempWorksheet,
            ReportCounts oldReportCounts,
            ReportCounts newReportCounts
            )
        {
            #region main params

            OldReportCounts = oldReportCounts;
            // This is null when the marker tag is absent, and SetupRows then throws when it reads
            // .Value for the header block.
            Indexes.OldStartRow = GetExcelRowIndex(OldReportCounts.RowTags, FirstReportRowTag);
            NewReportCounts = newReportCounts;
            Indexes.NewStartRow = GetExcelRowIndex(NewReportCounts.RowTags, FirstReportRowTag);

            #endregion

            SetupColumns();
            SetupRows();

            GaldalinTrace.WriteLine(this.ToString());
        }

        private void SetupColumns()
        {
            #region new

            // get the columns that we need to fill and the tags at those columns in the new workbook
            NewInsideColumns = GetReportColumns(NewReportCounts.ColumnTags);
            // Taken over all new columns, or 0 when there are none.
            Indexes.NewInsideLastColumn = NewInsideColumns.Count < 1
                ? 0 : NewInsideColumns.Max(c => Convert.ToInt32(c.ExcelIndex));
            var newInsideColumnTags = new Dictionary<string, int>();
            foreach (var newInsideColumn in NewInsideColumns)
            {
                // Each list position gets its own column number, so any tag that appears twice in
                // the new list has different indexes and throws here.
                if (newInsideColumnTags.ContainsKey(newInsideColumn.Tag))
                {
                    int columnIndex = newInsideColumnTags[newInsideColumn.Tag];
                    if (columnIndex != newInsideColumn.ExcelIndex)
                    {
                        throw new Exception(String.Format("there is a duplicate in the new column list {0} of {1} and {2}.",
                            newInsideColumn.Tag, columnIndex, newInsideColumn.ExcelIndex));
                    }
                }
                else
                {
                    newInsideColumnTags.Add(newInsideColumn.Tag, newInsideColumn.ExcelIndex);
                }
            }

            #endregion

            #region old

            // get all of the columns that are populated with data in the old report
            OldInsideAllColumns = GetReportColumns(OldReportCounts.ColumnTags);
            // Computed before filtering, so it reflects the old sheet's full extent, including
            // columns about to be dropped.
            Indexes.OldInsideLastColumn = OldInsideAllColumns.Count < 1
                ? 0 : OldInsideAllColumns.Max(c => c.ExcelIndex);
            // Old columns whose tag does not exist in the new report are discarded. This has to
            // happen before TranslateIndexes, which requires every tag to be found.
            OldInsideAllColumns.RemoveAll(c => !newInsideColumnTags.ContainsKey(c.Tag));

            // translate columns based on tags (the columns with the same tags in different reports might be different)
            TranslateIndexes(OldInsideAllColumns, newInsideColumnTags);

            // generate additional column coordinate groupings
            OldInsideEditableValueColumns = OldInsideAllColumns
                .Where(c => 
                    !String.IsNullOrWhiteSpace(c.Tag)
                    && c.Tag.EndsWith("@")
                    ).ToList();

            OldInsideAllColumnBlocks = Common.CoordinateHelper.GetCoordinateBlocks(OldInsideAllColumns);
            // Old outside start and last columns are paired with the new outside start and last
            // columns, taken from Indexes as they stand when Setup runs.
            OldOutsideColumnBlock = Common.CoordinateHelper.RangeToBlock(new List<Coordinate>
            {
                new Coordinate{ExcelIndex = Indexes.OldOutsideStartColumn, TranslatedExcelIndex = Indexes.NewOutsideStartColumn},
                new Coordinate{ExcelIndex = Indexes.OldOutsideLastColumn, TranslatedExcelIndex = Indexes.NewOutsideLastColumn}
            });

            #endregion
        }

        private void SetupRows()
        {
            #region new

            // get the rows that we need to fill and the tags at those rows in the new workbook
            NewInsideRows = GetReportRows(NewReportCounts.RowTags);
            // Taken over all new rows, or 0 when none exist below the marker.
            Indexes.NewInsideLastRow = NewInsideRows.Count < 1
                ? 0 : NewInsideRows.Max(c => c.ExcelIndex);

            #endregion

            #region old

            // get all of the rows that are populated with data in the old report
            OldInsideAllRows = GetReportRows(OldReportCounts.RowTags);
            Indexes.OldInsideLastRow = OldInsideAllRows.Count < 1
                ? 0 : OldInsideAllRows.Max(c => c.ExcelIndex);
            // Dictionary.Add throws ArgumentException if a row tag repeats in the new report.
            var newInsideRowTags = new Dictionary<string, int>();
            foreach (var newInsideRow in NewInsideRows)
            {
                newInsideRowTags.Add(newInsideRow.Tag, newInsideRow.ExcelIndex);
            }
            // Unmatched old rows are dropped before translation for the same reason as the
            // columns.
            OldInsideAllRows.RemoveAll(c => !newInsideRowTags.ContainsKey(c.Tag));

            // translate rows based on tags (the rows with the same tags in different reports might be different)
            TranslateIndexes(OldInsideAllRows, newInsideRowTags);

            // generate additional row coordinate groupings
            OldInsideRowBlocks = Common.CoordinateHelper.GetCoordinateBlocks(OldInsideAllRows);
            // The end's translated row is NewOutsideStartRow plus OldOutsideRowCount, so the new
            // block is offset from the new start by the old row count rather than ending at a new
            // last-row value.
            OldOutsideRowBlock = Common.CoordinateHelper.RangeToBlock(new List<Coordinate>
            {
                new Coordinate{ExcelIndex = Indexes.OldOutsideStartRow, TranslatedExcelIndex = Indexes.NewOutsideStartRow},
                new Coordinate{ExcelIndex = Indexes.OldOutsideLastRow, TranslatedExcelIndex = Indexes.NewOutsideStartRow + Indexes.OldOutsideRowCount}
            });

            // Spans row 1 through the marker row on each sheet, marker row included. .Value throws
            // InvalidOperationException when either start row is null.
            OldHeaderRowBlock = new CoordinateBlock
            {
                Start = new Coordinate {ExcelIndex = 1, TranslatedExcelIndex = 1},
                End =  new Coordinate {ExcelIndex = Indexes.OldStartRow.Value, TranslatedExcelIndex = Indexes.NewStartRow.Value}
            };


            #endregion
        }

        #endregion
    }
}

/*
 * Pairs the rows and columns of a new report with those of an old report by matching their tags.
 * The constructor handles columns first and then rows, in the same way for each. Empty tags are
 * dropped, and repeated tags are made unique. Each tag is then sorted into old-only, new-only or
 * shared. Every shared old entry is given its position in the new report, and the shared entries
 * are grouped into blocks by CoordinateHelper. The six list properties are filled once, during
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    /// <summary>
    /// Inspects reports and returns location of values to actual value holders
    /// </summary>
    public class ReportDataLocations
    {
        /// <summary>
        /// In the Only lists, Index is the entry's position in its own report. TranslatedIndex is
        /// set only on the shared coordinates that feed the block lists.
        /// </summary>
        public List<Coordinate> RowsInOldOnly { get; set; }
        public List<Coordinate> RowsInNewOnly { get; set; }
        public List<CoordinateBlock> RowBlocks { get; set; }
        public List<Coordinate> ColumnsInOldOnly { get; set; }
        public List<Coordinate> ColumnsInNewOnly { get; set; }
        public List<CoordinateBlock> ColumnBlocks { get; set; }
        private readonly IReportPresentation _newReport;
        private readonly IReportPresentation _oldReport;

        /// <param name="newReport">The source of truth</param>
        /// <param name="oldReport">The previous report</param>
        public ReportDataLocations(IReportPresentation newReport, IReportPresentation oldReport)
        {
            _newReport = newReport;
            _oldReport = oldReport;

            // Both calls read the two reports' ColumnTags and RowTags, so those lists must be
            // non-null when the object is built.
            SetupColumns();
            SetupRows();
        }

        private void SetupColumns()
        {
            // Index is the position in the full tag list, taken before empty tags are filtered
            // out, so gaps remain. For example, tags A, "", C give A at 0 and C at 2.
            var newColumns =
                Enumerable.Range(0, _newReport.ColumnTags.Count)
                    .Select(i => new Coordinate {Tag = _newReport.ColumnTags[i], Index = i})
                    .Where(c => !string.IsNullOrEmpty(c.Tag))
                    .ToList();
            var oldColumns =
                Enumerable.Range(0, _oldReport.ColumnTags.Count)
                    .Select(i => new Coordinate { Tag = _oldReport.ColumnTags[i], Index = i })
                    .Where(c => !string.IsNullOrEmpty(c.Tag))
                    .ToList();

            // This must run before ToDictionary, because a repeated tag would make ToDictionary
            // throw on a duplicate key.
            SanitizeDuplicateTags(newColumns);
            SanitizeDuplicateTags(oldColumns);

            var newTagsDictionary = newColumns.ToDictionary(c => c.Tag, c => c.Index);
            var oldTagsDictionary = oldColumns.ToDictionary(c => c.Tag, c => c.Index);

            // Columns that we do not handle
            ColumnsInOldOnly = oldColumns.Where(c => !newTagsDictionary.ContainsKey(c.Tag)).ToList();
            // Both sides are compared on the renamed tags, so a repeated tag only matches if it
            // sits at the same index in both reports.
            ColumnsInNewOnly = newColumns.Where(c => !oldTagsDictionary.ContainsKey(c.Tag)).ToList();


            // Shared entries keep the old report's order. For example, old tags A, B, "", C and
            // new tags B, C, D give B at 1 and C at 3, which are translated to 0 and 1.
            var overlappedColumns =
                oldColumns.Where(c => newTagsDictionary.ContainsKey(c.Tag)).ToList();

            TranslateIndexes(overlappedColumns, newTagsDictionary);
            ColumnBlocks = CoordinateHelper.GetCoordinateBlocks(overlappedColumns);
        }

        /// <summary>
        /// Mirrors SetupColumns, but works on RowTags and fills the row properties.
        /// </summary>
        private void SetupRows()
        {
            var newRows =
                Enumerable.Range(0, _newReport.RowTags.Count)
                    .Select(i => new Coordinate {Tag = _newReport.RowTags[i], Index = i})
                    .Where(c => !string.IsNullOrEmpty(c.Tag))
                    .ToList();
            var oldRows =
                Enumerable.Range(0, _oldReport.RowTags.Count)
                    .Select(i => new Coordinate {Tag = _oldReport.RowTags[i], Index = i})
                    .Where(c => !string.IsNullOrEmpty(c.Tag))
                    .ToList();

            SanitizeDuplicateTags(newRows);
            SanitizeDuplicateTags(oldRows);

            var newTagsDictionary = newRows.ToDictionary(c => c.Tag, c => c.Index);
            var oldTagsDictionary = oldRows.ToDictionary(c => c.Tag, c => c.Index);

            // Rows that we do not handle
            RowsInOldOnly = oldRows.Where(c => !newTagsDictionary.ContainsKey(c.Tag)).ToList();
            RowsInNewOnly = newRows.Where(c => !oldTagsDictionary.ContainsKey(c.Tag)).ToList();


            var overlappedRows =
                oldRows.Where(c => newTagsDictionary.ContainsKey(c.Tag)).ToList();

            TranslateIndexes(overlappedRows, newTagsDictionary);
            RowBlocks = CoordinateHelper.GetCoordinateBlocks(overlappedRows);
        }

        /// <summary>
        /// Handles rows/columns that share a tag.
        /// Adds index to the tag if it is not the first one with that tag
        /// </summary>
        /// <param name="coordinates">The columns or rows to investigate</param>
        private void SanitizeDuplicateTags(List<Coordinate> coordinates)
        {
            // The first entry of each group keeps its plain tag. Later entries get their own index
            // appended, so X, X, X at positions 0, 1, 2 become X, X1, X2.
            foreach (var c in coordinates.GroupBy(c => c.Tag).Where(cs => cs.Count() > 1).SelectMany(cs => cs.Skip(1)))
            {
                c.Tag += c.Index;
            }
        }

        private static void TranslateIndexes(List<Coordinate> oldCoordinates,
            Dictionary<string, int> newCoordinateTagHash)
        {
            foreach (var c in oldCoordinates)
            {
                // The indexer throws if a tag is missing, so callers must pass only tags known to
                // be in the dictionary, as the overlapped lists are.
                c.TranslatedIndex = newCoordinateTagHash[c.Tag];
            }
        }
    }
}

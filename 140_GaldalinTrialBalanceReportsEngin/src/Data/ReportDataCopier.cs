/*
 * Rewrites an old report presentation into the layout of a new one through a presentation copier.
 * CopyReportData runs a fixed order between the copier's pre and post hooks: copy the data blocks
 * shared by both layouts, delete old-only rows and then columns, reorder the remaining rows and
 * columns to the new order, and insert new-only columns and rows. Every position lookup searches
 * _oldPresentation's tags. These lookups are only correct if each copier edit also updates those
 * tag lists, as the BlandeTiartPresentationCopier helpers do.
 */
using System;
using System.Linq;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    public class ReportDataCopier
    {
        private readonly IReportPresentation _newPresentation;
        private readonly IReportPresentation _oldPresentation;
        private readonly IReportPresentationCopier _presentationCopier;
        private readonly ReportDataLocations _locations;

        public ReportDataCopier(
            IReportPresentation newPresentation,
            IReportPresentation oldPresentation,
            IReportPresentationCopier presentationCopier,
            ReportDataLocations locations)
        {
            _newPresentation = newPresentation;
            _oldPresentation = oldPresentation;
            _presentationCopier = presentationCopier;
            _locations = locations;
        }

        public void CopyReportData()
        {
            _presentationCopier.PresentationSpecificPreSteps();
            // Data is copied first, while the old indexes in _locations still match the old
            // layout; after deletions and moves those indexes would point at shifted cells.
            Update();
            DeleteOldRows();
            DeleteOldColumns();
            ReorderRows();
            ReorderColumns();
            InsertNewColumnsPhase1();
            InsertNewRows();
            InsertNewColumnsPhase2();
            _presentationCopier.PresentationSpecificPostSteps();
        }

        private void Update()
        {
            // Every row block is paired with every column block, so 2 row blocks and 3 column
            // blocks give 6 calls; TranslatedIndex is the start in the new layout and Index the
            // start in the old.
            foreach (var rowBlock in _locations.RowBlocks)
            {
                foreach (var columnBlock in _locations.ColumnBlocks)
                {
                    _presentationCopier.UpdateDataBlock(
                        rowBlock.Start.TranslatedIndex,
                        columnBlock.Start.TranslatedIndex,
                        rowBlock.Start.Index,
                        columnBlock.Start.Index,
                        rowBlock.Length,
                        columnBlock.Length);
                }
            }
        }
        
        private void DeleteOldRows()
        {
            // Deleting from the highest index down keeps lower indexes valid: for rows 3 and 7,
            // deleting 3 first would shift old row 7 to 6.
            foreach (var rowIndex in _locations.RowsInOldOnly
                .OrderByDescending(r => r.Index)
                .Select(r => r.Index))
            {
                _presentationCopier.DeleteRow(rowIndex);
            }
        }

        private void DeleteOldColumns()
        {
            foreach (var columnIndex in _locations.ColumnsInOldOnly
                .OrderByDescending(c => c.Index)
                .Select(c => c.Index))
            {
                _presentationCopier.DeleteColumn(columnIndex);
            }
        }

        private void ReorderRows()
        {
            // Used only as a set of tags; the values are ignored, and duplicate tags make
            // ToDictionary throw.
            var newRowsNotInOld = _locations.RowsInNewOnly.ToDictionary(r => r.Tag, r => 0);
            
            var oldRowIndexFound = 0;
            var rowGoingToIndex = 0;
            var rowTag = string.Empty;

            // Walks the shared, non-empty tags in their new order, fixing one old position per
            // tag: with old [A,B,C] and new [C,A,B], position 0 holds A, so C is found at 2 and
            // moved to 0, giving [C,A,B], and the remaining positions already match.
            foreach (var oldRowTag in _newPresentation.RowTags.Where(t => !string.IsNullOrEmpty(t) && !newRowsNotInOld.ContainsKey(t)))
            {
                // Skips empty tags in the old rows, so blank rows keep their places and only
                // tagged rows are compared.
                oldRowIndexFound = _oldPresentation.FindRow(t => !string.IsNullOrEmpty(t),
                    oldRowIndexFound);
                
                rowTag = _oldPresentation.RowTags[oldRowIndexFound];

                if (oldRowTag != rowTag)
                {
                    // The search starts at the current position because earlier positions are
                    // already fixed. The found row lies at or after it, so removing that row does
                    // not shift the target index.
                    rowGoingToIndex = _oldPresentation.FindRow(oldRowTag, oldRowIndexFound);

                    _presentationCopier.MoveRowBlock(rowGoingToIndex, 1, oldRowIndexFound);
                }

                oldRowIndexFound++;
            }
        }

        private void ReorderColumns()
        {
            var newColumnsNotInOld = _locations.ColumnsInNewOnly.ToDictionary(c => c.Tag, c => c.Index);

            var oldColumnIndexFound = 0;
            var columnGoingToIndex = 0;
            var columnTag = string.Empty;

            foreach (var oldColumnTag in _newPresentation.ColumnTags.Where(t => !string.IsNullOrEmpty(t) && !newColumnsNotInOld.ContainsKey(t)))
            {
                oldColumnIndexFound = _oldPresentation.FindColumn(t => !string.IsNullOrEmpty(t),
                    oldColumnIndexFound);
                
                columnTag = _oldPresentation.ColumnTags[oldColumnIndexFound];

                if (oldColumnTag != columnTag)
                {
                    columnGoingToIndex = _oldPresentation.FindColumn(oldColumnTag, oldColumnIndexFound);

                    _presentationCopier.MoveColumnBlock(columnGoingToIndex, 1, oldColumnIndexFound);
                }

                oldColumnIndexFound++;
            }
        }

        private void InsertNewColumnsPhase1()
        {
            var insertIndex = 0;
            var indexTagBefore = string.Empty;
            
            // New columns are inserted in ascending new-layout order, so each column's predecessor
            // is already in the old tags. insertIndex carries over, so each search resumes near
            // the previous insert.
            foreach (var columnToInsert in _locations.ColumnsInNewOnly.OrderBy(c => c.Index))
            {
                // if column goes at the beginning of row, index is already 0 from above assignment
                if (columnToInsert.Index > 0)
                {
                    indexTagBefore = _newPresentation.ColumnTags[columnToInsert.Index - 1];

                    // The column is placed just after its new-layout predecessor: if the
                    // predecessor tag sits at old index 4, the insert goes to 5.
                    insertIndex = _oldPresentation.FindColumn(indexTagBefore, insertIndex) + 1;
                }

                _presentationCopier.InsertColumnPhase1(insertIndex, columnToInsert.Tag);
            }
        }

        private void InsertNewRows()
        {
            var insertIndex = 0;
            var indexTagBefore = string.Empty;
            
            foreach (var rowToInsert in _locations.RowsInNewOnly.OrderBy(r => r.Index))
            {
                // if row goes at the beginning of row, index is already 0 from above assignment
                if (rowToInsert.Index > 0)
                {
                    indexTagBefore = _newPresentation.RowTags[rowToInsert.Index - 1];

                    insertIndex = _oldPresentation.FindRow(indexTagBefore, insertIndex) + 1;
                }

                // Rows pass both indexes: the row's index in the new layout and the computed
                // insert position in the old.
                _presentationCopier.InsertRow(rowToInsert.Index, insertIndex, rowToInsert.Tag);
            }
        }

        private void InsertNewColumnsPhase2()
        {
            var oldIndex = 0;
            
            foreach (var columnToInsert in _locations.ColumnsInNewOnly.OrderBy(c => c.Index))
            {
                // Phase 1 has already added each new tag to the old columns, so this finds its
                // final old position, searching forward from the previous match because the
                // columns come in ascending order.
                oldIndex = _oldPresentation.FindColumn(columnToInsert.Tag, oldIndex);

                _presentationCopier.InsertColumnPhase2(columnToInsert.Index, oldIndex);
            }
        }
    }
}

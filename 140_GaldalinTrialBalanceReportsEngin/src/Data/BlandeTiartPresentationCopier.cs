/*
 * Base for copiers that apply structural edits to an old report presentation. Derived classes
 * carry out the delete, move and insert operations, and call the protected UpdateTags helpers so
 * the old presentation's tag lists stay in step with each edit; later tag searches then see the
 * edited layout. The pre and post steps do nothing unless overridden.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    public abstract class BlandeTiartPresentationCopier : IReportPresentationCopier
    {
        /// <summary>
        /// The helpers mutate this presentation's RowTags and ColumnTags in place, so any other
        /// holder of the same object sees each change.
        /// </summary>
        private readonly IReportPresentation _oldPresentation;
        
        protected BlandeTiartPresentationCopier(IReportPresentation oldPresentation)
        {
            _oldPresentation = oldPresentation;
        }

        /// <summary>
        /// Copies a rowLength by columnLength block whose top-left corner is at the old indexes to
        /// the position given by the new indexes.
        /// </summary>
        public abstract void UpdateDataBlock(
            int newRowStartIndex, 
            int newColumnStartIndex, 
            int oldRowStartIndex, 
            int oldColumnStartIndex, 
            int rowLength, 
            int columnLength);
        
        public virtual void PresentationSpecificPreSteps()
        {
        }
        
        public virtual void PresentationSpecificPostSteps()
        {
        }

        public abstract void DeleteRow(int index);
        
        public abstract void DeleteColumn(int index);
        
        public abstract void MoveRowBlock(int startIndex, int length, int newIndex);

        public abstract void MoveColumnBlock(int startIndex, int length, int newIndex);
        
        /// <summary>
        /// Column insertion is split in two: ReportDataCopier calls phase 1 before new rows are
        /// inserted and phase 2 after, once per new column in ascending order both times.
        /// </summary>
        public abstract void InsertColumnPhase1(int insertIndex, string tag);
        
        public abstract void InsertRow(int newIndex, int oldInsertIndex, string tag);
        
        public abstract void InsertColumnPhase2(int newIndex, int oldIndex);

        protected void UpdateTagsForDeleteRow(int index)
        {
            _oldPresentation.RowTags.RemoveAt(index);
        }
        
        protected void UpdateTagsForDeleteColumn(int index)
        {
            _oldPresentation.ColumnTags.RemoveAt(index);
        }
        
        protected void UpdateTagsForMoveRowBlock(int startIndex, int length, int newIndex)
        {
            MoveTags(_oldPresentation.RowTags, startIndex, length, newIndex);
        }
        
        protected void UpdateTagsForMoveColumnBlock(int startIndex, int length, int newIndex)
        {
            MoveTags(_oldPresentation.ColumnTags, startIndex, length, newIndex);
        }
        
        protected void UpdateTagsForInsertColumn(int insertIndex, string tag)
        {
            _oldPresentation.ColumnTags.Insert(insertIndex, tag);
        }

        protected void UpdateTagsForInsertRow(int newIndex, int oldInsertIndex, string tag)
        {
            _oldPresentation.RowTags.Insert(oldInsertIndex, tag);
        }
        
        /// <summary>
        /// Moves a contiguous block of tags. newIndex counts positions in the list after the block
        /// is removed: with [A,B,C,D], startIndex 2, length 1 and newIndex 0, the copy is [C],
        /// removal leaves [A,B,D], and the result is [C,A,B,D].
        /// </summary>
        private static void MoveTags(List<string> tags, int startIndex, int length, int newIndex)
        {
            var movedTags = new List<string>();

            for (var i = startIndex; i < startIndex + length; i++)
            {
                movedTags.Add(tags[i]);
            }

            // Removal happens before insertion; inserting first would shift the block being
            // removed whenever newIndex is at or before startIndex.
            tags.RemoveRange(startIndex, length);
            tags.InsertRange(newIndex, movedTags);
        }
    }
}

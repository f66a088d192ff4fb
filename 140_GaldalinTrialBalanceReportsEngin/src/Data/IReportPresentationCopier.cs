/*
 * Operations used to copy presentation data in a report engine expansion: pre- and post-step
 * hooks, updating a data block, and deleting, moving or inserting rows and columns by index.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    /// <summary>
    /// Generic interface for copying a set of Excel data in a REPORT ENGINE EXPANSION
    /// </summary>
    public interface IReportPresentationCopier
    {
        void PresentationSpecificPreSteps();
        /// <summary>
        /// Names the block twice, by its old and its new start row and column, with its size in
        /// rows and columns.
        /// </summary>
        void UpdateDataBlock(int newRowStartIndex, int newColumnStartIndex, int oldRowStartIndex,
            int oldColumnStartIndex, int rowLength, int columnLength);
        void DeleteRow(int index);
        void DeleteColumn(int index);
        void MoveRowBlock(int startIndex, int length, int newIndex);
        void MoveColumnBlock(int startIndex, int length, int newIndex);
        void InsertColumnPhase1(int insertIndex, string tag);
        void InsertRow(int newIndex, int oldInsertIndex, string tag);
        void InsertColumnPhase2(int newIndex, int oldIndex);
        void PresentationSpecificPostSteps();
    }
}

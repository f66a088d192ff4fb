/*
 * Holds a column's ColumndId together with its ViewColumnSequence, both as short values.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ColumnSequence
    {
        public short ColumndId { get; set; }
        public short ViewColumnSequence { get; set; }
    }
}

/*
 * Pairs a column id with its sequence, both stored as short values.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ViewColumnRequestModel
    {
        public short ColumnId { get; set; }
        public short Sequence { get; set; }
    }
}

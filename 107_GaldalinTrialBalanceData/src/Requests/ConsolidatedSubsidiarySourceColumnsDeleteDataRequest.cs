/*
 * Identifies the columns by a short column id and a long trial balance id.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiarySourceColumnsDeleteDataRequest
    {
        public short ColumnId { get; set; }
        public long TrialBalanceId { get; set; }
    }
}

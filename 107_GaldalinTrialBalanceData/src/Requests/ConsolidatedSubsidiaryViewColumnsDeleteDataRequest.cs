/*
 * Pairs a long trial balance id with a short view id; both default to zero.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiaryViewColumnsDeleteDataRequest
    {
        public long TrialBalanceId { get; set; }
        public short ViewId { get; set; }
    }
}

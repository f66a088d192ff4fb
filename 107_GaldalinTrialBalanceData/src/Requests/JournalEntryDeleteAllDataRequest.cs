/*
 * Request holding a single trial balance identifier as a 64-bit long.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class JournalEntryDeleteAllDataRequest
    {
        public long TrialBalanceIntId { get; set; }
    }
}

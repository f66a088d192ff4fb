/*
 * Request carrying one trial balance identifier, held as a 64-bit long.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class AccountDeleteAllDataRequest
    {
        public long TrialBalanceId { get; set; }
    }
}

/*
 * Carries one long trial balance id as a settable property, with no logic.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
	public class ConsolidatedAccountAllInactiveDeleteDataRequest
    {
        public long TrialBalanceId { get; set; }
    }
}

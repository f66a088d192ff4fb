/*
 * Holds a long trial balance id and an int RoundingTo value; neither is checked here.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
	public class ConsolidatedAccountInitAllInactiveDataRequest
	{
	    public long TrialBalanceId { get; set; }
	    public int RoundingTo { get; set; }
	}
}

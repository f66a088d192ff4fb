/*
 * Holds only the trial balance id for a lead sheet format deletion.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class LeadSheetFormatDeleteDataRequest
    {
        public long TrialBalanceId { get; set; }
    }
}

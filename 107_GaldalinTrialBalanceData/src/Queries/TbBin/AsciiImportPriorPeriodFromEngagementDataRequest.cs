/*
 * Carries the inputs for importing a prior-period engagement data file into a trial balance.
 */
namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class AsciiImportPriorPeriodFromEngagementDataRequest
    {
        public long TrialBalanceIntId { get; set; }
        public string FilePath { get; set; }
        public bool Append { get; set; }
    }
}

/*
 * Holds two integer counts, Success and Total, for a report creation result.
 */
namespace Galdalin.TrialBalance.BL.LegacyReportWriteupCreate
{
    public class CreateReportResultModel
    {
        public int Success { get; set; }
        public int Total { get; set; }
    }
}

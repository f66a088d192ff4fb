namespace Galdalin.TrialBalance.BL.Models
{
    // The legacy report columns (format) dialog's model, as 129's presenter and orchestrators name it: the presenter's
    // refreshes are still empty, so the model holds nothing yet.
    public class LegacyReportColumnsModel
    {
    }
}

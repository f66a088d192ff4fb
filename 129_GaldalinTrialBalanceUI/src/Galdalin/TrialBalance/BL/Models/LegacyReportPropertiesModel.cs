namespace Galdalin.TrialBalance.BL.Models
{
    // The legacy report properties dialog's model, as 129's orchestrator names it beside its siblings of 019
    // (LegacyReportCreateModel ...): the view keeps the report's settings itself, so the model holds nothing.
    public class LegacyReportPropertiesModel
    {
    }
}

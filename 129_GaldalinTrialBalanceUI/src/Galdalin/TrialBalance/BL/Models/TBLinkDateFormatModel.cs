namespace Galdalin.TrialBalance.BL.Models
{
    // The TB link date format dialog's model, as 129's presenter and orchestrator name it beside its siblings of 019:
    // the view keeps the chosen format itself (GetDateType) and the presenter's refreshes are empty, so it holds nothing.
    public class TBLinkDateFormatModel
    {
    }
}

namespace Galdalin.TrialBalance.BL.Models
{
    // The chart of accounts dialog's model, as 129's presenter and orchestrator name it: the dialog reads and saves the
    // accounts itself, and its presenter's refreshes are still empty, so the model holds nothing yet.
    public class ChartOfAccountsModel
    {
    }
}

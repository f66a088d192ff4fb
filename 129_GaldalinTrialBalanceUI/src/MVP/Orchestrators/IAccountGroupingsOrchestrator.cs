/*
 * Declares an orchestrator run for a grouping list id, with a refresh flag.
 */
namespace Galdalin.TrialBalance.UI.MVP.Orchestrators
{
    public interface IAccountGroupingsOrchestrator
    {
        bool NeedsRefresh { get; }

        void Run(int groupingListId);
    }
}

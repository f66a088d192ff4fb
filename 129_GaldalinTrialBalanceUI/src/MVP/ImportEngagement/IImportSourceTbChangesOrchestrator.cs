/*
 * Runs the check for changes in a source trial balance in one call.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    public interface IImportSourceTbChangesOrchestrator
    {
        void RunWithStateMgr();
    }
}

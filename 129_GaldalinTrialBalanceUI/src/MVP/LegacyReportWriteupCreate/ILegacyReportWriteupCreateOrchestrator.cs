/*
 * Runs the legacy write-up report creation flow in one call.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public interface ILegacyReportWriteupCreateOrchestrator
    {
        void RunWithStateMgr();
    }
}

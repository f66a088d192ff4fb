/*
 * Runs the general ledger report dialog and returns its result.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    public interface ILegacyReportGeneralLedgerCreateOrchestrator
    {
        LegacyReportGeneralLedgerCreateResult RunWithStateMgr();
    }
}

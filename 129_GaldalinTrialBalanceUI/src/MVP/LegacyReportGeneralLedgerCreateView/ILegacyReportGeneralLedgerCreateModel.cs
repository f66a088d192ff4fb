/*
 * Supplies the write-up journal types, as column view models, for the general ledger report
 * dialog.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    using System.Collections.Generic;

    public interface ILegacyReportGeneralLedgerCreateModel
    {
        List<ColumnViewModel> GetWriteupJournalTypes();
    }
}

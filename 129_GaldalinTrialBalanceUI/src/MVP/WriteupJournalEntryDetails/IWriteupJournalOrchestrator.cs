/*
 * Declares the writeup journal orchestrator: run the main flow, edit journal types or a type's
 * options, and expose a refresh flag and a nullable default type.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalOrchestrator
    {
        void EditJournalTypes(TrialBalanceGuid trialBalanceGuid);

        void EditJournalTypeOptions(TrialBalanceGuid trialBalanceGuid, int journalTypeId);

        void Run();

        bool NeedsRefresh { get; set; }
        int? DefaultJournalType { get; set; }
    }
}

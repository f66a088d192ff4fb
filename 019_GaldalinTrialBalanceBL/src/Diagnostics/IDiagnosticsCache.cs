/*
 * Declares a cache that returns the diagnostic list for a trial balance, can be cleared whole or
 * for one trial balance, and reports affected trial balances.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public interface IDiagnosticsCache
    {
        List<IDiagnostic> Get(ITrialBalanceEntity trialBalance);
        void Clear();
        void Clear(ITrialBalanceEntity trialBalance);
        List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance);
    }
}

/*
 * Declares a calculator that builds the diagnostic list for one trial balance and reports which
 * other trial balances it affects.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public interface IDiagnosticCalculator
    {
        List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance);
        List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance);
    }
}

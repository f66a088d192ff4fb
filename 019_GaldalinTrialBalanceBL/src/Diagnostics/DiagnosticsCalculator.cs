/*
 * Combines several diagnostic calculators into one. Calculate joins their lists in the order they
 * were given. GetAffectedTrialBalances merges the trial balances each one reports with the input
 * trial balance.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  class DiagnosticsCalculator : IDiagnosticCalculator
  {
    readonly List<IDiagnosticCalculator> _calculators;
    [Log(AttributeExclude = true)]
    public DiagnosticsCalculator(List<IDiagnosticCalculator> calculators)
    {
      _calculators = calculators;
    }
    [Log(AttributeExclude = true)]
    public List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance)
    {
      var result = new List<IDiagnostic>();
      foreach (var calculator in _calculators)
      {
        // Each sub-calculator's diagnostics follow the previous ones, so list order decides
        // display order.
        result.AddRange(calculator.Calculate(trialBalance));
      }
      return result;
    }

    [Log(AttributeExclude = true)]
    public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
    {
      // By default, if something has changed that affects diagnostics, we need to clear OUR cache.
      var result = new List<ITrialBalanceEntity> { trialBalance };
      // But other calculators might affect other tbs too.
      foreach (var calculator in _calculators)
      {
        result.AddRange(calculator.GetAffectedTrialBalances(trialBalance));
      }
      // Distinct uses the default equality comparer. It removes repeats such as the input trial
      // balance, which is added above and returned again by the out-of-balance calculator.
      return result.Distinct().ToList();
    }
  }
}

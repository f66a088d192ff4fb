/*
 * Memoizes diagnostic lists per trial balance, keyed by its Guid, and computes a list through the
 * injected calculator only on the first request for that Guid. Later requests get the same stored
 * list. Every dictionary access locks on the dictionary itself. Callers drop stale entries with
 * Clear, and GetAffectedTrialBalances, passed to the calculator, tells them which entries a change
 * touches.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  public class DiagnosticsCache : IDiagnosticsCache
  {
    readonly Dictionary<Guid, List<IDiagnostic>> _cache = new Dictionary<Guid, List<IDiagnostic>>();
    readonly IDiagnosticCalculator _calculator;
    [Log(AttributeExclude = true)]
    public DiagnosticsCache(IDiagnosticCalculator calculator)
    {
      _calculator = calculator;
    }

    [Log(AttributeExclude = true)]
    public List<IDiagnostic> Get(ITrialBalanceEntity trialBalance)
    {
      lock (_cache)
      {
        // Only the key's presence is checked, so a null result from the calculator also stays
        // cached.
        if (!_cache.ContainsKey(trialBalance.TrialBalanceGuid))
          _cache[trialBalance.TrialBalanceGuid] = _calculator.Calculate(trialBalance);
        return _cache[trialBalance.TrialBalanceGuid];
      }
    }
    [Log(AttributeExclude = true)]
    public void Clear()
    {
      lock (_cache) _cache.Clear();
    }

    [Log(AttributeExclude = true)]
    public void Clear(ITrialBalanceEntity trialBalance)
    {
      lock (_cache)
      {
        if (_cache.ContainsKey(trialBalance.TrialBalanceGuid))
          _cache.Remove(trialBalance.TrialBalanceGuid);
      }
    }

    [Log(AttributeExclude = true)]
    public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
    {
      return _calculator.GetAffectedTrialBalances(trialBalance);
    }
  }
}

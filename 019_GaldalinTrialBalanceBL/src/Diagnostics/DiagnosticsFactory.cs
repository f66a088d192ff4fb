/*
 * Builds a cache over a composite calculator that runs the consolidation, out-of-balance and
 * source-changed calculators in that order. Each call creates a new cache with its own state.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Diagnostics
{
  public class DiagnosticsFactory : IDiagnosticsFactory
  {
    public IDiagnosticsCache CreateDiagnosticsCache()
    {
      return new DiagnosticsCache(CreateDiagnosticsCalculator());
    }

    public IDiagnosticCalculator CreateDiagnosticsCalculator()
    {
      return new DiagnosticsCalculator(new List<IDiagnosticCalculator>
      {
        new ConsolidationDiagnosticCalculator(),
        new OutOfBalanceDiagnosticCalculator(),
        new SourceTbChangedDiagnosticCalculator(),
      });
    }
  }
}

/*
 * Declares a factory that creates the diagnostics cache and diagnostics calculator.
 */
namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public interface IDiagnosticsFactory
    {
        IDiagnosticsCache CreateDiagnosticsCache();
        IDiagnosticCalculator CreateDiagnosticsCalculator();
    }
}

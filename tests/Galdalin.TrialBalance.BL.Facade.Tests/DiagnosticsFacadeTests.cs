using Galdalin.TrialBalance.BL.Facade.Com;
using Xunit;

namespace Galdalin.TrialBalance.BL.Facade.Tests
{
    // The diagnostics facade that Office calls through COM, created as COM creates it (default constructor, which
    // runs the facade's start-up): it reads and clears the diagnostics cache on a worker thread inside the context
    // container. A trial balance it cannot load (no installation or engagement database here) gives an empty list,
    // never null, so the COM caller always gets an array.
    public class DiagnosticsFacadeTests
    {
        public DiagnosticsFacadeTests() { InstallFolder.Set(); }

        [Fact]
        public void FacadeReadsAndClearsDiagnostics()
        {
            var facade = new DiagnosticsFacade();
            Galdalin.TrialBalance.BL.Facade.Com.IComDiagnostic[] diagnostics = null;
            InstallFolder.ClosingNotices(() => diagnostics = facade.GetDiagnostics("0b0e8a39-3f0a-4f6e-9a0a-0c1d2e3f4a5b", "5a4f3e2d-1c0b-4a9a-8e6f-7a6b5c4d3e2f"));
            Assert.NotNull(diagnostics);
            Assert.Empty(diagnostics);

            string[] affected = null;
            InstallFolder.ClosingNotices(() => affected = facade.ClearDiagnosticsCache("0b0e8a39-3f0a-4f6e-9a0a-0c1d2e3f4a5b", "5a4f3e2d-1c0b-4a9a-8e6f-7a6b5c4d3e2f"));
            Assert.NotNull(affected);
            Assert.Empty(affected);
        }
    }
}

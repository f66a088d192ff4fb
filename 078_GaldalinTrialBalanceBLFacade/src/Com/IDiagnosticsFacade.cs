/*
 * COM-visible interface with a fixed GUID for reading diagnostics for a binder and workpaper named
 * by GUID strings, and for clearing cached diagnostics.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Galdalin.TrialBalance.BL.Facade.Com
{
  [Guid("69F045B1-611B-427D-B45C-615F58BCC253")]
  [ComVisible(true)]
  public interface IDiagnosticsFacade
  {
   IComDiagnostic[] GetDiagnostics(string binderGuid, string workpaperGuid);
   string[] ClearDiagnosticsCache(string binderGuid, string workpaperGuid);
   void ClearDiagnosticsCacheForAllTbs();
  }
}

using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI
{
    // Handles a failure a dialog's handler does not rethrow (the saved formulas view calls it), declared nowhere in the
    // tree: traces it and shows it to the user, as ExceptionTools does for the orchestrators.
    internal static class ApplicationExceptionHandling
    {
        public static void ManageException(IWin32Window owner, Exception ex)
        {
            GaldalinTrace.WriteException(ex);
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
        }
    }
}

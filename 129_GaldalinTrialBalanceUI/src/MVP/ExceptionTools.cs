using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP
{
    // Handles a failure an orchestrator does not rethrow, as the other orchestrators' catch blocks do: traces it
    // and shows it to the user.
    internal static class ExceptionTools
    {
        public static void ManageException(ICommandContext commandContext, Exception ex)
        {
            GaldalinTrace.WriteException(ex);
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
        }
    }
}

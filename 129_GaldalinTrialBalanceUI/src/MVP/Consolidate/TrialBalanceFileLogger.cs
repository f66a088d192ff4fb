using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    // The trial balance log the consolidate translator reports its failures to: errors go to the trace listeners
    // (a file listener in the product's configuration).
    internal static class TrialBalanceFileLogger
    {
        public static void Error(Exception e)
        {
            Trace.TraceError(e.ToString());
        }
    }
}

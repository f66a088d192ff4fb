// The trial balance's log that the fund type tab reports its failures to (Galdalin.TrialBalance.Infrastructure.Logger):
// its source is not in the tree; it writes to the product's trace.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    internal static class Logger
    {
        public static void Log(Exception exc)
        {
            GaldalinTrace.WriteException(exc);
        }
    }
}

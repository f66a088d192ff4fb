using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Aspects.Untillity
{
    // The logging helper the TB link insert view's layout handlers call from their catch blocks (they go on after a
    // failure), declared nowhere in the tree: writes the exception to the trace as the other handlers do.
    internal static class LogProperty
    {
        public static void LogException(Exception exception)
        {
            GaldalinTrace.WriteException(exception);
        }
    }
}

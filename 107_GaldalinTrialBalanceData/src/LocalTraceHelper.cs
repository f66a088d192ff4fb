// LocalTraceHelper.Trace(level, text), called by AccountDataQueries when a query fails; declared nowhere.
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data
{
    internal static class LocalTraceHelper
    {
        /// <summary>Writes the text to the trace listeners, under the level's name.</summary>
        public static void Trace(TraceLevel level, string message)
        {
            System.Diagnostics.Trace.WriteLine(message, level.ToString());
        }
    }
}

// Stands in for Fenmevio.iNodeX.Infrastructure.Logging.Log (the iNodeX error log that 019's BinderEntity writes to):
// writes the exception to the trace output.
using System;
using System.Diagnostics;

namespace Fenmevio.iNodeX.Infrastructure.Logging
{
    public static class Log
    {
        /// <summary>Logs an exception as an error.</summary>
        public static void Error(Exception exception)
        {
            Trace.TraceError("{0}", exception);
        }
    }
}

// Trace names that 058's files use and that are declared nowhere in the tree: the trace level of this part's
// OLE link functions, the level of the Excel command bar resets (5, as the Word twin of those calls writes them)
// and the Logger that the command bar pop-up helpers hand their exceptions to.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office
{
    internal static class TraceFlags
    {
        public const uint GaldalinCommonLibraryOffice = TraceLevel.Method;
    }

    internal static class EventLogEntryType
    {
        public const uint Information = TraceLevel.Debug;
    }

    internal static class Logger
    {
        /// <summary>Traces the exception for the calling method.</summary>
        public static void Log(Exception ex)
        {
            GaldalinTrace.WriteException(ex, 1);
        }
    }
}

// The exception logging of LegacyReport that the reports' woven catch blocks call (OnException with the aspect's
// arguments, LogException and LogError with the exception) and the tree declares nowhere. Each traces the exception
// (GaldalinTrace.WriteException); the callers then rethrow.
using System;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
    public abstract partial class LegacyReport
    {
        protected internal static void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception);
        }

        protected static void LogException(Exception exception)
        {
            GaldalinTrace.WriteException(exception);
        }

        protected static void LogError(Exception exception)
        {
            GaldalinTrace.WriteException(exception);
        }
    }

    internal static class ExceptionTraceExtensions
    {
        /// <summary>Traces the exception (GaldalinTrace.WriteException).</summary>
        public static void WriteException(this Exception exception)
        {
            GaldalinTrace.WriteException(exception);
        }
    }
}

namespace Galdalin.TrialBalance.LegacyReports
{
    /// <summary>The exception hook the journal entry sheet's woven catch blocks call; traces the exception.</summary>
    internal static class DebugHelper
    {
        public static void OnException(PostSharp.Aspects.MethodExecutionArgs args)
        {
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(args.Exception);
        }
    }
}

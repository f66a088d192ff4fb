// Exception logging helpers named by 027's files (and by other parts), declared nowhere in the tree: they write
// through GaldalinTrace, 027's own trace.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    public static class ExceptionExtensions
    {
        /// <summary>Traces the exception for the calling method.</summary>
        public static void WriteException(this Exception ex)
        {
            GaldalinTrace.WriteException(ex, 1);
        }

        /// <summary>Traces "source: message", then the exception.</summary>
        public static void WriteToLog(this Exception ex, string source, string message)
        {
            GaldalinTrace.WriteLine(GaldalinTraceLevel.ExceptionTraceLevel, source + ": " + message);
            GaldalinTrace.WriteException(ex, 1);
        }
    }

    /// <summary>Trace categories passed as the trace level of a line.</summary>
    public static class FoundationCategory
    {
        public const uint GaldalinApplicationException = GaldalinTraceLevel.ExceptionTraceLevel;
    }

    public static class ExceptionHandler
    {
        /// <summary>Traces the exception with the context values the caller gives (type, method, arguments).</summary>
        public static void Publish(Exception ex, params object[] context)
        {
            GaldalinTrace.WriteLine(GaldalinTraceLevel.ExceptionTraceLevel,
                string.Join(", ", (context ?? new object[0]).Select(c => c == null ? "(null)" : c.ToString())));
            GaldalinTrace.WriteException(ex, 1);
        }
    }

    /// <summary>Last-chance handler: traces the exception handed to it; the caller rethrows.</summary>
    [Serializable]
    public sealed class CatchAllExceptionHandler : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception, 1);
        }
    }

    public static partial class PasswordMgr
    {
        private static readonly Regex PasswordPattern =
            new Regex(@"\b(password|pwd)\s*=\s*(""[^""]*""|'[^']*'|[^;]*)", RegexOptions.IgnoreCase);

        /// <summary>Hides the values of Password=/Pwd= pairs (as in connection strings) in text about to be traced.</summary>
        public static string MaskPasswords(string strText)
        {
            if (string.IsNullOrEmpty(strText))
                return strText;

            return PasswordPattern.Replace(strText, m => m.Groups[1].Value + "=*****");
        }
    }
}

namespace Galdalin.CommonLibrary.Logging
{
    public static class ExceptionLogger
    {
        /// <summary>Traces the exception with the type and member it was caught in.</summary>
        public static void LogException(Exception ex, string typeName, string memberName)
        {
            GaldalinTrace.WriteLine(GaldalinTraceLevel.ExceptionTraceLevel, typeName + " " + memberName);
            GaldalinTrace.WriteException(ex, 1);
        }
    }
}

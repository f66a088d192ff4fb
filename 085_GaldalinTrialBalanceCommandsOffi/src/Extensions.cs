// Members 085's files call in extension form that no part declares so: the binder guid and the text before/after a marker of 117's GlobalFunctions, and logging an exception with the values it arose with.
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office
{
    internal static class Extensions
    {
        public static string GetBinderGuidFromPath(this string path)
        {
            return GlobalFunctions.GetBinderGuidFromPath(path);
        }

        public static string FindAfter(this string text, string finding)
        {
            return GlobalFunctions.FindAfter(text, finding);
        }

        public static string FindBefore(this string text, string finding)
        {
            return GlobalFunctions.FindBefore(text, finding);
        }

        /// <summary>Logs the exception with the values given, and returns it for the caller to throw.</summary>
        public static Exception LogException(this Exception exception, object values)
        {
            GaldalinTrace.WriteLine(1u, "Exception context: " + values);
            ExceptionLog.LogException(exception, 1);
            return exception;
        }
    }
}

using System;
using System.Reflection;

namespace Galdalin.DevOps.Infrastructure.Messages
{
    /// <summary>
    /// Produces type and throwing method, then message, then help link if present; inner exceptions
    /// and stack trace are not included.
    /// </summary>
    internal class SimpleExceptionFormatter
    {
        public static string Format(Exception ex)
        {
            string formattedException = $"{ex.GetType()} in {Format(ex.TargetSite)}" + Environment.NewLine;
            formattedException += $"{ex.Message}" + Environment.NewLine;
            if (!string.IsNullOrEmpty(ex.HelpLink))
            {
                formattedException += $"{ex.HelpLink}";
            }
            return formattedException;
        }

        /// <summary>
        /// TargetSite is null for an exception never thrown (or one that crossed domains): no method
        /// is then named.
        /// </summary>
        private static string Format(MethodBase method)
        {
            if (method == null) return string.Empty;
            var typeName = method.ReflectedType != null ? method.ReflectedType.FullName : string.Empty;
            return typeName != string.Empty ? typeName + "." + method.Name : method.Name;
        }
    }
}

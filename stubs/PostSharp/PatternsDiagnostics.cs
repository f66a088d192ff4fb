// Stands in for PostSharp.Patterns.Diagnostics.dll (and its log4net back-end): the [Log]/[LogException]
// logging aspects. Not woven: the attributes only hold their settings.
using System;
using PostSharp.Extensibility;

namespace PostSharp.Patterns.Diagnostics
{
    public enum LogLevel
    {
        None,
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }

    /// <summary>Logs entry and exit of the methods it is put on.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event, AllowMultiple = true)]
    public class LogAttribute : MulticastAttribute
    {
        public LogAttribute() { }
        public LogAttribute(string profileName) { ProfileName = profileName; }

        public string ProfileName { get; set; }
        public LogLevel Level { get; set; }
        public Type Backend { get; set; }
        public Type[] SkipExceptions { get; set; }
        public bool AttributeInherit { get; set; }
        public bool CaptureBeforeInvocation { get; set; }
        public string AttributeTargetTypeAttributeExclude { get; set; }
    }

    /// <summary>Logs the exceptions that leave the methods it is put on.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
    public class LogExceptionAttribute : MulticastAttribute
    {
        public LogLevel Level { get; set; }
    }
}

namespace PostSharp.Patterns.Diagnostics.Backends.Log4Net
{
    /// <summary>The back-end that hands the log records to log4net.</summary>
    public class LoggingBackendAdapter
    {
    }
}

// The logging aspects the import wizard puts on its handlers ([LogException(MessageThreshold = ...)], [LogTime(...)]);
// their source is not in the tree. PostSharp does not weave here, so they are plain attributes that hold their
// settings. Declared in the part's root namespace, so that they come before PostSharp.Patterns.Diagnostics' own.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Import
{
    /// <summary>The least severity at which a message is written.</summary>
    public enum MessageThreshold
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>Logs an exception leaving the method, at the threshold given.</summary>
    [Serializable]
    public sealed class LogExceptionAttribute : OnExceptionAspect
    {
        public MessageThreshold MessageThreshold { get; set; }
    }

    /// <summary>Logs the time the method takes; attributes named in AttributeExclusions keep a member out.</summary>
    [Serializable]
    public sealed class LogTimeAttribute : OnMethodBoundaryAspect
    {
        public string[] AttributeExclusions { get; set; }
    }
}

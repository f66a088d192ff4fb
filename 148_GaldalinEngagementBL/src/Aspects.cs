// The tracing/logging/exception aspects 148 puts on its classes and members; their source is not in the tree.
// PostSharp does not weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Infrastructure.Aspects
{
    /// <summary>Reports an exception leaving the member it marks through the rights-engine diagnostics.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class REExceptionAttribute : OnExceptionAspect { }
}

namespace Galdalin.Common.Aspects
{
    /// <summary>Raises no transaction exception from the member it marks (a failure inside it is left to the caller's transaction).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class NoTransactionExceptionFiredAttribute : OnExceptionAspect { }
}

namespace Galdalin.CommonLibrary.Tracing.Injections
{
    /// <summary>Traces entry to and exit from the member it marks whatever the trace level.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceAlwaysAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.CommonLibrary.Release.Logging
{
    /// <summary>Logs entry to and exit from the members of the type it marks in release builds.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogAspectAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.Engagement.Services.Client
{
    /// <summary>Logs an exception leaving a socket client/service member of the engagement services.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class EngagementMethodExceptionAspectAttribute : OnExceptionAspect { }
}

namespace Galdalin.Engagement.Infrastructure.Xml.Diagnostics
{
    /// <summary>Marks a member whose value is written to the error report when the object's operation fails.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class ReportInErrorAttribute : Attribute { }
}

namespace Galdalin.Engagement.BL.Features.Authorization
{
    /// <summary>Logs the trace of the members of the type it marks when a rights check fails.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogTraceFailuresAttribute : OnExceptionAspect { }
}

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    /// <summary>What the binder sync's call logger writes besides the call and its arguments.</summary>
    [Flags]
    public enum AspectLoggerOptions
    {
        None = 0,
        IncludeReturnValue = 1
    }

    /// <summary>Logs a binder sync call (and, with IncludeReturnValue, what it returns).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AspectLoggerAttribute : OnMethodBoundaryAspect
    {
        public AspectLoggerOptions AspectLoggerOptions { get; set; }
    }
}

namespace Galdalin.Engagement.Common
{
    /// <summary>Marks a step the application checker runs (and logs its outcome).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AppCheckAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.Engagement.BL.Entities.Queries
{
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>Reports an exception of an entity query (the queries hand it over by hand and rethrow it).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class OnEntityQueriesExceptionExceptionAttribute : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception);
        }
    }

    /// <summary>Reports an exception of an entity read (the queries hand it over by hand and rethrow it).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ReadEntityExceptionAttribute : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception);
        }
    }
}

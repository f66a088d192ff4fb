// The tracing/exception aspects this part puts on its classes, methods and properties; their source is not in the tree.
// PostSharp does not weave here, so they are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.Trialbalance.Logging
{
    /// <summary>Traces entry to and exit from the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceAspectAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.TrialBalance.Infrastructure.Aspect
{
    /// <summary>Traces an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceExceptionAttribute : OnExceptionAspect { }
}

namespace Galdalin.TrialBalance.Infrastructure.Aspects
{
    /// <summary>Sends an exception leaving the member it marks to the exception handling.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionHandledAttribute : OnExceptionAspect { }
}

namespace Galdalin.TrialBalance.Infrastructure.Attributes
{
    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionAspectAttribute : OnExceptionAspect { }
}

namespace Galdalin.TrialBalance.Infrastructure.Logging { }
namespace Galdalin.TrialBalance.Infrastructure.Extensions { }
namespace Galdalin.TrialBalance.Infrastructure.Common.Exception { }
namespace Galdalin.TrialBalance.Infrastructure.Common.Security { }

namespace Galdalin.TrialBalance.Data
{
    /// <summary>Marks a request whose data is exported to the trace log.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExportMetaDataAttribute : Attribute { }

    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogExceptionsAttribute : OnExceptionAspect { }

    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionLoggerAttribute : OnExceptionAspect { }

    /// <summary>Logs entry to the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class EntryLoggerAttribute : OnMethodBoundaryAspect { }
}

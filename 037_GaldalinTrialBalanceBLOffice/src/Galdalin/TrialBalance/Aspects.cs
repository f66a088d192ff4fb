// The tracing, logging, audit and error-message aspects 037 puts on its members; their source is not in the tree.
// PostSharp does not weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>How much a call-tracing aspect traces. Numbered nowhere in the tree: its one member takes 0.</summary>
    public enum AspectUsageLevel
    {
        AppDiagnostics = 0
    }

    /// <summary>Traces the calls to the member it marks at the given level.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AspectCallTracingAttribute : OnMethodBoundaryAspect
    {
        public AspectCallTracingAttribute(AspectUsageLevel level)
        {
            Level = level;
        }

        public AspectUsageLevel Level { get; }
    }

    /// <summary>Handles an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionHandlingAttribute : OnExceptionAspect { }

    /// <summary>Logs entry to and exit from the member it marks in the trial balance log.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TBLogAttribute : OnMethodBoundaryAspect { }

    /// <summary>Records the call to the member it marks in the audit trail.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AuditAttribute : OnMethodBoundaryAspect { }

    /// <summary>Traces the arguments of the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceArgumentsAttribute : OnMethodBoundaryAspect { }

    /// <summary>Leaves the member it marks out of the trace.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class NoTraceAttribute : Attribute { }

    /// <summary>Traces the member it marks without logging it.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class GaldalinTraceOnlyAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    /// <summary>Shows an exception leaving the member it marks to the Excel user as an error message.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExcelErrorMessageAttribute : OnExceptionAspect { }
}

namespace Galdalin.TrialBalance.Infrastructure.PostSharp
{
    /// <summary>Times the member it marks for the performance log.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class PerformanceTimerAttribute : OnMethodBoundaryAspect { }
}

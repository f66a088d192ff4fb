// The logging/tracing aspects 018 puts on its classes and members; their source is not in the tree. PostSharp does
// not weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.Common
{
    /// <summary>Logs the calls of the members of the type it marks under the given category.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LoggerAspectAttribute : OnMethodBoundaryAspect
    {
        public string Category { get; set; }
    }
}

namespace Galdalin.TrialBalance.Reports.UI
{
    /// <summary>Traces entry to and exit from the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class GaldalinTracingAspectsAttribute : OnMethodBoundaryAspect { }
}

// The logging and profiling aspects 076 puts on a DTO and an API method; their source is not in the tree. PostSharp
// does not weave here, so they are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Aspects
{
    /// <summary>Logs the calls of the members of the type it marks (its ToString gives the logged text).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogAspectHelpersAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.CommonLibrary.Aspects.Performance
{
    /// <summary>Times the method it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CodeProfilerAttribute : OnMethodBoundaryAspect { }
}

// The tracing aspect the binder package command puts on its class; its source is not in the tree. PostSharp does not
// weave here, so it is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Attributes
{
    /// <summary>Traces entry to and exit from the members of the class it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceAspectAttribute : OnMethodBoundaryAspect { }
}

// Aspect attributes that 090's data access layer puts on its methods ([TraceMethod, HandleException]); their source
// is not in the tree. PostSharp does not weave here, so they are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Aspects
{
    /// <summary>Traces entry and exit of the method it is put on.</summary>
    [Serializable]
    public sealed class TraceMethodAttribute : OnMethodBoundaryAspect
    {
    }

    /// <summary>Logs an exception leaving the method it is put on.</summary>
    [Serializable]
    public sealed class HandleExceptionAttribute : OnExceptionAspect
    {
    }
}

// Aspect attributes that 058 puts on its methods and classes; their source is not in the tree. PostSharp does not
// weave here, so they are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Office
{
    /// <summary>Logs an exception leaving the method it marks and lets the method's own handling stand.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogIgnoreExceptionAttribute : OnExceptionAspect { }

    /// <summary>Logs an exception leaving a method of the class it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MethodExceptionLogAttribute : OnExceptionAspect { }
}

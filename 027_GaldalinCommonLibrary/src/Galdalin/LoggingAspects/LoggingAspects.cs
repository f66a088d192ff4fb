// The logging aspects 027 puts on its methods ([LogException(...)], [LogTrace]); their source is not in the tree.
// PostSharp does not weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.LoggingAspects
{
    /// <summary>How the method goes on after [LogException] has logged an exception.</summary>
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException
    }

    /// <summary>Logs an exception leaving the method, then goes on as FlowBehavior says (Return: with ReturnValue).</summary>
    [Serializable]
    public sealed class LogExceptionAttribute : OnExceptionAspect
    {
        public LogExceptionAttribute(FlowBehavior flowBehavior, object returnValue = null)
        {
            FlowBehavior = flowBehavior;
            ReturnValue = returnValue;
        }

        public FlowBehavior FlowBehavior { get; private set; }
        public object ReturnValue { get; private set; }
    }

    /// <summary>Traces entry and exit of the method.</summary>
    [Serializable]
    public sealed class LogTraceAttribute : OnMethodBoundaryAspect
    {
    }
}

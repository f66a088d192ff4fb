// Aspects this part puts on its members whose source is not in the tree. PostSharp does not weave here, so they
// are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI
{
    /// <summary>Times the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FunctionTimerAspectAttribute : OnMethodBoundaryAspect { }

    /// <summary>Sends an exception leaving the member it marks to the exception handling.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionHandlerAttribute : OnExceptionAspect { }

    /// <summary>Traces an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionAttribute : OnExceptionAspect { }

    /// <summary>Profiles the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ProfileAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.Common.PostSharpAspects
{
    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogExceptionAttribute : OnExceptionAspect { }
}

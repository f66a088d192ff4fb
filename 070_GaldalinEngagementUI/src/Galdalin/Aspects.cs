// The tracing, exception and interception aspects this part puts on its classes and members; their source is not in
// the tree. PostSharp does not weave here, so they are plain attributes.
using System;
using PostSharp.Aspects;

namespace Galdalin.Engagement.UI.ExceptionHandling
{
    /// <summary>How an exception leaving the marked member is translated for the user.</summary>
    public enum CfrExceptionTranslationAdvice
    {
        // The tree never numbers this member; 0 is the only one.
        DoNotTranslateInDebug = 0
    }

    /// <summary>Translates an exception leaving the member it marks into the user's message.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CfrExceptionTranslationAttribute : OnExceptionAspect
    {
        public CfrExceptionTranslationAttribute(CfrExceptionTranslationAdvice advice) { Advice = advice; }
        public CfrExceptionTranslationAdvice Advice { get; private set; }
    }
}

namespace Galdalin.Engagement.UI.AOP
{
    /// <summary>Intercepts the calls made through the interfaces of the class it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InterfaceInterceptionAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.CommonLibrary.UI
{
    /// <summary>Traces entry to and exit from the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TracingAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.CommonLibrary.ExceptionHandling.Postsharp
{
    /// <summary>Sends an exception leaving the member it marks to the exception handling.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionAspectAttribute : OnExceptionAspect { }
}

namespace Galdalin.Engagement.UI
{
    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogExceptionsAttribute : OnExceptionAspect { }
}

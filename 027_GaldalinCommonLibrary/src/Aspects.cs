// Aspect attributes that 027 puts on its types and methods; their source is not in the tree. PostSharp does not
// weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    /// <summary>Trace detail of [Trace].</summary>
    public enum Verbosity
    {
        Critical,
        Error,
        Debug,
        Verbose
    }

    /// <summary>Traces the method at the given verbosity.</summary>
    [Serializable]
    public sealed class TraceAttribute : OnMethodBoundaryAspect
    {
        public TraceAttribute() { }
        public TraceAttribute(Verbosity verbosity) { Verbosity = verbosity; }

        public Verbosity Verbosity { get; private set; }
    }

    /// <summary>Elapsed-time logging of [GaldalinLogAspect].</summary>
    public enum GaldalinElapsedTimeLevel
    {
        Default,
        Disabled
    }

    /// <summary>Logs calls of the methods it is put on, with their elapsed time.</summary>
    [Serializable]
    public sealed class GaldalinLogAspectAttribute : OnMethodBoundaryAspect
    {
        public GaldalinElapsedTimeLevel Level { get; set; }
    }

    /// <summary>Exception handler type that [LogExceptionsAspect] hands a logged exception to; it passes it on.</summary>
    public class Exception1PassHandler
    {
    }

    /// <summary>Logs exceptions leaving the method through the given handler type.</summary>
    [Serializable]
    public sealed class LogExceptionsAspectAttribute : OnExceptionAspect
    {
        public LogExceptionsAspectAttribute(Type handlerType) { HandlerType = handlerType; }

        public Type HandlerType { get; private set; }
    }

    /// <summary>As [LogExceptionsAspect], in unit test runs.</summary>
    [Serializable]
    public sealed class UnitTestLogExceptionsAspectAttribute : OnExceptionAspect
    {
        public UnitTestLogExceptionsAspectAttribute(Type handlerType) { HandlerType = handlerType; }

        public Type HandlerType { get; private set; }
    }

    /// <summary>Handles the known faults of a type's methods.</summary>
    [Serializable]
    public sealed class BugHandleAttribute : OnExceptionAspect
    {
    }

    /// <summary>Catches and logs an exception leaving the method, with the given message.</summary>
    [Serializable]
    public sealed class CatchAndLogAttribute : OnExceptionAspect
    {
        public CatchAndLogAttribute(string message) { Message = message; }

        public string Message { get; private set; }
    }

    /// <summary>Marks code left out of coverage, with the reason.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class ExcludeFromCoverageAttribute : Attribute
    {
        public ExcludeFromCoverageAttribute(string justification) { Justification = justification; }

        public string Justification { get; private set; }
    }
}

namespace Galdalin.CommonLibrary.Aspects
{
    /// <summary>Traces the methods of the type it is put on.</summary>
    [Serializable]
    public sealed class GaldalinAspectAttribute : OnMethodBoundaryAspect
    {
    }

    /// <summary>Logs the exceptions leaving the methods of the type it is put on.</summary>
    [Serializable]
    public sealed class GaldalinExceptionAttribute : OnExceptionAspect
    {
    }
}

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>Times the method it is put on (as FunctionTimer does in a using block).</summary>
    [Serializable]
    public sealed class FunctionTimerAttribute : OnMethodBoundaryAspect
    {
    }
}

namespace Galdalin.CommonLibrary.Logging
{
    /// <summary>Records a class's review approval and design metrics.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class ClassUsageAttribute : Attribute
    {
        public ClassUsageAttribute(string className) { ClassName = className; }

        public string ClassName { get; private set; }
        public string ApprovalNumber { get; set; }
        public double ClassUsageRoundTwoStatisticsHI { get; set; }
        public double DesignMetricNestedMethodCallDepthHI { get; set; }
        public double DesignMetricNumberOfMethodCallsHI { get; set; }
        public double ComplexityRoundTwoStatisticsHI { get; set; }
        public double DuplicationRoundTwoStatisticsHI { get; set; }
        public double EncapsulationRoundTwoStatisticsHI { get; set; }
        public double InterfaceRoundTwoStatisticsHI { get; set; }
        public double LanguageRoundTwoStatisticsHI { get; set; }
        public double SizeOfDerivationRoundTwoStatisticsHI { get; set; }
    }
}

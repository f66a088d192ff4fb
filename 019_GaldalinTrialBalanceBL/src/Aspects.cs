// The tracing/logging/exception aspects 019 puts on its classes and members; their source is not in the tree.
// PostSharp does not weave here, so they are plain attributes that hold their settings.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL
{
    /// <summary>Captures the call context (arguments, caller) of the member it marks for the trace log.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CapturedAttribute : OnMethodBoundaryAspect { }

    /// <summary>Marks a member that may be re-entered on the same thread while its trace scope is open.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ReentrantAttribute : Attribute { }
}

namespace Galdalin.TrialBalance.BL.Aspects
{
    /// <summary>Swallows an exception leaving the member it marks (after the other exception aspects ran).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionDiscardAspectAttribute : OnExceptionAspect { }

    /// <summary>Shows an exception leaving the member it marks to the user.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionDisplayAspectAttribute : OnExceptionAspect { }

    /// <summary>Traces an exception leaving the members of the type it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionTraceAspectAttribute : OnExceptionAspect { }

    /// <summary>Traces entry to and exit from the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FunctionTraceAspectAttribute : OnMethodBoundaryAspect { }

    /// <summary>Traces entry to and exit from the members it is multicast to.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class EntryExitTracingAttribute : OnMethodBoundaryAspect { }

    /// <summary>Logs the exceptions leaving the members of a trial balance component.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TbLogExceptionsAttribute : OnExceptionAspect { }

    /// <summary>Has the container inject the public properties of the component it marks.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class InjectPropertyAttribute : Attribute { }

    /// <summary>Registers the class it marks as a trial balance component with the container.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class TrialBalanceComponentAttribute : Attribute { }
}

namespace Galdalin.TrialBalance.Infrastructure.Aspects
{
    /// <summary>Logs an exception leaving the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionLogAspectAttribute : OnExceptionAspect { }

    /// <summary>Logs entry to the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class EntryLogAspectAttribute : OnMethodBoundaryAspect { }

    /// <summary>Logs exit from the member it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExitLogAspectAttribute : OnMethodBoundaryAspect { }
}

namespace Galdalin.CommonLibrary.Aspects
{
    /// <summary>Logs the calls of the members of the type it marks.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class GaldalinMethodLoggerAttribute : OnMethodBoundaryAspect { }

    /// <summary>Logs an exception leaving the member it marks, then goes on as FlowBehavior says (Return: with ReturnValue).</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class GaldalinOnExceptionLoggerAttribute : OnExceptionAspect
    {
        public FlowBehavior FlowBehavior { get; set; }
        public object ReturnValue { get; set; }
    }
}

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    /// <summary>Trace levels of [FullTrace].</summary>
    public enum LogLevels
    {
        None,
        Trace,
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>Traces entry, exit and arguments of the member it marks at the given levels of a level enum.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FullTraceAttribute : OnMethodBoundaryAspect
    {
        public FullTraceAttribute(Type levelType, LogLevels level, string exitName = null, LogLevels normalLevel = LogLevels.None)
        {
            LevelType = levelType;
            Level = level;
            ExitName = exitName;
            NormalLevel = normalLevel;
        }

        public Type LevelType { get; private set; }
        public LogLevels Level { get; private set; }
        public string ExitName { get; private set; }
        public LogLevels NormalLevel { get; private set; }
    }

    /// <summary>Traces the member it marks when it runs slowly.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SlowTraceAttribute : OnMethodBoundaryAspect { }

    /// <summary>Keeps the member it marks out of the type's tracing.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExcludeFromTraceAttribute : Attribute { }
}

using System;
using System.Diagnostics;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;

using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    ///    attribute that returns a specified value when an exception occurs
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    public sealed class ExceptionDiscardAttribute : OnExceptionAspect
    {
        /// <summary>
        /// Comment and Rationale are NonSerialized, so they do not survive PostSharp's
        /// serialization of the aspect. Only ReturnValue reaches the runtime handler.
        /// </summary>
        [NonSerialized]
        public string Comment;
        [NonSerialized]
        public ExceptionDiscardRationale Rationale;
        public Object ReturnValue;

        [DebuggerHidden]
        public ExceptionDiscardAttribute(Object returnValue,
                                         ExceptionDiscardRationale rationale = ExceptionDiscardRationale.Undocumented,
                                         string comment = "")
        {
            ReturnValue = returnValue;
            Rationale = rationale;
            Comment = comment;
            // The distinct priorities 2, 3 and 4 fix the order the three exception aspects run in
            // when they are stacked on one method.
            base.AspectPriority = 2;
        }

        [DebuggerHidden]
        public override void OnException(MethodExecutionArgs args)
        {
            // The exception is swallowed and ReturnValue is returned instead. ReturnValue must fit
            // the woven method's return type.
            args.FlowBehavior = FlowBehavior.Return;
            args.ReturnValue = ReturnValue;
        }
    }


    /// <summary>
    ///    attribute that shows exception to user at method boundry
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    public sealed class ExceptionDisplayAttribute : OnExceptionAspect
    {
        [DebuggerHidden]
        public ExceptionDisplayAttribute()
        {
            base.AspectPriority = 3;
        }
        [DebuggerHidden]
        public override void OnException(MethodExecutionArgs args)
        {
            // FlowBehavior is left unset, so after display the exception is rethrown.
            ExceptionDisplayer.DisplayException(args.Exception);
        }
    }

    /// <summary>
    ///    attribute that traces exeption thrown to valid trace listener
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    public sealed partial class ExceptionTraceAttribute : OnExceptionAspect
    {
        [DebuggerHidden]
        public ExceptionTraceAttribute()
        {
            base.AspectPriority = 4;
        }

        [DebuggerHidden]
        public override void OnException(MethodExecutionArgs args)
        {
            // If the proxy fails, its own exception goes to GaldalinTrace, so the tracing failure
            // does not replace the exception being traced.
            try
            {
                GaldalinTraceProxy.Instance.WriteException(args.Exception);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            if (Disposition == ExceptionDisposition.Handled)
                args.FlowBehavior = FlowBehavior.Return;
        }
    }
}

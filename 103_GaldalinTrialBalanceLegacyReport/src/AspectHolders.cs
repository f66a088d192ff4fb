// The aspect holders the PostSharp weaver emits into this assembly (PostSharp.ImplementationDetails_*), called by the
// woven code of 103 when a method throws: one exception-trace aspect instance per woven method. Each traces the
// exception (GaldalinTrace.WriteException); the woven catch blocks then rethrow or go on as their code says.
using System;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace PostSharp.ImplementationDetails_c1efbdb9
{
    /// <summary>
    /// PostSharp serializes aspect instances, so this attribute has to stay on the aspect type.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionTraceAspect : OnExceptionAspect
    {
        /// <summary>
        /// This only traces and leaves args.FlowBehavior unset. What happens after the trace is
        /// left to the woven catch block.
        /// </summary>
        public override void OnException(MethodExecutionArgs args)
        {
            // This runs inside the catch. An exception thrown here would replace args.Exception
            // for the caller, so tracing must not throw.
            GaldalinTrace.WriteException(args.Exception);
        }
    }

    /// <summary>
    /// Each field is one aspect instance per woven method, created once when its holder class
    /// initializes. ExceptionTraceAspect keeps no per-call state, so every call of that method
    /// shares the same instance.
    /// </summary>
    internal static class AspectExceptionHooks
    {
        /// <summary>
        /// The numbered field names are referenced as they stand. A rename or removal has to match
        /// the woven methods that read the field.
        /// </summary>
        internal static readonly ExceptionTraceAspect a564 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a565 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a566 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a567 = new ExceptionTraceAspect();
    }

    internal static class AspectExceptionSupport
    {
        internal static readonly ExceptionTraceAspect CopySheet1ToSheetNAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect CreateProBarIfNotExistAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect DelShapesInRangeAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect DeleteAllJEDetailAspect = new ExceptionTraceAspect();
        /// <summary>
        /// Other holders also have a field named ExceptionAspect, but each one is a separate
        /// instance that belongs to its own holder.
        /// </summary>
        internal static readonly ExceptionTraceAspect ExceptionAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect InsertLandERowAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect InsertNI2RowAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect InsertTotalGroupRowValueAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect MoveReSequenceGroupToEndAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ProcessPropertyAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a261 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a262 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a263 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a264 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a285 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a287 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a305 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a306 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a307 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a308 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a311 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a312 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a315 = new ExceptionTraceAspect();
    }

    internal static class AspectRegistry
    {
        /// <summary>
        /// ExceptionAspect here is a different object from AspectExceptionSupport.ExceptionAspect
        /// and AspectSupport.ExceptionAspect, even though the name is the same.
        /// </summary>
        internal static readonly ExceptionTraceAspect ExceptionAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionHandlerAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a336 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a337 = new ExceptionTraceAspect();
    }

    internal static class AspectRuntimeHooks
    {
        internal static readonly ExceptionTraceAspect a692 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a705 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a706 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a707 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a708 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a737 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a738 = new ExceptionTraceAspect();
    }

    internal static class AspectSupport
    {
        internal static readonly ExceptionTraceAspect ExceptionAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect GetCollectionForFormulaValLSAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect HandleException = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect SetZeroToColumnsAspect = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a501 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a502 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect a503 = new ExceptionTraceAspect();
    }

    internal static class ExceptionAspects2
    {
        internal static readonly ExceptionTraceAspect a636 = new ExceptionTraceAspect();
    }

    internal static class ExceptionHooks
    {
        internal static readonly ExceptionTraceAspect ExceptionAspect = new ExceptionTraceAspect();
    }

    internal static class TraceAspectSet6
    {
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect781 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect782 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect783 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect784 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect793 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect794 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect795 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect796 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect797 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect798 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect802 = new ExceptionTraceAspect();
    }
}

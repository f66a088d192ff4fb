// The aspect holders the PostSharp weaver emits into this assembly (PostSharp.ImplementationDetails_*), called by the
// woven code of 129 (FormCustom1ButtonError, FormCustom2ButtonError) when a method throws: one exception-trace aspect
// instance per woven method.
using Galdalin.CommonLibrary;

namespace PostSharp.ImplementationDetails_10a9015c
{
    internal static class TraceAspectHolderC
    {
        internal static readonly ExceptionTraceAttribute ExceptionTrace5315 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5316 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5317 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5318 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5319 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5320 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5321 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5322 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5323 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5324 = new ExceptionTraceAttribute();
    }
    internal static class TraceAspectHolderD
    {
        internal static readonly ExceptionTraceAttribute ExceptionTrace5325 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5326 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5327 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5328 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5329 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5330 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTrace5331 = new ExceptionTraceAttribute();
    }
}

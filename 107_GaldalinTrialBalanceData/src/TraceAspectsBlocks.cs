// The aspect holders the PostSharp weaver emits into this assembly (PostSharp.ImplementationDetails_*), called by
// the woven request handlers when a handler method throws: one TraceAspect instance per woven method.
using Galdalin.Trialbalance.Logging;

namespace PostSharp.ImplementationDetails_32e75173
{
    /// <summary>
    /// Each static readonly instance is created once, on first use of its class, and then serves
    /// every call of its method on every thread. State kept on an instance is therefore shared by
    /// all of those calls.
    /// </summary>
    internal static class TraceAspectsBlock1907To1909
    {
        /// <summary>
        /// Each field is its own instance, so no two methods share an aspect even though all of
        /// them are built the same way.
        /// </summary>
        internal static readonly TraceAspectAttribute TraceAspect1907 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1908 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1909 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1910To1912
    {
        internal static readonly TraceAspectAttribute TraceAspect1910 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1911 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1912 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1913To1915
    {
        internal static readonly TraceAspectAttribute TraceAspect1913 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1914 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1915 = new TraceAspectAttribute();
    }
    /// <summary>
    /// This block holds four fields where most hold three. The numbers still run unbroken from 1907
    /// to 1935, so each numbered name belongs to exactly one field and one block.
    /// </summary>
    internal static class TraceAspectsBlock1916To1919
    {
        internal static readonly TraceAspectAttribute TraceAspect1916 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1917 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1918 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1919 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1920To1922
    {
        internal static readonly TraceAspectAttribute TraceAspect1920 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1921 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1922 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1923To1925
    {
        internal static readonly TraceAspectAttribute TraceAspect1923 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1924 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1925 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1926To1928
    {
        internal static readonly TraceAspectAttribute TraceAspect1926 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1927 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1928 = new TraceAspectAttribute();
    }
    internal static class TraceAspectsBlock1929To1931
    {
        internal static readonly TraceAspectAttribute TraceAspect1929 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1930 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1931 = new TraceAspectAttribute();
    }
    /// <summary>
    /// This block also holds four fields. It ends the run at 1935.
    /// </summary>
    internal static class TraceAspectsBlock1932To1935
    {
        internal static readonly TraceAspectAttribute TraceAspect1932 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1933 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1934 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute TraceAspect1935 = new TraceAspectAttribute();
    }
}

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    /// <summary>The function-trace (entry/exit) and exception-trace aspect instances woven into InsertAccountBalanceDataRequestHandler.</summary>
    internal static class AspectCache4
    {
        /// <summary>
        /// The exception and function trace aspects share one numbering sequence, 141 to 145. The
        /// suffix alone therefore picks out a field, whatever its kind.
        /// </summary>
        internal static readonly TraceAspectAttribute ExceptionTraceAspect141 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute ExceptionTraceAspect142 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute FunctionTraceAspect143 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute ExceptionTraceAspect144 = new TraceAspectAttribute();
        internal static readonly TraceAspectAttribute FunctionTraceAspect145 = new TraceAspectAttribute();
    }
}

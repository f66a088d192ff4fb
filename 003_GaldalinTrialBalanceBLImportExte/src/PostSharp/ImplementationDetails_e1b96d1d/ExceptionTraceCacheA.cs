// The aspect holders the PostSharp weaver emits into this assembly (PostSharp.ImplementationDetails_*), called by the
// woven code of the CSA typed data set (CSAInfoDataSet_Base.NamesRow.cs) when a row accessor throws: one exception-trace
// aspect instance per woven accessor. Each traces the exception; the woven catch blocks then rethrow.
using System;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace PostSharp.ImplementationDetails_e1b96d1d
{
    /// <summary>
    /// PostSharp keeps the aspect instances it builds at weave time in serialized form, so an
    /// aspect type has to be serializable.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionTraceAspect : OnExceptionAspect
    {
        /// <summary>
        /// This is called from the catch block woven around an accessor. It only writes the trace
        /// and leaves args.FlowBehavior at its default, so the exception is rethrown and the caller
        /// still sees the failure.
        /// </summary>
        public override void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception);
        }
    }

    /// <summary>
    /// There is one shared instance per woven accessor. The aspect has no fields, so every instance
    /// behaves the same. The numeric suffixes only keep the field names distinct, and nothing
    /// depends on their order or range.
    /// </summary>
    internal static class ExceptionTraceCacheA
    {
        /// <summary>
        /// The static initializer creates all of these the first time any field of the class is
        /// read, so each instance exists before a woven catch block can use it. Renaming or
        /// removing a field breaks the woven code that refers to it by name.
        /// </summary>
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1798 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1799 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1800 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1801 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1802 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1803 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1804 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1805 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1806 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1807 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1808 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1809 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1810 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1811 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1812 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1813 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1814 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1815 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1816 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1817 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1818 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1819 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1820 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1821 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1822 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1823 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1824 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1825 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1826 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1827 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1828 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1829 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1830 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1831 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1832 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1833 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1834 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1835 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1836 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1837 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1838 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1839 = new ExceptionTraceAspect();
        internal static readonly ExceptionTraceAspect ExceptionTraceAspect1840 = new ExceptionTraceAspect();
    }
}

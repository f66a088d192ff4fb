// The aspect holders the PostSharp weaver emits into this assembly (PostSharp.ImplementationDetails_*), called by the
// woven code of 019 when a method throws: one exception-trace aspect instance per woven method.
using Galdalin.TrialBalance.BL.Aspects;

namespace PostSharp.ImplementationDetails_50d6beb3
{
    /// <summary>
    /// Each field is its own instance, so two woven methods never share aspect state. One method's
    /// instance is still shared by every call to that method, on every thread.
    /// </summary>
    internal static class TraceAspects3814To3839
    {
        /// <summary>
        /// Static readonly initializers run once, when the class is initialized and before any
        /// field is read. After that the reference never changes.
        /// </summary>
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3814 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3815 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3816 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3817 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3818 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3819 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3820 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3821 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3822 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3823 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3824 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3825 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3826 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3827 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3828 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3829 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3830 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3831 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3832 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3833 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3834 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3835 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3836 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3837 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3838 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTrace3839 = new ExceptionTraceAspectAttribute();
    }
    /// <summary>
    /// This class follows the same pattern as the one above: one instance per field, created once
    /// and reused by every call that reads it.
    /// </summary>
    internal static class ExceptionTraceAspectHolder5
    {
        /// <summary>
        /// Reading any field here initializes the whole class, so all eight instances exist from
        /// that point on.
        /// </summary>
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3919 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3920 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3921 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3922 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3923 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3924 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3925 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3926 = new ExceptionTraceAspectAttribute();
    }
    /// <summary>
    /// These thirteen instances are built together when the class is first initialized. If a
    /// constructor throws, every later read of any field here fails with
    /// TypeInitializationException.
    /// </summary>
    internal static class ExceptionTraceAspectHolder6
    {
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3927 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3928 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3929 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3930 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3931 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3932 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3933 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3934 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3935 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3936 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3937 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3938 = new ExceptionTraceAspectAttribute();
        internal static readonly ExceptionTraceAspectAttribute ExceptionTraceAspect3939 = new ExceptionTraceAspectAttribute();
    }
}

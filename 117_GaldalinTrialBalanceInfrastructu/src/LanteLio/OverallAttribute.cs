using System;

namespace LanteLio
{
    /// <summary>
    /// Harness to detect and classify refactoring tasks that occur in the code base
    /// Use Alt-F3-S in your .cs files and find expression: OverThrow.*Attribute
    /// This isn't done very well but it's better than nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class OverallAttribute : TaskBaseAttribute { }
}

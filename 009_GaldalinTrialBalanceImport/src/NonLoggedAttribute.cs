// Marks a class whose members the logging aspect leaves out of the trace log; its source is not in the tree.
// PostSharp does not weave here, so it is a plain attribute.
using System;

namespace Galdalin.TrialBalance.Import
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class NonLoggedAttribute : Attribute { }
}

// Stands in for PostSharp's OnExceptionAdviceAttribute (PostSharp.Aspects.Advices): the advice that marks an
// aspect's exception handler. Not woven here.
using System;

namespace PostSharp.Aspects.Advices
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class OnExceptionAdviceAttribute : Advice
    {
    }
}

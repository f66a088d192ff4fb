// [ExceptionTransform]: put by 028's reader translations on their methods; declared nowhere in the tree. PostSharp
// does not weave here, so it is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Extensions.POSTSHARP
{
    /// <summary>Turns the exceptions that leave the method into the application's own exceptions.</summary>
    [Serializable]
    public sealed class ExceptionTransformAttribute : OnExceptionAspect
    {
    }
}

// [ErrorLogging]: put by 028's queries on their methods; declared nowhere in the tree. PostSharp does not weave
// here, so it is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Logging
{
    /// <summary>Logs the exceptions that leave the method.</summary>
    [Serializable]
    public sealed class ErrorLoggingAttribute : OnExceptionAspect
    {
    }
}

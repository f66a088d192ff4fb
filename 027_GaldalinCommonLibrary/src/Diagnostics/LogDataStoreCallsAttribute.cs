// [LogDataStoreCalls]: put by 028's queries on their methods; declared nowhere in the tree. PostSharp does not
// weave here, so it is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Diagnostics
{
    /// <summary>Logs the data-store calls of the method it is put on.</summary>
    [Serializable]
    public sealed class LogDataStoreCallsAttribute : OnMethodBoundaryAspect
    {
    }
}

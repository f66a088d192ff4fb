using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure.Logger
{
    /// <summary>
    /// The trial balance log 037's journal entry links write their failures to; declared nowhere in the tree (only its
    /// namespace is imported): one shared instance that writes each exception to the product's exception log.
    /// </summary>
    internal sealed class TBLogManager
    {
        private static readonly TBLogManager Instance = new TBLogManager();

        internal static TBLogManager GetInstance() => Instance;

        internal void LogException(Exception exception) => ExceptionLog.LogException(exception, 1);
    }
}

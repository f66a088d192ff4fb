// Invoke<T> with no fallback value, named by 078's facade (clsBinder): a failed call gives the type's default.
using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class ApplicationEntryPoint
    {
        public static T Invoke<T>(Func<T> funcToRun)
            => InvokePrivately(funcToRun, default(T), ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never, UsingContextContainer.Using, SkipFramesDefault + 1);
    }
}

// Invoke<T> with no fallback value, named by 124's facades (AuthenticationFacade, SendEmail): a failed call gives the
// type's default.
using System;

namespace Galdalin.Engagement.Infrastructure
{
    public static partial class ApplicationEntryPoint
    {
        public static T Invoke<T>(Func<T> funcToRun)
        {
            return Invoke(funcToRun, default(T));
        }
    }
}

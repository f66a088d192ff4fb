// IFutureContextContainer: named by 117 (Delegates, ApplicationEntryPoint) and implemented by 019's Context,
// IContext and ContextHandle; declared nowhere in the tree. ApplicationEntryPoint holds the getter's result in a
// using block, so it is disposable; nothing else is called on it.
using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// The context container that an entry point holds for the length of one call.
    /// </summary>
    public interface IFutureContextContainer : IDisposable
    {
    }
}

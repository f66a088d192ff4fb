/*
 * Exposes one command that releases the global AutoAppProxy instance through its static
 * ReleaseGlobalInstance call.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Internal
{
    public static class InternalCommand
    {
        [FunctionTrace]
        [ExceptionTrace]
        public static void ReleaseGlobalInstances()
        {
            AutoAppProxy.ReleaseGlobalInstance();
        }
    }
}

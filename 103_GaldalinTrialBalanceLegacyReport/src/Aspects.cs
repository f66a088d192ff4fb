// The PostSharp aspects 103's reports wear and the tree declares nowhere under these names: [MethodExecutionAspect]
// (as in 007), [PMFHandler.PMFClassHandler] and [Galdalin.TrialBalance.RaiseException]. They compile against the
// PostSharp stand-in and are not woven, like the project's other aspects.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
    [Serializable]
    public sealed class MethodExecutionAspectAttribute : OnMethodBoundaryAspect
    {
    }

    public static class PMFHandler
    {
        [Serializable]
        public sealed class PMFClassHandlerAttribute : OnMethodBoundaryAspect
        {
        }
    }
}

namespace Galdalin.TrialBalance
{
    [Serializable]
    public sealed class RaiseExceptionAttribute : OnMethodBoundaryAspect
    {
    }
}

namespace Galdalin.Foundation.Diagnostics
{
    // [DiscoverTrackEvents]: the exception aspect whose OnException LegacyUnclassifiedSubgroupReport.ProcessJEinTB.cs calls by
    // hand before it rethrows; declared nowhere in the tree. It traces the exception, as 027's ExceptionTrace does.
    [Serializable]
    public sealed class DiscoverTrackEventsAttribute : OnExceptionAspect
    {
        public override void OnException(MethodExecutionArgs args)
        {
            Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(args.Exception);
        }
    }
}

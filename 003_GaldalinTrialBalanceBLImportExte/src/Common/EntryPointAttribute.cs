// The entry-point aspect that DBFieldInfo.FillDBFieldInfo carries ([EntryPoint(FlowBehavior.RethrowException)]),
// declared nowhere in the tree: on an exception it traces it and goes on as the given flow behaviour says. PostSharp
// does not weave here, so it is a plain attribute on that method.
using System;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class EntryPointAttribute : OnExceptionAspect
    {
        private readonly FlowBehavior _flowBehavior;

        public EntryPointAttribute(FlowBehavior flowBehavior)
        {
            _flowBehavior = flowBehavior;
        }

        public override void OnException(MethodExecutionArgs args)
        {
            GaldalinTrace.WriteException(args.Exception);
            args.FlowBehavior = _flowBehavior;
        }
    }
}

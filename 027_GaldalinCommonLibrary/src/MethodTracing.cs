// MethodTracing: named by 084's Table ([MethodTracing.MethodTracingAspect], namespace
// Galdalin.CommonLibrary.Aspects.Diagnostics); declared nowhere in the tree. Written by the 084/106/117 helper.
// PostSharp does not weave here: the aspect is a plain attribute; its advice traces the call like FunctionTrace does.
using System;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Aspects.Diagnostics
{
    public static class MethodTracing
    {
        /// <summary>Traces entry and exit of every method of the type it is put on.</summary>
        [Serializable]
        public sealed class MethodTracingAspect : OnMethodBoundaryAspect
        {
            public override void OnEntry(MethodExecutionArgs args)
            {
                GaldalinTrace.WriteLine("Enter " + args.Method);
            }

            public override void OnExit(MethodExecutionArgs args)
            {
                GaldalinTrace.WriteLine("Exit " + args.Method);
            }
        }
    }
}

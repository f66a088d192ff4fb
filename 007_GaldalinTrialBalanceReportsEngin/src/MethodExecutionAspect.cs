// MethodExecutionAspect: the aspect ReportEngineData puts on its data-loading methods; declared nowhere in the tree.
// Like the project's other PostSharp aspects it compiles against the PostSharp stand-in and is not woven.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    [Serializable]
    public sealed class MethodExecutionAspectAttribute : OnMethodBoundaryAspect
    {
        public bool FlattenException { get; set; }
    }
}

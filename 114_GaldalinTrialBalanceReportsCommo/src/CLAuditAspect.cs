// CLAuditAspect of Galdalin.TrialBalance.Reports.Wrapper: the aspect 114's DataSetHelper carries. Declared nowhere in
// the tree. Like the project's other PostSharp aspects it compiles against the PostSharp stand-in and is not woven.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Wrapper
{
    [Serializable]
    public sealed class CLAuditAspectAttribute : OnMethodBoundaryAspect
    {
    }
}

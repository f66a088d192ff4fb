// The [Evaluate] aspect that Conversion carries; its source is not in the tree. PostSharp does not weave here, so it
// is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Conversion
{
    [Serializable]
    public sealed class EvaluateAttribute : OnMethodBoundaryAspect
    {
    }
}

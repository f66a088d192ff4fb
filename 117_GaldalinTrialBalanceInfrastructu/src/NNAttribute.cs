// [NN]: the not-null parameter contract that 117's ScopeClipboardHelper puts on its parameter; declared nowhere in
// the tree. PostSharp does not weave here, so it is a plain marker.
using System;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>The parameter must not be null.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class NNAttribute : Attribute
    {
    }
}

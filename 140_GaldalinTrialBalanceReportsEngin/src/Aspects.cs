// [DebugLog], the debug-level call-logging aspect that 140's Customizations classes carry; its source is not in the
// tree. PostSharp does not weave here, so it is a plain attribute.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    /// <summary>Logs the calls of the members of the type it marks at debug level.</summary>
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class DebugLogAttribute : OnMethodBoundaryAspect { }
}

// The TB exception manager aspect that 035's commands name ([ExceptionManager(FlowBehavior = ..., ReturnValue = ...)]):
// an exception leaving the marked member is handled and the member returns ReturnValue (FlowBehavior.ReturnDefaultValue).
// Declared nowhere in the tree; PostSharp aspects are not woven here.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Infrastructure.ExceptionManagement
{
    public enum FlowBehavior
    {
        Default,
        ReturnDefaultValue
    }

    [Serializable, AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class ExceptionManagerAttribute : OnExceptionAspect
    {
        public FlowBehavior FlowBehavior { get; set; }
        public object ReturnValue { get; set; }
    }
}

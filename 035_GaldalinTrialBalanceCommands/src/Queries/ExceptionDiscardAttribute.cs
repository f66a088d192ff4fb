// The no-argument [ExceptionDiscard] of the engagement-app queries: discards an exception leaving the member it marks,
// which then returns its type's default (027's ExceptionDiscard takes the value to return). Not woven here.
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Commands.Queries
{
    [Serializable, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionDiscardAttribute : OnExceptionAspect { }
}

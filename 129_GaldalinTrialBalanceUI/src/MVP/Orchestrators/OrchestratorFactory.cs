/*
 * Builds an orchestrator of type T by resolving Autofac's delegate factory Func<ICommandContext,
 * T> from the given scope and invoking it with the command context.
 */
using System;
using Autofac;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.UI.MVP.Orchestrators;

public static class OrchestratorFactory 
{
    [Trace]
    public static T Create<T>(ICommandContext commandContext, ILifetimeScope scope)
    {
        // Autofac throws on Resolve if T is not registered in this scope.
        var factory = scope.Resolve<Func<ICommandContext, T>>();
        return factory(commandContext);
    }
}

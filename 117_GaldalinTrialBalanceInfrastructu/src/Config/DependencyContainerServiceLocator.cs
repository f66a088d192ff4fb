/*
 * Holds one lifetime scope for the whole process, for code that cannot receive its dependencies by
 * injection. SetTopLevelScope must run first, and each BeginLifetimeScope call opens a new child
 * scope of that scope.
 */
using Autofac;
using System;

namespace Galdalin.TrialBalance.Infrastructure.Config
{
    public static class DependencyContainerServiceLocator
    {
        public static class DoNotUseMeUnlessYouHaveNoChoice
        {
            private static ILifetimeScope _topLevelScope;

            public static void SetTopLevelScope(ILifetimeScope topLevelScope)
            {
                _topLevelScope = topLevelScope;
            }

            public static ILifetimeScope BeginLifetimeScope()
            {
                // A call made before SetTopLevelScope, or after it was given null, throws with
                // this type's full name.
                if (null == _topLevelScope)
                {
                    throw new ApplicationException(string.Concat(typeof(DependencyContainerServiceLocator).FullName, " not initialized."));
                }
                return _topLevelScope.BeginLifetimeScope();
            }
        }
    }
}

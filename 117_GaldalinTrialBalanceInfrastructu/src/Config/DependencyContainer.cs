/*
 * Builds one Autofac container for the process when it is first needed. The assemblies loaded in
 * the current app domain are filtered by name. Their types in namespaces under
 * Galdalin.TrialBalance are registered both as themselves and as each interface they implement,
 * and any Autofac modules in those assemblies are added. The first read of TopLevelScope builds
 * the container and opens a lifetime scope, and later reads reuse that scope.
 */
using Autofac;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure.Config
{
    class DependencyContainer
    {
        static readonly Lazy<DependencyContainer> LazyInstance = new Lazy<DependencyContainer>(() => new DependencyContainer());

        private IContainer _container;
        private ILifetimeScope _topLevelScope;

        private DependencyContainer()
        {
        }

        public static DependencyContainer Instance
        {
            get { return LazyInstance.Value; }
        }

        public ILifetimeScope TopLevelScope
        {
            get
            {
                _topLevelScope = _topLevelScope ?? BuildInstance(ConfigureBuilder());
                return _topLevelScope;
            }
        }

        private ContainerBuilder ConfigureBuilder()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => IsAssemblyRelevant(a.GetName().Name)).ToArray();

            var builder = new ContainerBuilder();
            builder.RegisterAssemblyTypes(assemblies)
                .Where(t => { if (null == t) return false; if (null == t.Namespace) return false; return t.Namespace.StartsWith("Galdalin.TrialBalance."); })
                .AsSelf()
                .AsImplementedInterfaces();
            builder.RegisterAssemblyModules(assemblies);

            return builder;
        }

        private bool IsAssemblyRelevant(string name)
        {
            return false;
        }

        private ILifetimeScope BuildInstance(ContainerBuilder builder)
        {
            _container = builder.Build();
            return _container.BeginLifetimeScope();
        }
    }
}

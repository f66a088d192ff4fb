/*
 * Base for factories that choose a package per detected scenario. Subclasses implement
 * Create(scenario), and the params helper bundles subpackages, substituting an empty array for a
 * null argument.
 */
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	public abstract class PackageFactory<TSignature, TScenario> : IPackageFactory<TSignature, TScenario>
		where TSignature : IDeploymentSignature
		where TScenario : struct
	{
		public abstract Package<TSignature> Create( TScenario scenario );

		public Package<TSignature> Create( string packageName, params Subpackage<TSignature>[] hotFixes )
		{
			return new Package<TSignature>
			{
				PackageName = packageName,
				Subpackages = hotFixes ?? new Subpackage<TSignature>[0],
			};
		}
	}
}

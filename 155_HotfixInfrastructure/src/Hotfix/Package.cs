/*
 * Named set of subpackages, from which PackageInstaller keeps those whose filter matches the
 * signature.
 */
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	public class Package<TSignature> where TSignature : IDeploymentSignature
	{
		public string PackageName { get; set; }
		public Subpackage<TSignature>[] Subpackages { get; set; }
	}
}

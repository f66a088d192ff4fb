/*
 * One filterable group of file specs within a package. PackageInstaller keeps a subpackage only
 * when its Filter matches the installed signature, then merges its FileSpecs with those of the
 * other matches.
 */
using System.Collections.Generic;
using System.Linq;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	public class Subpackage<TSignature> : ISubpackage<TSignature> where TSignature : IDeploymentSignature
	{
		public string Name { get; private set; }
		public List<FileSpec> FileSpecs { get; private set; }
		public IDeploymentSignatureFilter<TSignature> Filter { get; private set; }

		public static Subpackage<TSignature> Create( string name, IDeploymentSignatureFilter<TSignature> filter, List<FileSpec> fileRequests )
		{
			return new Subpackage<TSignature>
			{
				Name = name,
				Filter = filter,
				FileSpecs = fileRequests,
			};
		}

		/// <summary>
		/// Extracts every spec into the temp folder immediately, because ToArray runs the Setup
		/// calls, and orders the results by DeploymentOrder so GAC targets come first.
		/// </summary>
		public static FileRequest[] GetHotFixFiles( SelfDeletingTempFolder tempFolder, List<FileSpec> fileSpecs )
		{
			return fileSpecs
				.Select( s => FileRequest.Setup( s, tempFolder.Path ) )
				.Distinct()
				.OrderBy( s => s.DeploymentOrder ) // GAC first
				.ToArray();
		}
	}
}

/*
 * Installs one selected package. It keeps the subpackages whose filters match the signature,
 * reduces their file specs to one per file name and target, extracts those to a temporary folder
 * and hands them to FileDeployer. When the KC flag is set, it also deletes KC extension files and
 * the Apps\2.0 folders before deployment, and the Apps\2.0 folders again afterwards. Install
 * returns true when any file spec was selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	public class PackageInstaller<TSignature> where TSignature : IDeploymentSignature
	{
		private readonly Package<TSignature> _package;
		private readonly TSignature _signature;

		public PackageInstaller( TSignature signature, Package<TSignature> package )
		{
			_signature = signature;
			_package = package;
		}

		
		#region Public Methods

		public bool Install()
		{
			Logger.WriteLine( string.Format( "Hotfix Package {0} selected for deployment", _package.PackageName ) );
			var selectedHotfixSpecs = SelectHotFixSpecs( _signature, _package ).ToArray();

			foreach( var hotFix in selectedHotfixSpecs )
			{
				Logger.WriteLine( string.Format( "Hotfix {0} selected for deployment", hotFix.Name ) );
			}

			if( _signature.Flags.KC )
			{
				Logger.WriteLine( "Deleting KC extension dlls" );
				KcExtensions.DeleteAll( Path.Combine( RegistryHelper.ApplicationRootPath, "WM" ) );
				Logger.WriteLine( "Deleting Apps\\2.0 folders for all users" );
				VstoHelper.DeleteApp20FolderForAllUsers();
			}

			var fileRequests = SelectFileRequests( selectedHotfixSpecs ).ToList();

			// GetHotFixFiles is lazy, so the files are written into the temp folder only when
			// ToArray runs here, inside the using block and before the folder is removed.
			using( var tempFolder = new SelfDeletingTempFolder() )
			{
				var requests = GetHotFixFiles( fileRequests, tempFolder.Path );
				var deployer = new FileDeployer();
				deployer.Deploy( requests.ToArray() );
			}

			if( _signature.Flags.KC )
			{
				Logger.WriteLine( "Deleting Apps\\2.0 folders for all users" );
				VstoHelper.DeleteApp20FolderForAllUsers();
			}
			return fileRequests.Any();
		}

		#endregion


		#region Filter and Sort

		private IEnumerable<Subpackage<TSignature>> SelectHotFixSpecs( TSignature signature, Package<TSignature> package )
		{
			if( package == null ) return null;

			var allHotFixes = package.Subpackages;
			if( allHotFixes == null ) return null;

			return allHotFixes
				.Where( hf => hf.Filter.IsMatch( signature ) )
				;
		}

		/// <summary>
		/// When several subpackages ship the same file to the same target, only the highest
		/// assembly version wins, then the highest file version. Versions compare numerically, so
		/// "10.0" sorts above "9.0".
		/// </summary>
		private IEnumerable<FileSpec> SelectFileRequests( IEnumerable<Subpackage<TSignature>> selectedHotFixSpecs )
		{
			// Grouping uses the exact FileName and DeployTo text, so "A.dll|GAC" and "A.dll|WM"
			// stay separate, and names differing only in case also form separate groups.
			return selectedHotFixSpecs
				.SelectMany( spec => spec.FileSpecs )
				.GroupBy( fileRequest => ( fileRequest.FileName + "|" + fileRequest.DeployTo ) )
				.Select( grouping => grouping
					.OrderByDescending( fileRequest => VersionHelper.MakeVersionFromStringOrNull( fileRequest.AssemblyVersion ) )
					.ThenByDescending( fileRequest => VersionHelper.MakeVersionFromStringOrNull( fileRequest.FileVersion ) )
					.First()
				)
				;
		}

		private IEnumerable<FileRequest> GetHotFixFiles( List<FileSpec> fileRequests, string tempFolderPath )
		{
			// DeployPath is still unset when DeploymentOrder is read here, so only the 1, 2 or 3
			// prefix decides the order: GAC files first, then non-assemblies, then assemblies.
			// Ties keep their earlier order, because OrderBy is stable.
			return fileRequests
				.Select( s => FileRequest.Setup( s, tempFolderPath ) )
				.Distinct()
				.OrderBy( s => s.DeploymentOrder ) // GAC first
				;
		}

		#endregion
	}
}

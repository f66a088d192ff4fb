/*
 * Shorthand builders for FileSpec that fix the target and the COM mode. ToGac sets DeployTo to
 * "GAC", which FileDeployer installs into the GAC. ToFolder takes a folder name that FileDeployer
 * combines with the application root, and ToFolderWM fixes that name to "WM".
 */
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	public class FileSpecFactory
	{
		// Sugar methods (just wanted the code to be a little more self-documenting)

		public static FileSpec ToGac(
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time )
		{
			// Overloads without a com argument use ComRegistration.None, so FileDeployer's
			// registration pass skips these files.
			return FileSpec.Create( "GAC", fileBytes, filename, assemblyVersion, fileVersion, date, time, ComRegistration.None );
		}

		/// <summary>
		/// A com value other than None makes FileDeployer register the file after every file is
		/// deployed.
		/// </summary>
		public static FileSpec ToGac(
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time,
			ComRegistration com )
		{
			return FileSpec.Create( "GAC", fileBytes, filename, assemblyVersion, fileVersion, date, time, com );
		}

		public static FileSpec ToFolderWM(
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time )
		{
			return ToFolder( "WM", fileBytes, filename, assemblyVersion, fileVersion, date, time );
		}

		public static FileSpec ToFolder(
			string deployTo,
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time )
		{
			return FileSpec.Create( deployTo, fileBytes, filename, assemblyVersion, fileVersion, date, time, ComRegistration.None );
		}

		public static FileSpec ToFolder(
			string deployTo,
			byte[] fileBytes,
			string filename,
			string assemblyVersion,
			string fileVersion,
			string date,
			string time,
			ComRegistration com )
		{
			return FileSpec.Create( deployTo, fileBytes, filename, assemblyVersion, fileVersion, date, time, com );
		}
	}
}

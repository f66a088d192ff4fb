using System.IO;
using Hotfix.Infrastructure.Helpers;

namespace Hotfix.Infrastructure.Hotfix
{
	public class FileRequest
	{
		#region Public properties

		public FileSpec Spec { get; set; }
		public string TempFilePath { get; private set; }
		public string GacFilePath { get; private set; }
		public string DeployPath { get; set; }

		/// <summary>
		/// Sort key: "1|" GAC, "2|" non-assembly files, "3|" assemblies in folders, with the path
		/// breaking ties. DeployPath is set only during folder deployment, so it is null when
		/// sorting happens.
		/// </summary>
		public string DeploymentOrder
		{
			get
			{
				if (Spec.DeployTo == "GAC")
				{
					return "1|" + DeployPath;
				}
				if (!Spec.IsAssembly)
				{
					return "2|" + DeployPath;
				}
				return "3|" + DeployPath;
			}
		}

		#endregion


		#region Public Methods

		/// <summary>
		///     Extracts a file to a temporary folder, prior to deployment by FileDeployer.
		/// </summary>
		public static FileRequest Setup( FileSpec spec, string localFolderPath )
		{
			var fileRequest = new FileRequest
			{
				Spec = spec,
				TempFilePath = Path.Combine( localFolderPath, spec.FileName ),
			};

			// First, let's find the correct path for the GAC.
			// This is needed for registration of assemblies at a later time.
			if( spec.DeployTo == "GAC" )
			{
				// Predicts where the assembly will land in the MSIL GAC, so regasm can register it
				// from there after installing.
				fileRequest.GacFilePath = FileHelper.BuildGacFilePath( "MSIL", spec.FileName, spec.AssemblyVersion, "21b98a3ae763e7ad" );
			}

			// Now we can save the file to the temp location
			FileHelper.StreamByteArrayToFile( fileRequest.TempFilePath, fileRequest.Spec.FileBytesFromEmbeddedResource, fileRequest.Spec.Timestamp );

			// File is now ready to be deployed
			return fileRequest;
		}

		#endregion
	}
}

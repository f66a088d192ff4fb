/*
 * Lets COM clients unpack a zip archive into a folder, using a provider built by
 * ZipProviderFactory after the facade startup has run.
 */
using System;
using System.Runtime.InteropServices;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.Facade.Config;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisibleAttribute(true)]
	[ProgId("fensaTiaBase.zipFile")]
	[Guid("9F366C9D-71C3-49A2-9364-FF6F6389DA66")]
	public class zipFile_ComFacade
	{
		#region Constructor

		public zipFile_ComFacade()
		{
			FacadeAssemblyStartup.Instance.Start();
		}

		#endregion
		

		#region Methods

		public bool UnZip(string zipFilePath, string targetPath)
		{
			ZipProviderFactory factory = new ZipProviderFactory();
			var zipProvider = factory.CreateZipProvider();

			// The pattern "*" selects every entry in the archive.
			zipProvider.UnZip(zipFilePath, "*", targetPath, "ZIP_PASSWORD_PLACEHOLDER", true);

			// The result is true whenever UnZip returns. This call is not wrapped in
			// ApplicationEntryPoint.Invoke, so any exception goes straight to the COM caller.
			return true;
		}

		#endregion
	}
}

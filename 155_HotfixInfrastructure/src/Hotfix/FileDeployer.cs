/*
 * Copies extracted hotfix files to their targets, then registers the ones that need COM
 * registration. Deploy makes two passes over the requests. The first installs each request into
 * the GAC or copies it under the application root, and the second runs RegAsm or RegSvr32 for each
 * request whose Com is not None. The passes must stay in that order, because local registration
 * reads DeployPath, which only the folder copy assigns. GAC registration uses GacFilePath instead,
 * which FileRequest.Setup set earlier.
 */
using System.IO;
using System.Linq;
using Hotfix.Infrastructure.ExternalProcesses;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;

namespace Hotfix.Infrastructure.Hotfix
{
	public class FileDeployer
	{
		private readonly GacUtil _gacUtil;
		private readonly RegAsm _regAsm;
		private readonly RegSvr32 _regSvr32;


		public FileDeployer()
		{
			_gacUtil = new GacUtil();
			_regAsm = new RegAsm();
			_regSvr32 = new RegSvr32();
		}

		/// <summary>
		/// Requests are handled in array order, which PackageInstaller sorts so GAC targets come
		/// first. The .vsto test lowercases the name, so "App.VSTO" also clears the version string,
		/// and it does so before any file is copied.
		/// </summary>
		public void Deploy( FileRequest[] fileRequests )
		{
			// If deploying a .vsto file, then the Add-ins list is obliterated (this is unwanted).
			bool anyVsto = fileRequests.Any( hff => hff.Spec.FileName.ToLower().EndsWith( ".vsto" ) );
			if( anyVsto ) RegistryHelper.DotXlaUpdateVersionString = string.Empty;

			// Deploy
			foreach( var fileRequest in fileRequests )
			{
				// This is an exact, case-sensitive match, so any other DeployTo value, even "gac",
				// is taken as a folder name.
				if( fileRequest.Spec.DeployTo == "GAC" )
				{
					DeployToGac( fileRequest );
				}
				else
				{
					DeployToFolder( fileRequest );
				}
			}


			// Register COM (only if something needs it)
			foreach( var fileRequest in fileRequests.Where( hff => hff.Spec.Com != ComRegistration.None ) )
			{
				RegisterForCom( fileRequest );
			}
		}


		private void DeployToGac( FileRequest hff )
		{
			Logger.WriteLine( string.Format( "Deploying assembly to GAC: {0} {1} ({2})", hff.Spec.FileName, hff.Spec.AssemblyVersion, hff.Spec.FileVersion ) );
			_gacUtil.Install( hff.TempFilePath );
		}

		private void DeployToFolder( FileRequest hff )
		{
			// For example, DeployTo "WM" and file "X.dll" give <root>\WM\X.dll, with
			// RegistryHelper.ApplicationRootPath as the root.
			hff.DeployPath = Path.Combine( RegistryHelper.ApplicationRootPath, hff.Spec.DeployTo, hff.Spec.FileName );

			// Copy/Deploy to disk (including appropriate comments, if any)
			Logger.WriteLine(
				!string.IsNullOrEmpty( hff.Spec.AssemblyVersion )
					? string.Format( "Deploying assembly: {0} {1} ({2})", hff.DeployPath, hff.Spec.AssemblyVersion, hff.Spec.FileVersion )
					: string.Format( "Deploying file: {0} {1}", hff.DeployPath, hff.Spec.FileVersion ) );

			FileHelper.CopyFile( hff.TempFilePath, hff.DeployPath );
		}


		private void RegisterForCom( FileRequest hff )
		{
			// We can only register what we've installed
			if( hff.Spec.DeployTo == "GAC" )
			{
				RegisterGacForCom( hff );
			}
			else
			{
				RegisterLocalForCom( hff );
			}
		}

		/// <summary>
		/// Files on disk pass true as the second argument where RegisterGacForCom passes false. The
		/// third argument is true only for the Tlb values, and the 3264 values call both Register32
		/// and Register64.
		/// </summary>
		private void RegisterLocalForCom( FileRequest hff )
		{
			switch( hff.Spec.Com )
			{
				case ComRegistration.RegAsm32:
					_regAsm.Register32( hff.DeployPath, true, false );
					break;
				case ComRegistration.RegAsm32Tlb:
					_regAsm.Register32( hff.DeployPath, true, true );
					break;
				case ComRegistration.RegAsm3264:
					_regAsm.Register32( hff.DeployPath, true, false );
					_regAsm.Register64( hff.DeployPath, true, false );
					break;
				case ComRegistration.RegAsm3264Tlb:
					_regAsm.Register32( hff.DeployPath, true, true );
					_regAsm.Register64( hff.DeployPath, true, true );
					break;
				case ComRegistration.RegSrv32:
					_regSvr32.Register( hff.DeployPath );
					break;
			}
		}

		/// <summary>
		/// RegSrv32 and None reach the default branch, so a GAC file is never registered through
		/// RegSvr32.
		/// </summary>
		public void RegisterGacForCom( FileRequest hff )
		{
			switch( hff.Spec.Com )
			{
				case ComRegistration.RegAsm32:
					_regAsm.Register32( hff.GacFilePath, false, false );
					break;
				case ComRegistration.RegAsm32Tlb:
					_regAsm.Register32( hff.GacFilePath, false, true );
					break;
				case ComRegistration.RegAsm3264:
					_regAsm.Register32( hff.GacFilePath, false, false );
					_regAsm.Register64( hff.GacFilePath, false, false );
					break;
				case ComRegistration.RegAsm3264Tlb:
					_regAsm.Register32( hff.GacFilePath, false, true );
					_regAsm.Register64( hff.GacFilePath, false, true );
					break;
				default:
					break;
			}
		}
	}
}

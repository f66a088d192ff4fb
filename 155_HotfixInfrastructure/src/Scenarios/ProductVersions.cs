/*
 * Holds the installed version of each product part, which VersionHelper parses from registry
 * strings when the object is constructed. ClearAll replaces all four with
 * VersionHelper.EmptyVersion, and Log writes only those whose text is not 0.0.0.0.
 */
using System;
using System.Linq;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;
using Microsoft.Win32;

namespace Hotfix.Infrastructure.Scenarios
{
	public class ProductVersions
	{
		public ProductVersions()
		{
			WM = VersionHelper.MakeVersionFromString( RegistryHelper.WmInstallationVersionString );
			TB = VersionHelper.MakeVersionFromString( RegistryHelper.TbInstallationVersionString );
			KC = VersionHelper.MakeVersionFromString( RegistryHelper.KcInstallationVersionString );
			Admin = VersionHelper.MakeVersionFromString( RegistryHelper.AdminInstallationVersionString );
		}


		public Version WM { get; set; }
		public Version TB { get; set; }
		public Version KC { get; set; }
		public Version Admin {get; set; }

		public Version WMorAdmin { get { return new[] { WM, Admin }.Max(); } }


		public void ClearAll()
		{
			WM = VersionHelper.EmptyVersion;
			TB = VersionHelper.EmptyVersion;
			KC = VersionHelper.EmptyVersion;
			Admin = VersionHelper.EmptyVersion;
		}

		public void Log()
		{
			if( WM.ToString() != "0.0.0.0" ) Logger.WriteLine( "Detected in registry: WM\\InstallationVersion=" + WM );
			if( TB.ToString() != "0.0.0.0" ) Logger.WriteLine( "Detected in registry: WM\\TBVersion=" + TB );
			if( KC.ToString() != "0.0.0.0" ) Logger.WriteLine( "Detected in registry: WM\\KCInstallationVersion=" + KC );
			if( Admin.ToString() != "0.0.0.0" ) Logger.WriteLine( "Detected in registry: Admin\\InstallationVersion=" + Admin );
		}
	}
}

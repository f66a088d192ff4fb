/*
 * Records which product parts the registry reports as installed, reading every flag once in the
 * constructor. KC counts as installed when its installation version string is non-empty, not from
 * a flag. Installer writes HotfixVersion under RegistryHelper.HKLM_WM when AnyWM holds and under
 * HKLM_ADMIN when AnyAdmin holds, and PackageInstaller uses KC for its cleanup steps. Log reports
 * five of the six flags and writes no line for KC.
 */
using System.Security.AccessControl;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;
using Microsoft.Win32;

namespace Hotfix.Infrastructure.Scenarios
{
	public class DeploymentFlags
	{
		public DeploymentFlags()
		{
			WMWorkstation = RegistryHelper.WmInstalledFlag;
			KC = !string.IsNullOrEmpty( RegistryHelper.KcInstallationVersionString );
			TSClient = RegistryHelper.TsClientInstalledFlag;
			TSDatabase = RegistryHelper.StandaloneDatabaseFlag;
			AdminFull = RegistryHelper.AdminFullInstalledFlag;
			AdminWorkstation = RegistryHelper.AdminWorkstationInstalledFlag;
		}

		public bool WMWorkstation { get; set; }
		public bool KC { get; set; }
		public bool TSClient { get; set; }
		public bool TSDatabase { get; set; }
		public bool AdminFull { get; set; }
		public bool AdminWorkstation { get; set; }

		public bool Anything { get { return WMWorkstation || KC || TSClient || TSDatabase || AdminFull || AdminWorkstation; } }
		/// <summary>
		/// This is true only when TSDatabase is the sole flag set; setting any other flag makes it
		/// false.
		/// </summary>
		public bool TSDatabaseOnly { get { return TSDatabase && !WMWorkstation && !KC && !TSClient && !AdminFull && !AdminWorkstation; } }

		public bool AnyWM { get { return WMWorkstation || TSClient; } }
		public bool AnyAdmin { get { return AdminFull || AdminWorkstation; } }


		public void ClearAll()
		{
			WMWorkstation = false;
			KC = false;
			TSClient = false;
			TSDatabase = false;
			AdminFull = false;
			AdminWorkstation = false;
		}

		public void Log()
		{
			if( WMWorkstation ) Logger.WriteLine( "Detected in registry: WM\\WMInstalled=1" );
			if( TSClient ) Logger.WriteLine( "Detected in registry: WM\\WMCitrixInstalled=1" );
			if( TSDatabase ) Logger.WriteLine( "Detected in registry: WM\\Standalone=1" );
			if( AdminFull ) Logger.WriteLine( "Detected in registry: Admin\\FULLInstalled=1" );
			if( AdminWorkstation ) Logger.WriteLine( "Detected in registry: Admin\\WSInstalled=1" );
		}
	}
}

using Galdalin.Engagement.Commands;
using Galdalin.Engagement.Infrastructure;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.Facade.Com.License
{
	/// <summary>
	/// Permanent key license update operations
	/// </summary>
	[ComVisible( true )]
	[ComDefaultInterface( typeof( IPermKeyLicenseUpdate ) )]
	[Guid( "5B0C3970-C572-49D4-8A14-077D1147E03F" )]
	public class PermKeyLicenseUpdate : IPermKeyLicenseUpdate
	{
		/// <summary>
		/// Perform a license increase/decrease
		/// </summary>
		/// <param name="taskDescription">Description to display to the admin user</param>
		/// <param name="serverName">Name of the server</param>
		/// <returns>Result of the update, -1 for failure</returns>
		public int ProcessLicenseUpdate( string taskDescription, string serverName )
		{
			// Any failure surfaces as -1 through the entry point's fallback rather than as a COM
			// exception.
			return ApplicationEntryPoint.Invoke( () => PermKeyLicenseUpdateCommand.Invoke( taskDescription, serverName ), -1 );
		}

		/// <summary>
		/// Check whether to bypass the next license verification
		/// </summary>
		/// <param name="isCentral">Whether this is a central application</param>
		/// <param name="serverName">Server name</param>
		public bool ShouldBypassAutoLicenseUpdate( bool isCentral, string serverName )
		{
			// On failure the fallback is false, so the bypass is not applied unless the command
			// completes and says so.
			return ApplicationEntryPoint.Invoke( () => PermKeyBypassVerificationCommand.Invoke( isCentral, serverName ), false );
		}
	}
}

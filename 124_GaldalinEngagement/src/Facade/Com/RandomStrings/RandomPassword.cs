using Galdalin.Engagement.Commands;
using Galdalin.Engagement.Infrastructure;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.Facade.Com.RandomStrings
{
	/// <summary>
	/// Random password operations
	/// </summary>
	[ComVisible( true )]
	[ComDefaultInterface( typeof( IRandomPassword ) )]
	[Guid( "7A86B917-D357-412A-AD77-6BCCEDF04B1C" )]
	public class RandomPassword : IRandomPassword
	{
		/// <summary>
		/// Generate a random password
		/// </summary>
		/// <param name="length">Desired length of password</param>
		/// <returns>Random password</returns>
		public string GenerateRandomPassword( int length )
		{
			// Errors are handled by the entry point, which returns an empty string as the fallback
			// result instead of throwing to the COM caller.
			return ApplicationEntryPoint.Invoke( () => GenerateRandomPasswordCommand.Invoke( length ), string.Empty );
		}
	}
}

namespace Melrilix.Portal.UI.SDKCore.Common
{
	#region using Directives...


	#endregion using Directives...

	/// <summary>
	/// This class contains constants for the messages.
	/// </summary>
	internal class MessageConstants
	{
	}
}

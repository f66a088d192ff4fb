// The login overload that 130 (AdminViews) calls by named arguments: the admin login on the local database server,
// whose title and labels the caller gives; the target server the user picks is read back from SelectedServer. It runs
// the central login of the six-argument overload (LoginCommand.cs) with server selection on. The login form always
// shows its Cancel button (LoginOrchestrator takes no setting for it), so cancelButtonVisible goes no further.
using Galdalin.Engagement.BL.Entities;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Commands
{
	public static partial class LoginCommand
	{
		[Log(AttributeExclude = true)]
		public static IStaffEntity Invoke(string sqlComputerName, bool cancelButtonVisible, string labelText1, string labelText2, string formTitle)
		{
			return Invoke(sqlComputerName, true, formTitle, labelText1, labelText2, true);
		}
	}
}

/*
 * Login form: settable title and labels, read-only credentials and selected server, a server name
 * list, and a write-only flag that enables server selection.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.Login
{
	public interface ILoginView
	{
		string UtilityTitle { get; set; }
		string UtilityLabel1 { get; set; }
		string UtilityLabel2 { get; set; }
		string UserName { get; }
		string Password { get; }
		string SelectedServer { get; }
		bool EnableServerSelection { set; }
		List<string> ServerNames { get; set; }

		void CloseForm();
	}
}

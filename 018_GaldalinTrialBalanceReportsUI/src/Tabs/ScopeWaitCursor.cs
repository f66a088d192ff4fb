using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Data;
using Galdalin.TrialBalance.Infrastructure.Tracing;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.UI.Controls;
using Galdalin.TrialBalance.Infrastructure.UI.Forms;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
	/// <summary>
	/// Shows a wait cursor on a groups control until the scope is disposed.
	/// </summary>
	public class ScopeWaitCursor : Galdalin.CommonLibrary.ScopeAction
	{
		/// <summary>
		/// Constructs a new instance of a ScopeWaitCursor.
		/// </summary>
		/// <param name="groupsControl">Control to update.</param>
		public ScopeWaitCursor(GroupsControl groupsControl)
		{
			// The current cursor is captured before the swap so that dispose puts back whatever
			// cursor was there, not the default.
			_cursorToRestore = groupsControl.Cursor;
			groupsControl.Cursor = Cursors.WaitCursor;
			// Restoring runs only on dispose, so use this inside a using block or the wait cursor
			// stays.
			ActionOnDispose = delegate { groupsControl.Cursor = _cursorToRestore; };
		}

		private readonly Cursor _cursorToRestore;
	}

}

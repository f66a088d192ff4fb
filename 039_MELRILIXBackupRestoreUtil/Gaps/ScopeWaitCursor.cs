using System.Windows.Forms;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// Shows the wait cursor on a control until the scope is disposed (its class was not in the sources).
	/// </summary>
	public class ScopeWaitCursor : Galdalin.CommonLibrary.ScopeAction
	{
		public ScopeWaitCursor(Control control)
		{
			_cursorToRestore = control.Cursor;
			control.Cursor = Cursors.WaitCursor;
			ActionOnDispose = delegate { control.Cursor = _cursorToRestore; };
		}

		private readonly Cursor _cursorToRestore;
	}
}

using System.Windows.Forms;

namespace Galdalin.CommonLibrary.CommonUI
{
	/// <summary>
	/// Shows the wait cursor on a control until the scope is disposed (its class was not in the sources). Callers pass
	/// a control's FindForm(), which is null while the control is on no form: then there is no cursor to change.
	/// </summary>
	public class ScopeWaitCursor : ScopeAction
	{
		public ScopeWaitCursor(Control control)
		{
			if (control == null) return;
			_cursorToRestore = control.Cursor;
			control.Cursor = Cursors.WaitCursor;
			ActionOnDispose = delegate { control.Cursor = _cursorToRestore; };
		}

		private readonly Cursor _cursorToRestore;
	}
}

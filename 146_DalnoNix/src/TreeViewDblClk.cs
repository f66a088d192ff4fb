using System;
using System.Windows.Forms;

namespace DalnoNix
{
	/// <summary>
	/// A tree view that ignores left button double clicks.
	/// </summary>
	public class TreeViewDblClk : TreeView
	{
		protected override void WndProc(ref Message m)
		{
			// Swallowing the left double click stops the tree from expanding or collapsing nodes
			// on double click.
			int WM_LBUTTON_DBLCLK = 0x0203;
			if(m.Msg == WM_LBUTTON_DBLCLK)
			{
				m.Result = IntPtr.Zero;
				return;
			}
			base.WndProc(ref m);
		}
	}
}

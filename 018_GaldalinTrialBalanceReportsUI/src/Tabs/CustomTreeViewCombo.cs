/*
 * A ComboBox whose native list is replaced by a ToolStripDropDown that hosts a TreeView. WndProc
 * catches the reflected drop-down notification and calls ShowDropDown, which sizes the tree, its
 * host and the drop-down from DropDownHeight, then shows them under the control. When the user
 * picks a node, its Text becomes the combo text and its Name goes into Tag, and EventItemSelect is
 * raised. Key events on the combo itself are all marked handled, so typing does not change the
 * text.
 */
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
	public class CustomTreeViewCombo : ComboBox
	{
		private const int WM_USER = 0x400;
		/// <summary>
		/// 0x400 + 0x1c00 = 0x2000, so a reflected WM_COMMAND arrives as 0x2000 | 0x111 = 0x2111.
		/// </summary>
		private const int WM_REFLECT = WM_USER + 0x1c00;
		private const int WM_COMMAND = 0x111;
		private const int CBN_DROPDOWN = 7;

		public event EventHandler EventItemSelect;

		private readonly TreeView treeView;
		private readonly ToolStripControlHost treeViewHost;
		private ToolStripDropDown dropDown;

		public CustomTreeViewCombo()
		{
			treeView = new TreeView()
			{
				Width = 370,
				Height = 335,
				Margin = new Padding(0),
				Padding = new Padding(0),
				BorderStyle = BorderStyle.FixedSingle
			};
			treeView.AfterSelect += treeView_AfterSelect;

			treeViewHost = new ToolStripControlHost(treeView)
			{
				Margin = new Padding(0),
				Padding = new Padding(0),
				AutoSize = false,
				Width = 370
			};

			this.dropDown = new ToolStripDropDown();
			this.dropDown.Padding = new Padding(0);
			this.dropDown.AutoSize = false;
			this.dropDown.AutoClose = true;
			this.dropDown.Items.Add(this.treeViewHost);

			this.dropDown.KeyDown += dropDown_KeyDown;

			this.KeyDown += new KeyEventHandler(this.CustomTreeViewCombo_KeyDown);
			this.KeyPress += new KeyPressEventHandler(this.CustomTreeViewCombo_KeyPress);
			this.KeyUp += new KeyEventHandler(this.CustomTreeViewCombo_KeyUp);
		}

		// Access the TreeView
		public TreeView TreeView
		{
			get { return this.treeViewHost.Control as TreeView; }
		}


		/// <summary>
		/// Returns the high-order word of a value.
		/// </summary>
		public static int HIWORD(int n)
		{
			// For example, 0x00070000 gives 7, the notification code carried in the high word of a
			// WM_COMMAND wParam.
			return ((((n) >> 16) & 0xffff));
		}
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.dropDown != null)
			{
				this.dropDown.Dispose();
				this.dropDown = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// WndProc
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// Swallowing this message keeps the native list from opening, so only the tree
			// drop-down appears.
			if (m.Msg == (WM_REFLECT | WM_COMMAND) && HIWORD(m.WParam.ToInt32()) == CBN_DROPDOWN)
				this.ShowDropDown();
			else
				base.WndProc(ref m);
		}

		/// <summary>
		/// CustomTreeViewCombo_KeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CustomTreeViewCombo_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyDown, KeyPress and KeyUp are each handled, because marking only KeyDown would
			// still let KeyPress reach the control.
			e.Handled = true;
		}

		private void CustomTreeViewCombo_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void CustomTreeViewCombo_KeyUp(object sender, KeyEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// dropDown_KeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dropDown_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// F4 closes the tree and puts focus back on the combo; other keys are left
				// unhandled.
				if (e.KeyData == Keys.F4)
				{
					this.dropDown.Close();
					this.Focus();
				}
				e.Handled = false;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, "Ledger Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Show the tree view drop-down below the combo box
		/// </summary>
		private void ShowDropDown()
		{
			if (this.dropDown != null)
			{
				// With DropDownHeight 106, the tree gets 104 while the host and drop-down get 106.
				this.treeView.Height = this.DropDownHeight - 2;
				this.treeViewHost.Height = this.DropDownHeight;
				this.dropDown.Height = this.DropDownHeight;
				this.dropDown.Width = this.treeViewHost.Width;

				// The point (0, Height) is relative to the combo, so the drop-down opens just
				// below its bottom edge.
				this.dropDown.Show(this, 0, this.Height);
				this.dropDown.Select();
				this.dropDown.Focus();
			}
		}

		/// <summary>
		/// treeView_AfterSelect
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				// Unknown marks a selection set from code, which changes neither the text nor Tag
				// and raises no event.
				if (e.Action != TreeViewAction.Unknown)
				{
					// Update the button text
					this.Text = e.Node.Text;
					// Store the currently selected tag
					this.Tag = e.Node.Name;
					// Raise the handler provided by the user
					EventHandler itemSelectHandler = this.EventItemSelect;
					if (itemSelectHandler != null)
					{
					   // The node Name is passed as the sender, with null event args; with no
					   // subscriber the drop-down stays open.
					   itemSelectHandler(e.Node.Name, null);
					   dropDown.Close();
					}
				}
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, "Ledger Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}


}

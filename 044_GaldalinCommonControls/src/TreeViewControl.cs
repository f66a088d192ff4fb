using System;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
	/// <summary>
	/// TreeViewControl class ...
	/// </summary>
	public class TreeViewControl : TreeView
	{ 

		#region Process Dialog Key
		/// <summary>
		/// To function tab key 
		/// </summary>
		/// <param name="keyData">keyData</param>
		/// <returns>True  - To function tab key in treeview.</returns>
		/// False - Not to function tab key in treeview.
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Tab walks the nodes in pre-order: first child, else next sibling, else the next
			// sibling of the nearest ancestor that has one. Children of collapsed nodes are
			// visited too.
			try
			{
				// With no nodes, Tab keeps its normal focus behaviour.
				if (keyData == Keys.Tab && Nodes.Count  > 0)
				{
					TreeNode tn = this.SelectedNode;
					if (tn == null)
					{
						this.SelectedNode = Nodes[0];
						return true;
					}
					TreeNode currentNode = tn.FirstNode;

					while (currentNode == null)
					{
						currentNode = tn.NextNode;
						while (currentNode == null)
						{
							tn = tn.Parent;
							
							if (tn == null)
							{

								// After the last node the selection wraps to the first root, and
								// the base handling still moves focus out of the tree.
								this.SelectedNode = Nodes[0];
								return base.ProcessDialogKey(keyData);
							}

							currentNode = tn.NextNode;
						}
					}

					this.SelectedNode = currentNode;
					return true;
					
				}
				else
				{
					return base.ProcessDialogKey(keyData);
					}
				
			}
			catch (Exception eob)
            {
				throw eob;
            }
		}
		#endregion

	}
}

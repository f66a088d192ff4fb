using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices; // For GuidAttribute

using static DBBinMgr.BinDatabase;

namespace BinMgr
{
	/// <summary>
	/// Implementation of (Tree View) control whether it be office server binder or bin node, contains definition of window callbacks & helper functions
	/// </summary>
	[Guid("5D02C402-07D2-44e1-B262-83DDF60D1E40")]
	public class BinTreeView : System.Windows.Forms.TreeView
	{
		private ToolTip m_wndTooltip;
		private System.ComponentModel.IContainer components;
		private int m_MouseCoordX;
		private ContextMenu contextMenu_TreeView;
		private int m_MouseCoordY;

		private BinTreeNode	m_binTreeNodeHighlight;

		/// <summary>
		/// Tree View constructor - sets up the control and loads the icons for each node type
		/// </summary>
		public BinTreeView()
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			// Add icons for each node type 
			ImageList = new System.Windows.Forms.ImageList();
			
			// The order of these images sets their ImageList indices (0 to 8), and AddBin picks
			// bin icons by index 3 to 8. Inserting or reordering an image shifts every later bin
			// icon.
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_MOS"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_SOS"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_CITRIXLFR"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN_PRIMARY"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN_FULL"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN_FULLPRIMARY"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN_WARN"));
			ImageList.Images.Add((Bitmap) MainWindow.m_ResourceMgr.GetObject("BITMAP_BIN_WARNPRIMARY"));

		}
		/// <summary>
		/// Destructor for treeview control
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Intialize callbacks etc for treeview control
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			m_wndTooltip = new System.Windows.Forms.ToolTip(components);
			contextMenu_TreeView = new System.Windows.Forms.ContextMenu();
			contextMenu_TreeView.Popup += new System.EventHandler(OnPopUp_ContextMenu);

			//
			// treeView1
			//
			this.AllowDrop = true;
			this.ContextMenu = contextMenu_TreeView;
			this.Dock = System.Windows.Forms.DockStyle.Left;
			this.FullRowSelect = true;
			this.HotTracking = true;
			this.HideSelection = false;
			this.ItemHeight = 18;
			this.Size = new System.Drawing.Size(200, 200);
			this.Resize += new System.EventHandler(PanelOnResize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
		
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
			this.DragLeave += new System.EventHandler(this.treeView1_DragLeave);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);			

		}

		/// <summary>
		/// Accepts whatever drag effect the source allows when a drag enters the tree.
		/// </summary>
		[Description("This event gets fired the office server tree (root) node is clicked")]
		[Category("GUI Events")]
		private void treeView1_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.AllowedEffect;
		}

		/// <summary>
		/// treeview callback for dragdrop control - determines which binder should be migrated to new bin - prompts user whether or not
		/// to continue with copy - makes sure that select node in original document gets set to the original bindid so status codes stay
		/// in alignment
		/// </summary>
		private void treeView1_DragDrop(object sender, DragEventArgs e)
		{
			//Turn off highlighting for bin treenode 
			if (m_binTreeNodeHighlight != null)
			{
				m_binTreeNodeHighlight.BackColor = SystemColors.Window;
				m_binTreeNodeHighlight.ForeColor = SystemColors.WindowText;
			}

			BinTreeNode selectedNode = (BinTreeNode) this.SelectedNode;
			
			if (selectedNode == null)
				return;

			//Get original bin data 
			DBBinData srcBinInfo = selectedNode.m_BinData;
			// The source bin is the selected node. The destination is the node under the last drag
			// position that DragOver stored, not the selection.
			selectedNode = (BinTreeNode) this.GetFocusedNode();
			if (selectedNode == null)
				return;
			DBBinData dstBinInfo = selectedNode.m_BinData;

			// don't copy to duplicate bin
			if (dstBinInfo.BinGUID == srcBinInfo.BinGUID) return; 

			// Get dragged/highlighted items, migrate to new bin?
			ArrayList draggedBinders = e.Data.GetData(DataFormats.FileDrop) as ArrayList;

			string strFormat = String.Empty;
			if (MainWindow.m_binMode == BinMode.TB)
				strFormat = "trial balances";
			else
				strFormat = "binders";

			string strMsg = String.Format(MainWindow.m_ResourceMgr.GetString("MSG_MOVE_BINDERS"), strFormat);
			DialogResult result = MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation);
			if (DialogResult.Yes == result)
			{
				//Move binders
				//Check if size is limited by hub for our system or if selected bin is too full 
				if (MainWindow.m_globalBinData.DBSizeIsLimited)
				{
					// A drop is refused when the destination is flagged full or has reached the
					// alert threshold, not only the maximum size.
					if (dstBinInfo.BinFull || (dstBinInfo.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold))
					{
						string strMBObjects = string.Empty;
						if (MainWindow.m_binMode == BinMode.TB)
							strMBObjects = "trial balances";
						else
							strMBObjects = "binders";

						strMsg = String.Format(MainWindow.m_ResourceMgr.GetString("MSG_REDUCE_BINDERS_MOVED"), strMBObjects);
						MainWindow.m_ResourceMgr.DisplayMessageByString(this, strMsg, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Hand);
						return;
					}
				}


				MoveBinderFrm dlg = new MoveBinderFrm(this, draggedBinders, srcBinInfo, dstBinInfo);
				dlg.ShowDialog();

				BinTreeNode binNode = null;
				// The dialog reports which bin to reselect: 1 is the source and 2 is the
				// destination. Any other value leaves the selection unchanged.
				if (dlg.m_nSelectedNode == 1)
				{
					binNode = FindBinNode(srcBinInfo);
				}
				else if (dlg.m_nSelectedNode == 2)
				{
					binNode = FindBinNode(dstBinInfo);
				}

				if (binNode != null)
					this.SelectedNode = binNode;

				this.Focus();
			}
		}

		/// <summary>
		/// Located node that highlite needs to be moved/remains
		/// </summary>
		private void treeView1_DragOver(object sender, DragEventArgs e)
		{
			// DragEventArgs gives screen coordinates. They are stored so GetFocusedNode can find
			// the drop target later, when no event position is at hand.
			m_MouseCoordX = e.X;
			m_MouseCoordY = e.Y;

			TreeView tv = sender as TreeView;
			Point pt = tv.PointToClient(new Point(e.X, e.Y));

			//Auto scroll tree down
			int hgt = tv.Height - pt.Y;
			if (hgt < tv.Height/2 && hgt > 0)
			{
				TreeNode oNode = tv.GetNodeAt(pt.X, pt.Y);
				if (oNode != null && null != oNode.NextVisibleNode)
				{
					oNode.NextVisibleNode.EnsureVisible();
				}
			}

			//Auto scroll tree up
			else if (hgt > tv.Height/2 && hgt < tv.Height)
			{
				TreeNode oNode = tv.GetNodeAt(pt.X, pt.Y);
				if (oNode != null && null != oNode.PrevVisibleNode)
				{
					oNode.PrevVisibleNode.EnsureVisible();
				}
			}

			e.Effect = e.AllowedEffect;

			//Update node highlighting 
			BinTreeNode binNode = GetFocusedNode();
			if (binNode != null)
			{
				// The node under the cursor is painted as selected, so the user sees the drop
				// target while dragging.
				binNode.BackColor = SystemColors.Highlight;
				binNode.ForeColor = SystemColors.HighlightText;

				// Remove highlighting from old bin  - customized highlighting scheme. Main bin is designated
				// w/ diff BackColor & ForeColor - Original highlighting scheme would only look at m_binTreeNodeHighlight
				if ((m_binTreeNodeHighlight != null)
					&& (m_binTreeNodeHighlight != binNode))
				{
					m_binTreeNodeHighlight.BackColor = SystemColors.Window;
					m_binTreeNodeHighlight.ForeColor = SystemColors.WindowText;
				}

				// The node is remembered so the next DragOver, DragLeave or DragDrop can restore
				// its normal colours.
				m_binTreeNodeHighlight = binNode;
			}
				// Remove old highlighting if we left old bin
			else
			{
				if (m_binTreeNodeHighlight != null)
				{
					m_binTreeNodeHighlight.BackColor = SystemColors.Window;
					m_binTreeNodeHighlight.ForeColor = SystemColors.WindowText;
				}
			}
		}

		/// <summary>
		/// Removes the drag highlighting when the drag leaves the tree
		/// </summary>
		private void treeView1_DragLeave(object sender, System.EventArgs e)
		{
			if (m_binTreeNodeHighlight != null)
			{
				m_binTreeNodeHighlight.BackColor = SystemColors.Window;
				m_binTreeNodeHighlight.ForeColor = SystemColors.WindowText;
			}
		}


		/// <summary>
		/// Whenever a tree node comes into existence on screen - a resize happens - an invalidate is to 
		/// be called 
		/// </summary>
		private void PanelOnResize(object obj, System.EventArgs ea)
		{
			Invalidate();
		}

		/// <summary>
		/// Adds a bin node under the root, with an icon chosen by whether the bin is
		/// the active one and how full it is
		/// </summary>
		/// <param name="bin">bin to add</param>
		public void AddBin(DBBinData bin)
		{
			// Determine whether this bin is the active bin
			bool primary = CheckIfPrimary(bin);
            // These values are indices into the ImageList filled in the constructor and must
            // follow its order.
            int BIN_SMALL = 3;
            int BIN_LARGE = 4;
            int BIN_SMALL_FULL = 5;
            int BIN_LARGE_FULL = 6;
            int BIN_SMALL_WARN = 7;
            int BIN_LARGE_WARN = 8;
			int idx = -1;
			if (MainWindow.m_globalBinData.DBSizeIsLimited==false)
			{
				if (primary == true)
					idx = BIN_LARGE;
				else
					idx = BIN_SMALL;
			}
			else
			{
				// Fullness is tested before the alert threshold, so a full bin always shows the
				// full icon and never the warning icon.
				if (bin.BinMDBSize >= MainWindow.m_globalBinData.MaxDBSizeInMB)		// if full
				{
					if (primary == true)
						idx = BIN_LARGE_FULL;
					else
						idx = BIN_SMALL_FULL;
				}
				else
					if (primary == true)
				{
					if (bin.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
						idx = BIN_LARGE_WARN;
					else
						idx = BIN_LARGE;
				}
				else
				{
					if (bin.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
						idx = BIN_SMALL_WARN;
					else
						idx = BIN_SMALL;
				}
			}
			// Add to Main bin customized tree
			int binIndex  = this.Nodes[0].Nodes.Add(new BinTreeNode(bin, idx));
		}

		/// <summary>
		/// Checks whether the bin is the active bin
		/// </summary>
		/// <param name="bin">node that needs to be checked against primary node</param>
		/// <returns>(true if bin is the primary or not)</returns>
		private bool CheckIfPrimary(DBBinData bin)
		{
			if(MainWindow.m_binMode == BinMode.WM)
			{
				// In WM mode both values are parsed as GUIDs, so case and brace formatting don't
				// affect the match. A malformed string throws a FormatException. Other modes
				// compare the raw strings exactly.
				Guid globalBinGUID = new Guid(MainWindow.m_globalBinData.ActiveBin);
				Guid binGUID = new Guid(bin.BinGUID);
				if (globalBinGUID == binGUID)
					return true;
				else
					return false;
			}
			else
			{
				if(MainWindow.m_globalBinData.ActiveBin == bin.BinGUID )
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Checks whether a bin with the given GUID is already in the tree
		/// </summary>
		/// <param name="strGUID">GUID of the bin to look for</param>
		/// <returns>true if a matching bin node exists</returns>
		public bool ItemInTree(string strGUID)
		{
			// Only direct children of the first root node are searched. Nested nodes are never
			// checked.
			for (int n = 0; n < this.Nodes[0].Nodes.Count; n++)
			{
				BinTreeNode treeNode = (BinTreeNode) this.Nodes[0].Nodes[n];
				// Both sides are trimmed here. FindBinNode compares without trimming, so a GUID
				// with padding can be reported as present by this method but not found by
				// FindBinNode.
				if (treeNode.m_BinData.BinGUID.Trim().CompareTo(strGUID.Trim()) == 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// get focused node - return value will be null in most cases so watch out
		/// </summary>
		/// <returns>bin node that the return value is hovering over </returns>
		public BinTreeNode GetFocusedNode()
		{
			Point pt = new Point(m_MouseCoordX, m_MouseCoordY);
			pt = this.PointToClient(pt);
			// A point that is not over any node gives null.
			return (BinTreeNode) this.GetNodeAt(pt.X, pt.Y);
		}

		/// <summary>
		/// Find node that matches data have
		/// </summary>
		/// <param name="binInfo">bin to look for</param>
		/// <returns>matching bin node, or null if none</returns>
		public BinTreeNode FindBinNode(DBBinData binInfo)
		{
			BinTreeNode foundNode = null;
			for (int n = 0; n < this.Nodes[0].Nodes.Count; n++)
			{
				BinTreeNode treeNode = (BinTreeNode) this.Nodes[0].Nodes[n];
				if (treeNode.m_BinData.BinGUID == binInfo.BinGUID)
				{
					foundNode = treeNode;
					break;
				}
			}
			return foundNode;
		}

		/// <summary>
		/// Rebuilds the context menu for the selected node, depending on whether it is a bin or the root
		/// </summary>
		private void OnPopUp_ContextMenu(Object sender, System.EventArgs e)
		{
			TreeNode	node = this.SelectedNode as TreeNode;

			if (node != null)
			{
				// This cast requires the tree to be hosted directly in a MainWindow.
				MainWindow pParent = (MainWindow) this.Parent;
				contextMenu_TreeView.MenuItems.Clear();
				// A node with a parent is a bin. A node without one is the root, which gets the
				// other menu.
				if (node.Parent != null)
				{
					pParent.ConstructContextMenu(ref contextMenu_TreeView, true);
				}
				else
				{
					pParent.ConstructContextMenu(ref contextMenu_TreeView, false);
				}
			}
		}

		/// <summary>
		/// Very basic - when mouse is clicked - node that mouse click happens on SHOULD be highlighted
		/// </summary>
		private void OnMouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode node = GetNodeAt(e.X, e.Y);
			if (node != null)
			{
				// This selects the node under the cursor on a right-click as well, so the context
				// menu is built for the node that was clicked.
				SelectedNode = node;
			}
		}
	}
}

/*
 * Tree node that holds a DBBinData, shows its BinName, and uses one image index for both normal
 * and selected states.
 */
using static DBBinMgr.BinDatabase;
using System.Windows.Forms;

namespace BinMgr
{
	public class BinTreeNode : TreeNode
	{
		public DBBinData m_BinData;

		/// <summary>
		/// The image index defaults to 1.
		/// </summary>
		public BinTreeNode(DBBinData bin)
		{
			m_BinData = bin;
			this.Text = bin.BinName;
			this.ImageIndex = 1; 
			this.SelectedImageIndex = 1;
		}

		public BinTreeNode(DBBinData bin,int nImageIndex)
		{
			m_BinData = bin;
			this.Text = bin.BinName;
			this.ImageIndex = nImageIndex; 
			this.SelectedImageIndex = nImageIndex;
		}
	}
}

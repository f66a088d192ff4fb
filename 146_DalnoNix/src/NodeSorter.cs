using System.Windows.Forms;
using System.Collections;

namespace DalnoNix
{
	/// <summary>
	/// Sorts tree nodes by text, keeping the tick mark and custom sheets nodes last.
	/// </summary>
	public class NodeSorter : IComparer
	{
		/// <summary>
		/// The two fixed node names always sort after all others, checked in this order; a
		/// non-TreeNode argument throws, and the catch treats the pair as equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			try
			{
				TreeNode tx = x as TreeNode;
				TreeNode ty = y as TreeNode;

				if (tx.Name == "{D0AFCF63-7D0E-11D2-BAA8-0020AF740601}")
					return 1;

				if (ty.Name == "{D0AFCF63-7D0E-11D2-BAA8-0020AF740601}")
					return -1;

				if (tx.Name == "{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}")
					return 1;

				if (ty.Name == "{D0AFCF60-7D0E-11D2-BAA8-0020AF740601}")
					return -1;

                // Other nodes sort by text with the current culture.
                return string.Compare(tx.Text, ty.Text);
			}
			catch
			{
				return 0;
			}
		}
	}
}

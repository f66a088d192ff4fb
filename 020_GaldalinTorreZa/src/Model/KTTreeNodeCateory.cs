/*
 * Tree node carrying the category entity it shows, read by KTViewer.
 */
using System.Windows.Forms;

namespace Galdalin.TorreZa.Model
{
    public class KTTreeNodeCateory : TreeNode
    {
        public KTEntityCategory CategoryInfo;
    }
}

/*
 * Tree node carrying the title entity it shows, read by KTViewer.
 */
using System.Windows.Forms;

namespace Galdalin.TorreZa.Model
{
    public class KTTreeNodeTitle : TreeNode
    {
        public KTEntityTitle TitleInfo;
    }
}

/*
 * Tree node carrying the template entity it shows, read by KTViewer.
 */
using System.Windows.Forms;

namespace Galdalin.TorreZa.Model
{
    public class KTTreeNodeTemplate : TreeNode
    {
        public KTEntityTemplate TemplateInfo;
    }
}

// Stands in for the vendor control suite's label (DevComponents.DotNetBar.LabelX) and grid
// (DevComponents.DotNetBar.Controls.DataGridViewX): the WinForms label and grid they extend, with the
// one extra member the knowledge-coach services part (036) sets.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class LabelX : Label
    {
        /// <summary>Whether the text wraps inside the label's bounds instead of sizing the label to the text.</summary>
        public bool WordWrap
        {
            get { return !AutoSize; }
            set { AutoSize = !value; }
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView
    {
    }
}

// Stands in for the DevExpress editor button constructor with a tool tip (DevExpress.XtraEditors), which 022's
// selected-workpapers dialog gives its "replace with file" ellipsis button.
namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButton
    {
        public EditorButton(ButtonPredefines kind, string toolTip) : this(kind)
        {
            ToolTip = toolTip;
        }
    }
}

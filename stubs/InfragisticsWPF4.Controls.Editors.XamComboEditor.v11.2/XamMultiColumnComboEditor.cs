// Stands in for Infragistics.Controls.Editors (InfragisticsWPF4.Controls.Editors.XamComboEditor.v11.2): the
// multi-column combo editor, its rows and header cells.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Editors
{
    public partial class XamMultiColumnComboEditor : Control
    {
    }

    public partial class ComboRow
    {
    }

    public partial class ComboHeaderCellControl : ContentControl
    {
    }
}

namespace Infragistics.Controls.Editors.Primitives
{
    public partial class SelectedItemsPanel : System.Windows.Controls.Panel
    {
    }
}

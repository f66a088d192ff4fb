// Stands in for Infragistics.Controls.Editors.XamColorPicker (InfragisticsWPF4.Controls.Editors.XamColorPicker.v11.2).
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Editors
{
    public partial class XamColorPicker : Control
    {
    }
}

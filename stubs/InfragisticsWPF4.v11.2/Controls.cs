// Stands in for Infragistics.Windows.Controls (InfragisticsWPF4.v11.2): shared control types and enums.
namespace Infragistics.Windows.Controls
{
    public enum SelectionType
    {
        Default,
        None,
        Single,
        Extended,
        ExtendedAutoDrag,
        SingleAutoDrag,
        Range,
        RangeAutoDrag
    }
}

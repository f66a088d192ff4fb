// Stands in for Infragistics.Controls.Charts (InfragisticsWPF4.Controls.Charts.XamDataChart.v11.2): the data and
// pie charts, series and legends.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public partial class XamDataChart : Control
    {
    }

    public partial class XamPieChart : Control
    {
    }

    public partial class Series : Control
    {
    }

    public partial class Legend : ContentControl
    {
    }

    public partial class ItemLegend : Legend
    {
    }
}

// Stands in for more of Infragistics.Controls.Charts (InfragisticsWPF4.Controls.Charts.XamDataChart.v11.2), as the
// chart controls of the common WPF controls (068) call it: the chart's series and legend, the pie chart's items.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public partial class XamDataChart
    {
        private readonly SeriesCollection series = new SeriesCollection();

        public SeriesCollection Series
        {
            get { return series; }
        }

        public Legend Legend { get; set; }
    }

    public partial class XamPieChart
    {
        public IEnumerable ItemsSource { get; set; }

        public Legend Legend { get; set; }
    }

    public partial class SeriesCollection : ObservableCollection<Series>
    {
    }

    public partial class Series
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public partial class Legend
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(Legend), new FrameworkPropertyMetadata(Orientation.Vertical));

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
    }
}

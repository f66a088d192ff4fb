// Stands in for more of Infragistics.Windows.Chart (InfragisticsWPF4.Chart.v11.2), as GaldalinChart (068) calls it:
// the chart's legend and its items, and the animation of a series.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows.Chart
{
    public partial class XamChart
    {
        private readonly Legend legend = new Legend();

        public Legend Legend
        {
            get { return legend; }
        }
    }

    public partial class Legend
    {
        private readonly Collection<LegendItem> items = new Collection<LegendItem>();

        public Collection<LegendItem> Items
        {
            get { return items; }
        }
    }

    public partial class LegendItem
    {
        public string Text { get; set; }

        public Brush Fill { get; set; }

        public Brush Stroke { get; set; }
    }

    public partial class Animation
    {
        public TimeSpan? BeginTime { get; set; }

        public Duration Duration { get; set; }

        public double AccelerationRatio { get; set; }

        public double DecelerationRatio { get; set; }
    }

    public partial class Series
    {
        public Animation Animation { get; set; }
    }
}

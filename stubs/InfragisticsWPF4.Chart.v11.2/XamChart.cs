// Stands in for Infragistics.Windows.Chart (InfragisticsWPF4.Chart.v11.2): the XamChart control and its series.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Windows.Chart
{
    public enum ChartType
    {
        Pie, Line, Area, Column, Bubble, Bar, Doughnut, Cylinder, CylinderBar, Spline, StackedColumn, StackedBar,
        StackedArea, StackedCylinder, StackedCylinderBar, Stacked100Column, Stacked100Cylinder, Stacked100CylinderBar,
        Stacked100Bar, Stacked100Area, Scatter, ScatterLine, Stock, Candlestick, Point
    }

    public partial class XamChart : Control
    {
        private readonly SeriesCollection series = new SeriesCollection();

        public SeriesCollection Series
        {
            get { return series; }
        }
    }

    public partial class SeriesCollection : Collection<Series>
    {
    }

    public partial class Series : FrameworkElement
    {
        public string Label { get; set; }

        public IEnumerable DataSource { get; set; }

        public string DataMapping { get; set; }

        public Brush Fill { get; set; }

        public Brush Stroke { get; set; }

        public ChartType ChartType { get; set; }
    }
}

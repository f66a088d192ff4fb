// Stands in for Dundas Chart for Windows Forms (Dundas.Charting.WinControl): the chart control with its areas,
// axes, strip lines, custom labels, series and points, as 125 (BinMgr) uses them. It keeps what it is given and
// draws nothing, so a hit test finds no chart element.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public enum AntiAliasing { None, Text, Graphics, All }

    public enum TextAntiAliasingQuality { Normal, High, SystemDefault }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum AxisEnabled { Auto, True, False }

    [Flags]
    public enum LabelsAutoFitStyle
    {
        None = 0, IncreaseFont = 1, DecreaseFont = 2, OffsetLabels = 4, LabelsAngleStep30 = 8,
        LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64
    }

    public enum GradientType { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    public enum ChartElementType { Nothing, Title, PlottingArea, Axis, TickMarks, Gridlines, StripLines, AxisLabels, AxisTitle, DataPoint, DataPointLabel, LegendArea }

    public enum ScrollBarButtonType { ThumbTracker, SmallDecrement, SmallIncrement, LargeDecrement, LargeIncrement, ZoomReset }

    public class ScrollBarEventArgs : EventArgs
    {
        public ScrollBarEventArgs(Axis axis, ScrollBarButtonType buttonType)
        {
            Axis = axis;
            ButtonType = buttonType;
        }

        public Axis Axis { get; }
        public ScrollBarButtonType ButtonType { get; }
        public bool Handled { get; set; }
    }

    public delegate void ScrollBarEventHandler(object sender, ScrollBarEventArgs e);

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Axis Axis { get; set; }
        public int PointIndex { get; set; } = -1;
        public object Object { get; set; }
    }

    public class Chart : Control
    {
        public Chart()
        {
            ChartAreas = new ChartAreaCollection();
            Series = new SeriesCollection();
        }

        public AntiAliasing AntiAliasing { get; set; } = AntiAliasing.All;
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; } = TextAntiAliasingQuality.High;
        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }

        public event ScrollBarEventHandler AxisScrollBarClicked;

        /// <summary>Nothing is drawn, so no point of the control shows a chart element.</summary>
        public HitTestResult HitTest(int x, int y)
        {
            return new HitTestResult { ChartElementType = ChartElementType.Nothing };
        }

        /// <summary>Raised by a click on an axis scroll bar button.</summary>
        protected virtual void OnAxisScrollBarClicked(ScrollBarEventArgs e)
        {
            // Nothing in this stub calls this method, so the event fires only if a subclass raises
            // it. The Dundas control raises it itself when an axis scroll bar button is clicked.
            AxisScrollBarClicked?.Invoke(this, e);
        }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisY2 = new Axis { Enabled = AxisEnabled.Auto };
        }

        /// <summary>A new area is named "Default" until a name is set.</summary>
        public string Name { get; set; } = "Default";
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public int ShadowOffset { get; set; }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        public ChartArea this[string name]
        {
            get { return this.FirstOrDefault(a => a.Name == name) ?? throw new ArgumentException("No chart area named " + name, nameof(name)); }
        }
    }

    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        public bool LabelsAutoFit { get; set; } = true;
        public LabelsAutoFitStyle LabelsAutoFitStyle { get; set; }
        public AxisScaleView View { get; } = new AxisScaleView();
        public string Title { get; set; } = string.Empty;
        public Color TitleColor { get; set; } = Color.Black;
        public Font TitleFont { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public double Maximum { get; set; } = double.NaN;
        public CustomLabelCollection CustomLabels { get; } = new CustomLabelCollection();
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();
    }

    public class AxisScaleView
    {
        public double Position { get; set; } = double.NaN;
        public double Size { get; set; } = double.NaN;
    }

    public class Grid
    {
        public int LineWidth { get; set; } = 1;
    }

    public class CustomLabel
    {
        public double From { get; set; }
        public double To { get; set; }
        public string Text { get; set; } = string.Empty;
    }

    public class CustomLabelCollection : Collection<CustomLabel>
    {
        /// <summary>Adds a label over the range from..to and gives its index.</summary>
        public int Add(double from, double to, string text)
        {
            Add(new CustomLabel { From = from, To = to, Text = text });
            return Count - 1;
        }
    }

    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Far;
    }

    public class Series
    {
        public string Name { get; set; } = string.Empty;
        public bool ShowInLegend { get; set; } = true;
        public int ShadowOffset { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    public class DataPoint
    {
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = string.Empty;
        public Color Color { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>Adds a point with the given Y value and gives its index.</summary>
        public int Add(double yValue)
        {
            Add(new DataPoint { YValues = new[] { yValue } });
            return Count - 1;
        }
    }
}

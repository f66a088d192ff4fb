/*
 * A user control that plots a data source on an Infragistics XamChart and lets the user switch the
 * chart type from a combo box. OnApplyTemplate finds the chart, combo and grid template parts by
 * name. ShowChart rebuilds all series and legend items from a list of mapping and legend
 * descriptions, reading the chart type from the combo. The combo's selection handler retypes the
 * existing series in place and raises OnChartTypeChanged. A random hex generator plus a list of
 * codes already issued back a helper that yields a distinct random brush.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Infragistics.Windows.Chart;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class represents the user control defined for GaldalinChart.
    /// </summary>
    public partial class GaldalinChart : UserControl
    {
        /// <summary>
        /// This constructor is used to initialize the Page Component.
        /// </summary>
        public GaldalinChart()
        {
            this.InitializeComponent();
            // Holds every color code handed out by GetAutoColorBrush, so no two brushes from one
            // control share a code.
            this._defaultFillColorCodes = new List<string>();
        }

        /// <summary>
        /// One generator per control, used by GetRandomHexNumber and through it by the color
        /// helper.
        /// </summary>
        Random random = new Random();

        List<string> _defaultFillColorCodes;

        public delegate void ChartTypeChangedDelegate(object sender, ChartTypeChangedEventsArgs e);
        public event ChartTypeChangedDelegate OnChartTypeChanged;
        /// <summary>
        /// Method called when template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName returns null for a missing part, and the casts pass null through; a part of
            // another type makes the cast throw. ShowChart and the selection handler need both the
            // chart part and the combo part.
            this.InnerChartTypeCombo = (ComboBox)this.Template.FindName("PART_cmbChartType", this);
            this.InnerChart = (XamChart)this.Template.FindName("PART_XamChart", this);
            this.InnerGrid = (GALDALINDataGrid)this.Template.FindName("PART_DataGrid", this);
        }


        public ComboBox InnerChartTypeCombo
        {
            get { return this._innerChartTypeCombo; }
            set { this._innerChartTypeCombo = value; }
        }
        private ComboBox _innerChartTypeCombo;

        public Control InnerChart
        {
            get { return this._innerChart; }
            set { this._innerChart = value; }
        }
        private Control _innerChart;

        public GALDALINDataGrid InnerGrid
        {
            get { return this._innerGrid; }
            set { this._innerGrid = value; }
        }
        private GALDALINDataGrid _innerGrid;

        public void ShowChart(System.Collections.IEnumerable sourceList, List<DataMappingLegendInfo> mappingLegendInfoList, string legendName)
        {
            // Added to remove the legend pertaining to the previous default chart type.
            ((InnerChart as XamChart).Series as Collection<Series>).Clear();
            ((InnerChart as XamChart).Legend.Items as Collection<LegendItem>).Clear();

            // One series and one legend item per mapping entry; every series draws from the same
            // source list and carries the same legendName label. An empty list leaves the chart
            // blank after the clears above.
            foreach (var legendInfo in mappingLegendInfoList)
            {
                Series series = new Series();
                series.Label = legendName;
                series.DataSource = sourceList;
                series.DataMapping = legendInfo.DataMapping;
                series.Fill = legendInfo.LegendFillColor;
                // A null stroke falls back to black, while the fill is used exactly as given.
                series.Stroke = legendInfo.LegendStrokeColor ?? Brushes.Black;

                // The combo value is parsed by name each time through, so its text must match a
                // GaldalinChartType member name.
                GaldalinChartType selectedChartType = (GaldalinChartType)Enum.Parse(typeof(GaldalinChartType), this.InnerChartTypeCombo.SelectedValue.ToString());
                // The parsed member's numeric value selects the ChartType with the same number;
                // for example, ColumnStacked (10) becomes the ChartType whose value is 10.
                series.ChartType = (ChartType)Enum.ToObject(typeof(GaldalinChartType), (int)selectedChartType);
                
                ((InnerChart as XamChart).Series as Collection<Series>).Add(series);
                ApplyAnimation(series);

                series.ToolTip = SetToolTip(series);

                // The series was just added, so the count is at least one and every mapping entry
                // gets a legend item with that series' fill and stroke.
                if ((InnerChart as XamChart).Series.Count > 0)
                {
                    LegendItem legendItem = new LegendItem();
                    legendItem.Fill = series.Fill;
                    legendItem.Stroke = series.Stroke;
                    legendItem.Text = legendInfo.LegendItemEntry;
                    (InnerChart as XamChart).Legend.Items.Add(legendItem);
                }
            }
        }

        private Brush GetAutoColorBrush()
        {
            // Builds "#" plus six random hex digits, which BrushConverter reads as an RGB color.
            string fillColorCode = new StringBuilder("#").Append(GetRandomHexNumber(6)).ToString();

            // Draws again until the code is new; the list only grows, so codes stay unique for the
            // control's lifetime.
            while (_defaultFillColorCodes.Contains(fillColorCode))
                fillColorCode = new StringBuilder("#").Append(GetRandomHexNumber(6)).ToString();

            _defaultFillColorCodes.Add(fillColorCode);
            return new BrushConverter().ConvertFrom(fillColorCode) as Brush;
        }

        private ToolTip SetToolTip(Series series)
        {
            //Creating a toolTip bound to the MonthName property to show the month of the item.
            Binding binding = new Binding();
            // The binding has no explicit source, so the path resolves against whatever
            // DataContext the text block inherits inside the tooltip.
            binding.Path = new System.Windows.PropertyPath("Item.MonthName");
            TextBlock txblock = new TextBlock();
            txblock.SetBinding(TextBlock.TextProperty, binding);

            return new ToolTip() { Content = txblock };
        }

        private void ApplyAnimation(Series series)
        {
            Animation animationObject = new Animation();
            // The single-argument TimeSpan counts ticks, so the start delay is 25 ticks (2.5
            // microseconds); the 500 ms duration is split evenly between speeding up and slowing
            // down.
            animationObject.BeginTime = new TimeSpan(25);
            animationObject.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
            animationObject.AccelerationRatio=0.5;
            animationObject.DecelerationRatio=0.5;
            series.Animation = animationObject;
        }

        private void PART_cmbChartType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            XamChart chart = (XamChart)this.InnerChart;

            if (null != this.InnerChartTypeCombo.SelectedValue)
            {
                // Here the combo text is parsed as a ChartType name, so each item's text must be
                // valid both as a ChartType and as a GaldalinChartType.
                ChartType selectedChartType =
                    (ChartType)Enum.Parse(typeof(ChartType),
                    this.InnerChartTypeCombo.SelectedValue.ToString());

                // Existing series are retyped in place, keeping their data, colors and legend
                // items.
                foreach (var series in chart.Series)
                {
                    series.ChartType = selectedChartType;
                }

                // The event argument is the raw SelectedValue cast to GaldalinChartType, so it only
                // works when the items are GaldalinChartType values.
                if (this.OnChartTypeChanged != null)
                    this.OnChartTypeChanged(this,
                        new ChartTypeChangedEventsArgs(
                            (GaldalinChartType)this.InnerChartTypeCombo.SelectedValue
                        ));
            }
        }

        /// <summary>
        /// Worked example: digits 6 gives 3 random bytes and 6 characters; digits 5 gives 2 bytes
        /// (4 characters) plus one extra digit, so 5.
        /// </summary>
        public string GetRandomHexNumber(int digits)
        {
            // Each byte becomes two uppercase hex characters, so integer division covers the even
            // part of the count.
            byte[] buffer = new byte[digits / 2];
            random.NextBytes(buffer);
            string result = String.Concat(buffer.Select(x => x.ToString("X2")).ToArray());

            if (digits % 2 == 0)
                return result;

            // An odd count appends one more random digit from 0 to F.
            return result + random.Next(16).ToString("X");
        }
    }

    
}

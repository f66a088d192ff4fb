/*
 * Chart and data-sheet switcher. On Loaded it reads a three-level XML tree of view, series and
 * chart-type choices into ViewItem, SeriesItem and ChartItem objects and binds them to three
 * cascading combo boxes. Choosing the first view shows the chart area, and any other view shows a
 * data grid. Each choice raises an event carrying the item's Value so the host can react. The host
 * supplies the chart through DataChart and calls ShowChart to append series, which records where
 * the latest batch starts so the data grid can show that batch's items.
 */
using MELRILIX.CommonUIFramework.Controls.ChartControlsV2;
using Infragistics.Controls.Charts;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    /// <summary>
    /// Top level of the choice tree; SeriesItemCollection stays null when the XML node has no child
    /// nodes.
    /// </summary>
    public class ViewItem : IItem
    {
        public List<SeriesItem> SeriesItemCollection { get; set; }
    }
    /// <summary>
    /// Second level; when this series is picked, its ChartItemCollection becomes the item list of
    /// cboChartType.
    /// </summary>
    public class SeriesItem : IItem
    {
        public List<ChartItem> ChartItemCollection { get; set; }
    }
    /// <summary>
    /// Leaf level of the tree; only the inherited Name and Value are used.
    /// </summary>
    public class ChartItem : IItem
    { }
    /// <summary>
    /// Shared base for the three levels: Name comes from an XML node's first attribute and Value
    /// from its second, and Value is the string passed to the selection events.
    /// </summary>
    public class IItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
    public partial class GaldalinChartControlV2 : System.Windows.Controls.UserControl, IDisposable
    {
        private Infragistics.Controls.Charts.XamDataChart xamDataChart;
        /// <summary>
        /// Index in the chart's Series of the first series added by the latest ShowChart call;
        /// RefreshDataSheetview reads the grid's items from the series at this index.
        /// </summary>
        private int latestSeriesIndex;
        /// <summary>
        /// Filled by LoadXml and bound to cboSwitchView; Dispose sets it to null.
        /// </summary>
        private List<ViewItem> viewItemCollection = new List<ViewItem>();
        /// <summary>
        /// Default legend placed at the top right; ShowChart assigns it to the chart, and
        /// LoadChartAndLegend shows it in its own grid.
        /// </summary>
        private Infragistics.Controls.Charts.Legend _legend = new Infragistics.Controls.Charts.Legend() { Content = "Legend", Margin = new Thickness(20), VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Right };
        /// <summary>
        /// Grid shown in the data-sheet area, either the host's DataSheet or one built from series
        /// data.
        /// </summary>
        private GALDALINDataGrid dataSheet;
        /// <summary>
        /// Items of the latest series, handed to a built grid as its DataSource.
        /// </summary>
        private System.Collections.IEnumerable ItemsSource;

        /// <summary>
        /// Each of the three events passes the Value string of the newly selected item and fires
        /// only when an item is selected.
        /// </summary>
        public event ViewTypeSelectionchangedEvent OnViewTypeSelectionchanged;
        public event SeriesTypeSelectionchangedEvent OnSeriesTypeSelectionchanged;
        public event ChartTypeSelectionchangedEvent OnChartTypeSelectionchanged;

        public GaldalinChartControlV2()
        {
            InitializeComponent();
            // The choice lists are built in the Loaded handler, so the combo boxes stay empty
            // until the control is loaded.
            Loaded += new RoutedEventHandler(GaldalinChartControlV2_Loaded);
        }

        /// <summary>
        /// When set to null, ShowChart leaves the chart's existing Legend unchanged.
        /// </summary>
        public Legend legend
        {
            get { return _legend; }
            set { _legend = value; }
        }

        #region Dependancy Properties

        /// <summary>
        /// Chart supplied by the host; ShowChart appends series to it and places it in
        /// PART_CHART_GRID.
        /// </summary>
        public static readonly DependencyProperty DataChartProperty = DependencyProperty.Register("DataChart", typeof(XamDataChart),
         typeof(GaldalinChartControlV2), new UIPropertyMetadata(null));
        public XamDataChart DataChart
        {
            get { return (XamDataChart)this.GetValue(DataChartProperty); }
            set { this.SetValue(DataChartProperty, value); }
        }

        /// <summary>
        /// Optional host grid. When it has a DataSource, the data-sheet view shows it instead of
        /// building a grid; changing the chart type clears it.
        /// </summary>
        public static readonly DependencyProperty DataSheetProperty = DependencyProperty.Register("DataSheet", typeof(GALDALINDataGrid),
      typeof(GaldalinChartControlV2), new UIPropertyMetadata(null));
        public GALDALINDataGrid DataSheet
        {
            get { return (GALDALINDataGrid)this.GetValue(DataSheetProperty); }
            set { this.SetValue(DataSheetProperty, value); }
        }

        #endregion
        #region Chart

        /// <summary>
        /// Public method to populate Chart with only one series
        /// </summary>
        /// <param name="series">a chart type</param>
        /// <typeparam name="T">Incoming series will only genric of chart type</typeparam>
        public void ShowChart<T>(T series) where T : Infragistics.Controls.Charts.Series
        {
            xamDataChart = new XamDataChart();
            // The chart from DataChart is the one used, so DataChart must be set before ShowChart
            // is called.
            xamDataChart = DataChart;
            if (legend != null)
            {
                xamDataChart.Legend = legend;
            }
            // Recorded before adding, so it points at the new series: with 3 series already
            // present it becomes 3, and the new series sits at index 3.
            latestSeriesIndex = xamDataChart.Series.Count;
            // Series from earlier calls stay on the chart; each call appends.
            xamDataChart.Series.Add(series);
            // Replaces whatever PART_CHART_GRID and PART_LEGEND_GRID held before.
            LoadChartAndLegend(xamDataChart);
        }

        /// <summary>
        /// Public method to populate Chart with latest series
        /// </summary>
        /// <param name="series">list of chart types</param>
        /// <typeparam name="T">Incoming series will only genric of chart type</typeparam>
        public void ShowChart<T>(List<T> series) where T : Infragistics.Controls.Charts.Series
        {
            xamDataChart = new XamDataChart();
            xamDataChart = DataChart;
            if (legend != null)
            {
                xamDataChart.Legend = legend;
            }
            // The count taken before the loop marks where this batch starts: with 2 existing
            // series plus 3 new ones it is 2, and the data grid later shows series 2.
            latestSeriesIndex = xamDataChart.Series.Count;
            for (int i = 0; i < series.Count; i++)
            {
                xamDataChart.Series.Add(series[i]);
            }
            LoadChartAndLegend(xamDataChart);
        }
        #endregion
        #region GaldalinControl

        /// <summary>
        /// Load XML  , comboboxes and rest all on Loaded
        /// </summary>
        private void GaldalinChartControlV2_Loaded(object sender, RoutedEventArgs e)
        {
            // CodeBase is a file URI, so the directory name still begins with the scheme.
            string xmlpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\";
            // Drops the first six characters, the "file:\" prefix that GetDirectoryName leaves,
            // giving a plain folder path.
            xmlpath = xmlpath.Substring(6);
            // The XML file must sit in the assembly's folder; XmlDocument.Load throws if it is
            // missing.
            LoadXml(xmlpath + "GaldalinChartControl.xml");
            cboSwitchView.ItemsSource = viewItemCollection;
            // Index 0 is the chart view, so the control starts in chart view when the XML lists at
            // least one view.
            cboSwitchView.SelectedIndex = 0;
            cboSwitchView.Focus();
        }
        #endregion
        #region ComboBox Events

        /// <summary>
        /// It is event on change of SwitchView ComboBox value
        /// </summary>
        private void cboSwitchView_ValueChanged(object sender, RoutedEventArgs e)
        {
            ViewItem selectedViewItem = (sender as ComboBox).SelectedItem as ViewItem;
            // Only the position decides the view: index 0 shows the chart area, and any other
            // index shows the data-sheet area.
            if (cboSwitchView.SelectedIndex == 0)
            {
                // Visibility is swapped only when it differs, so reselecting the same kind of view
                // just refreshes it.
                if (ChartViewPlaceHolder.Visibility == Visibility.Collapsed)
                {
                    ChartViewPlaceHolder.Visibility = Visibility.Visible;
                    DataSheetViewPlaceHolder.Visibility = Visibility.Collapsed;
                }
                RefreshDataChartview(selectedViewItem);
            }
            else
            {
                if (DataSheetViewPlaceHolder.Visibility == Visibility.Collapsed)
                {
                    DataSheetViewPlaceHolder.Visibility = Visibility.Visible;
                    ChartViewPlaceHolder.Visibility = Visibility.Collapsed;
                }
                RefreshDataSheetview();
            }

            // Raised after the view has been switched and refreshed.
            if (selectedViewItem != null && OnViewTypeSelectionchanged != null)
            {
                OnViewTypeSelectionchanged(selectedViewItem.Value);
            }
        }

        /// <summary>
        /// It is event on change of Series ComboBox value
        /// </summary>
        private void cboSeries_ValueChanged(object sender, RoutedEventArgs e)
        {
            SeriesItem selectedSeriesItem = (sender as ComboBox).SelectedItem as SeriesItem;
            if (selectedSeriesItem != null)
            {
                // The chart-type list follows the chosen series, and its first chart type is
                // selected.
                cboChartType.ItemsSource = selectedSeriesItem.ChartItemCollection;
                cboChartType.SelectedIndex = 0;
            }
            EnableDisableComboBox();

            if (selectedSeriesItem != null && OnSeriesTypeSelectionchanged != null)
            {
                OnSeriesTypeSelectionchanged(selectedSeriesItem.Value);
            }
        }

        /// <summary>
        /// It is event on change of ChartType ComboBox value
        /// </summary>
        private void cboChartType_ValueChanged(object sender, RoutedEventArgs e)
        {
            EnableDisableComboBox();
            // The chart is removed and any host grid is dropped before the event is raised, so a
            // chart reappears only after a ShowChart call.
            PART_CHART_GRID.Children.Clear();
            if (DataSheet != null)
            {
                DataSheet = null;
            }
            ChartItem selectedchartItem = (sender as ComboBox).SelectedItem as ChartItem;
            if (selectedchartItem != null && OnChartTypeSelectionchanged != null)
            {
                OnChartTypeSelectionchanged(selectedchartItem.Value);
            }
            // Rebuilds the grid from the latest series when the data-sheet view is showing; in
            // chart view it does nothing.
            RefreshDataSheetview();
        }
        #endregion
        #region PrivateMethods

        /// <summary>
        /// Private method to load chart and legend
        /// </summary>
        /// <param name="xamDataChartAssigned">Chart object to be populated</param>
        private void LoadChartAndLegend(XamDataChart xamDataChartAssigned)
        {
            // Clearing first leaves exactly one chart and one legend in their grids.
            PART_CHART_GRID.Children.Clear();
            PART_CHART_GRID.Children.Add(xamDataChartAssigned);
            PART_LEGEND_GRID.Children.Clear();
            PART_LEGEND_GRID.Children.Add(legend);
        }

        /// <summary>
        /// Private method to load grid
        /// </summary>
        /// <param name="dataSheetAssigned">Grid</param>
        private void LoadDataGrid(GALDALINDataGrid dataSheetAssigned)
        {
            PART_DATASHEETVIEW_GRID.Children.Clear();
            PART_DATASHEETVIEW_GRID.Children.Add(dataSheetAssigned);
        }

        /// <summary>
        /// Private method to load combobox from xml
        /// </summary>
        /// <param name="xmlPath">absoulte path of xml</param>
        private void LoadXml(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(xmlPath);
            // Expected shape is a ViewType root with ViewItem children, each holding
            // Series/SeriesItem and then ChartType/ChartItem. Every item needs at least two
            // attributes, read by position as Name then Value, or the read fails.
            XmlNodeList viewNode = doc.SelectNodes("ViewType/ViewItem");
            for (int i = 0; i < viewNode.Count; i++)
            {
                ViewItem viewItem = new ViewItem();
                viewItem.Name = viewNode[i].Attributes[0].Value.ToString();
                viewItem.Value = viewNode[i].Attributes[1].Value.ToString();
                // HasChildNodes also counts text and comment nodes, so a view can end up with an
                // empty series list rather than null.
                if (viewNode[i].HasChildNodes)
                {
                    List<SeriesItem> seriesItemCollection = new List<SeriesItem>();
                    XmlNodeList seriesNode = viewNode[i].SelectNodes("Series/SeriesItem");
                    for (int j = 0; j < seriesNode.Count; j++)
                    {
                        SeriesItem seriesItem = new SeriesItem();
                        seriesItem.Name = seriesNode[j].Attributes[0].Value.ToString();
                        seriesItem.Value = seriesNode[j].Attributes[1].Value.ToString();
                        if (seriesNode[j].HasChildNodes)
                        {
                            List<ChartItem> chartItemCollection = new List<ChartItem>();
                            XmlNodeList chartNode = seriesNode[j].SelectNodes("ChartType/ChartItem");
                            for (int k = 0; k < chartNode.Count; k++)
                            {
                                ChartItem chartItem = new ChartItem();
                                chartItem.Name = chartNode[k].Attributes[0].Value.ToString();
                                chartItem.Value = chartNode[k].Attributes[1].Value.ToString();
                                chartItemCollection.Add(chartItem);
                            }
                            seriesItem.ChartItemCollection = chartItemCollection;
                        }
                        seriesItemCollection.Add(seriesItem);
                    }
                    viewItem.SeriesItemCollection = seriesItemCollection;
                }
                viewItemCollection.Add(viewItem);
            }
        }

        /// <summary>
        /// Private method to Datachart view for different view types
        /// </summary>
        /// <param name="item">View type</param>
        private void RefreshDataChartview(ViewItem item)
        {
            // The list is reassigned only when it differs, so reselecting the same view keeps the
            // current series choice.
            if (item != null && cboSeries.ItemsSource != item.SeriesItemCollection)
            {
                cboSeries.ItemsSource = item.SeriesItemCollection;
                cboSeries.SelectedIndex = 0;
            }
            EnableDisableComboBox();
        }

        /// <summary>
        /// Private method to Datagrid view for different view types
        /// </summary>
        private void RefreshDataSheetview()
        {
            // Nothing is built while the chart view is showing.
            if (DataSheetViewPlaceHolder.Visibility == Visibility.Visible)
            {
                // The host grid is used only when it already has data; otherwise a new grid is
                // created.
                if (DataSheet != null && DataSheet.DataSource != null)
                {
                    dataSheet = DataSheet;
                }
                else
                {
                    // Before ShowChart has added a series the grid is empty. Only the items of the
                    // first series added by the latest ShowChart call appear, with columns
                    // generated from their properties.
                    ItemsSource = (xamDataChart != null && xamDataChart.Series.Count > latestSeriesIndex)
                        ? xamDataChart.Series[latestSeriesIndex].ItemsSource
                        : null;
                    dataSheet = new GALDALINDataGrid();
                    dataSheet.FieldLayoutSettings.AutoGenerateFields = true;
                    dataSheet.DataSource = ItemsSource;
                }
                // LoadDataGrid clears the area first, so the previous grid is replaced.
                LoadDataGrid(dataSheet);
            }
        }

        /// <summary>
        /// Private method to enable and disable combobox
        /// </summary>
        private void EnableDisableComboBox()
        {
            // A box is enabled only when it and every box above it have items, and disabled boxes
            // get SelectedIndex -1 so no stale choice remains. Example: a view with an empty
            // series list disables both lower boxes.
            if (cboSwitchView.Items.Count > 0)
            {
                cboSwitchView.IsEnabled = true;
                if (cboSeries.Items.Count > 0)
                {
                    cboSeries.IsEnabled = true;
                    cboChartType.IsEnabled = true;
                    if (cboChartType.Items.Count > 0)
                        cboChartType.IsEnabled = true;
                    else
                    {
                        cboChartType.SelectedIndex = -1;
                        cboChartType.IsEnabled = false;
                    }
                }
                else
                {
                    cboSeries.SelectedIndex = -1;
                    cboSeries.IsEnabled = false;
                    cboChartType.SelectedIndex = -1;
                    cboChartType.IsEnabled = false;
                }
            }
            else
            {
                cboSwitchView.IsEnabled = false;
                cboSeries.SelectedIndex = -1;
                cboSeries.IsEnabled = false;
                cboChartType.SelectedIndex = -1;
                cboChartType.IsEnabled = false;
            }
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// IDisposable method to dispose event for view,series and chart type
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // A new delegate for the same method matches the one added in the constructor, so the
            // Loaded handler is removed.
            Loaded -= new RoutedEventHandler(GaldalinChartControlV2_Loaded);
            // Setting the events to null drops every handler the host attached.
            if (OnViewTypeSelectionchanged != null)
            {
                OnViewTypeSelectionchanged = null;
            }
            if (OnSeriesTypeSelectionchanged != null)
            {
                OnSeriesTypeSelectionchanged = null;
            }
            if (OnChartTypeSelectionchanged != null)
            {
                OnChartTypeSelectionchanged = null;
            }
            if (viewItemCollection != null)
            {
                viewItemCollection = null;
            }
            if (xamDataChart != null)
            {
                xamDataChart = null;
            }
            if (dataSheet != null)
            {
                // dataSheet may hold the grid supplied through DataSheet, so a host grid shown
                // here is disposed too.
                dataSheet.Dispose();
                dataSheet = null;
            }
            if (ItemsSource != null)
            {
                ItemsSource = null;
            }
        }
        #endregion
    }
}

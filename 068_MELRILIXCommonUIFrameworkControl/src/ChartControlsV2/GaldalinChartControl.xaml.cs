/*
 * Hosts a chart, or a grid of the chart's data, in one WPF control, switched by a view-type combo
 * box whose first entry is the chart view. The host sets DataChart or PieDataChart, then calls
 * ShowChart or ShowPieChart, which put that chart and its legend into the chart grid and record
 * where the new series start. Picking a chart type clears the chart, legend and DataSheet, raises
 * OnChartTypeSelectionchanged so the host can draw again, then rebuilds the sheet. The sheet built
 * from the chart's items is kept in dataSheet, which the Print and Export commands act on.
 */
using Infragistics.Controls.Charts;
using Infragistics.Windows.DataPresenter;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    /// <summary>
    /// Interaction logic for galdalinChartControl.xaml
    /// </summary>
    public partial class GaldalinChartControl : UserControl, IDisposable
    {

        /// <summary>
        /// Static, yet every constructor call replaces it with a new command, so it holds the
        /// command of the most recently constructed control.
        /// </summary>
        public static RoutedUICommand PrintCommand = null;
        public static RoutedUICommand ExportCommand = null;
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "TODO: Review suppression.")]
        public event ViewTypeSelectionchangedEvent OnViewTypeSelectionchanged;
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "TODO: Review suppression.")]
        public event ChartTypeSelectionchangedEvent OnChartTypeSelectionchanged;

        /// <summary>
        /// Listed in the chart-type combo box instead of the enum values when isCustomChartTypes is
        /// true at load time; GetCustomChartTypes copies it rather than showing it directly.
        /// </summary>
        public List<GaldalinChartTypeEntity> CustomChartTypeList
        {
            get { return customChartTypeList; }
            set { customChartTypeList = value; }
        }
        /// <summary>
        /// Becomes the chart-type combo box's SelectedIndex on load, but only when that combo box
        /// has no ItemsSource yet.
        /// </summary>
        public int chartTypeIndex { get; set; }
        /// <summary>
        /// Built on first read and cached in _defaultChartTypeList; Dispose clears the cache, so a
        /// later read builds it again.
        /// </summary>
        public List<GaldalinChartTypeEntity> DefaultChartTypeList
        {
            get
            {
                if (_defaultChartTypeList == null)
                {
                    _defaultChartTypeList = GetDefaultChartTypes();
                }
                return _defaultChartTypeList;
            }
        }
        /// <summary>
        /// Makes a new entity for each custom entry, with underscores in its ChartType text turned
        /// into spaces, e.g. "Bar_Series" becomes "Bar Series". Returns null when no custom list is
        /// set, which leaves the combo box empty.
        /// </summary>
        public List<GaldalinChartTypeEntity> GetCustomChartTypes()
        {
            List<GaldalinChartTypeEntity> chartTypeList = null;
            if (CustomChartTypeList != null)
            {
                chartTypeList = CustomChartTypeList.Select(c => new GaldalinChartTypeEntity()
                {
                    ChartType = c.ChartType.ToString().Replace("_", " ")
                }).ToList();
            }
            return chartTypeList;
        }
        /// <summary>
        /// Chooses the source of the chart-type combo box during Loaded, so it has to be set before
        /// the control loads.
        /// </summary>
        public bool isCustomChartTypes { get; set; }

        /// <summary>
        /// Legend given to the XamDataChart by ShowChart; LegendOrientation changes its
        /// Orientation, and LoadChartAndLegend reads that Orientation to decide which legend grid
        /// holds it.
        /// </summary>
        public Legend legend
        {
            get { return _legend; }
            set
            {
                _legend = value;
            }
        }

        public ItemLegend pielegend
        {
            get { return _pielegend; }
            set
            {
                _pielegend = value;
            }
        }

        /// <summary>
        /// Starts vertical, matching the LegendOrientation default, so the two agree until
        /// LegendOrientation changes.
        /// </summary>
        Legend _legend = new Legend()
        {
            Content = "Legend",
            Margin = new Thickness(20),
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Right,
            Orientation = Orientation.Vertical
        };
        /// <summary>
        /// Legend for the pie chart; LoadChartAndLegend always puts it in the vertical legend grid.
        /// </summary>
        ItemLegend _pielegend = new ItemLegend()
        {
            Content = "Legend",
            Margin = new Thickness(20),
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Right
        };

        /// <summary>
        /// constructor definition
        /// </summary>
        public GaldalinChartControl()
        {
            // Runs first because the menu items and buttons used below are created by it.
            InitializeComponent();
            Loaded += GaldalinChartControl_Loaded;
            inputGestures = new InputGestureCollection();
            inputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));
            // Ctrl+P raises this command, as do the two print menu items and the print button.
            PrintCommand = new RoutedUICommand("Print", "Print", typeof(GaldalinChartControl), inputGestures);

            mnuChartPrint.Command = PrintCommand;
            mnuDataPrint.Command = PrintCommand;
            btnPrint.Command = PrintCommand;
            CommandBinding PrintCB = new CommandBinding(PrintCommand, PrintCmdExecuted);
            CommandBindings.Add(PrintCB);

            // The Ctrl+E gesture lives in a local collection, while the Ctrl+P one is kept in the
            // inputGestures field.
            InputGestureCollection inputGestures1 = new InputGestureCollection();
            inputGestures1.Add(new KeyGesture(Key.E, ModifierKeys.Control));
            ExportCommand = new RoutedUICommand("Export", "Export", typeof(GaldalinChartControl), inputGestures1);
            mnuDataExport.Command = ExportCommand;
            btnExport.Command = ExportCommand;
            CommandBinding ExportCB = new CommandBinding(ExportCommand, ExportCmdExecuted);
            CommandBindings.Add(ExportCB);
            // ExportVisibility defaults to Visible, so this change fires ChangeExportVisiblity and
            // hides the export button until the data sheet view is chosen.
            ExportVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Dependency Property Defining DataChart which defines the XAmDataChart sent by the client applications
        /// </summary>
        public static readonly DependencyProperty DataChartProperty = DependencyProperty.Register("DataChart", typeof(XamDataChart), typeof(GaldalinChartControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Dependency Property Defining PieDataChart which defines the XamPieChart sent by the client applications
        /// </summary>
        public static readonly DependencyProperty PieDataChartProperty = DependencyProperty.Register("PieDataChart", typeof(XamPieChart), typeof(GaldalinChartControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Dependency Property Defining DataSheet which defines datagrid sent by the client applications
        /// </summary>
        public static readonly DependencyProperty DataSheetProperty = DependencyProperty.Register("DataSheet", typeof(GALDALINDataGrid), typeof(GaldalinChartControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Dependency Property Defining XAxisLabel
        /// </summary>
        public static readonly DependencyProperty XAxisLabelProperty = DependencyProperty.Register("XAxisLabel", typeof(string), typeof(GaldalinChartControl));

        /// <summary>
        /// Dependency Property Defining YAxisLabel
        /// </summary>
        public static readonly DependencyProperty YAxisLabelProperty = DependencyProperty.Register("YAxisLabel", typeof(string), typeof(GaldalinChartControl));

        /// <summary>
        /// Dependency Property Defining LegendOrientation (Horizontal or Vertical)
        /// </summary>
        public static readonly DependencyProperty LegendOrientationProperty = DependencyProperty.Register("LegendOrientation", typeof(Orientation), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(Orientation.Vertical, ChangeLegendOrientation));

        /// <summary>
        /// Dependency Property accessor for DataChart
        /// </summary>
        public XamDataChart DataChart
        {
            // The chart ShowChart works on; it must be set before ShowChart is called, since
            // ShowChart takes this instance.
            get { return (XamDataChart)GetValue(DataChartProperty); }
            set { SetValue(DataChartProperty, value); }
        }

        /// <summary>
        /// Dependency Property accessor for PieDataChart
        /// </summary>
        public XamPieChart PieDataChart
        {
            // The pie chart ShowPieChart shows; set it before calling ShowPieChart.
            get { return (XamPieChart)GetValue(PieDataChartProperty); }
            set { SetValue(PieDataChartProperty, value); }
        }

        /// <summary>
        /// Dependency Property accessor for DataSheet
        /// </summary>
        public GALDALINDataGrid DataSheet
        {
            // A grid supplied by the host; when it has a DataSource, RefreshDataSheetview shows it
            // instead of building one. Changing the chart type sets it back to null.
            get { return (GALDALINDataGrid)GetValue(DataSheetProperty); }
            set { SetValue(DataSheetProperty, value); }
        }

        /// <summary>
        /// Dependency Property accessor for XAxisLabel
        /// </summary>
        public string XAxisLabel
        {
            get { return (string)GetValue(XAxisLabelProperty); }
            set { SetValue(XAxisLabelProperty, value); }
        }

        /// <summary>
        /// Dependency Property accessor for YAxisLabel
        /// </summary>
        public string YAxisLabel
        {
            get { return (string)GetValue(YAxisLabelProperty); }
            set { SetValue(YAxisLabelProperty, value); }
        }
        /// <summary>
        /// Dependency Property accessor for LegendOrientation
        /// </summary>
        public Orientation LegendOrientation
        {
            get { return (Orientation)GetValue(LegendOrientationProperty); }
            set { SetValue(LegendOrientationProperty, value); }
        }

        /// <summary>
        /// Only updates the legend's Orientation; the legend moves to the matching grid the next
        /// time LoadChartAndLegend runs.
        /// </summary>
        private static void ChangeLegendOrientation(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).legend.Orientation = (Orientation)e.NewValue;
            }
        }

        /// <summary>
        /// Dependency Property Defining AllowEdit for DataSheetView
        /// </summary>
        public static readonly DependencyProperty DataSheetAllowEditProperty = DependencyProperty.Register("DataSheetAllowEdit", typeof(bool), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(false, DataSheetChangeAllowEdit));
        /// <summary>
        /// Dependency Property accessor for DataSheetAllowEditProperty
        /// </summary>
        public bool DataSheetAllowEdit
        {
            // Applied to the current sheet by the change callback, and copied into each sheet
            // RefreshDataSheetview builds from chart data.
            get { return (bool)GetValue(DataSheetAllowEditProperty); }
            set { SetValue(DataSheetAllowEditProperty, value); }
        }

        /// <summary>
        /// Dependency Property Defining visibility of the chart type selection
        /// </summary>
        public static readonly DependencyProperty ChartTypeVisibilityProperty = DependencyProperty.Register("ChartTypeVisibility", typeof(Visibility), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(Visibility.Visible, ChangeChartTypeVisiblity));
        /// <summary>
        /// Dependency Property accessor for ChartTypeVisibility
        /// </summary>
        public Visibility ChartTypeVisibility
        {
            get { return (Visibility)GetValue(ChartTypeVisibilityProperty); }
            set { SetValue(ChartTypeVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property Defining visibility of the view type selection
        /// </summary>
        public static readonly DependencyProperty ViewTypeComboVisibilityProperty = DependencyProperty.Register("ViewTypeComboVisibility", typeof(Visibility), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(Visibility.Visible, ChangeViewTypeVisiblity));
        /// <summary>
        /// Dependency Property accessor for ViewTypeComboVisibility
        /// </summary>
        public Visibility ViewTypeComboVisibility
        {
            get { return (Visibility)GetValue(ViewTypeComboVisibilityProperty); }
            set { SetValue(ViewTypeComboVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property Defining visibility of the print button
        /// </summary>
        public static readonly DependencyProperty PrintVisibilityProperty = DependencyProperty.Register("PrintVisibility", typeof(Visibility), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(Visibility.Visible, ChangePrintVisiblity));
        /// <summary>
        /// Dependency Property accessor for PrintVisibility
        /// </summary>
        public Visibility PrintVisibility
        {
            get { return (Visibility)GetValue(PrintVisibilityProperty); }
            set { SetValue(PrintVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property Defining visibility of the export button
        /// </summary>
        public static readonly DependencyProperty ExportVisibilityProperty = DependencyProperty.Register("ExportVisibility", typeof(Visibility), typeof(GaldalinChartControl), new FrameworkPropertyMetadata(Visibility.Visible, ChangeExportVisiblity));
        /// <summary>
        /// Dependency Property accessor for ExportVisibility
        /// </summary>
        public Visibility ExportVisibility
        {
            get { return (Visibility)GetValue(ExportVisibilityProperty); }
            set { SetValue(ExportVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency Property Defining the field layout used for the DataSheetView
        /// </summary>
        public static readonly DependencyProperty DataSheetFieldLayoutProperty = DependencyProperty.Register("DataSheetFieldLayout", typeof(FieldLayout), typeof(GaldalinChartControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Dependency Property accessor for DataSheetFieldLayout
        /// </summary>
        public FieldLayout DataSheetFieldLayout
        {
            // When set, sheets built from a non-pie chart use this layout instead of generating
            // fields; changing the chart type sets it back to null.
            get { return (FieldLayout)GetValue(DataSheetFieldLayoutProperty); }
            set { SetValue(DataSheetFieldLayoutProperty, value); }
        }

        /// <summary>
        /// This and the callbacks below check the sender type, then pass the new value to the
        /// matching instance method.
        /// </summary>
        private static void ChangeChartTypeVisiblity(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).SetChartTypeVisibility((Visibility)e.NewValue);
            }
        }

        /// <summary>
        /// Reaches only the sheet already in dataSheet; sheets built later read DataSheetAllowEdit
        /// themselves.
        /// </summary>
        private static void DataSheetChangeAllowEdit(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).ChangeDataSheetEditability((bool)e.NewValue);
            }
        }

        private static void ChangeViewTypeVisiblity(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).SetViewTypeVisibility((Visibility)e.NewValue);
            }
        }

        private static void ChangePrintVisiblity(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).SetPrintVisibility((Visibility)e.NewValue);
            }
        }
        private static void ChangeExportVisiblity(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is GaldalinChartControl)
            {
                (sender as GaldalinChartControl).SetExportVisibility((Visibility)e.NewValue);
            }
        }
        /// <summary>
        /// Changes charttype visibility
        /// </summary>
        /// <param name="visibility">visibility</param>
        private void SetChartTypeVisibility(Visibility visibility)
        {
            // Hides or shows the whole chart-type panel, not just its combo box.
            stackPanelChartType.Visibility = visibility;
        }

        private void SetViewTypeVisibility(Visibility visibility)
        {
            stackSwitchView.Visibility = visibility;
        }

        private void SetPrintVisibility(Visibility visibility)
        {
            // Writes to the button directly, so other code may change the button without changing
            // PrintVisibility.
            btnPrint.Visibility = visibility;
        }
        private void SetExportVisibility(Visibility visibility)
        {
            btnExport.Visibility = visibility;
        }
        /// <summary>
        /// Builds a tooltip panel whose one TextBlock binds to the given path with no explicit
        /// source, so it reads the inherited DataContext; path "Value" with displayTxt "Sales"
        /// shows "Sales: 42" for a value of 42.
        /// </summary>
        public StackPanel ShowToolTip(string path, string displayTxt)
        {
            StackPanel stackTooltip = new StackPanel();
            TextBlock txtblkLine2 = new TextBlock();
            txtblkLine2.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath(path), StringFormat = displayTxt + ": {0}" });
            stackTooltip.Children.Add(txtblkLine2);
            return stackTooltip;
        }

        /// <summary>
        /// Does nothing until a sheet exists in dataSheet.
        /// </summary>
        public void ChangeDataSheetEditability(bool isEditable)
        {
            if (dataSheet != null && dataSheet.FieldSettings != null)
            {
                dataSheet.FieldSettings.AllowEdit = isEditable;
            }
        }
        public void ShowChart<T>(T series) where T : Series
        {
            // This new chart is replaced at once by DataChart, so the chart that is shown and
            // filled is the one the host assigned.
            xamDataChart = new XamDataChart();
            xamDataChart = DataChart;
            if (legend != null)
            {
                xamDataChart.Legend = legend;
            }
            // The count is taken before the add, so it is the index of the series added here; a
            // chart holding 2 series gets index 2. RefreshDataSheetview reads that series'
            // ItemsSource.
            latestSeriesIndex = xamDataChart.Series.Count;
            xamDataChart.Series.Add((Series)series);
            LoadChartAndLegend(xamDataChart);
        }

        /// <summary>
        /// Each series in the list is added in order to the DataChart instance, and the first entry
        /// feeds the generated data sheet.
        /// </summary>
        public void ShowChart<T>(List<T> series) where T : Series
        {
            xamDataChart = new XamDataChart();
            xamDataChart = DataChart;
            if (legend != null)
            {
                xamDataChart.Legend = legend;
            }
            // Index of the first series this call adds, which is the one whose items feed the data
            // sheet.
            latestSeriesIndex = xamDataChart.Series.Count;
            for (int i = 0; i < series.Count; i++)
            {
                xamDataChart.Series.Add((Series)series[i]);
            }
            LoadChartAndLegend(xamDataChart);
        }

        /// <summary>
        /// Uses the host's PieDataChart, like ShowChart, and does not change latestSeriesIndex.
        /// </summary>
        public void ShowPieChart()
        {
            xamPieChart = new XamPieChart();
            xamPieChart = PieDataChart;
            if (pielegend != null)
            {
                xamPieChart.Legend = pielegend;
            }
            LoadChartAndLegend(xamPieChart);
        }

        /// <summary>
        /// Delegate methods invoked on Load of UserControl 
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">parameters of routedevent</param>
        private void GaldalinChartControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Filled only when empty, so a source set by the host, or one left from an earlier
            // Loaded, stays; Dispose empties it, so loading again fills it anew.
            if (cboSwitchView.ItemsSource == null)
            {
                cboSwitchView.ItemsSource = GetDefaultViewTypes();  
                cboSwitchView.DisplayMemberPath = "ViewType";
                // Index 0 is the chart view in cboSwitchView_SelectionChanged, so the control
                // starts on the chart.
                cboSwitchView.SelectedIndex = 0;
                cboSwitchView.Focus();
            }
            if (cboChartType.ItemsSource == null)
            {
                // isCustomChartTypes is read only here, so changing it after the combo box is
                // filled has no effect.
                if (!isCustomChartTypes)
                {
                    cboChartType.ItemsSource = DefaultChartTypeList;
                    cboChartType.DisplayMemberPath = "ChartType";
                    cboChartType.SelectedIndex = chartTypeIndex;
                }
                else
                {
                    cboChartType.ItemsSource = GetCustomChartTypes();
                    cboChartType.DisplayMemberPath = "ChartType";
                    cboChartType.SelectedIndex = chartTypeIndex;
                }
            }
            // Each load sets these values, replacing whatever the host set before the control
            // loaded.
            PrintVisibility = Visibility.Visible;
            ExportVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Delegate methods invoked on Change of Viewtype combobox selection 
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">parameters of routedevent</param>
        private void cboSwitchView_SelectionChanged(object sender, RoutedEventArgs e)
        {
            GaldalinChartTypeEntity selectedViewtype;
            selectedViewtype = (sender as ComboBox).SelectedItem as GaldalinChartTypeEntity;
            // Index 0 is the chart view; every other index counts as the data sheet view.
            if (cboSwitchView.SelectedIndex == 0)
            {
                // The swap runs only when the chart view is hidden, so choosing the chart view
                // again skips it but still refreshes.
                if (ChartViewPlaceHolder.Visibility == Visibility.Collapsed)
                {
                    ChartViewPlaceHolder.Visibility = Visibility.Visible;
                    DataSheetViewPlaceHolder.Visibility = Visibility.Collapsed;
                    cboChartType.IsEnabled = true;
                    if (LegendOrientation == Orientation.Horizontal)
                    {
                        // In chart view a horizontal legend's grid is shown again; the sheet
                        // branch hides it.
                        PART_LEGEND_GRID_Horizontal.Visibility = Visibility.Visible;
                    }
                }
                // The button is set directly, so ExportVisibility keeps its old value while export
                // is hidden in chart view.
                btnExport.Visibility = Visibility.Collapsed;
                // Re-checks only which combo boxes are enabled; the chart itself is not redrawn.
                RefreshDataChartview(selectedViewtype);
            }
            else
            {
                if (DataSheetViewPlaceHolder.Visibility == Visibility.Collapsed)
                {
                    // The placeholder must be Visible before RefreshDataSheetview runs, or that
                    // method does nothing.
                    DataSheetViewPlaceHolder.Visibility = Visibility.Visible;
                    ChartViewPlaceHolder.Visibility = Visibility.Collapsed;
                    // Chart types cannot be changed while the data sheet is shown.
                    cboChartType.IsEnabled = false;
                    if (LegendOrientation == Orientation.Horizontal)
                    {
                        PART_LEGEND_GRID_Horizontal.Visibility = Visibility.Collapsed;
                    }
                }
                btnExport.Visibility = Visibility.Visible;
                RefreshDataSheetview();
            }
            // Subscribers are notified only when the item is a GaldalinChartTypeEntity. The default
            // view list holds GaldalinViewTypeEntity items, so for those items the cast gives null and
            // no event is raised.
            if (selectedViewtype != null)
            {
                if (OnViewTypeSelectionchanged != null)
                {
                    OnViewTypeSelectionchanged(selectedViewtype.ChartType);
                }
            }
        }

        /// <summary>
        /// Delegate methods invoked on Change of Charttype Combobox selection 
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">parameters of routedevent</param>
        private void cboChartType_SelectionChanged(object sender, RoutedEventArgs e)
        {
             // Cleared before the event, so the new chart type gets generated fields unless the
             // handler sets a layout again.
             DataSheetFieldLayout = null;
            EnableDisableComboBox();
            // The old chart and legend are removed so nothing stale shows while the host draws the
            // new type.
            PART_CHART_GRID.Children.Clear();
            PART_LEGEND_GRID.Children.Clear();
            if (DataSheet != null)
            {
                // A host grid is dropped too, so the handler must set DataSheet again for its grid
                // to be used.
                DataSheet = null;
            }
            GaldalinChartTypeEntity selectedCharttype;
            selectedCharttype = (sender as ComboBox).SelectedItem as GaldalinChartTypeEntity;
            if (selectedCharttype != null)
            {
                if (OnChartTypeSelectionchanged != null)
                {
                    // Sends the text with spaces, e.g. "Pie Series", not the enum name.
                    OnChartTypeSelectionchanged(selectedCharttype.ChartType);
                }
            }
            // Runs after the handler, which may have called ShowChart or ShowPieChart, so the
            // sheet uses the new data; it does nothing in chart view.
            RefreshDataSheetview();
        } 
        /// <summary>
        /// returns the ChartTypeEnumeration values as a list of items for Charttype combobox
        /// </summary>
        /// <returns></returns>
        private List<GaldalinChartTypeEntity> GetDefaultChartTypes()
        {
            // Enum.GetValues returns the values in ascending order, so chartTypeIndex selects by
            // that order.
            return ((ChartTypeEnumeration[])(System.Enum.GetValues(typeof(ChartTypeEnumeration)))).Select(c => new GaldalinChartTypeEntity()
            {
                ChartType = c.ToString().Replace("_", " ")
            }).ToList();
        }
        /// <summary>
        /// returns the ViewTypeEnumeration values as a list of items for Viewtype combobox
        /// </summary>
        /// <returns></returns>
        private List<GaldalinViewTypeEntity> GetDefaultViewTypes()
        {
            // The first item, from the lowest enum value, becomes index 0, which the selection
            // handler treats as the chart view.
            return ((ViewTypeEnumeration[])(System.Enum.GetValues(typeof(ViewTypeEnumeration)))).Select(c => new GaldalinViewTypeEntity()
            {
                ViewType = c.ToString().Replace("_", " ")
            }).ToList();
        }
        /// <summary>
        /// loads the chart and legend to the ugrid in Chartview area
        /// </summary>
        /// <param name="xamDataChartAssigned">pass the chart object</param>
        private void LoadChartAndLegend(XamDataChart xamDataChartAssigned)
        {
            // Clearing first keeps only one chart in the grid, since ShowChart may run many times.
            PART_CHART_GRID.Children.Clear();
            PART_CHART_GRID.Children.Add(xamDataChartAssigned);
            // The legend's own Orientation decides which legend grid shows it and which is hidden.
            if (legend.Orientation == Orientation.Vertical)
            {
                PART_LEGEND_GRID.Visibility = Visibility.Visible;
                PART_LEGEND_GRID_Horizontal.Visibility = Visibility.Collapsed;
                PART_LEGEND_GRID.Children.Clear();
                // The legend is taken out of the other grid first because a WPF element can have
                // only one parent, and adding it while still in the other grid would throw.
                PART_LEGEND_GRID_Horizontal.Children.Remove(legend);
                PART_LEGEND_GRID.Children.Add(legend);
            }
            else
            {
                PART_LEGEND_GRID_Horizontal.Visibility = Visibility.Visible;
                PART_LEGEND_GRID.Visibility = Visibility.Collapsed;
                PART_LEGEND_GRID_Horizontal.Children.Clear();
                PART_LEGEND_GRID.Children.Remove(legend);
                // Stretching lets the horizontal legend fill the width of its row.
                legend.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                PART_LEGEND_GRID_Horizontal.Children.Add(legend);
            }
        }

        /// <summary>
        /// Pie charts always use the vertical legend grid, whatever LegendOrientation is.
        /// </summary>
        private void LoadChartAndLegend(XamPieChart xamDataChartAssigned)
        {
            PART_CHART_GRID.Children.Clear();
            PART_CHART_GRID.Children.Add(xamDataChartAssigned);
            PART_LEGEND_GRID.Visibility = Visibility.Visible;
            PART_LEGEND_GRID_Horizontal.Visibility = Visibility.Collapsed;
            // Clearing also removes the data chart's legend if it was there, so the pie legend can
            // be added.
            PART_LEGEND_GRID.Children.Clear();
            PART_LEGEND_GRID.Children.Add(pielegend);
        }
        /// <summary>
        /// loads the it grid to the ugrid in DataSheetview area
        /// </summary>
        /// <param name="dataSheetAssigned">pass the xamdatagrid object</param>
        private void LoadDataGrid(GALDALINDataGrid dataSheetAssigned)
        {
            // A null grid leaves the current sheet in place.
            if (dataSheetAssigned != null)
            {
                PART_DATASHEETVIEW_GRID.Children.Clear();
                PART_DATASHEETVIEW_GRID.Children.Add(dataSheetAssigned);
                // The sheet shares its placeholder's context menu so the menu still works when the
                // grid covers it.
                dataSheetAssigned.ContextMenu = PART_DATASHEETVIEW_GRID.ContextMenu;
            }
        }
        /// <summary>
        /// Refreshes the DataChart View
        /// </summary>
        private void RefreshDataChartview(GaldalinChartTypeEntity item)
        {
            EnableDisableComboBox();
        }
        /// <summary>
        /// Refreshes the DataSheet View
        /// </summary>
        public void RefreshDataSheetview()
        {
            // Nothing happens in chart view; the sheet is built only once it can be seen.
            if (DataSheetViewPlaceHolder.Visibility == Visibility.Visible)
            {
                // A host grid with data wins and is shown as it is; DataSheetAllowEdit is not
                // copied to it here.
                if (DataSheet != null && DataSheet.DataSource != null)
                {
                    dataSheet = DataSheet;
                }
                else if (cboChartType.SelectedItem != null)
                {
                    // The chart-type name is compared after underscores become spaces, so this
                    // matches an enum or custom entry spelled with an underscore between the two
                    // words. Any other chart type falls to the branch below and reads the first
                    // series added by the latest ShowChart call.
                    if (((GaldalinChartTypeEntity)cboChartType.SelectedItem).ChartType == "Pie Series")
                    {
                        // xamPieChart is only assigned in ShowPieChart; before that the grid is empty.
                        ItemsSource = xamPieChart != null ? xamPieChart.ItemsSource : null;
                        // Pie data always uses generated fields; DataSheetFieldLayout is not
                        // applied.
                        dataSheet = new GALDALINDataGrid();
                        dataSheet.FieldLayoutSettings.AutoGenerateFields = true;
                        dataSheet.DataSource = ItemsSource;
                    }
                    else
                    {
                        // Before ShowChart has added a series the grid is empty.
                        ItemsSource = (xamDataChart != null && xamDataChart.Series.Count > latestSeriesIndex)
                            ? xamDataChart.Series[latestSeriesIndex].ItemsSource
                            : null;
                        // A new grid is built on each refresh, replacing the one in dataSheet.
                        dataSheet = new GALDALINDataGrid();
                        if (DataSheetFieldLayout != null)
                        {
                            // Generated fields are turned off and the host layout is made the only
                            // layout.
                            dataSheet.FieldLayoutSettings.AutoGenerateFields = false;
                            dataSheet.FieldLayouts.Clear();
                            dataSheet.FieldLayouts.Add(DataSheetFieldLayout);
                        }
                        else
                        {
                            dataSheet.FieldLayoutSettings.AutoGenerateFields = true;
                        }
                        dataSheet.DataSource = ItemsSource;
                    }
                    // If no chart type is selected and no host grid has data, dataSheet keeps its
                    // earlier grid and that grid is shown again.
                    dataSheet.FieldSettings.AllowEdit = DataSheetAllowEdit;
                }
                LoadDataGrid(dataSheet);
            }
        }
        /// <summary>
        /// Checks who many available in List and based on that enable combobox
        /// </summary>
        private void EnableDisableComboBox()
        {
            // The view combo box is enabled only with items, and the chart-type combo box needs
            // items in both combo boxes.
            if (cboSwitchView.Items.Count > 0)
            {
                cboSwitchView.IsEnabled = true;
                cboChartType.IsEnabled = true;
                if (cboChartType.Items.Count > 0)
                {
                    cboChartType.IsEnabled = true;
                }
                else
                {
                    // With no items the selection is cleared as well as the box disabled.
                    cboChartType.SelectedIndex = -1;
                    cboChartType.IsEnabled = false;
                }
            }
            else
            {
                cboSwitchView.IsEnabled = false;
                cboChartType.SelectedIndex = -1;
                cboChartType.IsEnabled = false;
            }
        }

        private void PrintCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Chart view prints the chart placeholder's visual once the user confirms the print
            // dialog; "Name" is the print job's description.
            if (cboSwitchView.SelectedIndex == 0)
            {
                PrintDialog dlg = new PrintDialog();
                if (dlg.ShowDialog() == true)
                    dlg.PrintVisual(ChartViewPlaceHolder, "Name");
            }
            else if (dataSheet != null)
            {
                // Otherwise the grid's own print command runs on the current sheet.
                DataGridCommands.Print.Execute(null, dataSheet);   
            }
        }
        private void ExportCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Exports through the grid's Excel command, but only when the sheet has a data source.
            if (dataSheet !=null && dataSheet.DataSource != null)
            {
                DataGridCommands.ExportToExcel.Execute(null, dataSheet);
            }
        }

        public void Dispose()
        {
            // Finalization is skipped because the work is already done here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unhooks Loaded, drops event subscribers and references, and empties both combo boxes so
        /// a later load fills them again. The `disposing` flag is not checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Loaded -= GaldalinChartControl_Loaded;
            if (OnViewTypeSelectionchanged != null)
            {
                OnViewTypeSelectionchanged = null;
            }
            if (OnChartTypeSelectionchanged != null)
            {
                OnChartTypeSelectionchanged = null;
            }
            if (xamDataChart != null)
            {
                xamDataChart = null;
            }
            if (xamPieChart != null)
            {
                xamPieChart = null;
            }
            if (dataSheet != null)
            {
                // dataSheet may be the host's DataSheet grid, assigned in RefreshDataSheetview,
                // and that grid is disposed here too.
                dataSheet.Dispose();
                dataSheet = null;
            }
            if (legend != null)
            {
                legend = null;
            }
            if (pielegend != null)
            {
                pielegend = null;
            }
            if (ItemsSource != null)
            {
                ItemsSource = null;
            }
            if (cboChartType.ItemsSource != null)
            {
                cboChartType.ItemsSource = null;
            }
            if (cboSwitchView.ItemsSource != null)
            {
                cboSwitchView.ItemsSource = null;
            }
            if (customChartTypeList != null)
            {
                customChartTypeList = null;
            }
            if (_defaultChartTypeList != null)
            {
                _defaultChartTypeList = null;
            }
        }

        private List<GaldalinChartTypeEntity> customChartTypeList;
        /// <summary>
        /// Last data source given to a sheet built in RefreshDataSheetview.
        /// </summary>
        private IEnumerable ItemsSource;
        /// <summary>
        /// After ShowChart this refers to the same object as DataChart.
        /// </summary>
        private Infragistics.Controls.Charts.XamDataChart xamDataChart;
        /// <summary>
        /// Index in xamDataChart.Series of the first series from the latest ShowChart call; the
        /// sheet reads its ItemsSource.
        /// </summary>
        private int latestSeriesIndex;
        private Infragistics.Controls.Charts.XamPieChart xamPieChart;
        /// <summary>
        /// The grid now shown in the sheet view, either the host's DataSheet or one built from
        /// chart data; Print and Export use it.
        /// </summary>
        private GALDALINDataGrid dataSheet;
        /// <summary>
        /// Holds the Ctrl+P gesture given to PrintCommand.
        /// </summary>
        private InputGestureCollection inputGestures;
        /// <summary>
        /// Cache behind DefaultChartTypeList, null until first read.
        /// </summary>
        private List<GaldalinChartTypeEntity> _defaultChartTypeList;

    }
}

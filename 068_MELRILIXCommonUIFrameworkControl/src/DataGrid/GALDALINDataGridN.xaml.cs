/*
 * Wraps a paged Infragistics data grid (dtgWPaging) with a bottom bar of Cancel, Show More and
 * Show All buttons, a progress bar and a status label, and drives paging through an
 * IGridPagingSupport set as GridNavigation. The button handlers mark a load as started and ask the
 * navigation object for the next page or for all rows. The host then reports progress through
 * UpdateProgress and ends the load by setting IsLoadinProgress or IsLoadCancelled, which compare
 * TotalRecordCount with the rows now in the grid to decide which buttons stay enabled.
 * OverrideNavigation, TotalRecordCount, GridNavigation, ShowHTVPanel and InitializeSettings all
 * write the bottom bar's Visibility, so whichever runs last decides it. Sorting, grouping and
 * filtering only change the label, because they act on the rows already loaded.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Melrilix.CommonUIFramework.Controls.Interface;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid
{
    /// <summary>
    /// Interaction logic for GALDALINDataGridN.xaml
    /// </summary>
    public partial class GALDALINDataGridN
    {
        /// <summary>
        /// Raised from OnLabelPresenterSizeChanged, and only for width-only size changes of column
        /// labels.
        /// </summary>
        public event SizeChangedEventHandler SizeChangedEventHandler;
        private IGridPagingSupport __gridNavigation;
        /// <summary>
        /// Starts true, so both load buttons ignore clicks until a host sets IsLoadinProgress to
        /// false.
        /// </summary>
        private bool __IsLoadinProgress = true;
        private bool __IsLoadCancelled = false;
        /// <summary>
        /// Rows asked for per Show More click; zero until DefaultPageSize is set.
        /// </summary>
        private int __defaultPageLimit = 0;

        private int _totalRecordCount = 0;

        string __sortedField = "";
        bool __overrideNavigation = false;

        public static readonly DependencyProperty GridControlProperty = DependencyProperty.Register(
           "GridControl", typeof(GALDALINDataGrid), typeof(GALDALINDataGridN));

        public static readonly DependencyProperty IsLoadinProgressProperty = DependencyProperty.Register(
           "IsLoadinProgress", typeof(bool), typeof(GALDALINDataGridN));

        /// <summary>
        /// The change callback forwards the new value to the CLR DefaultPageSize property, which
        /// also relabels the Show More button.
        /// </summary>
        public static readonly DependencyProperty DefaultPageSizeProperty = DependencyProperty.Register(
           "DefaultPageSize", typeof(int), typeof(GALDALINDataGridN), new PropertyMetadata(0, OnDefaultPageSizePropertyChanged));

        /// <summary>
        /// The change callback forwards to the CLR TotalRecordCount property, which shows or hides
        /// the bottom bar.
        /// </summary>
        public static readonly DependencyProperty TotalRecordCountProperty = DependencyProperty.Register(
           "TotalRecordCount", typeof(int), typeof(GALDALINDataGridN), new PropertyMetadata(0, OnTotalRecordCountPropertyChanged));

        public static readonly DependencyProperty SortedFieldProperty = DependencyProperty.Register(
        "SortedField", typeof(string), typeof(GALDALINDataGridN));

        public static readonly DependencyProperty OverrideNavigationProperty = DependencyProperty.Register(
        "OverrideNavigation", typeof(bool), typeof(GALDALINDataGridN));

        public static readonly DependencyProperty FieldLayoutSettingsProperty = DependencyProperty.Register(
        "FieldLayoutSettings", typeof(FieldLayoutSettings), typeof(GALDALINDataGridN));

        public static readonly DependencyProperty FieldSettingsProperty = DependencyProperty.Register(
       "FieldSettings", typeof(FieldSettings), typeof(GALDALINDataGridN));

        public static readonly DependencyProperty GroupByAreaLocationProperty = DependencyProperty.Register(
      "GroupByAreaLocation", typeof(GroupByAreaLocation), typeof(GALDALINDataGridN));

      public static readonly DependencyProperty GridNavigationProperty = DependencyProperty.Register(
         "GridNavigation", typeof(IGridPagingSupport), typeof(GALDALINDataGridN));

        public GALDALINDataGridN()
        {
            this.InitializeComponent();
            this.dtgWPaging.ColumnSizeChanged += OnLabelPresenterSizeChanged;
            // The page limit is still 0 here, so the button reads "Show 0 _More" until
            // DefaultPageSize is assigned.
            imgbtnShow200.CommandName = "Show " + __defaultPageLimit + " _More";          
            this.dtgWPaging.Sorted += new EventHandler<SortedEventArgs>(dtgWPaging_Sorted);
            this.KeyDown += new KeyEventHandler(GALDALINDataGridN_KeyDown);
            this.dtgWPaging.Grouping += new EventHandler<Infragistics.Windows.DataPresenter.Events.GroupingEventArgs>(dtgWPaging_Grouping);
            this.dtgWPaging.Sorting += new EventHandler<Infragistics.Windows.DataPresenter.Events.SortingEventArgs>(dtgWPaging_Sorting);
            this.dtgWPaging.RecordFilterChanged += new EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterChangedEventArgs>(dtgWPaging_RecordFilterChanged);
            this.Loaded += GALDALINDataGridN_Loaded;
        }

        private static void OnDefaultPageSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDataGridN)d).DefaultPageSize = (int)e.NewValue;
        }

        private static void OnTotalRecordCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDataGridN)d).TotalRecordCount = (int)e.NewValue;
        }

        private void GALDALINDataGridN_Loaded(object sender, RoutedEventArgs e)
        {
            // Assumes the sender is this control and that FieldLayoutSettings is not null.
            var grid = sender as GALDALINDataGridN;

            Style AlternativeRowStyle = grid.FieldLayoutSettings.DataRecordCellAreaStyle;


            // Each value in the shared alternate-row table is expected to be a Setter; every one
            // is merged into the record cell area style.
            System.Collections.IDictionaryEnumerator enumerator = GridAlternateRowColorUserOption.XamGridColorUserOptionHashTable.GetEnumerator();
            while (enumerator.MoveNext())
            {

                if (AlternativeRowStyle == null)
                {
                    // With no style on the layout, a fresh one for DataRecordCellArea is built to
                    // hold the setters.
                    AlternativeRowStyle = new Style(typeof(DataRecordCellArea));
                }

                if (AlternativeRowStyle.IsSealed)
                {
                    // A sealed style can't take new setters, so a derived style based on it is
                    // used instead and keeps its existing setters.
                    AlternativeRowStyle = new Style(typeof(DataRecordCellArea), AlternativeRowStyle);
                }

                if (AlternativeRowStyle.Setters != null && AlternativeRowStyle.Setters.Count > 0)
                {
                    bool addedFlag = false;
                    for (int i = 0; i < AlternativeRowStyle.Setters.Count; i++)
                    {
                        // Setters are compared with Equals, so a setter is added once even if the
                        // Loaded event fires again on the same style.
                        if ((AlternativeRowStyle.Setters[i] as Setter).Equals(enumerator.Value as Setter))
                        {
                            addedFlag = true;
                        }
                    }

                    if (!addedFlag)
                    {
                        AlternativeRowStyle.Setters.Add(enumerator.Value as Setter);
                    }
                }
                else
                {
                    AlternativeRowStyle.Setters.Add(enumerator.Value as Setter);
                }
            }

            // Cleared before the merged style is assigned back; with an empty table and no
            // original style, the layout ends with a null style.
            grid.FieldLayoutSettings.DataRecordCellAreaStyle = null;

            grid.FieldLayoutSettings.HighlightAlternateRecords = true;
            grid.FieldLayoutSettings.DataRecordCellAreaStyle = AlternativeRowStyle;
        }

        private void dtgWPaging_RecordFilterChanged(object sender, Infragistics.Windows.DataPresenter.Events.RecordFilterChangedEventArgs e)
        {
            // Any filter condition warns that filtering only covers loaded rows; clearing all
            // conditions restores "Loaded".
            lblLoading.Content = e.RecordFilter.Conditions.Count > 0 ? "Filtering occur only on the records loaded in the view" : "Loaded";
            lblLoading.FontStyle = e.RecordFilter.Conditions.Count > 0 ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        }

        private void dtgWPaging_Sorting(object sender, Infragistics.Windows.DataPresenter.Events.SortingEventArgs e)
        {
            // Only an ascending sort shows the warning; a descending sort sets the label back to
            // "Loaded".
            lblLoading.Content = e.SortDescription.Direction == System.ComponentModel.ListSortDirection.Ascending ? "Sorting occur only on the records loaded in the view" : "Loaded";
            lblLoading.FontStyle = e.SortDescription.Direction == System.ComponentModel.ListSortDirection.Ascending ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        }

        private void dtgWPaging_Grouping(object sender, Infragistics.Windows.DataPresenter.Events.GroupingEventArgs e)
        {
            lblLoading.Content = e.Groups.ToList().Count > 0 ? "Grouping occur only on the records loaded in the view" : "Loaded";
            lblLoading.FontStyle = e.Groups.ToList().Count > 0 ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
        }

       

        private void OnLabelPresenterSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Forwards only when a handler is attached, the width alone changed and the source is
            // a LabelPresenter.
            if (this.SizeChangedEventHandler != null && !e.HeightChanged && e.WidthChanged && e.Source is Infragistics.Windows.DataPresenter.LabelPresenter)
            {
                this.SizeChangedEventHandler(sender, e);
            }
        }

        void GALDALINDataGridN_KeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key, so Alt+C is
            // checked there and runs the Cancel logic.
            if (e.SystemKey == Key.C && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                this.imgbtnCancel_Click(null, null);
            }
            // Ctrl+Q acts like Show All, which does nothing while a load is running.
            if (e.Key == Key.Q && Keyboard.Modifiers == ModifierKeys.Control)
            {
                this.imgbtnShowAll_Click(null, null);
            }

        }

        private void dtgWPaging_Sorted(object sender, SortedEventArgs e)
        {
            // Keeps the field name of the last sort so hosts can read it through SortedField.
            __sortedField = e.SortDescription.FieldName;
        }

        public FieldLayoutSettings FieldLayoutSettings
        {
            set
            {
                this.dtgWPaging.FieldLayoutSettings = value;
            }
            get { return this.dtgWPaging.FieldLayoutSettings; }
        }

        public FieldSettings FieldSettings
        {
            set
            {
                this.dtgWPaging.FieldSettings = value;
            }
            get { return this.dtgWPaging.FieldSettings; }
        }

        public GroupByAreaLocation GroupByAreaLocation
        {
            set
            {
                this.dtgWPaging.GroupByAreaLocation = value;
            }
            get { return this.dtgWPaging.GroupByAreaLocation; }
        }

        public bool OverrideNavigation
        {
            set
            {
                // When set, the bottom bar is hidden and later GridNavigation assignments keep it
                // collapsed.
                __overrideNavigation = value;
                if (__overrideNavigation)
                {
                    this.grdBottomBar.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdBottomBar.Visibility = Visibility.Visible;
                }
            }
            get { return __overrideNavigation; }
        }

        public GALDALINDataGrid GridControl
        {
            set
            {
                // Swaps the inner grid; the handlers wired in the constructor stay on the grid
                // instance that was there at that time.
                this.dtgWPaging = value;
            }
            get
            {
                return this.dtgWPaging;
            }
        }

        public int TotalRecordCount
        {
            set
            {
                _totalRecordCount = value;
                // The bar shows only when the total reaches the page limit: with a limit of 200, a
                // total of 150 hides it and 200 shows it.
                if (_totalRecordCount < this.__defaultPageLimit)
                {
                    this.grdBottomBar.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.grdBottomBar.Visibility = Visibility.Visible;
                }
            }
            get
            {
                return _totalRecordCount;
            }
        }

        public string SortedField
        {
            get
            {
                return __sortedField;
            }
        }

        public bool IsLoadCancelled
        {
            set
            {
                __IsLoadCancelled = value;
                // Setting false only re-enables Cancel; setting true shows "Load Cancelled" and
                // hides the progress bar.
                if (!__IsLoadCancelled)
                {
                    this.imgbtnCancel.IsEnabled = true;
                }
                else
                {
                    this.imgbtnCancel.IsEnabled = false;
                    this.pbrloaddata.Visibility = Visibility.Collapsed;
                    this.lblLoading.Content = "Load Cancelled";
                    this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
                    // Show More is disabled when the rows not yet loaded fit in one page: total
                    // 1000, loaded 900, page 200 leaves 100, which is within 200.
                    if ((this.TotalRecordCount - this.dtgWPaging.Records.Count) <= this.DefaultPageSize)
                    {
                        this.imgbtnShow200.IsEnabled = false;
                    }
                }
            }

            get
            {
                return __IsLoadCancelled;
            }
        }
        public bool IsLoadinProgress
        {
            set
            {
                __IsLoadinProgress = value;
                // Starting a load enables only Cancel, so no second request can begin from the
                // buttons.
                if (__IsLoadinProgress)
                {
                    this.imgbtnCancel.IsEnabled = true;
                    this.imgbtnShowAll.IsEnabled = false;
                    this.imgbtnShow200.IsEnabled = false;
                    this.lblLoading.Content = "Loading View...";
                }
                else
                {
                    this.imgbtnCancel.IsEnabled = false;
                    this.imgbtnShowAll.IsEnabled = true;
                    this.imgbtnShow200.IsEnabled = true;
                    this.pbrloaddata.Visibility = Visibility.Collapsed;
                    // When every row is in the grid, nothing is left to fetch, so Show All is
                    // disabled as well.
                    if (this.TotalRecordCount == this.dtgWPaging.Records.Count)
                    {
                        this.lblLoading.Content = "Load Completed";
                        this.imgbtnShowAll.IsEnabled = false;
                    }
                    else
                    {
                        this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
                        this.lblLoading.Content = "Loaded";
                        this.imgbtnShowAll.IsEnabled = true;
                    }
                    // Same remaining-rows check as in IsLoadCancelled; a remainder equal to the
                    // page size also disables Show More.
                    if ((this.TotalRecordCount - this.dtgWPaging.Records.Count) <= this.DefaultPageSize)
                    {
                        this.imgbtnShow200.IsEnabled = false;
                    }
                }
            }
            get
            {
                return __IsLoadinProgress;
            }
        }

        public int DefaultPageSize
        {
            set
            {
                __defaultPageLimit = value;
                imgbtnShow200.CommandName = "Show " + __defaultPageLimit + " _More";
            }
            get
            {
                return __defaultPageLimit;
            }
        }
        public IGridPagingSupport GridNavigation
        {
            set
            {
                __gridNavigation = value;
                // The bar shows only for a non-null navigation object while OverrideNavigation is
                // false; assigning null always collapses it.
                if (value != null && !__overrideNavigation)
                {
                    this.grdBottomBar.Visibility = Visibility.Visible;
                }
                else
                    this.grdBottomBar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Also run by Alt+C with null arguments, so it must not use sender or e.
        /// </summary>
        private void imgbtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.imgbtnShow200.IsEnabled = true;
            this.imgbtnShowAll.IsEnabled = true;
            this.imgbtnCancel.IsEnabled = false;
            this.pbrloaddata.UpdateProgress(0);
            this.pbrloaddata.Visibility = Visibility.Collapsed;
            this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
            this.lblLoading.Content = "Load Cancelled";
            // Writes the field directly, skipping the IsLoadinProgress setter, so the button
            // states set above are not overridden.
            __IsLoadinProgress = false;
            if (this.__gridNavigation != null)
            {
                // Only raises the cancel flag; stopping the running fetch is left to the
                // navigation object.
                this.__gridNavigation.IsGetCancelled = true;
            }
        }

        private void imgbtnShow200_Click(object sender, RoutedEventArgs e)
        {
            // Ignores clicks while a load is running; the flag is cleared by the IsLoadinProgress
            // setter, IsLoadCancelled does not clear it.
            if (__IsLoadinProgress)
            {
                return;
            }
            // Goes through the setter so the buttons are locked before the next page is requested.
            this.IsLoadinProgress = true;
            this.pbrloaddata.Visibility = Visibility.Visible;
            this.pbrloaddata.UpdateProgress(0);
            this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
            this.lblLoading.Content = "Loading view...";
            if (this.__gridNavigation != null)
            {
                // Requests one more page of __defaultPageLimit rows from the host's paging source.
                this.__gridNavigation.GetNext(__defaultPageLimit);
            }
            if (dtgWPaging != null)
            {
                this.dtgWPaging.Focus();
            }
        }

        private void imgbtnShowAll_Click(object sender, RoutedEventArgs e)
        {
            if (__IsLoadinProgress)
            {
                return;
            }
            this.IsLoadinProgress = true;
            this.pbrloaddata.Visibility = Visibility.Visible;
            this.pbrloaddata.UpdateProgress(0);
            // Show More is disabled again here, in addition to what the IsLoadinProgress setter
            // already did.
            this.imgbtnShow200.IsEnabled = false;
            this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
            this.lblLoading.Content = "Loading view...";
            if (this.__gridNavigation != null)
            {
                this.__gridNavigation.GetAll();
            }
        }

        public void InitializeSettings()
        {
            this.imgbtnShow200.IsEnabled = true;
            this.imgbtnShowAll.IsEnabled = true;
            this.imgbtnCancel.IsEnabled = false;
            // Resets the field directly, so the Show More label keeps its last page size.
            __defaultPageLimit = 0;
            // With the limit now 0, a total of 0 is not below it, so this step shows the bar; the
            // next line collapses it again.
            this.TotalRecordCount = 0;
            this.GridNavigation = null;
        }

        public void UpdateProgress(int progressvalue)
        {
            // An exact, case-sensitive text compare, so "Loading View..." set by IsLoadinProgress
            // is replaced by this text on the first update.
            if (lblLoading.Content.ToString() != "Loading view...")
            {
                this.lblLoading.Content = "Loading view...";
            }
            this.lblLoading.FontStyle = System.Windows.FontStyles.Normal;
            if (pbrloaddata.Visibility == Visibility.Collapsed)
            {
                this.pbrloaddata.Visibility = Visibility.Visible;
            }
            // Makes the progress bar visible first, since earlier steps may have collapsed it.
            this.pbrloaddata.UpdateProgress(progressvalue);
        }

        public Visibility ShowHTVPanel
        {
            set
            {
                // Sets the bar's visibility directly, without checking OverrideNavigation or
                // GridNavigation.
                grdBottomBar.Visibility = value;
            }

            get
            {
                return grdBottomBar.Visibility;
            }
        }
    }
}

/*
 * Extends the Infragistics XamDataGrid with right-click context menus and class-wide command
 * handlers for sorting, grouping, hiding and choosing columns, find, select all, print and export,
 * plus an in-place error column. Mouse handlers store the last pressed header or cell field in
 * static fields. The menu builders, the opening handler that enables items by fixed position, and
 * the static command handlers all read that state, so it is shared by every grid instance in the
 * process. Sorting goes through CustomSorting, which rewrites a layout's SortedFields, and
 * OnSorted copies combo box selections into cell values and updates the sort menu. When a non-null
 * DataSource arrives or the grid loads, the field layout is serialized on a thread-pool thread so
 * the default columns can be restored later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using MELRILIX.CommonUIFramework.Controls.PDFHelper;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Markup;
using Melrilix.Galdalin.ResourceLibrary;
using Utilities = Infragistics.Windows.Utilities;
namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Represents a control that displays data in a flexible, customizable grid.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "TODO: Review suppression.")]
    public class GALDALINDataGrid : XamDataGrid, IDisposable
    {
        #region local variables

        /// <summary>
        /// The one menu that the builders append to and that is assigned to ContextMenu.
        /// SetDefaultContextMenus replaces it with a new instance before each rebuild, so items
        /// from an earlier click do not pile up.
        /// </summary>
        private ContextMenu gridContextMenu;
        /// <summary>
        /// Static, so one value is shared by every grid in the process. It holds the field under
        /// the last pressed header or cell, set in OnPreviewMouseDown and SetDefaultContextMenus.
        /// The static sort, group, ungroup and hide command handlers all act on it.
        /// </summary>
        static private Field selectedField;
        /// <summary>
        /// Static. It keeps the previously pressed field between a mouse down and the OnSorted that
        /// follows, so ApplyDefaultSortOrder can spot a second click on the same header. It is
        /// cleared after each handled sort and on every load.
        /// </summary>
        private static Field sortedField;
        /// <summary>
        /// Static. It holds the group-by area under the last right click, or null, and
        /// OnContextMenuOpening adjusts the group-by menu only while it is set.
        /// </summary>
        private static GroupByArea groupbyArea;
        /// <summary>
        /// Static. It holds the field of the group-by area label that was right clicked. The group
        /// and ungroup handlers use it when selectedField is null.
        /// </summary>
        private static Field groupareaField;
        private static IList<Record> allDataRecordColl = new List<Record>();
        /// <summary>
        /// Static list passed to every find dialog, so all grids hand the same instance to their
        /// dialogs. Dispose on any grid empties it for all of them.
        /// </summary>
        private static List<string> _findDialogList = new List<string>();
        private int _selectedIndex;
        /// <summary>
        /// Pack path of a resource dictionary in this assembly. The constructor takes the cell
        /// tooltip and record selector styles from it, and ShowInplaceError takes the validation
        /// style from it.
        /// </summary>
        private const string RESOURCE_PATH = "/MELRILIX.CommonUIFramework.Controls;component/Themes/DataGridMouseHoverStyle.xaml";
        private List<System.Windows.Controls.Control> _header;
        private List<DataRecord> checkedRecords;
        private string gridHeader;
        private List<FaultRecords> _faultRecordsCollection;
        /// <summary>
        /// The constructor sets a 200 ms interval. Elapsed fires on a thread-pool thread, and
        /// UILoadTimer_Elapsed stops the timer at once, so each Start gives exactly one run.
        /// </summary>
        private System.Timers.Timer _uiLoadTimer = new System.Timers.Timer();
        private List<Field> excludeColumnsSelection = new List<Field>();
        private List<string> defaultColumns = new List<string>();
        private List<string> staticColumns = new List<string>();
        private Dictionary<string, int> allColumnIndex = new Dictionary<string, int>();
        /// <summary>
        /// XML written by StoreDefaultFields on a thread-pool thread. It stays empty until that
        /// background work finishes, and while it is empty the Loaded handler captures the layout
        /// again.
        /// </summary>
        private string _defaultFieldlayoutcollection = string.Empty;        
        /// <summary>
        /// The dictionary the constructor builds. It is kept after being detached from Resources,
        /// and Dispose removes it from the merged dictionaries if it is still set.
        /// </summary>
        ResourceDictionary resourceDictionary = null;
        /// <summary>
        /// Overwritten on each DefaultGALDALINDataGridFieldLayouts call with the layouts read back
        /// from the stored XML.
        /// </summary>
        List<GALDALINDataGridFieldLayouts> _filedlayoutcollection = new List<GALDALINDataGridFieldLayouts>();
        /// <summary>
        /// Keyed by the position of each field layout. Each value lists that layout's field names
        /// in field order, as filled by SetSystemDefaultFieldLayout.
        /// </summary>
        public Dictionary<int, List<string>> SystemDefaultFieldLayout = new Dictionary<int, List<string>>();
        /// <summary>
        /// Static name that is searched for inside each cell template to find a ComboBox whose
        /// selected value is copied into the cell before sorting. Every new grid clears it, so it
        /// must be set after the last grid is constructed.
        /// </summary>
        private static string comboColumnName;
        /// <summary>
        /// Backs RightClickAction. OnMouseButtonUp reads it to decide whether a right button
        /// release over a cell selects the record, activates the cell, or does nothing (None).
        /// </summary>
        private RightClickAction rightClickAction;
        #endregion

        #region SelectedIndex Property

        /// <summary>
        /// Identifies the <see cref="SelectedIndex"/> dependency property.
        /// </summary>
        
        public static readonly DependencyProperty IsSelectAllAllowedProperty = DependencyProperty.Register("IsSelectAllAllowed", typeof(bool), typeof(GALDALINDataGrid));

        /// <summary>
        /// Default -1 means no selection. OnSelectedIndexChanged runs coercion again, and
        /// CoerceSelectedIndex replaces any assigned value with one taken from the current
        /// selection.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(GALDALINDataGrid), new FrameworkPropertyMetadata(-1, OnSelectedIndexChanged, CoerceSelectedIndex));

        public static readonly DependencyProperty AllowCellToolTipProperty = DependencyProperty.Register("AllowCellToolTip", typeof(bool), typeof(GALDALINDataGrid));

        public static readonly DependencyProperty HasErrorProperty = DependencyProperty.Register("HasError", typeof(bool), typeof(GALDALINDataGrid));

        public static readonly DependencyProperty PrintPreviewTitleProperty = DependencyProperty.Register("PrintPreviewTitle", typeof(string), typeof(GALDALINDataGrid));

        /// <summary>
        /// Calls CoerceValue after every change, so the stored value always passes through
        /// CoerceSelectedIndex and reflects the selection at that moment.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GALDALINDataGrid)d).CoerceValue(GALDALINDataGrid.SelectedIndexProperty);
        }

        /// <summary>
        /// Ignores the proposed value and returns the Index of the first selected record, or -1
        /// when SelectedItems, its Records or the selection is empty. For example, assigning 5
        /// while the first selected record has Index 2 leaves SelectedIndex at 2.
        /// </summary>
        private static object CoerceSelectedIndex(DependencyObject d, object value)
        {
            var xamList = (GALDALINDataGrid)d;
            object index = -1;
            if (xamList.SelectedItems != null && xamList.SelectedItems.Records != null && xamList.SelectedItems.Records.Count > 0)
            {
                index = xamList.SelectedItems.Records[0].Index;
            }

            return index;
        }

        /// <summary>
        /// Gets or sets the zero-based index of the selected item that
        /// appears in the view.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(GALDALINDataGrid.SelectedIndexProperty);
            }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }

        /// <summary>
        /// Read by OnSelectAll, which selects nothing while it is false. The constructor sets it to
        /// true.
        /// </summary>
        public bool IsSelectAllAllowed
        {
            get
            {
                return (bool)GetValue(GALDALINDataGrid.IsSelectAllAllowedProperty);
            }
            set
            {
                SetValue(IsSelectAllAllowedProperty, value);
            }
        }

        /// <summary>
        /// The constructor sets it to true just before testing it, so the tooltip and record
        /// selector styles are always looked up at construction. Within this class it is read
        /// nowhere else.
        /// </summary>
        public bool AllowCellToolTip
        {
            get
            {
                return (bool)GetValue(GALDALINDataGrid.AllowCellToolTipProperty);
            }
            set
            {
                SetValue(AllowCellToolTipProperty, value);
            }
        }

        /// <summary>
        /// ShowInplaceError sets it to true and ClearInplaceError sets it to false.
        /// ClearInplaceError removes the fault column only while it is true.
        /// </summary>
        public bool HasError
        {
            get
            {
                return (bool)GetValue(GALDALINDataGrid.HasErrorProperty);
            }
            set
            {
                SetValue(HasErrorProperty, value);
            }
        }

        /// <summary>
        /// Passed as the title when the PrintPreview command runs.
        /// </summary>
        public string PrintPreviewTitle
        {
            get { return (string)GetValue(PrintPreviewTitleProperty); }
            set { SetValue(PrintPreviewTitleProperty, value); }
        }
        /// <summary>
        /// The list from the last ShowInplaceError call that was given a non-null list. The Loaded
        /// handler uses it to decide whether to remove the fault column and show it again later.
        /// </summary>
        public List<FaultRecords> FaultRecordsCollection { get { return _faultRecordsCollection; } }

        #endregion //SelectedIndex Property

        #region Events

        /// <summary>
        /// Raised through TriggerColumnSizeChangeEvent, and only when a header label changes its
        /// width alone.
        /// </summary>
        public event SizeChangedEventHandler ColumnSizeChanged;
        /// <summary>
        /// True only while OnSelectAll is selecting records, so selection listeners can tell a bulk
        /// selection apart from single clicks.
        /// </summary>
        public bool OnSelectAllExecution;

        /// <summary>
        /// Bubbles from the grid when the column selector window asks for help;
        /// columnSelector_OnHelpEvent raises it with the grid as source.
        /// </summary>
        public static readonly RoutedEvent SelectColumnHelpEvent = EventManager.RegisterRoutedEvent(
           "OnSelectColumnHelpEvent", RoutingStrategy.Bubble,
           typeof(RoutedEventHandler), typeof(GALDALINDataGrid));

        public event RoutedEventHandler OnSelectColumnHelpEvent
        {
            add { AddHandler(SelectColumnHelpEvent, value); }
            remove { RemoveHandler(SelectColumnHelpEvent, value); }
        }


        #endregion //Events

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINDataGrid"/> class.
        /// </summary>
        /// 
        public GALDALINDataGrid()
        {
            // Registers the static OnMouseButtonUp for the grid type with handledEventsToo set to
            // true. It therefore still runs when an inner element has already marked the mouse up
            // as handled.
            EventManager.RegisterClassHandler(typeof(GALDALINDataGrid), Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseButtonUp), true);
            this.Theme = "Aero";
            this.AllowCellToolTip = true;
            this.IsSelectAllAllowed = true;
            if (this.FieldLayoutSettings != null)
            {
                this.FieldLayoutSettings.HighlightAlternateRecords = true;
                this.FieldLayoutSettings.AllowDelete = false;
                // This field selection type is what OnMouseButtonUp compares with Extended before
                // it clears the record selection on a right click.
                this.FieldLayoutSettings.SelectionTypeField = Infragistics.Windows.Controls.SelectionType.Extended;
                this.FieldSettings.CellHeight = 24;
                this.FieldSettings.LabelMinWidth = 44;
                this.FieldSettings.CellMinWidth = 29;
            }
            // An empty menu is attached at once, so Shift+F10 and ContextMenuOpening find a menu
            // object. SetDefaultContextMenus later fills or replaces it.
            gridContextMenu = new ContextMenu();            
            this.ContextMenu = gridContextMenu;            
            // The host's HeaderLabelAreaStyle resource is used only when it is found and is a
            // Style. Otherwise the library's own header style stays.
            if (this.FieldLayoutSettings != null && this.TryFindResource("HeaderLabelAreaStyle") is System.Windows.Style)
                this.FieldLayoutSettings.HeaderLabelAreaStyle = (System.Windows.Style)this.TryFindResource("HeaderLabelAreaStyle");

            if (AllowCellToolTip)
            {
                // The dictionary is Resources only long enough for FindResource to resolve the two
                // styles, and Resources is set back to null afterwards. Each style is applied only
                // where no style is set yet, so styles a host assigned earlier are kept.
                resourceDictionary = new ResourceDictionary();
                resourceDictionary.Source = new Uri(RESOURCE_PATH, UriKind.RelativeOrAbsolute);
                this.Resources = resourceDictionary;
                if (this.FindResource("CellToolTipStyle") is Style && this.FieldSettings != null && this.FieldSettings.CellValuePresenterStyle == null)
                    this.FieldSettings.CellValuePresenterStyle = (Style)this.FindResource("CellToolTipStyle");

                if (this.FindResource("ovveredeRecSelector") is Style && this.FieldLayoutSettings != null && this.FieldLayoutSettings.RecordSelectorStyle == null)
                    this.FieldLayoutSettings.RecordSelectorStyle = (Style)this.FindResource("ovveredeRecSelector");

                this.Resources = null;
           }
            
             // Group-by is off by default: the area is collapsed and AllowGroupBy is false.
             // Because the location is AboveDataArea, OnContextMenuOpening also disables the group
             // items of the column heading menu.
             this.GroupByAreaLocation = GroupByAreaLocation.AboveDataArea;
             this.GroupByArea.Visibility = Visibility.Collapsed;
             this.IsGroupByAreaExpanded = false;
             if (this.FieldSettings != null)
                this.FieldSettings.AllowGroupBy = false;
            this.Loaded += new RoutedEventHandler(GALDALINDataGrid_Loaded);
            this.AllowDrop = true;
            // A limit of one row and moving within the logical row keep dragged headers inside the
            // single header row.
            if (this.FieldLayoutSettings != null)
                this.FieldLayoutSettings.FieldMovingMaxRows = 1;            
            if (this.FieldLayoutSettings != null)
                this.FieldLayoutSettings.AllowFieldMoving = Infragistics.Windows.DataPresenter.AllowFieldMoving.WithinLogicalRow;
            // Resets the static value shared by all grids, so creating a grid also clears the
            // combo column name for grids created before it.
            if (!string.IsNullOrEmpty(comboColumnName))
                    comboColumnName = string.Empty;
            // Wires the one-shot timer that ShowInplaceError uses to show the fault column again
            // shortly after load.
            _uiLoadTimer.Elapsed += new ElapsedEventHandler(UILoadTimer_Elapsed);
            _uiLoadTimer.Interval = 200;
        }

        static void Column_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Class handler for every LabelPresenter in the application; it forwards only those
            // that belong to a GALDALINDataGrid.
            if (sender is LabelPresenter && (sender as LabelPresenter).DataPresenter is GALDALINDataGrid)
                ((sender as LabelPresenter).DataPresenter as GALDALINDataGrid).TriggerColumnSizeChangeEvent(sender, e);
        }

        /// <summary>
        /// Forwards only width changes raised by a LabelPresenter. A change in height, alone or
        /// together with width, is dropped. For example, a header dragged from 80 to 120 pixels
        /// wide at the same height is forwarded.
        /// </summary>
        public void TriggerColumnSizeChangeEvent(object sender, SizeChangedEventArgs e)
        {
            if (this.ColumnSizeChanged != null && e.HeightChanged == false && e.WidthChanged == true && e.Source is LabelPresenter)
                this.ColumnSizeChanged(sender, e);
        }

        #endregion

        /// <summary>
        /// Rebuilds SystemDefaultFieldLayout from scratch and stamps each layout's Tag with its
        /// position. For two layouts with three and five fields, keys 0 and 1 receive three and
        /// five names. A layout whose Fields is null still gets a key, holding an empty list.
        /// </summary>
        public void SetSystemDefaultFieldLayout()
        {
            if (SystemDefaultFieldLayout == null)
                SystemDefaultFieldLayout = new Dictionary<int, List<string>>();
            else
                SystemDefaultFieldLayout.Clear();
            if (this.FieldLayouts != null)
            {
                for (int iFieldLayout = 0; iFieldLayout < this.FieldLayouts.Count; iFieldLayout++)
                {
                    this.FieldLayouts[iFieldLayout].Tag = iFieldLayout;
                    List<string> fieldnames = new List<string>();
                    if (this.FieldLayouts[iFieldLayout].Fields != null)
                    {
                        for (int i = 0; i < this.FieldLayouts[iFieldLayout].Fields.Count; i++)
                        {
                            fieldnames.Add(this.FieldLayouts[iFieldLayout].Fields[i].Name);
                        }
                    }
                    SystemDefaultFieldLayout.Add(iFieldLayout, fieldnames);
                }
            }
        }

        #region Static Constructor

        /// <summary>
        /// Static ctor
        /// </summary>
        static GALDALINDataGrid()
        {
             // Command bindings and the header size handler are registered once per type, before
             // any instance exists, so they apply to every grid.
             InitializeCommands();
             RegisterEventsToStaticHandlers();

        }

      
        private static void RegisterEventsToStaticHandlers()
        {
            EventManager.RegisterClassHandler(typeof(LabelPresenter), LabelPresenter.SizeChangedEvent, new SizeChangedEventHandler(Column_SizeChanged));
        }

        #endregion


        /// <summary>
        /// Opens the context menu on Shift+F10 when the grid has records.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            try
            {
                // Keyboard.Modifiers must be exactly Shift, so Ctrl+Shift+F10 does not match. A
                // grid without records opens no menu.
                if ((Keyboard.Modifiers == ModifierKeys.Shift && e.Key == System.Windows.Input.Key.F10) && this.Records != null && this.Records.Count > 0 && this.ContextMenu != null)
                {
                    this.ContextMenu.IsOpen = true;
                }
            }
            catch
            {
                throw;
            }

        }


        /// <summary>
        /// Resets the most recent input device to the keyboard after a right click.
        /// </summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            FieldInfo _mostRecentInputDevice = typeof(InputManager).GetMember("_mostRecentInputDevice", MemberTypes.Field, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)[0] as FieldInfo;
            _mostRecentInputDevice.SetValue(InputManager.Current, InputManager.Current.PrimaryKeyboardDevice);
        }

        /// <summary>
        /// Suppresses the default right button down handling.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The original source of the click decides the menu. Inside the group-by area a new
        /// group-by menu is built. On a column header the column heading menu is built. Anywhere
        /// else the grid's menu is removed. The sender must be the grid, because the last branch
        /// uses it without a null check.
        /// </summary>
        public void SetDefaultContextMenus(object sender, InputEventArgs e)
        {
            if (gridContextMenu == null)
                gridContextMenu = new ContextMenu();

            GALDALINDataGrid dataGrid = sender as GALDALINDataGrid;
            DependencyObject ogSource = e.OriginalSource as DependencyObject;
            if (ogSource == null) return;
            // Assigned even when no area is found, so a click elsewhere clears the group-by
            // context that OnContextMenuOpening checks.
            groupbyArea = Utilities.GetAncestorFromType(ogSource, typeof(GroupByArea), true) as GroupByArea;
            if (groupbyArea != null)
            {
                isLastClickLabel = false;
                groupareaField = null;
                GroupByAreaFieldLabel label = Utilities.GetAncestorFromType(ogSource, typeof(GroupByAreaFieldLabel), true) as GroupByAreaFieldLabel;
                if (label != null)
                {
                    groupareaField = label.Field;
                    selectedField = null;
                }
                gridContextMenu = new ContextMenu();
                CreateDefaultGroupByContextMenu();                
                this.ContextMenu = gridContextMenu;
            }
            else
            {
                LabelPresenter label = Utilities.GetAncestorFromType(ogSource, typeof(LabelPresenter), true) as LabelPresenter;
                if (label != null)
                {
                    // Only the first of a run of header clicks builds the menu. Later clicks keep
                    // its items, while OnPreviewMouseDown has already moved selectedField to the
                    // newly clicked header.
                    if (!isLastClickLabel)
                    {
                        gridContextMenu = new ContextMenu();
                        selectedField = label.Field;
                        groupareaField = null;
                        groupbyArea = null;
                        CreateDefaultColumnHeadingContextMenu();
                    }
                    this.ContextMenu = gridContextMenu;
                    isLastClickLabel = true;
                }
                else
                {
                    // Outside headers and the group-by area the grid's menu is removed and the
                    // static group-by context is reset.
                    dataGrid.ContextMenu = null;
                    gridContextMenu = new ContextMenu();
                    if (gridContextMenu.Items.Count > 0)
                    {
                        dataGrid.ContextMenu = gridContextMenu;
                    }
                    isLastClickLabel = false;
                    groupareaField = null;
                    groupbyArea = null;
                }
            }
            
        }

        /// <summary>
        /// Same flow as SetDefaultContextMenus, except that a first header click installs a new
        /// menu without building the column heading items.
        /// </summary>
        public void SetDefaultContextMenusWithoutColumnHeaderMenu(object sender, InputEventArgs e)
        {
            if (gridContextMenu == null)
                gridContextMenu = new ContextMenu();

            GALDALINDataGrid dataGrid = sender as GALDALINDataGrid;
            DependencyObject ogSource = e.OriginalSource as DependencyObject;
            if (ogSource == null) return;
            groupbyArea = Utilities.GetAncestorFromType(ogSource, typeof(GroupByArea), true) as GroupByArea;
            if (groupbyArea != null)
            {
                isLastClickLabel = false;
                groupareaField = null;
                GroupByAreaFieldLabel label = Utilities.GetAncestorFromType(ogSource, typeof(GroupByAreaFieldLabel), true) as GroupByAreaFieldLabel;
                if (label != null)
                {
                    groupareaField = label.Field;
                    selectedField = null;
                }
                gridContextMenu = new ContextMenu();
                CreateDefaultGroupByContextMenu();                
                this.ContextMenu = gridContextMenu;
            }
            else
            {
                LabelPresenter label = Utilities.GetAncestorFromType(ogSource, typeof(LabelPresenter), true) as LabelPresenter;
                if (label != null)
                {
                    if (!isLastClickLabel)
                    {
                        gridContextMenu = new ContextMenu();
                        selectedField = label.Field;
                        groupareaField = null;
                        groupbyArea = null;
                    }
                    this.ContextMenu = gridContextMenu;
                    isLastClickLabel = true;
                }
                else
                {
                    dataGrid.ContextMenu = null;
                    gridContextMenu = new ContextMenu();
                    if (gridContextMenu.Items.Count > 0)
                    {
                        dataGrid.ContextMenu = gridContextMenu;
                    }
                    isLastClickLabel = false;
                    groupareaField = null;
                    groupbyArea = null;
                }
            }
        }

        /// <summary>
        /// Walks grouped rows depth first through their viewable children. For each data record
        /// with a valid Index it copies combo selections into the cells.
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void GetDataRecord(IList<Record> allDataRecordColl, IList<Record> records)
        {           
            foreach (Record record in records)
            {
                if (record is GroupByRecord)
                {
                    GetDataRecord(allDataRecordColl, record.ViewableChildRecords);
                }
                else
                {
                    if (record is DataRecord && record.Index != -1)
                    {
                        SetCellValueOfComboField((DataRecord)record);
                    }
                }
            }            
        }
        /// <summary>
        /// For each cell whose presenter template holds an element named after ComboColumnName that
        /// is exactly a ComboBox, it copies SelectedValue into the cell so sorting compares the
        /// chosen values. Types derived from ComboBox are not matched here. Cells without a
        /// presenter are skipped.
        /// </summary>
        private void SetCellValueOfComboField(DataRecord rec)
        {
            string inputcombocolumnname = ComboColumnName;
            foreach (Cell cell in rec.Cells)
            {
                CellValuePresenter presenter = CellValuePresenter.FromCell(cell);

                if (presenter != null && presenter.Template.FindName(inputcombocolumnname, presenter) != null && presenter.Template.FindName(inputcombocolumnname, presenter).GetType() == typeof(System.Windows.Controls.ComboBox))
                {
                    System.Windows.Controls.ComboBox cmb = (System.Windows.Controls.ComboBox)presenter.Template.FindName(inputcombocolumnname, presenter);
                    cell.Value = cmb.SelectedValue;
                }

            }
        }

        /// <summary>
        /// Applies combo values, the custom sorting and the sort menu state after sorting.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnSorted(SortedEventArgs args)
        {
            // The base runs first, so the grid's own sort has finished before values are copied
            // and sorting is reapplied.
            base.OnSorted(args);
            // With a combo column set, the combo values are refreshed and CustomSorting runs again
            // in the same direction, so the order rests on the copied values. Grouped views are
            // walked recursively; flat views go record by record.
            if (!string.IsNullOrEmpty(comboColumnName))
            {
                if (this.RecordManager.Current is GroupByRecordCollection)
                {
                    IList<Record> allDataRecordColl = new List<Record>();
                    GetDataRecord(allDataRecordColl, this.ViewableRecords);
                }
                else
                {
                    foreach (Record record in this.RecordManager.Current)
                    {
                        SetCellValueOfComboField((DataRecord)record);
                    }                    
                }
                CustomSorting(args.Source, ((args.SortDescription.Direction == ListSortDirection.Ascending) ? "ASC" : "DESC"));
            }
            // Without a pressed header or cell, ApplyDefaultSortOrder and the menu update are
            // skipped, and sortedField keeps its value.
            if (selectedField == null)
                return;
            // The missed default sorted direction should be sequenced 
            ApplyDefaultSortOrder(args);
            if (args.SortDescription.Direction == ListSortDirection.Ascending)
                EnableDisableSortOptionsInContextMenu(this, "ASC");
            else if (args.SortDescription.Direction == System.ComponentModel.ListSortDirection.Descending)
                EnableDisableSortOptionsInContextMenu(this, "DESC");
        }

        /// <summary>
        /// A null sortedField means no earlier header or sort preceded this click; then a
        /// descending first entry is flipped to ascending, so a new sort starts ascending. When
        /// sortedField equals selectedField, the same header was pressed twice and the direction
        /// reported by args is written to its entry. Example: press A, then A again, with args
        /// Descending, and A's entry is set to descending.
        /// </summary>
        private void ApplyDefaultSortOrder(SortedEventArgs args)
        {
            if (this.FieldLayouts != null && this.FieldLayouts.Count > 0)
            {
                if (sortedField == null && selectedField != null)
                {
                    if (this.FieldLayouts.Count > 0 && this.FieldLayouts[0].SortedFields.Count > 0 && this.FieldLayouts[0].SortedFields[0].Direction == ListSortDirection.Descending)
                        SetFieldSortDescription(ListSortDirection.Ascending);
                }
                else
                {
                    if (sortedField == selectedField)
                        SetFieldSortDescription(args.SortDescription.Direction);

                }
            }
            // The static object should be cleared on sorting
            sortedField = null;
        }

        /// <summary>
        /// Replaces the selected field's entry only when it is present and the first entry's
        /// direction differs from the requested one. The new entry is appended, so the field moves
        /// to the end. Example: [A desc] with Ascending requested for A becomes [A asc].
        /// </summary>
        private void SetFieldSortDescription(ListSortDirection sortDirection)
        {
            if (this.FieldLayouts[0].SortedFields != null && this.FieldLayouts[0].SortedFields.Count > 0 && this.FieldLayouts[0].SortedFields.Contains(selectedField) && this.FieldLayouts[0].SortedFields[0].Direction != sortDirection)
            {
                FieldSortDescription fieldSorting = new FieldSortDescription();
                fieldSorting.Direction = sortDirection;
                fieldSorting.Field = selectedField;
                fieldSorting.FieldName = selectedField.Name.ToString();
                // The old entry is found by field and removed before the new description is added,
                // so the field never appears twice.
                int index = this.FieldLayouts[0].SortedFields.IndexOf(selectedField);
                this.FieldLayouts[0].SortedFields.RemoveAt(index);
                this.FieldLayouts[0].SortedFields.Add(fieldSorting);
            }
        }

        /// <summary>
        /// Double clicks in the 17 pixel strip along the right and bottom edges, the usual scroll
        /// bar thickness, are marked handled and never reach the base. A fast click on a scroll bar
        /// therefore does not act as a record double click.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            Point pos = e.GetPosition(this);
            if (pos.X >= this.ActualWidth - 17 || pos.Y >= this.ActualHeight - 17)
            {
                e.Handled = true;
                return;
            }
            base.OnMouseDoubleClick(e);
        }
        // This method stores the old value of the field and set the current field
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            DependencyObject ogSource = e.OriginalSource as DependencyObject;
            // The Dependency object should be checked for the Label Presenter
            LabelPresenter label = Utilities.GetAncestorFromType(ogSource, typeof(LabelPresenter), true) as LabelPresenter;
            // Before selectedField is overwritten, its old value is kept in sortedField; when it
            // is null, the field of the first sort entry is kept instead. OnSorted compares the
            // two to detect a repeated click. Example: press header A twice, and both end up as A.
            if (label != null)
            {
                if (selectedField != null)
                    sortedField = selectedField;
                else
                    if (this.FieldLayouts != null && this.FieldLayouts.Count > 0 && this.FieldLayouts[0].SortedFields != null && this.FieldLayouts[0].SortedFields.Count > 0)
                        sortedField = this.FieldLayouts[0].SortedFields[0].Field;
                // The selected field should be set on the mouse down event
                selectedField = label.Field;
            }
            else
            {
                // Checks if the cell value presenter exists or not
                CellValuePresenter valuePresenter = Utilities.GetAncestorFromType(ogSource, typeof(CellValuePresenter), true) as CellValuePresenter;
                // A press on a cell targets that cell's column for sort and hide. A press anywhere
                // else clears the target.
                if (valuePresenter != null)
                    selectedField = valuePresenter.Field;
                else
                    selectedField = null;
            }            
        }
        // To customize the context menu
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);
            // Items are addressed by position. These positions match the order used by
            // CreateDefaultGroupByContextMenu (0 Group, 1 Ungroup, 2 Ungroup All) and by
            // CreateDefaultColumnHeadingContextMenu (0 Sort with children 0 Ascending and 1
            // Descending, 2 Group, 3 Ungroup, 4 Ungroup All, separators at 1, 5 and 7). Reordering
            // the builders changes what gets enabled here.
            if (this.ContextMenu == null)
                return;
            //Checks the context menu if it called for group by
            if (this.ContextMenu.Name.Equals("GroupByHeader") && groupbyArea != null)
            {
                // Ungroup All is enabled only while the area shows at least one grouped label.
                if (groupbyArea.GroupedFieldLabels.Count > 0)
                    ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = true;
                else
                    ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = false;
                // A grouped label enables Ungroup and disables Group, an ungrouped label does the
                // reverse, and a click on empty area disables both.
                if (groupareaField != null)
                {
                    if (groupareaField.IsGroupBy)
                    {
                        ((MenuItem)this.ContextMenu.Items[0]).IsEnabled = false;
                        ((MenuItem)this.ContextMenu.Items[1]).IsEnabled = true;
                    }
                    else
                    {
                        ((MenuItem)this.ContextMenu.Items[0]).IsEnabled = true;
                        ((MenuItem)this.ContextMenu.Items[1]).IsEnabled = false;
                    }
                }
                else
                {
                    ((MenuItem)this.ContextMenu.Items[0]).IsEnabled = false;
                    ((MenuItem)this.ContextMenu.Items[1]).IsEnabled = false;
                }
            }
            // Runs for every menu name, so the record-count rules also reach the default menu.
            // Through header text they can override the group-by choices made above.
            DisableContextMenus();
            //Checks the column heading context menu
            if (this.ContextMenu.Name.Equals("ColumnHeading"))
            {
                // With the constructor defaults (area above the data, grouping not allowed) this
                // always disables the three group items and returns before the sort items are
                // adjusted.
                if (this.GroupByAreaLocation == GroupByAreaLocation.AboveDataArea || this.FieldSettings.AllowGroupBy == false)
                {
                    ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = false;
                    ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                    ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                    return;
                }
                if (this.FieldLayouts != null && this.FieldLayouts.Count > 0)
                {
                    // Checks the field is grouped by or not
                    if (this.FieldLayouts[0].Fields != null && this.FieldLayouts[0].Fields.Count > 0 && this.FieldLayouts[0].Fields.Contains(selectedField))
                    {
                        // A column whose own settings forbid grouping gets all three group items
                        // disabled; the checks below may still change items 2 to 4.
                        if (selectedField.Settings.AllowGroupBy == false)
                        {
                            ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = false;
                            ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                            ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                        }
                    }
                    // No sort entries means nothing is grouped, so Ungroup and Ungroup All are
                    // turned off.
                    if (this.FieldLayouts[0].SortedFields != null && this.FieldLayouts[0].SortedFields.Count == 0)
                    {
                        ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                        ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                    }
                    // A field that is not sorted is offered both directions.
                    if (this.FieldLayouts[0].SortedFields != null && (this.FieldLayouts[0].SortedFields.Contains(selectedField) == false))
                    {
                        ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[0]).IsEnabled = true;
                        ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[1]).IsEnabled = true;
                    }
                    else if (this.FieldLayouts[0].SortedFields.Contains(selectedField))
                    {
                        // Checks for the selected field exists for group by
                        if (this.FieldLayouts[0].SortedFields[selectedField].IsGroupBy)
                        {
                            ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = false;
                            ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = true;
                            ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = true;
                        }
                        else
                        {
                            ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = true;
                            ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                            // Checks for the all the fields grouped by or not
                            for (int i = 0; i < this.FieldLayouts[0].SortedFields.Count; i++)
                            {
                                // Stops at the first group-by entry, which also skips the
                                // direction update below; each plain entry before it disables
                                // Ungroup All. Example: [Name asc, Region grouped] disables item 4
                                // at i = 0 and returns at i = 1.
                                if (this.FieldLayouts[0].SortedFields[i].IsGroupBy)
                                    return;
                                ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                            }
                        }
                        // Offers only the direction the field is not already sorted in.
                        if (this.FieldLayouts[0].SortedFields[selectedField].Direction == ListSortDirection.Ascending)
                        {
                            ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[0]).IsEnabled = false;
                            ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[1]).IsEnabled = true;
                        }
                        else
                        {
                            ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[0]).IsEnabled = true;
                            ((MenuItem)((MenuItem)this.ContextMenu.Items[0]).Items[1]).IsEnabled = false;
                        }
                    }
                    else
                    {
                        ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = true;
                        ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                        for (int i = 0; i < this.FieldLayouts[0].SortedFields.Count; i++)
                        {
                            if (this.FieldLayouts[0].SortedFields[i].IsGroupBy)
                                return;
                            ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                        }
                    }
                }
            }
        }
        // This method decide the context menu options based on the existance of records
        private void DisableContextMenus()
        {
            // Headers are compared as literal text, including the underscore access-key marker, so
            // these rules act only when the resource headers are exactly these strings. With no
            // records, every listed item is disabled. With one record, Sort is disabled; for
            // grouped records, only when the chain of single groups ends in one data record. With
            // any other count, Sort is enabled again.
            for (int i = 0; i < this.ContextMenu.Items.Count; i++)
            {
                if (this.ContextMenu.Items[i] is MenuItem)
                {
                    MenuItem item = (MenuItem)this.ContextMenu.Items[i];
                    string header = item.Header.ToString();
                    if (this.Records == null || this.Records.Count <= 0) // Disable these options if there are no records
                    {
                        if (header.Equals("_Sort") ||
                            header.Equals("_Group by this Field") ||
                            header.Equals("Un_group this Field") ||
                            header.Equals("Ungr_oup All") ||
                            header.Equals("Find") ||
                            header.Equals("_Print") ||
                            header.Equals("Expor_t") ||
                            header.Equals("E_xport"))
                            item.IsEnabled = false;
                    }
                    else if (this.Records != null && this.Records.Count == 1 && header.Equals("_Sort"))  // Disable sort if the records count is 1
                    {
                        // A single top-level group may still hold several rows, so the nesting is
                        // checked before Sort is disabled.
                        if (this.Records is GroupByRecordCollection)
                            DisableSortMenuIfGroupContainsOnlyOneRecord(this.Records, item);
                        else
                            item.IsEnabled = false;
                    }
                    else if (this.Records == null || this.Records.Count != 1)  // Enable sort for all other cases
                    {
                        if (header.Equals("_Sort"))
                            item.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// A recursive method to disable sort menu if there is only one available record in the grouping record
        /// </summary>
        /// <param name="recordCollectionBase"></param>
        /// <param name="menuItem"></param>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void DisableSortMenuIfGroupContainsOnlyOneRecord(RecordCollectionBase recordCollectionBase, MenuItem menuItem)
        {
            // Follows a chain of groups that each hold one child. For example, one group holding
            // one group holding one data record disables Sort, while a group with two children
            // ends the walk and leaves the item as it was.
            if ((recordCollectionBase.Count == 1) && recordCollectionBase[0] is DataRecord)
            {
                menuItem.IsEnabled = false;
            }
            else if ((recordCollectionBase.Count == 1) && recordCollectionBase[0] is GroupByRecord)
            {
                DisableSortMenuIfGroupContainsOnlyOneRecord(((GroupByRecord)recordCollectionBase[0]).ChildRecords, menuItem);
            }
        }

        /// <summary>
        /// Applies the header text, the default fields and the alternate row style when the grid is loaded.
        /// </summary>
        private void GALDALINDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The fault column is removed first. When faults are stored, the timer started at the
            // end adds it back 200 ms later through ShowInplaceError.
            RemoveFaultRecordField();
            GALDALINDataGrid xamdataGrid = sender as GALDALINDataGrid;
            if (xamdataGrid != null)
            {
                // The header text block is found by name among the grid's descendants and gets
                // GridHeader; a template without it is skipped.
                GALDALINTextBlock header = Utilities.GetDescendantFromName(xamdataGrid, "headerTextBlock") as GALDALINTextBlock;
                if (header != null)
                    header.Text = xamdataGrid.GridHeader;
                // Defaults are captured here only when OnPropertyChanged has not already stored
                // them.
                if (string.IsNullOrEmpty(_defaultFieldlayoutcollection))
                    StoreDefaultFields();
            }
            // Reset so a value left from an earlier click or another grid is not taken as a
            // repeated header click on the first sort.
            sortedField = null;
            // Sets the WPF Language to the current thread culture, which bindings and editors use
            // when they format numbers and dates.
            xamdataGrid.Language = XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            // The delegate is created once and kept, so Dispose can remove the same instance that
            // was added.
            if (re_handler == null)
                re_handler = new System.Windows.SizeChangedEventHandler(Column_SizeChanged);
            this.AddHandler(Control.SizeChangedEvent, re_handler);
            // Adds each setter from the shared alternate-row colour table to the cell area style,
            // creating a style for DataRecordCellArea when none exists. Setters that already match
            // by Equals are not added again.
            Style style = xamdataGrid.FieldLayoutSettings.DataRecordCellAreaStyle;
            IDictionaryEnumerator enumerator = GridAlternateRowColorUserOption.XamGridColorUserOptionHashTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (style == null)
                    style = new Style(typeof(DataRecordCellArea));
                if (style.Setters != null && style.Setters.Count > 0)
                {
                    bool contains = false;
                    for (int i = 0; i < style.Setters.Count; i++)
                    {
                        if ((style.Setters[i] as Setter).Equals(enumerator.Value as Setter))
                            contains = true;
                    }
                    if (!contains)
                        style.Setters.Add(enumerator.Value as Setter);
                }
                else style.Setters.Add(enumerator.Value as Setter);
            }
            // Clearing first forces a property change, because assigning the same Style instance
            // again would raise none and the added setters would not be applied.
            xamdataGrid.FieldLayoutSettings.DataRecordCellAreaStyle = null;
            xamdataGrid.FieldLayoutSettings.HighlightAlternateRecords = true;
            xamdataGrid.FieldLayoutSettings.DataRecordCellAreaStyle = style;
            // Starts the one-shot timer only when faults were shown before, so a grid without
            // errors never touches its columns after load.
            if (_faultRecordsCollection != null && _faultRecordsCollection.Count > 0)
            {
                _uiLoadTimer.Start();
            }
        }
        /// <summary>
        /// Removes the first field only when fault records are stored and that field is named
        /// FaultRecord. A grid without stored faults keeps its columns as they are.
        /// </summary>
        public void RemoveFaultRecordField()
        {
            if (_faultRecordsCollection != null && _faultRecordsCollection.Count > 0)
            {
                if (this.FieldLayouts != null && this.FieldLayouts.Count > 0 && this.FieldLayouts[0].Fields != null && this.FieldLayouts[0].Fields.Count > 0 && this.FieldLayouts[0].Fields[0].Name == "FaultRecord")
                {
                    this.FieldLayouts[0].Fields.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread, so the grid is touched only through
        /// Dispatcher.BeginInvoke. Stopping first keeps it to one run per start.
        /// </summary>
        void UILoadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _uiLoadTimer.Stop();
            this.Dispatcher.BeginInvoke(new Action(() => this.ShowInplaceError(_faultRecordsCollection)));
        }




        /// <summary>
        /// Runs the whole Loaded logic again with this grid as sender. Its signature fits
        /// RoutedEventHandler, so it can be attached directly to an event.
        /// </summary>
        public void Reinitialize(object sender, RoutedEventArgs e)
        {
            GALDALINDataGrid_Loaded(this, e);
        }

        /// <summary>
        /// Reads back the XML written by StoreDefaultFields, stores the result in the cache and
        /// returns it. The content depends on the background serialization having finished.
        /// </summary>
        public List<GALDALINDataGridFieldLayouts> DefaultGALDALINDataGridFieldLayouts()
        {
            return _filedlayoutcollection = Utility.XMLDeSerialize(_defaultFieldlayoutcollection, _filedlayoutcollection.GetType()) as List<GALDALINDataGridFieldLayouts>;
        }

        /// <summary>
        /// Only right button releases are handled, and only when the grid's action is not None.
        /// Releases inside a XamTextEditor leave the selection alone.
        /// </summary>
        private static void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
                if (galdalinDataGrid != null && galdalinDataGrid.RightClickAction != MELRILIX.CommonUIFramework.Controls.RightClickAction.None)
                {
                    DependencyObject ogSource = e.OriginalSource as DependencyObject;
                    if (Utilities.GetAncestorFromType(ogSource, typeof(XamTextEditor), true) is XamTextEditor)
                    {
                        // Do not change the selection . it disturb the right click popup of textbox
                        return;
                    }
                    CellValuePresenter cellArea = Utilities.GetAncestorFromType(ogSource, typeof(CellValuePresenter), true) as CellValuePresenter;
                    if (cellArea != null)
                    {
                        if (galdalinDataGrid.RightClickAction == MELRILIX.CommonUIFramework.Controls.RightClickAction.SelectRecord)
                        {
                            // The selection is cleared only when exactly one record is selected
                            // and the field selection type is not Extended. With the constructor's
                            // Extended setting, the clicked record is added to the selection.
                            // Example: records 1 and 3 selected, right click on 5, and all three
                            // stay selected.
                            if (galdalinDataGrid.SelectedItems != null &&
                                galdalinDataGrid.SelectedItems.Records != null &&
                                galdalinDataGrid.SelectedItems.Records.Count > 0 &&
                                galdalinDataGrid.FieldLayoutSettings.SelectionTypeField != Infragistics.Windows.Controls.SelectionType.Extended &&
                                galdalinDataGrid.SelectedItems.Records.Count == 1)
                            {
                                galdalinDataGrid.SelectedItems.Records.Clear();
                            }
                           cellArea.Record.IsActive = true;
                            cellArea.Record.IsSelected = true;
                        }
                        // SelectCell makes the clicked cell active and leaves the record selection
                        // unchanged.
                        if (galdalinDataGrid.RightClickAction == MELRILIX.CommonUIFramework.Controls.RightClickAction.SelectCell)
                        {
                            cellArea.IsActive = true;
                        }
                    }
                }
            }
        }
        #region Command Binding

        /// <summary>
        /// Initializes commands that are associated with this control
        /// </summary>
        private static void InitializeCommands()
        {
            // Register Class Command Handlers
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.ExportToExcel, OnExportToExcelCommand,CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.Print, OnPrintCommand, CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.QuickPrint, OnQuickPrintCommand, CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.PrintPreview, OnPrintPreviewCommand, CanCommandExecuteHandler));
            // Bindings added without a CanExecute handler, like this one and the group, hide and
            // sort ones below, are always enabled; DisableContextMenus disables their items by
            // header text instead.
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.SelectColumns, OnSelectColumns));
            // Registered on XamDataGrid instead of this class, so Find is handled for any
            // XamDataGrid in the application and opens the dialog on that grid.
            CommandManager.RegisterClassCommandBinding(typeof(XamDataGrid), new CommandBinding(DataGridCommands.Find, OnFind, CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.GroupByField, OnGroupBy));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.UnGroupField, OnUngroupField));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.UnGroupAll, OnUngroupAll));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.HideColumn, OnHideColumn));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.UnhideColumns, OnUnhideColumn));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.SortColumnAsc, OnSortColumnASC));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.SortColumnDesc, OnSortColumnDESC));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.SelectAll, OnSelectAll, CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.ExportToPDF, OnExportToPDFCommand, CanCommandExecuteHandler));
            CommandManager.RegisterClassCommandBinding(typeof(GALDALINDataGrid), new CommandBinding(DataGridCommands.ExportToXPS, OnExportToXPSCommand, CanCommandExecuteHandler));
        }

        #region event handler
        /// <summary>
        /// Export, print, find and select all are disabled on a grid whose Records is null or
        /// empty.
        /// </summary>
        private static void CanCommandExecuteHandler(object sender, CanExecuteRoutedEventArgs args)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                // Senders that are not a GALDALINDataGrid are always allowed to execute.
                if (galdalinDataGrid.Records == null || galdalinDataGrid.Records.Count == 0)
                {
                    args.CanExecute = false;
                    return;
                }
            }
            args.CanExecute = true;

        }
        #region ExportToExcel Command Handler
        /// <summary>
        /// Exports to the given path and shows any exception's message in a message box instead of
        /// throwing. The three public methods below follow the same pattern.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void OnExportToExcel(string path)
        {
            try
            {
                GALDALINDataGridExportsAndPrint.ExportToExcel(this, path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region ExportToPDF Command Handler
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ExportToPDF(string path)
        {
            try
            {
                GALDALINDataGridExportsAndPrint.ExportToPDF(this, path);
            }           
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region ExportToXPS Command Handler
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ExportToXPS(string path)
        {
            try
            {
                GALDALINDataGridExportsAndPrint.ExportToXPS(this, path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion        
        #region OnEmailAndExportToExcel
        /// <summary>
        /// Passes the grid and path to PrepareEmailAndExport; failures are reported in a message
        /// box like the other exports.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void OnEmailAndExportToExcel(string path)
        {
            try
            {
                GALDALINDataGridExportsAndPrint.PrepareEmailAndExport(this, path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// The add-record row receives true and an empty message, the same values faultless rows
        /// get.
        /// </summary>
        public void ShowInplaceError(List<FaultRecords> faultRecords)
        {
            ShowInplaceError(faultRecords, true, "");
        }
        /// <summary>
        /// The add-record row receives false and the given message, the same form as a row with a
        /// fault.
        /// </summary>
        public void ShowInplaceErrorWithNewRecord(List<FaultRecords> faultRecords, string newRecordErrorMessage)
        {
            ShowInplaceError(faultRecords, false, newRecordErrorMessage);
        }
        /// <summary>
        /// Acts only while HasError is set. The column is removed only if it is still first and
        /// named FaultRecord. FieldLayouts[0] must exist and hold at least one field.
        /// </summary>
        public void ClearInplaceError()
        {
            if (this.HasError)
            {
                UnboundField faultRecordUnboundField = new UnboundField();
                if (this.FieldLayouts[0].Fields[0].Name == "FaultRecord")
                {
                    faultRecordUnboundField = this.FieldLayouts[0].Fields[0] as UnboundField;
                    this.FieldLayouts[0].Fields.Remove(faultRecordUnboundField);
                }
                this.HasError = false;
            }
        }

        /// <summary>
        /// A null list changes nothing. Otherwise the list is stored, HasError is set, and a fault
        /// marker is written to the first cell of every data record. FieldLayouts[0] must exist
        /// with at least one field.
        /// </summary>
        private void ShowInplaceError(List<FaultRecords> faultRecords, bool dontShowonNewRecord, string newrecorderrormessage)
        {
            if (faultRecords != null)
            {
                _faultRecordsCollection = faultRecords;
                this.HasError = true;
                UnboundField faultRecordUnboundField = new UnboundField();
                // An existing fault column is reused, so repeated calls do not insert a second
                // one.
                if (this.FieldLayouts[0].Fields[0].Name == "FaultRecord")
                {
                    faultRecordUnboundField = this.FieldLayouts[0].Fields[0] as UnboundField;
                }
                else
                {
                    // A new read-only unbound field, at most 20 pixels wide, is created. It is
                    // inserted at position 0 so that Cells[0] of every record addresses it below.
                    faultRecordUnboundField.Name = "FaultRecord";
                    faultRecordUnboundField.DataType = typeof(FaultRecords);
                    faultRecordUnboundField.Settings.AllowResize = false;
                    faultRecordUnboundField.Settings.AllowEdit = false;
                    faultRecordUnboundField.Label = "";
                    faultRecordUnboundField.Visibility = Visibility.Visible;
                    faultRecordUnboundField.Settings.LabelMaxWidth = 20;
                    faultRecordUnboundField.Settings.CellMaxWidth = 20;
                    this.FieldLayouts.Add(new FieldLayout());
                    // The field being pushed out of first position has IsPrimary cleared before
                    // the fault column is inserted ahead of it.
                    if (this.FieldLayouts[0].Fields[0].IsPrimary)
                        this.FieldLayouts[0].Fields[0].IsPrimary = false;
                    this.FieldLayouts[0].Fields.Insert(0, faultRecordUnboundField);
                }
                // Each data record first gets a faultless marker, then the marker of any entry
                // whose ErrorRecord is that same record object. If several entries match, the last
                // one wins. Group rows are handled through InsertFaultRecord.
                foreach (Record record in this.Records)
                {
                    if (record is DataRecord)
                    {
                        ((DataRecord)record).Cells[0].Value = new FaultRecords(true, "");
                        for (int i = 0; i < faultRecords.Count; i++)
                        {
                            if (record == faultRecords[i].ErrorRecord)
                                ((DataRecord)record).Cells[0].Value = new FaultRecords(false, faultRecords[i].FaultMessage);
                        }
                    }
                    else if (record is GroupByRecord)
                    {
                        bool isFound = false;
                        InsertFaultRecord(record as GroupByRecord, faultRecords, ref isFound);
                    }
                }
                // The add-record row, when present, gets the values chosen by the public caller.
                if (this.RecordManager.CurrentAddRecord != null)
                    this.RecordManager.CurrentAddRecord.Cells[0].Value = new FaultRecords(dontShowonNewRecord, newrecorderrormessage);
                // The dictionary is merged only long enough to resolve the validation style. The
                // style object stays assigned to the fault column after the dictionary is removed.
                ResourceDictionary validationDictionary = new ResourceDictionary();
                validationDictionary.Source = new Uri(RESOURCE_PATH, UriKind.RelativeOrAbsolute);
                this.Resources.MergedDictionaries.Add(validationDictionary);
                Style validationStyle = this.FindResource("DataGridValidationFailedStyle") as Style;
                if (validationStyle != null)
                    faultRecordUnboundField.Settings.CellValuePresenterStyle = validationStyle;
                this.Resources.MergedDictionaries.Remove(validationDictionary);
            }
        }

        /// <summary>
        /// Applies the same marker rules as ShowInplaceError to the children of a group row,
        /// recursing through nested groups at any depth.
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        private void InsertFaultRecord(GroupByRecord gridRecord, List<FaultRecords> faultRecords, ref bool isFound)
        {
            RecordCollectionBase childRecords = gridRecord.ChildRecords;
            for (int i = 0; i < childRecords.Count; i++)
            {
                if (childRecords[i] is GroupByRecord)
                {
                    InsertFaultRecord(childRecords[i] as GroupByRecord, faultRecords, ref isFound);
                }
                else if (childRecords[i] is DataRecord)
                {
                    DataRecord dataRecord = childRecords[i] as DataRecord;
                    dataRecord.Cells[0].Value = new FaultRecords(true, "");
                    for (int j = 0; j < faultRecords.Count; j++)
                    {
                        if (childRecords[i] == faultRecords[j].ErrorRecord)
                            dataRecord.Cells[0].Value = new FaultRecords(false, faultRecords[j].FaultMessage);
                    }
                }
            }
        }

        #region Find Command Handler
        /// <summary>
        /// Opens the dialog without blocking, on the sender cast to XamDataGrid, with the shared
        /// static list. The dialog is disposed here only when construction or Show throws, and the
        /// exception is then rethrown.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private static void OnFind(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINFindDialog finddialog = null;
            try
            {
                finddialog = new GALDALINFindDialog(sender as XamDataGrid, _findDialogList);
                finddialog.Show();
            }
            catch
            {
                if (finddialog != null)
                {
                    finddialog.Dispose();
                }
                throw;
            }
        }

        #endregion

        #region SelectColumns Command Handler

        /// <summary>
        /// Remembers the active record's Index, runs the column selector as a modal window, then
        /// makes the record at that Index active again if it is not. Example: with record 4 active
        /// and at least five top-level records, record 4 is active afterwards.
        /// </summary>
        private static void OnSelectColumns(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            int activeIndex = galdalinDataGrid.ActiveRecord == null ? -1 : galdalinDataGrid.ActiveRecord.Index;
            galdalinDataGrid.ColumnSelection(galdalinDataGrid);
            if (activeIndex > -1 && galdalinDataGrid.Records != null && galdalinDataGrid.Records.Count > activeIndex)
            {
                try
                {
                    if (galdalinDataGrid.Records[activeIndex].IsActive)
                    {
                        return;
                    }
                }
                catch (NullReferenceException nullEx)
                {
                    string strError = nullEx.Message;
                }
                galdalinDataGrid.Records[activeIndex].IsActive = true;
            }

        }
        /// <summary>
        /// True while the column selector is open, so DataSource changes made by it are not stored
        /// as new defaults by OnPropertyChanged.
        /// </summary>
        bool isDSChangedOncolumnSelection;

        private void ColumnSelection(object sender)
        {
            isDSChangedOncolumnSelection = true;
            // The selector gets this grid, its layouts and the excluded fields. The using block
            // disposes it once the modal window closes.
            using (GALDALINColumnSelector ccsWindow = new GALDALINColumnSelector((GALDALINDataGrid)sender, ((GALDALINDataGrid)sender).FieldLayouts, ((GALDALINDataGrid)sender).ExcludeColumnsSelection))
            {
                ccsWindow.OnHelpEvent += new RoutedEventHandler(columnSelector_OnHelpEvent);
                ccsWindow.ShowDialog();
                isDSChangedOncolumnSelection = false;
            }
        }

        /// <summary>
        /// Forwards the selector's help request as this grid's bubbling SelectColumnHelpEvent, with
        /// the grid as source.
        /// </summary>
        void columnSelector_OnHelpEvent(object sender, RoutedEventArgs e)
        {
            // Raise the event to the view                    
            RaiseEvent(new RoutedEventArgs(GALDALINDataGrid.SelectColumnHelpEvent, this));
        }

        /// <summary>
        /// Each new non-null DataSource, set outside column selection, triggers StoreDefaultFields.
        /// Any exception raised here, including one from the base, is discarded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            try
            {
                base.OnPropertyChanged(e);
                if (e.Property.Name == "DataSource" && e.NewValue != null)
                {
                    if (!isDSChangedOncolumnSelection)
                    {
                        StoreDefaultFields();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one entry per layout with a non-null Fields, listing each field's name and label
        /// as visible. Fields with a null name or label, or with a Guid data type, are left out.
        /// Example: Name, Id (Guid) and Date give two entries.
        /// </summary>
        private void StoreDefaultFields()
        {
            if (this.FieldLayouts != null && this.FieldLayouts.Count > 0)
            {
                List<GALDALINDataGridFieldLayouts> galdalinDataGridFieldLayoutsCollection = new List<GALDALINDataGridFieldLayouts>();
                for (int iFieldLayout = 0; iFieldLayout < this.FieldLayouts.Count; iFieldLayout++)
                {
                    if (this.FieldLayouts[iFieldLayout].Fields != null)
                    {
                        List<GALDALINDataGridField> fields = new List<GALDALINDataGridField>();
                        GALDALINDataGridFieldLayouts galdalinDataGridFieldLayouts = null;
                        for (int i2 = 0; i2 < this.FieldLayouts[iFieldLayout].Fields.Count; i2++)
                        {
                            if (this.FieldLayouts[iFieldLayout].Fields[i2] != null && this.FieldLayouts[iFieldLayout].Fields[i2].Name != null && this.FieldLayouts[iFieldLayout].Fields[i2].Label != null && (this.FieldLayouts[iFieldLayout].Fields[i2].DataType.Name != "Guid"))
                            {
                                GALDALINDataGridField galdaLinDataGridColumn = new GALDALINDataGridField(this.FieldLayouts[iFieldLayout].Fields[i2].Name.ToString(), this.FieldLayouts[iFieldLayout].Fields[i2].Label.ToString(), Visibility.Visible);
                                fields.Add(galdaLinDataGridColumn);
                            }
                        }
                        galdalinDataGridFieldLayouts = new GALDALINDataGridFieldLayouts(fields);
                        galdalinDataGridFieldLayoutsCollection.Add(galdalinDataGridFieldLayouts);
                    }
                }
                if (galdalinDataGridFieldLayoutsCollection.Count > 0)
                {
                    // The string is assigned on a thread-pool thread when serialization ends, so
                    // readers may see the previous value for a short time.
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        _defaultFieldlayoutcollection = Utility.XMLSerialize(galdalinDataGridFieldLayoutsCollection, galdalinDataGridFieldLayoutsCollection.GetType());
                    }, null);
                }
            }
        }

        /// <summary>
        /// The command versions call the exporter without a path and let exceptions propagate,
        /// unlike the public methods above.
        /// </summary>
        private static void OnExportToExcelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                GALDALINDataGridExportsAndPrint.ExportToExcel(galdalinDataGrid);
            }
        }
        private static void OnExportToPDFCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                GALDALINDataGridExportsAndPrint.ExportToPDF(galdalinDataGrid);
            }
        }
        private static void OnExportToXPSCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                GALDALINDataGridExportsAndPrint.ExportToXPS(galdalinDataGrid);
            }
        }
        #region GroupByField, UnGroupField, UnGroupAll Command Handlers
        /// <summary>
        /// Builds a group-by description named after selectedField, or after groupareaField when no
        /// column is targeted. If the list already holds it and the selected field's entry is not
        /// grouped, it is appended. Otherwise every plain sort is removed first and the grouping is
        /// added, so existing groupings stay.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void OnGroupBy(object sender, ExecutedRoutedEventArgs e)
        {
            if (selectedField != null || groupareaField != null)
            {
                GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
                // Adding the group by field collection instead of add the fields collection
                FieldSortDescription fieldSorting = new FieldSortDescription();
                if (selectedField != null)
                    fieldSorting.FieldName = selectedField.Name.ToString();
                else
                    fieldSorting.FieldName = groupareaField.Name.ToString();
                fieldSorting.IsGroupBy = true;
                if (galdalinDataGrid.FieldLayouts[0].SortedFields.Contains(fieldSorting) && (galdalinDataGrid.FieldLayouts[0].SortedFields[selectedField].IsGroupBy == false))
                    galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                else
                {
                    galdalinDataGrid.FieldLayouts[0].SortedFields.ClearNonGroupByFields();
                    galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                }
            }
        }

        /// <summary>
        /// Removes the target field's entries from every layout. A field targeted by a header is
        /// then added back to layout 0 as a plain sort, so it stays sorted after ungrouping. A
        /// field targeted only from the group-by area is just removed.
        /// </summary>
        private static void OnUngroupField(object sender, ExecutedRoutedEventArgs e)
        {
            if (selectedField != null || groupareaField != null)
            {
                GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
                if (selectedField != null)
                    foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
                    {
                        if (layout.SortedFields.Contains(selectedField))
                            layout.SortedFields.RemoveAt(layout.SortedFields.IndexOf(selectedField));
                    }
                if (groupareaField != null)
                {
                    foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
                    {
                        if (layout.SortedFields.Contains(groupareaField))
                            layout.SortedFields.RemoveAt(layout.SortedFields.IndexOf(groupareaField));
                    }
                }
                // Plain sorts are cleared before the ungrouped field is added, unless the list
                // already holds it as a plain entry.
                FieldSortDescription fieldSorting = new FieldSortDescription();
                if (selectedField != null)
                {
                    fieldSorting.FieldName = selectedField.Name.ToString();
                    fieldSorting.IsGroupBy = false;
                    if (galdalinDataGrid.FieldLayouts[0].SortedFields.Contains(fieldSorting) && (galdalinDataGrid.FieldLayouts[0].SortedFields[selectedField].IsGroupBy == false))
                        galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                    else
                    {
                        galdalinDataGrid.FieldLayouts[0].SortedFields.ClearNonGroupByFields();
                        galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                    }
                }
            }

        }

        /// <summary>
        /// From a header, every layout's list is emptied and that field is added back to layout 0
        /// as a plain sort. From the group-by area, each layout keeps only its first entry, turned
        /// into a plain sort. Example: [Region grouped, Date asc] from the area becomes [Region not
        /// grouped].
        /// </summary>
        private static void OnUngroupAll(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
            {
                if (selectedField != null)
                    layout.SortedFields.Clear();
                else
                {
                    if (layout.SortedFields.Count > 0)
                    {
                        FieldSortDescription fieldSortDescription = layout.SortedFields[0];
                        layout.SortedFields.Clear();
                        fieldSortDescription.IsGroupBy = false;
                        layout.SortedFields.Add(fieldSortDescription);
                    }
                }
            }
            if (selectedField != null)
            {
                FieldSortDescription fieldSorting = new FieldSortDescription();
                fieldSorting.FieldName = selectedField.Name.ToString();
                fieldSorting.IsGroupBy = false;
                if (galdalinDataGrid.FieldLayouts[0].SortedFields.Contains(fieldSorting) && (galdalinDataGrid.FieldLayouts[0].SortedFields[selectedField].IsGroupBy == false))
                    galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                else
                {
                    galdalinDataGrid.FieldLayouts[0].SortedFields.ClearNonGroupByFields();
                    galdalinDataGrid.FieldLayouts[0].SortedFields.Add(fieldSorting);
                }
            }

        }
        #endregion

        #region HideColumn, UnhideColumn Command Handler

        /// <summary>
        /// Collapses the first field, in any layout, that equals selectedField, then stops. With
        /// selectedField null nothing matches. The hide and unhide menu items are built collapsed.
        /// </summary>
        private static void OnHideColumn(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            bool isFind = false;
            foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
            {
                foreach (Field field in layout.Fields)
                {
                    if (field.Equals(selectedField))
                    {
                        field.Visibility = System.Windows.Visibility.Collapsed;
                        isFind = true;
                    }
                    if (isFind)
                        break;
                }
                if (isFind)
                    return;
            }
        }

        /// <summary>
        /// Makes every hidden field visible in all layouts except Guid-typed ones, the same fields
        /// StoreDefaultFields leaves out.
        /// </summary>
        private static void OnUnhideColumn(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
            {
                foreach (Field field in layout.Fields)
                {
                    if (field.DataType.Name != "Guid" && field.Visibility != Visibility.Visible)
                    {
                        field.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        #endregion

        #region SortColumn Command Handlers

        /// <summary>
        /// Uses e.Source as the grid. It copies combo selections of top-level data records into
        /// their cells, matching types derived from ComboBox too, sorts ascending through
        /// CustomSorting, and updates the menu only when a field was targeted.
        /// </summary>
        private static void OnSortColumnASC(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = (GALDALINDataGrid)e.Source;            
            if (!string.IsNullOrEmpty(comboColumnName))
            {
                // Group rows are skipped here; OnSorted handles the grouped case instead.
                foreach (Record record in galdalinDataGrid.RecordManager.Current)
                {
                    DataRecord rec = record as DataRecord;
                    if (rec == null)
                        continue;
                    foreach (Cell cell in rec.Cells)
                    {
                        CellValuePresenter presenter = CellValuePresenter.FromCell(cell);
                        if (presenter != null)
                        {
                            object t = presenter.Template.FindName(comboColumnName, presenter);
                            if (t != null && t is ComboBox)
                            {
                                ComboBox cmb = (ComboBox)t;
                                cell.Value = cmb.SelectedValue;
                            }
                        }
                    }
                }    
            }
            if (CustomSorting(sender, "ASC"))
            {
                if (selectedField == null)
                {
                    return;
                }
                EnableDisableSortOptionsInContextMenu(galdalinDataGrid, "ASC");
            }
        }

        /// <summary>
        /// Static, so setting it through any grid changes it for all of them. It must match an
        /// element name inside the cell template.
        /// </summary>
        public static string ComboColumnName
        {
            get
            {
                return comboColumnName;
            }
            set
            {
                comboColumnName = value;
            }
        }

        /// <summary>
        /// Replacing the list changes what later find dialogs receive; dialogs already open keep
        /// the list they were given.
        /// </summary>
        public static List<string> FindDialogList
        {
            get
            {
                return _findDialogList;
            }
            set
            {
                _findDialogList = value;
            }
        }

        /// <summary>
        /// Finds the first menu item whose header contains Sort and that has at least two children,
        /// and disables the direction just applied. ASC disables child 0 and enables child 1; DESC
        /// does the reverse. Any other option string changes nothing.
        /// </summary>
        private static void EnableDisableSortOptionsInContextMenu(GALDALINDataGrid grid, string sortingOption)
        {
            if (grid.ContextMenu == null) return;
            if (sortingOption == "ASC")
            {
                for (int i = 0; i < grid.ContextMenu.Items.Count; i++)
                {
                    if (grid.ContextMenu.Items[i] is MenuItem)
                    {
                        MenuItem items = (MenuItem)grid.ContextMenu.Items[i];
                        if (items.Header != null) if ((items.Header.ToString().Contains("Sort")) && items.Items.Count > 1)
                            {
                                ((MenuItem)items.Items[0]).IsEnabled = false;
                                ((MenuItem)items.Items[1]).IsEnabled = true;
                                return;
                            }
                    }
                }
            }
            else if (sortingOption == "DESC")
            {
                for (int i = 0; i < grid.ContextMenu.Items.Count; i++)
                {
                    if (grid.ContextMenu.Items[i] is MenuItem)
                    {
                        MenuItem items = (MenuItem)grid.ContextMenu.Items[i];
                        if (items.Header != null) if ((items.Header.ToString().Contains("Sort")) && items.Items.Count > 1)
                            {
                                ((MenuItem)items.Items[1]).IsEnabled = false;
                                ((MenuItem)items.Items[0]).IsEnabled = true;
                                return;
                            }
                    }
                }
            }
        }


        /// <summary>
        /// Same steps as OnSortColumnASC, with a descending direction and the DESC menu update.
        /// </summary>
        private static void OnSortColumnDESC(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = (GALDALINDataGrid)e.Source;  
            if (!string.IsNullOrEmpty(comboColumnName))
            {
                foreach (Record record in galdalinDataGrid.RecordManager.Current)
                {
                    DataRecord rec = record as DataRecord;
                    if (rec == null)
                        continue;
                    foreach (Cell cell in rec.Cells)
                    {
                        CellValuePresenter presenter = CellValuePresenter.FromCell(cell);

                        if (presenter != null)
                        {
                            object t = presenter.Template.FindName(comboColumnName, presenter);
                            if (t != null && t is ComboBox)
                            {
                                ComboBox cmb = (ComboBox)t;
                                cell.Value = cmb.SelectedValue;                             
                            }

                        }
                    }
                }
            }
            if (CustomSorting(sender, "DESC"))
            {
                if (selectedField == null)
                {
                    return;
                }
                EnableDisableSortOptionsInContextMenu(galdalinDataGrid, "DESC");
            }
        }
        #endregion

        #region SelectAll Command Handler
        /// <summary>
        /// Does nothing when record selection is Single, since only one record could be selected.
        /// </summary>
        private static void OnSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid grid = sender as GALDALINDataGrid;
            if (grid.FieldLayoutSettings.SelectionTypeRecord != Infragistics.Windows.Controls.SelectionType.Single)
            {
                OnSelectAll(grid);
            }
        }

        /// <summary>
        /// The flag is raised only around the bulk selection. Empty grids and grids with
        /// IsSelectAllAllowed false are left alone, and any exception is discarded.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static void OnSelectAll(GALDALINDataGrid control)
        {
            try
            {
                if (control.IsSelectAllAllowed == true && control.Records != null && control.Records.Count > 0)
                {
                    control.OnSelectAllExecution = true;
                    SelectAllRecords(control.Records);
                    control.OnSelectAllExecution = false;
                }
            }
            catch
            {
            }
        }        

        /// <summary>
        /// Recurses into group rows and into each data record's own child records, so nested bands
        /// are selected too. Records with Index -1 are skipped.
        /// </summary>
        [SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion", Justification = "TODO: Review suppression.")]
        static void SelectAllRecords(RecordCollectionBase records)
        {
            foreach (Record record in records)
            {
                GroupByRecord dataRecord = record as GroupByRecord;
                if (dataRecord != null)
                {
                    SelectAllRecords(dataRecord.ChildRecords);
                }
                else
                {
                    if (record is DataRecord && record.Index != -1)
                    {
                        record.IsSelected = true;
                        if (((DataRecord)record).ChildRecords != null)
                        {
                            SelectAllRecords(((DataRecord)record).ChildRecords);
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Sorting Function
        /// <summary>
        /// With no target field it returns true and changes nothing. Otherwise it finds the first
        /// layout that contains the field and builds a description in the requested direction. It
        /// returns false when no layout contains the field, so callers skip the menu update.
        /// </summary>
        private static bool CustomSorting(object sender, string sortMode)
        {
            if (selectedField == null)
                return true;
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;            
            FieldSortDescription fieldSorting = new FieldSortDescription();
            // Ascending or descending
            if (sortMode.Equals("ASC"))
            {
                fieldSorting.Direction = System.ComponentModel.ListSortDirection.Ascending;
            }
            else
            {
                fieldSorting.Direction = System.ComponentModel.ListSortDirection.Descending;
            }
            fieldSorting.Field = selectedField;
            fieldSorting.FieldName = selectedField.Name.ToString();
            int index = 0;
            bool contains = false;
            foreach (FieldLayout layout in galdalinDataGrid.FieldLayouts)
            {
                if (layout.Fields.Contains(selectedField))
                {
                    index = galdalinDataGrid.FieldLayouts.IndexOf(layout);
                    contains = true;
                    break;
                }
            }
            if (!contains)
                return contains;
            // An existing entry keeps its group-by flag and is replaced at the end of the list.
            // Otherwise every plain sort is dropped and this one is added after the groupings.
            // Example: [Region grouped, Name asc] sorted by Date DESC gives [Region grouped, Date
            // desc].
            if (galdalinDataGrid.FieldLayouts[index].SortedFields.Contains(selectedField))
            {
                // Below logic is to maintain the Group by option if the column already grouped earliar
                if (galdalinDataGrid.FieldLayouts[index].SortedFields[selectedField].IsGroupBy)
                    fieldSorting.IsGroupBy = true;
                int i = galdalinDataGrid.FieldLayouts[index].SortedFields.IndexOf(selectedField);
                galdalinDataGrid.FieldLayouts[index].SortedFields.RemoveAt(i);
                galdalinDataGrid.FieldLayouts[index].SortedFields.Add(fieldSorting);
            }
            else
            {
                galdalinDataGrid.FieldLayouts[index].SortedFields.ClearNonGroupByFields();
                galdalinDataGrid.FieldLayouts[index].SortedFields.Add(fieldSorting);
            }
            return true;
        }
        #endregion

        #region Private functions for setting the default contextmenu

        /// <summary>
        /// Appends to gridContextMenu without clearing it, so callers pass a new menu. The order
        /// items are added in is what OnContextMenuOpening indexes.
        /// </summary>
        private void CreateDefaultColumnHeadingContextMenu()
        {
            // CodeBase is a file URI. GetDirectoryName turns it into a path starting with the six
            // characters file: and a backslash, which Substring(6) removes, so the relative image
            // paths below resolve beside this assembly. The current directory changes for the
            // whole process.
            Directory.SetCurrentDirectory((Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\").Substring(6));
            // Column Sorting options
            MenuItem sortMenu = new MenuItem();
            sortMenu.Header = Utility.GetResources(GridContextMenuItem.SortMenuItem);
            sortMenu.CommandTarget = this;
            MenuItem ascSort = new MenuItem();
            ascSort.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemAscending);
            ascSort.Command = DataGridCommands.SortColumnAsc;
            ascSort.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            ascSort.CommandTarget = this;
            MenuItem descSort = new MenuItem();
            descSort.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemDescending);
            descSort.Command = DataGridCommands.SortColumnDesc;
            descSort.Icon = Utility.GetImage(@".\images\sort_z_to_a_16.png");
            descSort.CommandTarget = this;
            // Column group by options
            MenuItem groupMenuItem = new MenuItem();
            groupMenuItem.Header = Utility.GetResources(GridContextMenuItem.GroupbyFieldMenuItem);
            groupMenuItem.Icon = Utility.GetImage(@".\images\group_16.png");
            groupMenuItem.Command = DataGridCommands.GroupByField;
            groupMenuItem.CommandTarget = this;
            MenuItem ungroupMenuItem = new MenuItem();
            ungroupMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupFieldMenuItem);
            ungroupMenuItem.Icon = Utility.GetImage(@".\images\ungroup_16.png");
            ungroupMenuItem.Command = DataGridCommands.UnGroupField;
            ungroupMenuItem.CommandTarget = this;
            MenuItem ungroupAllMenuItem = new MenuItem();
            ungroupAllMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupAllMenuItem);
            ungroupAllMenuItem.Icon = Utility.GetImage(@".\images\ungroup_all_16.png");
            ungroupAllMenuItem.Command = DataGridCommands.UnGroupAll;
            ungroupAllMenuItem.CommandTarget = this;
            // Column Selection options
            MenuItem columnSelectionMenuItem = new MenuItem();
            columnSelectionMenuItem.Header = Utility.GetResources(GridContextMenuItem.ColumnSelectionMenuItem);
            columnSelectionMenuItem.Command = DataGridCommands.SelectColumns;
            columnSelectionMenuItem.Icon = Utility.GetImage(@".\images\select_columns_16.png");
            columnSelectionMenuItem.CommandTarget = this;
            MenuItem hideColumnMenuItem = new MenuItem();
            hideColumnMenuItem.Header = Utility.GetResources(GridContextMenuItem.HideColumnMenuItem);
            hideColumnMenuItem.Command = DataGridCommands.HideColumn;
            hideColumnMenuItem.CommandTarget = this;
            // Hide and Unhide are present but collapsed, so they keep their positions without
            // being shown.
            hideColumnMenuItem.Visibility = Visibility.Collapsed;
            MenuItem unhideColumnMenuItem = new MenuItem();
            unhideColumnMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnHideColumnMenuItem);
            unhideColumnMenuItem.Command = DataGridCommands.UnhideColumns;
            unhideColumnMenuItem.CommandTarget = this;
            unhideColumnMenuItem.Visibility = Visibility.Collapsed;
            // General column like print, export etc...
            MenuItem printMenuItem = new MenuItem();
            printMenuItem.Header = Utility.GetResources(GridContextMenuItem.PrintMenuItem);
            printMenuItem.Command = DataGridCommands.Print;
            printMenuItem.Icon = Utility.GetImage(@".\images\print_16.png");
            printMenuItem.CommandTarget = this;
            MenuItem exportMenuItem = new MenuItem();
            exportMenuItem.Header = Utility.GetResources(GridContextMenuItem.ColumnExportMenuItem);
            exportMenuItem.Command = DataGridCommands.ExportToExcel;
            exportMenuItem.Icon = Utility.GetImage(@".\images\export_16.png");
            exportMenuItem.CommandTarget = this;
            // Add all menu items to the colum sort context menu
            sortMenu.Items.Add(ascSort);
            sortMenu.Items.Add(descSort);
            gridContextMenu.Items.Add(sortMenu);
            Separator separator = new Separator();
            gridContextMenu.Items.Add(separator);
            gridContextMenu.Items.Add(groupMenuItem);
            gridContextMenu.Items.Add(ungroupMenuItem);
            gridContextMenu.Items.Add(ungroupAllMenuItem);
            Separator separator1 = new Separator();
            gridContextMenu.Items.Add(separator1);
            gridContextMenu.Items.Add(columnSelectionMenuItem);
            Separator separator2 = new Separator();
            gridContextMenu.Items.Add(separator2);
            gridContextMenu.Items.Add(hideColumnMenuItem);
            gridContextMenu.Items.Add(unhideColumnMenuItem);
            gridContextMenu.Items.Add(printMenuItem);
            gridContextMenu.Items.Add(exportMenuItem);
            // This name selects the column heading branch in OnContextMenuOpening.
            gridContextMenu.Name = "ColumnHeading";
        }

        /// <summary>
        /// This function will generate the group by area contextmenu.
        /// </summary>
        public void CreateDefaultGroupByContextMenu()
        {
            // Appends three items in the order 0 Group, 1 Ungroup, 2 Ungroup All, which
            // OnContextMenuOpening indexes; the menu name selects that branch.
            MenuItem groupMenuItem = new MenuItem();
            groupMenuItem.Header = Utility.GetResources(GridContextMenuItem.GroupbyFieldMenuItem);
            groupMenuItem.Icon = Utility.GetImage(@".\images\group_16.png");
            groupMenuItem.Command = DataGridCommands.GroupByField;
            groupMenuItem.CommandTarget = this;
            MenuItem ungroupMenuItem = new MenuItem();
            ungroupMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupFieldMenuItem);
            ungroupMenuItem.Icon = Utility.GetImage(@".\images\ungroup_16.png");
            ungroupMenuItem.Command = DataGridCommands.UnGroupField;
            ungroupMenuItem.CommandTarget = this;
            MenuItem ungroupAllMenuItem = new MenuItem();
            ungroupAllMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupAllMenuItem);
            ungroupAllMenuItem.Icon = Utility.GetImage(@".\images\ungroup_all_16.png");
            ungroupAllMenuItem.Command = DataGridCommands.UnGroupAll;
            ungroupAllMenuItem.CommandTarget = this;
            gridContextMenu.Items.Add(groupMenuItem);
            gridContextMenu.Items.Add(ungroupMenuItem);
            gridContextMenu.Items.Add(ungroupAllMenuItem);
            gridContextMenu.Name = "GroupByHeader";
        }

        /// <summary>
        /// Collapses the three group items by comparing headers with their resource text, and
        /// removes the separator right after Ungroup All. That removal shifts every later item down
        /// by one position.
        /// </summary>
        public void DisableGroupByContextMenu()
        {
            if (gridContextMenu != null)
            {
                for (int i = 0; i < gridContextMenu.Items.Count; i++)
                {
                    MenuItem selectedMenuItem = new MenuItem();
                    // Search for the group by menu and hide that if required
                    if (gridContextMenu.Items[i] is MenuItem)
                    {
                        selectedMenuItem = (MenuItem)gridContextMenu.Items[i];
                        if (selectedMenuItem.Header.ToString() == Utility.GetResources(GridContextMenuItem.GroupbyFieldMenuItem))
                            selectedMenuItem.Visibility = Visibility.Collapsed;
                        if (selectedMenuItem.Header.ToString() == Utility.GetResources(GridContextMenuItem.UnGroupFieldMenuItem))
                            selectedMenuItem.Visibility = Visibility.Collapsed;
                        if (selectedMenuItem.Header.ToString() == Utility.GetResources(GridContextMenuItem.UnGroupAllMenuItem))
                        {
                            selectedMenuItem.Visibility = Visibility.Collapsed;
                            //Remove the "separator" added before group by menu
                            if ((i + 1) < gridContextMenu.Items.Count && gridContextMenu.Items[i + 1] is Separator)
                                gridContextMenu.Items.RemoveAt(i + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disables every item whose header equals the column selection resource text; items are
        /// matched by text, not by position.
        /// </summary>
        public void DisableColumnSelectionContextMenu()
        {
            if (gridContextMenu != null)
            {
                foreach (object item in gridContextMenu.Items)
                {
                    MenuItem menuItem = item as MenuItem;
                    if (menuItem != null && (menuItem.Header != null && menuItem.Header.ToString() == Utility.GetResources(GridContextMenuItem.ColumnSelectionMenuItem)))
                    {
                        menuItem.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// This function will generate the default xamgrid contextmenu.
        /// </summary>
        public void CreateDefaultContextMenu()
        {
            // Appends Sort, Export, Print, Preview, Find and Columns to the current menu, after
            // setting the current directory the same way as the column heading builder so the
            // icons resolve. Its name makes OnContextMenuOpening apply only the record-count
            // rules.
            Directory.SetCurrentDirectory((Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + @"\").Substring(6));
            // Column Sorting options
            MenuItem sortMenu = new MenuItem();
            sortMenu.Header = Utility.GetResources(GridContextMenuItem.SortMenuItem);
            sortMenu.CommandTarget = this;
            MenuItem ascSort = new MenuItem();
            ascSort.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemAscending);
            ascSort.Command = DataGridCommands.SortColumnAsc;
            ascSort.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            ascSort.CommandTarget = this;
            MenuItem descSort = new MenuItem();
            descSort.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemDescending);
            descSort.Command = DataGridCommands.SortColumnDesc;
            descSort.Icon = Utility.GetImage(@".\images\sort_z_to_a_16.png");
            descSort.CommandTarget = this;
            // General column like print, export etc...
            MenuItem exportMenuItem = new MenuItem();
            exportMenuItem.Header = Utility.GetResources(GridContextMenuItem.ExportMenuItem);
            exportMenuItem.Icon = Utility.GetImage(@".\images\export_16.png");
            exportMenuItem.Command = DataGridCommands.ExportToExcel;
            exportMenuItem.CommandTarget = this;
            MenuItem printMenuItem = new MenuItem();
            printMenuItem.Header = Utility.GetResources(GridContextMenuItem.PrintMenuItem);
            printMenuItem.Icon = Utility.GetImage(@".\images\print_16.png");
            printMenuItem.Command = DataGridCommands.Print;
            printMenuItem.CommandTarget = this;
            MenuItem printPreviewMenuItem = new MenuItem();
            printPreviewMenuItem.Header = Utility.GetResources(GridContextMenuItem.PreviewMenuItem);
            printPreviewMenuItem.Command = DataGridCommands.PrintPreview;
            printPreviewMenuItem.CommandTarget = this;
            MenuItem findMenuItem = new MenuItem();
            findMenuItem.Header = Utility.GetResources(GridContextMenuItem.FindMenuItem);
            findMenuItem.Icon = Utility.GetImage(@".\images\find_16.png");
            findMenuItem.Command = DataGridCommands.Find;
            findMenuItem.CommandTarget = this;
            MenuItem columnSelectionMenuItem = new MenuItem();
            columnSelectionMenuItem.Header = Utility.GetResources(GridContextMenuItem.ColumnSelectionMenuItem);
            columnSelectionMenuItem.Icon = Utility.GetImage(@".\images\select_columns_16.png");
            columnSelectionMenuItem.Command = DataGridCommands.SelectColumns;
            columnSelectionMenuItem.CommandTarget = this;
            // Add all menu items to the colum sort context menu
            sortMenu.Items.Add(ascSort);
            sortMenu.Items.Add(descSort);
            gridContextMenu.Items.Add(sortMenu);
            gridContextMenu.Items.Add(exportMenuItem);
            gridContextMenu.Items.Add(printMenuItem);
            gridContextMenu.Items.Add(printPreviewMenuItem);
            gridContextMenu.Items.Add(findMenuItem);
            gridContextMenu.Items.Add(columnSelectionMenuItem);
            gridContextMenu.Name = "Default";
        }
        #endregion

        #region Print and Printpreview

        /// <summary>
        /// Print opens the print dialog; QuickPrint below passes false for showDialog.
        /// </summary>
        private static void OnPrintCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PrintGrid(sender, true);
        }



        private static void OnQuickPrintCommand(object sender, ExecutedRoutedEventArgs e)
        {
            PrintGrid(sender, false);
        }

        /// <summary>
        /// Senders that are not a GALDALINDataGrid are ignored.
        /// </summary>
        private static void PrintGrid(object sender, bool showDialog)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                GALDALINDataGridExportsAndPrint.Print(galdalinDataGrid, showDialog);
            }
        }

        /// <summary>
        /// Passes the PrintPreviewTitle value as the preview title.
        /// </summary>
        private static void OnPrintPreviewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataGrid galdalinDataGrid = sender as GALDALINDataGrid;
            if (galdalinDataGrid != null)
            {
                GALDALINDataGridExportsAndPrint.OnPrintPreview(galdalinDataGrid, galdalinDataGrid.PrintPreviewTitle);
            }
        }
        #endregion

        #region Group by Interaction
        /// <summary>
        /// True after a right click on a column header and false after any other right click. While
        /// it stays true, SetDefaultContextMenus reuses the existing menu instead of building a new
        /// one.
        /// </summary>
        bool isLastClickLabel;
        #endregion

        /// <summary>
        /// Read by the static OnMouseButtonUp; None turns off selection on right click.
        /// </summary>
        public RightClickAction RightClickAction
        {
            get { return rightClickAction; }
            set { rightClickAction = value; }
        }

        public bool AlwaysShowInDefaultOrder { get; set; }

        #region events
        public event CheckChangedEventHandler CheckChanged;
        public event SearchTextFoundEventHandler SearchTextFound;
        public event ColumnSelectionChangedEventHandler ColumnSelectionChanged = null;
        /// <summary>
        /// The delegate added to the grid on load and removed in Dispose.
        /// </summary>
        SizeChangedEventHandler re_handler = null;
        #endregion

        #region ColumnSelectionChangedEvent
        /// <summary>
        /// Registered with GALDALINColumnSelector as the owner type, although it is declared here.
        /// </summary>
        public static readonly RoutedEvent ColumnSelectionChangedEvent = EventManager.RegisterRoutedEvent(
           "ColumnSelectionChangedEvent", RoutingStrategy.Bubble,
           typeof(ColumnSelectionChangedEventHandler), typeof(GALDALINColumnSelector));

        /// <summary>
        /// Invokes the CLR event only. The routed ColumnSelectionChangedEvent is not raised here.
        /// </summary>
        public void RaiseColumnSelectionChangedEvent(object sender, ColumnSelectionChangedEventArgs args)
        {
            if (ColumnSelectionChanged != null)
            {
                ColumnSelectionChanged(sender, args);
            }
        }
        #endregion

        #region Check Changed
        /// <summary>
        /// Registered with DataGridCommands as owner; RaiseCheckChangedEvent below invokes only the
        /// CLR CheckChanged event.
        /// </summary>
        public static readonly RoutedEvent CheckChangedEvent = EventManager.RegisterRoutedEvent(
           "CheckChanged", RoutingStrategy.Bubble,
           typeof(CheckChangedEventHandler), typeof(DataGridCommands));

        public void RaiseCheckChangedEvent(object sender, CheckChangedEventArgs args)
        {
            if (CheckChanged != null)
            {
                CheckChanged(sender, args);
            }
        }
        #endregion

        #region SearchTextFound Event
        /// <summary>
        /// Raises SearchTextFound with this grid as sender, whoever made the call.
        /// </summary>
        public void RaiseSearchTextFoundEvent(SearchTextFoundEventArgs args)
        {
            OnSearchTextFound(args);
        }

        private void OnSearchTextFound(SearchTextFoundEventArgs args)
        {
            if (SearchTextFound != null)
            {
                SearchTextFound(this, args);
            }
        }
        #endregion

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "TODO: Review suppression.")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Besides instance cleanup, it resets the static target fields and empties the static
        /// record and find lists. This affects every other grid in the process.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (resourceDictionary != null)
                {
                    this.Resources.MergedDictionaries.Remove(resourceDictionary);
                    resourceDictionary = null;
                }

                // clear the Selected Fields
                if (this.SelectedItems != null && this.SelectedItems.Fields != null)
                {
                    this.SelectedItems.Fields.Clear();
                }

                // clear static variables
                selectedField = null;
                // Cleared with selectedField, so a later sort on another grid does not compare
                // against fields from this one.
                sortedField = null;
                groupareaField = null;

                // Clear static datacollection
                if (allDataRecordColl != null)
                    allDataRecordColl.Clear();
                if (_findDialogList != null)
                    _findDialogList.Clear();


                // clear resource if exists
                if (this.Resources != null)
                {
                    this.Resources.MergedDictionaries.Clear();
                    this.Resources.Clear();
                }

                // Clear the ContextMenu
                if (this.ContextMenu != null)
                {
                    this.ContextMenu = null;
                }

                // clear the data source
                if (this.DataSource != null)
                {
                    this.DataSource = null;
                }

                if (this.CommandBindings != null)
                {
                    this.CommandBindings.Clear();
                }

                // clear remaining events
                if (ColumnSelectionChanged != null)
                {
                    ColumnSelectionChanged = null;
                }

                // Removes the handler added in the Loaded handler, then disposes the timer so no
                // delayed error display can run afterwards.
                if (re_handler != null)
                    this.RemoveHandler(Control.SizeChangedEvent, re_handler);
                if (_uiLoadTimer != null)
                    _uiLoadTimer.Dispose();                                
            }
        }

        /// <summary>
        /// Replacing the menu here changes what the builders and DisableGroupByContextMenu act on,
        /// but not ContextMenu until it is assigned again.
        /// </summary>
        public ContextMenu GridContextMenu
        {
            get { return gridContextMenu; }
            set { gridContextMenu = value; }
        }

        public List<System.Windows.Controls.Control> Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string GridHeader
        {
            get { return gridHeader; }
            set { gridHeader = value; }
        }

        public List<DataRecord> CheckedRecords
        {
            get { return checkedRecords; }
            set { checkedRecords = value; }
        }

        
		/// <summary>
		/// Passed to the column selector window as the fields it leaves out of selection.
		/// </summary>
		public List<Field> ExcludeColumnsSelection
        {
            get { return excludeColumnsSelection; }
            set { excludeColumnsSelection = value; }
        }

        public List<string> DefaultColumns
        {
            get { return defaultColumns; }
            set { defaultColumns = value; }
        }

        public List<string> StaticColumns
        {
            get { return staticColumns; }
            set { staticColumns = value; }
        }

        /// <summary>
        /// Gets or replaces the dictionary that maps column names to integers, stored as is.
        /// </summary>
        public Dictionary<string, int> AllColumnDefualtIndex
        {
            get { return allColumnIndex; }
            set { allColumnIndex = value; }
        }
        #endregion
    }
}

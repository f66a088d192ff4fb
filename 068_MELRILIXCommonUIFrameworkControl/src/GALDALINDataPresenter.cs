/*
 * Extends the Infragistics XamDataPresenter grid with a fixed look, a right-click column-heading
 * menu and a set of grid commands. The instance constructor applies the Aero theme,
 * alternate-record highlight, a cell tooltip style from a XAML resource dictionary, minimum widths
 * and field moving. The static constructor binds fourteen DataGridCommands commands to static
 * handlers on the class and hooks right mouse-up for all instances. Right-clicking a column label
 * through SetDefaultContextMenus stores that label's field in a static shared by every grid and
 * builds the heading menu. OnContextMenuOpening then enables or hides that menu's items by
 * position, and the sort, group, ungroup-field and hide handlers all act on the stored field.
 * Export, print, preview, find and column selection are handed to other classes with the grid as
 * argument.
 */
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter.Events;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Custom Grid used across Prof fx/CE applications.
    /// </summary>
    public class GALDALINDataPresenter : XamDataPresenter
    {

        /// <summary>
        /// Holds the menu that the Create methods fill. The constructor and SetDefaultContextMenus
        /// assign a fresh one and also set it as the control's ContextMenu, while the
        /// GridContextMenu setter changes only this field.
        /// </summary>
        private ContextMenu gridContextMenu;
        /// <summary>
        /// Static, so one value is shared by every grid instance: the field of the column label
        /// last right-clicked through SetDefaultContextMenus on any grid. The group, ungroup-field,
        /// hide and sort handlers all read it, so it must be set before those commands run.
        /// </summary>
        private static Field selectedField;
        /// <summary>
        /// Static buffer reused by OnSelectAll; it is cleared at the start of each call, so it
        /// holds only the records of the grid selected last.
        /// </summary>
        private static IList<Record> allDataRecordColl = new List<Record>();
        /// <summary>
        /// Pack URI of the resource dictionary from which the constructor takes the
        /// CellToolTipStyle.
        /// </summary>
        private const string RESOURCE_PATH = @"/MELRILIX.CommonUIFramework.Controls;component/Themes/DataGridMouseHoverStyle.xaml";
        #region DependencyProperties
        /// <summary>
        /// Identified the AllowCellToolTip dependency property
        /// </summary>
        public static readonly DependencyProperty AllowCellToolTipProperty =
            DependencyProperty.Register("AllowCellToolTip", typeof(bool), typeof(GALDALINDataPresenter));
        /// <summary>
        /// Gets or sets AllowCellToolTip
        /// </summary>
        public bool AllowCellToolTip
        {
            // Registered without metadata, so the value is false until the constructor sets it.
            get { return (bool)GetValue(AllowCellToolTipProperty); }
            set { SetValue(AllowCellToolTipProperty, value); }
        }
        /// <summary>
        /// Grid Context Menu
        /// </summary>
        public ContextMenu GridContextMenu
        {
            get { return gridContextMenu; }
            // Replaces only the backing field; the control's ContextMenu keeps whatever menu it
            // already had.
            set { gridContextMenu = value; }
        }        
        /// <summary>
        /// Field Collection that can be searched from the Find Dialog
        /// </summary>
        private static List<string> _findDialogList = new List<string>();
        /// <summary>
        /// Static, so every grid shares the same list, which OnFind passes to the find dialog; the
        /// setter swaps the list for all instances at once.
        /// </summary>
        public static List<string> FindDialogList
        {
            get { return _findDialogList; }
            set { _findDialogList = value; }
        }
       /// <summary>
       /// Identifies the PrintPreviewTitle dependancy property.
       /// </summary>
       public static readonly DependencyProperty PrintPreviewTitleProperty =
           DependencyProperty.Register("PrintPreviewTitle", typeof(String), typeof(GALDALINDataPresenter));

        /// <summary>
        /// Title will be shown on the print preview window.
        /// </summary>
       public string PrintPreviewTitle
       {
           // Read by OnPrintPreviewCommand and passed on as the preview title; registered without
           // metadata, so it is null until set.
           get { return (string)GetValue(PrintPreviewTitleProperty); }
           set { SetValue(PrintPreviewTitleProperty, value); }
       }
        #endregion

        /// <summary>
        /// The event handler that is raised when search text is found in a cell.
        /// </summary>
        public event SearchTextFoundEventHandler SearchTextFound;       


        /// <summary>
        /// Initializes a new instance of the GALDALINDataPresenter class.
        /// </summary>
        public GALDALINDataPresenter()
        {
            this.Theme = "Aero";
            //alternate color not available between EC 11.1 Upgrade
            if (this.FieldLayoutSettings != null)
            {
                // Applied only when FieldLayoutSettings is non-null; records are then drawn with
                // alternating highlight.
                this.FieldLayoutSettings.HighlightAlternateRecords = true;

            }

            // Adding Default Cell ToolTips      
            this.AllowCellToolTip = true;
            // AllowCellToolTip was set to true on the line above, so in the constructor this
            // branch always runs; setting the property later does not run it again.
            if (this.AllowCellToolTip)
            {
                ResourceDictionary rd = new ResourceDictionary();
                rd.Source = new Uri(RESOURCE_PATH, UriKind.RelativeOrAbsolute);
                // The dictionary is attached to Resources only so that FindResource can locate the
                // style by key; FindResource throws if the key is found neither here nor higher
                // up.
                this.Resources = rd;
                Style style = this.FindResource("CellToolTipStyle") as Style;
                // A CellValuePresenterStyle already present on FieldSettings is kept; the tooltip
                // style is applied only when none is set.
                if (style != null && this.FieldSettings.CellValuePresenterStyle == null)
                {
                    this.FieldSettings.CellValuePresenterStyle = style;

                }
                // Resources is cleared once the style is taken; the style object stays referenced
                // by FieldSettings, so it keeps applying without the dictionary.
                this.Resources = null;
            }

            // Create default context menu
            this.gridContextMenu = new ContextMenu();
            // The grid starts with an empty menu; items are added only by CreateDefaultContextMenu
            // or by SetDefaultContextMenus.
            this.ContextMenu = this.gridContextMenu;

            this.AllowDrop = true;

            // Column labels and cells cannot be narrowed below 30 device-independent pixels.
            this.FieldSettings.LabelMinWidth = 30;
            this.FieldSettings.CellMinWidth = 30;
            // Shift+F10 opening of the menu is handled in GALDALINDataPresenter_KeyDown.
            this.KeyDown += new KeyEventHandler(GALDALINDataPresenter_KeyDown);
            // Field movement is set for all grids instead of at design time.
            this.FieldLayoutSettings.AllowFieldMoving = Infragistics.Windows.DataPresenter.AllowFieldMoving.WithinLogicalRow;
        }


        /// <summary>
        /// Initializes static members of the GALDALINDataPresenter class.
        /// </summary>
        static GALDALINDataPresenter()
        {
            // Initialize commands
            InitializeCommands();

            // Class handler for MouseUp on every GALDALINDataPresenter. The final true makes it
            // run even when a child element has already marked the event handled, so the
            // right-click record or cell activation in OnMouseButtonUp still takes place.
            EventManager.RegisterClassHandler(
                typeof(GALDALINDataPresenter),
                Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseButtonUp), true);



        }
        /// <summary>
        /// Event Handler for Grid Key press events. Added to trap Shift + F10 keys - for context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GALDALINDataPresenter_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes the event through the OnKeyDown override chain before the shortcut check
            // below.
            this.OnKeyDown(e);
            try
            {
                // -- The control and Shift does not seem to show the default context menu when the control is showing ONLY column headings
                // -- Changed from Control to Shift key
                if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.F10 && this.Records != null && this.Records.Count > 0 && this.ContextMenu != null)
                {
                    // Opens the menu only when Shift alone is held with F10 (Ctrl+Shift+F10 fails
                    // the equality test on Keyboard.Modifiers), the grid has at least one record
                    // and a menu is attached.
                    this.ContextMenu.IsOpen = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is rethrown unchanged, keeping its stack trace.
                throw;
            }
        }
        /// <summary>
        /// After the base right-button handling, sets InputManager's non-public
        /// _mostRecentInputDevice field to the primary keyboard device by reflection, so WPF
        /// records the keyboard as the most recent input device.
        /// </summary>
        protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            // GetMember returns an empty array when no such field exists in the running framework,
            // and in that case nothing is changed.
            MemberInfo[] info = typeof(InputManager).GetMember("_mostRecentInputDevice", MemberTypes.Field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (info != null && info.Length > 0)
            {
                FieldInfo inputManagerInstance = info[0] as FieldInfo;
                if (inputManagerInstance != null)
                {
                    // InputManager.Current is passed as the target; if the field turns out to be
                    // static, SetValue ignores that argument.
                    inputManagerInstance.SetValue(InputManager.Current, InputManager.Current.PrimaryKeyboardDevice);
                }
            }
        }


        #region The Default Context Menu Creation
        /// <summary>
        /// Sets the default context menu for the grid.
        /// </summary>
        /// <param name="sender">XamDataPresenter sender.</param>
        /// <param name="e">MouseButtonEvent.</param>
        public void SetDefaultContextMenus(object sender, MouseButtonEventArgs e)
        {
            // Create default context menu
            gridContextMenu = new ContextMenu();
            // A new menu replaces the previous one on every call, so items from an earlier
            // right-click do not pile up.
            this.ContextMenu = gridContextMenu;
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            DependencyObject dObj = e.OriginalSource as DependencyObject;
            // If the original source is not a DependencyObject, the method returns with the new,
            // empty menu attached.
            if (dObj == null)
                return;
            // Walks up from the clicked element to the nearest LabelPresenter, so only clicks on
            // or inside a column label count. Any other click removes the context menu from the
            // sender, so no menu opens there.
            DataItemPresenter dtPresenter = Utilities.GetAncestorFromType(dObj, typeof(LabelPresenter), true) as LabelPresenter;
            // if it is from the cell then create the contect menu items
            if (dtPresenter != null)
            {
                // The label's field is stored in the static selectedField before the menu is
                // built, because the heading menu's commands act on it later.
                selectedField = dtPresenter.Field;
                CreateDefaultColumnHeadingContextMenu();
            }
            else
                control.ContextMenu = null;
        }
        /// <summary>
        /// Adjusts the menu just before it shows. Both menus pass through DisableContextMenus
        /// first. Only the heading menu, named "ColumnHeading" by
        /// CreateDefaultColumnHeadingContextMenu, then has its group items set by fixed positions
        /// 2, 3 and 4 (group by this field, ungroup this field, ungroup all), so those positions
        /// must match the order in which that method adds its items.
        /// </summary>
        protected override void OnContextMenuOpening(System.Windows.Controls.ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);

            // A null menu, as SetDefaultContextMenus leaves after a non-label click, returns here
            // so DisableContextMenus is never called on null.
            if (this.ContextMenu == null)
                return;
            //Screenshot: Right Click Menu - Data Grid
            DisableContextMenus();
            //screenshot: Right_Click_Menu_-_Data_Grid (2)
            if ((this.ContextMenu.Name.Equals("ColumnHeading")) && (FieldLayouts != null) && (FieldLayouts.Count > 0))
            {
                // The group checks look only at the first field layout; a field from another
                // layout is never found here.
                if ((FieldLayouts[0].Fields != null) && (FieldLayouts[0].Fields.Count > 0))
                {
                    if (FieldLayouts[0].Fields.Contains(selectedField))
                    {
                        // A field with AllowGroupBy false gets all three group items collapsed;
                        // the enable steps below still run on them, but the items stay hidden.
                        // Position 3 is tested with is MenuItem, while positions 2 and 4 are cast
                        // directly.
                        if ((selectedField.Settings.AllowGroupBy == false))
                        {
                            ((MenuItem)this.ContextMenu.Items[2]).Visibility = System.Windows.Visibility.Collapsed;
                            if (this.ContextMenu.Items[3] is MenuItem)
                            {
                                ((MenuItem)this.ContextMenu.Items[3]).Visibility = System.Windows.Visibility.Collapsed;
                            }
                            ((MenuItem)this.ContextMenu.Items[4]).Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
                // With nothing sorted or grouped there is nothing to ungroup, so positions 3 and 4
                // are disabled and group by this field keeps the state DisableContextMenus gave
                // it.
                if ((FieldLayouts[0].SortedFields != null) && (FieldLayouts[0].SortedFields.Count == 0))
                {
                    ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                    ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                    return;
                }
                // Example: SortedFields holds Region as group-by. Right-clicking Region disables
                // group by and enables both ungroup items, while right-clicking a sorted but
                // ungrouped Name enables group by and disables both ungroup items.
                if (FieldLayouts[0].SortedFields.Contains(selectedField))
                {
                    if (FieldLayouts[0].SortedFields[selectedField].IsGroupBy)
                    {
                        ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = false;
                        ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = true;
                        ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = true;
                        return;
                    }
                    else
                    {
                        ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = true;
                        ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                        ((MenuItem)this.ContextMenu.Items[4]).IsEnabled = false;
                        return;
                    }
                }
                else
                {
                    ((MenuItem)this.ContextMenu.Items[2]).IsEnabled = true;
                    ((MenuItem)this.ContextMenu.Items[3]).IsEnabled = false;
                    // The field is not in SortedFields at all, so group by is enabled and ungroup
                    // this field is disabled; ungroup all keeps its earlier state, which stays
                    // enabled while other fields are sorted.
                    return;
                }
            }
        }


        /// <summary>
        /// Disables the appropriate context menus based on whether the grid has records or not.
        /// </summary>
        private void DisableContextMenus()
        {
            // Scans every item of the current menu, skipping separators, and disables items by
            // their header text.
            for (int i = 0; i < this.ContextMenu.Items.Count; i++)
            {
                if (this.ContextMenu.Items[i] is MenuItem)
                {
                    MenuItem menuItem = (MenuItem)this.ContextMenu.Items[i];
                    // Items are matched by their Header string, so these literals must equal the
                    // texts Utility.GetResources supplies, and an item whose header differs is
                    // never disabled here. ToString is needed because Header is typed object.
                    string id = menuItem.Header.ToString();
                    // Example: with 0 records, Sort, the three group items, Find, Print and Export
                    // are disabled; with exactly 1 record only Sort is disabled; with 2 or more
                    // records nothing changes here.
                    if (this.Records == null || this.Records.Count <= 0)
                    {
                        if (id.Equals("Sort") || id.Equals("_Group by this Field") || id.Equals("Un_group this Field") || id.Equals("Ungr_oup All") || id.Equals("Find") || id.Equals("_Print") || id.Equals("Expor_t"))
                        {
                            // This method never sets IsEnabled back to true; re-enabling is left
                            // to the later steps in OnContextMenuOpening or to building a new
                            // menu.
                            menuItem.IsEnabled = false;
                        }
                    }
                    else if (this.Records != null && this.Records.Count < 2)
                    {
                        if (id.Equals("Sort"))
                        {
                            menuItem.IsEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the Column Heading context menu items.
        /// </summary>
        private void CreateDefaultColumnHeadingContextMenu()
        {
            // Builds the menu shown for a column label. The order of adding fixes the positions
            // used in OnContextMenuOpening: 0 Sort, 1 separator, 2 group by, 3 ungroup field, 4
            // ungroup all, 5 separator, 6 column selection, 7 separator, 8 hide, 9 unhide, 10
            // print, 11 export.
            MenuItem sortMenuItem = new MenuItem();
            sortMenuItem.Header = Utility.GetResources(GridContextMenuItem.SortMenuItem);
            // CommandTarget set to this grid routes each item's command to this control, where the
            // class command bindings from the static constructor pick it up; the Sort parent has
            // no command of its own.
            sortMenuItem.CommandTarget = this;

            MenuItem asc = new MenuItem();
            asc.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemAscending);
            asc.Command = DataGridCommands.SortColumnAsc;
            asc.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            asc.CommandTarget = this;

            MenuItem desc = new MenuItem();
            desc.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemDescending);
            desc.Command = DataGridCommands.SortColumnDesc;
            // The descending item uses the same icon file as the ascending one.
            desc.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            desc.CommandTarget = this;

            MenuItem groupByMenuItem = new MenuItem();
            groupByMenuItem.Header = Utility.GetResources(GridContextMenuItem.GroupbyFieldMenuItem);
            groupByMenuItem.Command = DataGridCommands.GroupByField;
            groupByMenuItem.CommandTarget = this;

            MenuItem unGroupFieldMenuItem = new MenuItem();
            unGroupFieldMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupFieldMenuItem);
            unGroupFieldMenuItem.Command = DataGridCommands.UnGroupField;
            unGroupFieldMenuItem.CommandTarget = this;

            MenuItem unGroupAllMenuItem = new MenuItem();
            unGroupAllMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnGroupAllMenuItem);
            unGroupAllMenuItem.Command = DataGridCommands.UnGroupAll;
            unGroupAllMenuItem.CommandTarget = this;
            
            MenuItem columnSelectionMenuItem = new MenuItem();
            columnSelectionMenuItem.Header = Utility.GetResources(GridContextMenuItem.ColumnSelectionMenuItem);
            columnSelectionMenuItem.Command = DataGridCommands.SelectColumns;
            columnSelectionMenuItem.Icon = Utility.GetImage(@".\images\select_columns_16.png");
            columnSelectionMenuItem.CommandTarget = this;
            
            MenuItem hideColumnMenuItem = new MenuItem();
            hideColumnMenuItem.Header = Utility.GetResources(GridContextMenuItem.HideColumnMenuItem);
            hideColumnMenuItem.Command = DataGridCommands.HideColumn;
            hideColumnMenuItem.CommandTarget = this;
            // Hide and unhide items are created collapsed, so they stay out of view unless
            // something makes them visible; their commands are still bound.
            hideColumnMenuItem.Visibility = System.Windows.Visibility.Collapsed;
            
            MenuItem unHideColumnMenuItem = new MenuItem();
            unHideColumnMenuItem.Header = Utility.GetResources(GridContextMenuItem.UnHideColumnMenuItem);
            unHideColumnMenuItem.Command = DataGridCommands.UnhideColumns;
            unHideColumnMenuItem.CommandTarget = this;
            unHideColumnMenuItem.Visibility = System.Windows.Visibility.Collapsed;
            
            MenuItem printColumnMenuItem = new MenuItem();
            printColumnMenuItem.Header = Utility.GetResources(GridContextMenuItem.PrintMenuItem);
            printColumnMenuItem.Command = DataGridCommands.Print;
            printColumnMenuItem.Icon = Utility.GetImage(@".\images\print_16.png");
            printColumnMenuItem.CommandTarget = this;
            
            MenuItem exportMenuItem = new MenuItem();
            exportMenuItem.Header = Utility.GetResources(GridContextMenuItem.ExportMenuItem);
            exportMenuItem.Command = DataGridCommands.ExportToExcel;
            exportMenuItem.Icon = Utility.GetImage(@".\images\export_16.png");
            exportMenuItem.CommandTarget = this;

            // Ascending and descending become a submenu under Sort.
            sortMenuItem.Items.Add(asc);
            sortMenuItem.Items.Add(desc);
            gridContextMenu.Items.Add(sortMenuItem);
            Separator s = new Separator();
            gridContextMenu.Items.Add(s);
            gridContextMenu.Items.Add(groupByMenuItem);
            gridContextMenu.Items.Add(unGroupFieldMenuItem);
            gridContextMenu.Items.Add(unGroupAllMenuItem);
            Separator s1 = new Separator();
            gridContextMenu.Items.Add(s1);
            gridContextMenu.Items.Add(columnSelectionMenuItem);
            Separator s2 = new Separator();
            gridContextMenu.Items.Add(s2);
            gridContextMenu.Items.Add(hideColumnMenuItem);
            gridContextMenu.Items.Add(unHideColumnMenuItem);
            gridContextMenu.Items.Add(printColumnMenuItem);
            gridContextMenu.Items.Add(exportMenuItem);
            // OnContextMenuOpening tests this name to decide whether to apply the group item
            // rules.
            gridContextMenu.Name = "ColumnHeading";

        }
        /// <summary>
        /// Creates the default context menu.
        /// </summary>
        public void CreateDefaultContextMenu()
        {
            // Appends a general menu to gridContextMenu without clearing it first, so each call
            // adds another full set of items. Its name "Default" means OnContextMenuOpening only
            // runs DisableContextMenus on it.
            MenuItem sortMenuItem = new MenuItem();
            sortMenuItem.Header = Utility.GetResources(GridContextMenuItem.SortMenuItem);
            sortMenuItem.CommandTarget = this;

            MenuItem asc = new MenuItem();
            asc.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemAscending);
            asc.Command = DataGridCommands.SortColumnAsc;
            asc.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            asc.CommandTarget = this;

            MenuItem desc = new MenuItem();
            desc.Header = Utility.GetResources(GridContextMenuItem.SortMenuItemDescending);
            desc.Command = DataGridCommands.SortColumnDesc;
            desc.Icon = Utility.GetImage(@".\images\sort_a_to_z_16.png");
            desc.CommandTarget = this;
            
            MenuItem exportToExcelMenuItem = new MenuItem();
            exportToExcelMenuItem.Header = Utility.GetResources(GridContextMenuItem.ExportMenuItem);
            // Export, print and preview items here carry no icons, unlike the heading menu.
            exportToExcelMenuItem.Command = DataGridCommands.ExportToExcel;
            exportToExcelMenuItem.CommandTarget = this;
            
            MenuItem printMenuItem = new MenuItem();
            printMenuItem.Header = Utility.GetResources(GridContextMenuItem.PrintMenuItem);
            printMenuItem.Command = DataGridCommands.Print;
            printMenuItem.CommandTarget = this;
            
            MenuItem printPreviewMenuItem = new MenuItem();
            printPreviewMenuItem.Header = Utility.GetResources(GridContextMenuItem.PreviewMenuItem);
            printPreviewMenuItem.Command = DataGridCommands.PrintPreview;
            printPreviewMenuItem.CommandTarget = this;
            
            MenuItem findMenuItem = new MenuItem();
            findMenuItem.Header = Utility.GetResources(GridContextMenuItem.FindMenuItem);
            // Find runs OnFind, which opens the find dialog over FindDialogList.
            findMenuItem.Command = DataGridCommands.Find;            
            findMenuItem.CommandTarget = this;
           
            MenuItem columnSelectionMenuItem = new MenuItem();
            columnSelectionMenuItem.Header = Utility.GetResources(GridContextMenuItem.ColumnSelectionMenuItem);
            columnSelectionMenuItem.Command = DataGridCommands.SelectColumns;           
            columnSelectionMenuItem.CommandTarget = this;

            sortMenuItem.Items.Add(asc);
            sortMenuItem.Items.Add(desc);
            gridContextMenu.Items.Add(sortMenuItem);
            gridContextMenu.Items.Add(exportToExcelMenuItem);
            gridContextMenu.Items.Add(printMenuItem);
            gridContextMenu.Items.Add(printPreviewMenuItem);
           
            gridContextMenu.Items.Add(findMenuItem);
            gridContextMenu.Items.Add(columnSelectionMenuItem);
            gridContextMenu.Name = "Default";

        }
        #endregion

        /// <summary>
        /// Initializes commands.
        /// </summary>
        private static void InitializeCommands()
        {

            // ExportToExcel command

            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.ExportToExcel, OnExportToExcelCommand));

            // Print command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.Print, OnPrintCommand));

            // QuickPrint 
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.QuickPrint, OnQuickPrintCommand));

            // PrintPreview 
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.PrintPreview, OnPrintPreviewCommand));

            // SelectColumns command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.SelectColumns, OnSelectColumns));

            // Find command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.Find, OnFind));

            // GroupByField command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.GroupByField, OnGroupBy));

            // UnGroupField command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.UnGroupField, OnUngroupField));

            // UnGroupAll command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.UnGroupAll, OnUngroupAll));

            // HideColumn command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.HideColumn, OnHideColumn));

            // UnhideColumns command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.UnhideColumns, OnUnhideColumn));

            // SortColumnASC command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.SortColumnAsc, OnSortColumnASC));

            // SortColumnDESC command
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.SortColumnDesc, OnSortColumnDESC));
            //SelectAll
            CommandManager.RegisterClassCommandBinding(
                typeof(GALDALINDataPresenter),
                new CommandBinding(DataGridCommands.SelectAll, OnSelectAll));
        }

        #region Menu Item Event Handler
        /// <summary>
        /// Event handler to handle Find dialog
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void OnFind(object sender, ExecutedRoutedEventArgs e)
        {
            // Exceptions from building or showing the dialog are caught and dropped, so no error
            // reaches the command caller.
            try
            {

                // The using block disposes the dialog after ShowDialog returns or throws. A sender
                // that is not a GALDALINDataPresenter reaches the dialog as null.
                using (GALDALINFindDialog dialog = new GALDALINFindDialog(sender as GALDALINDataPresenter, GALDALINDataPresenter.FindDialogList))
                {                    
                    dialog.ShowDialog();
                }
            }
            catch(Exception e1)
            {
                
            }
        }




        /// <summary>
        /// Event handler to handle Column Selection dialog.
        /// </summary>
        /// <param name="sender">GALDALINDataPresenter sender.</param>
        /// <param name="e">Command execute event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void OnSelectColumns(object sender, ExecutedRoutedEventArgs e)
        {
            // Declared outside the try so the catch can dispose a dialog that was created before
            // the failure.
            GALDALINColumnSelector dialog = null;
            try
            {
                // The dialog gets the grid, its field layouts and ExcludeColumnsSelection, which
                // is null unless a caller sets it.
                dialog = new GALDALINColumnSelector((GALDALINDataPresenter)sender, ((GALDALINDataPresenter)sender).FieldLayouts, ((GALDALINDataPresenter)sender).ExcludeColumnsSelection);
                dialog.ShowDialog();
                // On success the dialog is disposed here; on an exception the catch disposes it
                // and then drops the exception.
                dialog.Dispose();
            }
            catch (Exception e1)
            {
                if (dialog != null)
                    dialog.Dispose();
            }
        }


        /// <summary>
        /// Event handler to handle the KeyDown event to force focus back on the Grid.
        /// </summary>
        /// <param name="e">Keyboard event args.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Base handling runs first. The Shift+Tab step below does not mark the event handled,
            // so the key keeps routing afterwards.
            base.OnPreviewKeyDown(e);
            try
            {
                // Handle the shift tab for moving out of the grid to a control placed above it.

                if (e.Key == Key.Tab && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    if (this.Records != null && this.Records.Count > 0)
                    {
                        // Only the first cell of the first record is checked, and that record must
                        // be a DataRecord with cells, so a non-data first record skips the step.
                        if (this.Records[0] is DataRecord && ((DataRecord)this.Records[0]).Cells != null && ((DataRecord)this.Records[0]).Cells.Count > 0)
                        {
                            Infragistics.Windows.DataPresenter.CellValuePresenter cellPresenter =
                            Infragistics.Windows.DataPresenter.CellValuePresenter.FromCell(((DataRecord)this.Records[0]).Cells[0]);
                            if (cellPresenter != null)
                            {
                                if (cellPresenter.IsFocused)
                                {
                                    // Focus moves from that first cell up to the grid element in
                                    // the preview phase, ahead of the KeyDown handling for the
                                    // same key. OnGotKeyboardFocus then sees the cell as OldFocus
                                    // and, when that cell belongs to the active record, does not
                                    // push focus back into it.
                                    this.Focus();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Ignore exceptions
            }
        }


        /// <summary>
        /// Puts focus on the grid when this control is navigated to using Tab key.
        /// </summary>
        /// <param name="e">KeyboardFocusChangedEventArgs</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            try
            {
                // IsKeyboardFocused is true only when the grid element itself holds focus, not one
                // of its cells, so focus landing on a cell does not trigger forwarding.
                if (this.IsKeyboardFocused && this.IsKeyboardFocusWithin)
                {
                    // With an active data record, focus is forwarded to the first cell of that
                    // record.
                    if (ActiveRecord != null)
                    {
                        if (ActiveRecord is Infragistics.Windows.DataPresenter.DataRecord && ((Infragistics.Windows.DataPresenter.DataRecord)ActiveRecord).Cells.Count > 0)
                        {
                            Infragistics.Windows.DataPresenter.CellValuePresenter cellPresenter =
                            Infragistics.Windows.DataPresenter.CellValuePresenter.FromCell(((Infragistics.Windows.DataPresenter.DataRecord)ActiveRecord).Cells[0]);
                            // Forwarding is skipped when there was no previous focus, or when
                            // focus came from that same cell, as happens after the Shift+Tab step
                            // in OnPreviewKeyDown; otherwise focus would go straight back into the
                            // cell.
                            if (e.OldFocus != null && !(e.OldFocus.Equals(cellPresenter)) && cellPresenter != null)
                            {
                                cellPresenter.Focus();
                            }
                        }
                    }
                    else
                    {
                        // Without an active record, focus goes to the first cell of the first
                        // record. Records[0] is cast to DataRecord directly, so a non-data first
                        // record throws; the catch drops the exception and focus stays on the
                        // grid.
                        if (this.Records.Count > 0)
                        {
                            if (((Infragistics.Windows.DataPresenter.DataRecord)this.Records[0]).Cells.Count > 0)
                            {
                                Infragistics.Windows.DataPresenter.CellValuePresenter cellPresenter =
                                Infragistics.Windows.DataPresenter.CellValuePresenter.FromCell(((Infragistics.Windows.DataPresenter.DataRecord)this.Records[0]).Cells[0]);
                                if (cellPresenter != null)
                                {
                                    cellPresenter.Focus();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Ignore exceptions.
            }

        }
        /// <summary>
        /// Raised when a FieldLayout is being assigned to a PresentationItem. Customize Column Header title.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs args)
        {
            base.OnAssigningFieldLayoutToItem(args);
            // An exception while relabeling is dropped, and the loop stops there, so the remaining
            // fields of that layout keep their labels.
            try
            {
                // Runs each time a layout is assigned to an item. Every field whose Label is a
                // string has it replaced with the result of DataGridCommands.GetTitleCaseOfString,
                // while labels of other types are left alone.
                foreach (Field field in args.FieldLayout.Fields)
                {
                    if (field.Label != null && field.Label is String)
                    {
                        field.Label = DataGridCommands.GetTitleCaseOfString(field.Label.ToString());
                    }
                }
            }
            catch (Exception e1)
            {
                // Ignore exceptions.
            }

        }
        #endregion

        /// <summary>
        /// Fields handed to the column selector dialog by OnSelectColumns; it is null until set.
        /// </summary>
        public List<Field> ExcludeColumnsSelection { get; set; }
        #region Custom Code
        /// <summary>
        /// Static class handler registered in the static constructor for MouseUp on every instance,
        /// handled events included. For a right click inside a cell it moves activation to that
        /// cell or to its record, depending on RightClickAction; clicks outside any
        /// CellValuePresenter, and RightClickAction None, change nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Errors during activation are caught and dropped, so a right click never surfaces an
            // exception.
            try
            {
                if (e.ChangedButton == MouseButton.Right)
                {
                    GALDALINDataPresenter control = sender as GALDALINDataPresenter;
                    //Change active record to the row being right-clicked on
                    if (control != null && control.RightClickAction != RightClickAction.None)
                    {
                        // Walks up from the clicked element to the enclosing CellValuePresenter; a
                        // click on a label finds none.
                        CellValuePresenter cvp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), true) as CellValuePresenter;
                        if (cvp != null)
                        {
                            // SelectRecord activates the whole record, which changes selection;
                            // SelectCell below activates only the cell.
                            if (control.RightClickAction == RightClickAction.SelectRecord)
                            {
                                // make this cell's record the active record; this will change selection
                                cvp.Record.IsActive = true;
                            }
                            if (control.RightClickAction == RightClickAction.SelectCell)
                            {
                                 cvp.IsActive = true;
                                                              
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // some exception eg (April 05, 2011) thrown when right clicking the GALDALIN datagrid but the message not shown.
            }
        }

        /// <summary>
        /// Hands the grid to GALDALINDataGridExportsAndPrint.ExportToExcel; a sender of another
        /// type does nothing.
        /// </summary>
        private static void OnExportToExcelCommand(object sender, ExecutedRoutedEventArgs e)
        {            
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            if (control != null)
            {
                GALDALINDataGridExportsAndPrint.ExportToExcel(control);
            }
        }

        /// <summary>
        /// Print passes true and QuickPrint passes false as the showDialog argument of PrintGrid.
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
        /// Handles the Print Command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="showDialog"></param>
        private static void PrintGrid(object sender, bool showDialog)
        {
            // Shared by Print and QuickPrint. Only a GALDALINDataPresenter sender is printed, with
            // showDialog forwarded unchanged to GALDALINDataGridExportsAndPrint.Print.
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            if (control != null)
            {
                GALDALINDataGridExportsAndPrint.Print(control, showDialog);
            }
        }

        /// <summary>
        /// Event handler to handle GroupBy Field.
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnGroupBy(object sender, ExecutedRoutedEventArgs e)
        {
            // Works on the first field layout only and needs selectedField to be set by an earlier
            // label right-click.
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            // A new group-by description keyed by the field's name.
            FieldSortDescription g = new FieldSortDescription();
            g.FieldName = selectedField.Name.ToString();
            g.IsGroupBy = true;
            // When the first layout's SortedFields contains g and the field's existing entry is a
            // plain sort, g is added as it is. In every other case the plain sort entries are
            // cleared first, keeping the group-by ones, and then g is added, so adding a group
            // drops any column sorts that are not groups.
            if (control.FieldLayouts[0].SortedFields.Contains(g) && !control.FieldLayouts[0].SortedFields[selectedField].IsGroupBy)
            {
                control.FieldLayouts[0].SortedFields.Add(g);
            }
            else
            {
                control.FieldLayouts[0].SortedFields.ClearNonGroupByFields();
                control.FieldLayouts[0].SortedFields.Add(g);
            }
        }

        /// <summary>
        /// Event handler to handle UnGroupField.
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnUngroupField(object sender, ExecutedRoutedEventArgs e)
        {
            // Removes the selected field's entry from SortedFields in every layout, whether that
            // entry is a group or a plain sort; layouts without the field are untouched.
            foreach (FieldLayout layout in (sender as GALDALINDataPresenter).FieldLayouts)
            {
                if (layout.SortedFields.Contains(selectedField))
                {
                    layout.SortedFields.RemoveAt(layout.SortedFields.IndexOf(selectedField));
                }
            }
        }

        /// <summary>
        /// Event handler to handle Ungroup All
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnUngroupAll(object sender, ExecutedRoutedEventArgs e)
        {
            // Clears SortedFields in every layout, so plain column sorts are removed along with
            // the groups.
            foreach (FieldLayout layout in (sender as GALDALINDataPresenter).FieldLayouts)
            {
                layout.SortedFields.Clear();
            }
        }

        /// <summary>
        /// Event handler to handle HideColumn.
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnHideColumn(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataPresenter galdalinDataPresenter = sender as GALDALINDataPresenter;
            // Stops at the first field equal to selectedField across all layouts, so only that one
            // field is collapsed; if no field matches, nothing changes.
            bool hide = false;
            foreach (FieldLayout layout in (galdalinDataPresenter).FieldLayouts)
            {
                foreach (Field f in layout.Fields)
                {
                    // Compared with object.Equals against the stored field instance.
                    if (((object)f).Equals(selectedField))
                    {
                        f.Visibility = System.Windows.Visibility.Collapsed;
                        hide = true;
                    }
                    if (hide)
                        break;
                }
                if (hide)
                    break;
            }
        }

        /// <summary>
        /// Event handler to handle Unhide Column
        /// </summary>
        /// <param name="sender">GALDALINGridContorl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnUnhideColumn(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (FieldLayout layout in (sender as GALDALINDataPresenter).FieldLayouts)
            {
                foreach (Field f in layout.Fields)
                {
                    // Makes every non-visible field visible in all layouts, except those whose
                    // DataType.Name is exactly "Guid"; both Collapsed and Hidden fields count as
                    // not visible.
                    if (f.DataType.Name != "Guid" && f.Visibility != System.Windows.Visibility.Visible)
                    {
                        f.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Event handler to handle Sort in ASC mode
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnSortColumnASC(object sender, ExecutedRoutedEventArgs e)
        {
            // Both sort handlers pass a mode string; CustomSorting treats "ASC" as ascending and
            // any other text as descending.
            CustomSorting(sender, "ASC");
        }
        /// <summary>
        /// Event handler to handle Sort in DESC mode
        /// </summary>
        /// <param name="sender">GALDALINGridControl sender</param>
        /// <param name="e">Command execute event args.</param>
        private static void OnSortColumnDESC(object sender, ExecutedRoutedEventArgs e)
        {
            CustomSorting(sender, "DESC");
        }

        /// <summary>
        /// Selects all records in the grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            // Casts the sender and forwards it; a sender of another type arrives as null.
            OnSelectAll(sender as GALDALINDataPresenter);            
        }
        /// <summary>
        /// Selects all the records in the grid.
        /// </summary>
        /// <param name="control"></param>
        private static void OnSelectAll(GALDALINDataPresenter control)
        {
            // Nothing happens when the grid has no records.
            if (control.Records != null && control.Records.Count > 0)
            {
                allDataRecordColl.Clear();
                // Fills the shared buffer from ViewableRecords through
                // Utility.GetAllDataRecordsofGrid, then adds each record to the selection one at a
                // time.
                Utility.GetAllDataRecordsofGrid(allDataRecordColl, control.ViewableRecords);
                foreach (Record t in allDataRecordColl)
                {
                    control.SelectedItems.Records.Add(t);
                }
            }
        }

        /// <summary>
        /// Performs the selected sort on current column.
        /// </summary>
        /// <param name="sender">datagrid control.</param>
        /// <param name="sortMode">ASC/DESC.</param>
        private static void CustomSorting(object sender, string sortMode)
        {
            // Needs selectedField to be set by a label right-click.
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            FieldSortDescription f1 = new FieldSortDescription();
            if (sortMode.Equals("ASC"))
            {
                f1.Direction = ListSortDirection.Ascending;
            }
            else
            {
                f1.Direction = ListSortDirection.Descending;
            }
            f1.Field = selectedField;
            f1.FieldName = selectedField.Name.ToString();
            // Uses the first layout that contains selectedField; if no layout does, index 0 is
            // used.
            int layoutIndex = 0;
            foreach (FieldLayout layout in control.FieldLayouts)
            {
                if (layout.Fields.Contains(selectedField))
                {
                    layoutIndex = control.FieldLayouts.IndexOf(layout);
                    break;
                }
            }
            // Example: SortedFields is [Region group-by, Name ascending]. Sorting Name descending
            // removes Name and appends Name descending, giving [Region group-by, Name descending].
            // Sorting Amount ascending, not yet present, first clears the non-group entries to
            // [Region group-by] and then appends, giving [Region group-by, Amount ascending].
            if (control.FieldLayouts[layoutIndex].SortedFields.Contains(selectedField))
            {
                if (control.FieldLayouts[layoutIndex].SortedFields[selectedField].IsGroupBy)
                {
                    // A group-by entry keeps its group-by flag, so re-sorting a grouped field
                    // changes only that group's direction.
                    f1.IsGroupBy = true;
                }
                int index = control.FieldLayouts[layoutIndex].SortedFields.IndexOf(selectedField);
                // The old entry is removed before the new one is added, so the field appears only
                // once.
                control.FieldLayouts[layoutIndex].SortedFields.RemoveAt(index);
                control.FieldLayouts[layoutIndex].SortedFields.Add(f1);
            }
            else
            {
                // A newly sorted field replaces all plain sorts but leaves groups in place, so
                // only one plain sort column is kept at a time.
                control.FieldLayouts[layoutIndex].SortedFields.ClearNonGroupByFields();
                control.FieldLayouts[layoutIndex].SortedFields.Add(f1);
            }
        }

        /// <summary>
        /// Handles the PrintPreview Command.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPrintPreviewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            GALDALINDataPresenter control = sender as GALDALINDataPresenter;
            if (control != null)
            {
                // Passes the PrintPreviewTitle value as the preview title; a sender of another
                // type does nothing.
                GALDALINDataGridExportsAndPrint.OnPrintPreview(control, control.PrintPreviewTitle);
            }
        }
        #endregion

        #region HeaderFooter
        /// <summary>
        /// Contains RightClickAction.
        /// </summary>
        private RightClickAction rightClickAction;
        /// <summary>
        /// Gets or sets rightClickAction.
        /// </summary>
        public RightClickAction RightClickAction
        {
            // Read by OnMouseButtonUp to decide what a right click on a cell activates.
            get { return rightClickAction; }
            set { rightClickAction = value; }
        }
        /// <summary>
        /// Contains collection of headers to show the header information on header of the datagrid.
        /// </summary>
        private List<System.Windows.Controls.Control> _header;
        /// <summary>
        /// Gets or sets header.
        /// </summary>
        public List<System.Windows.Controls.Control> Header
        {
            // A list of controls meant for display above the grid; this class only stores it.
            get { return _header; }
            set { _header = value; }
        }
        #endregion
        #region ColumnSelectionChanged Event

        /// <summary>
        /// Calls the CLR ColumnSelectionChanged event with the caller's sender and args; with no
        /// subscribers it does nothing. It does not raise the routed ColumnSelectionChangedEvent
        /// declared below.
        /// </summary>
        public void RaiseColumnSelectionChangedEvent(object sender, ColumnSelectionChangedEventArgs args)
        {
            if (ColumnSelectionChanged != null)
            {
                ColumnSelectionChanged(sender, args);
            }
        }
        //Identify and register a routed event with the WPF event system
        public static readonly RoutedEvent ColumnSelectionChangedEvent = EventManager.RegisterRoutedEvent("ColumnSelectionChanged",
                                                                                                                RoutingStrategy.Bubble, typeof(ColumnSelectionChangedEventHandler), typeof(GALDALINColumnSelector));
        //Provide CLR accessors for the event
        public event ColumnSelectionChangedEventHandler ColumnSelectionChanged;

        /// <summary>
        /// Raises the SearchTextFound event.
        /// </summary>
        /// <param name="args">The event</param>
        public void RaiseSearchTextFoundEvent(SearchTextFoundEventArgs args)
        {
            // Public entry point that forwards to OnSearchTextFound, which raises SearchTextFound
            // with this grid as sender.
            OnSearchTextFound(args);
        }

        /// <summary>
        ///  Raises the SearchTextFound event.
        /// </summary>
        /// <param name="args">The event</param>
        private void OnSearchTextFound(SearchTextFoundEventArgs args)
        {
            // Nothing happens when no handler is subscribed.
            if (SearchTextFound != null)
            {
                // Notify event handlers subscribed to the event.
                SearchTextFound(this, args);
            }
        }
        #endregion

    }
}

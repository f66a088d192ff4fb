/*
 * Shows a modal window with two data grids, one bound to the reference data and one to the
 * delete-processed data, each with print, email and save-as controls and a right-click menu.
 * Callers go through the static Show overloads, which fill one shared static instance, collapse
 * any grid that ends up with zero records, block in ShowDialog, and then drop the instance so the
 * next call builds a fresh window. On right click the clicked column is stored in the static
 * selectedField, and when the menu opens EnableDisableSortMenu reads it to set the sort items. The
 * menu helpers find items by fixed positions, so they rely on the item order built by the two
 * CreateContextMenu methods. Two focus flags take turns, so the first record is selected only when
 * focus moves from one grid to the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Threading;
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Imaging;
using Infragistics.Windows;
using System.Windows.Input;
using System.Linq;
using Infragistics.Windows.Selection;

namespace MELRILIX.CommonUIFramework.Controls {
    public partial class GALDALINDeleteMultiple : Window,IDisposable {
        /// <summary>
        /// Backing field for ActiveReferenceDataSource; the grid gets its copy through the property
        /// setter, not from this field directly.
        /// </summary>
        private IEnumerable _activeReferenceDataSource;
        private IEnumerable _deleteProcessedDataSource;
        private string _productName = string.Empty;
        /// <summary>
        /// When a flag is true, the next GotFocus on that grid selects its first record. Each
        /// GotFocus handler clears its own flag and re-arms the other one, so the work runs once
        /// each time focus switches grids. Both start true, so whichever grid is focused first gets
        /// it.
        /// </summary>
        bool activeReferenceGridFocus=true;
        bool deleteProcessedGridFocus=true;

        /// <summary>
        /// Show reuses this instance while it is non-null and sets it to null once ShowDialog
        /// returns. A closed WPF Window cannot be shown again, so each later call builds a new one.
        /// Dispose also clears it.
        /// </summary>
        private static GALDALINDeleteMultiple galdalinDeleteMultipleEntities = new GALDALINDeleteMultiple();

        /// <summary>
        /// Static, so every instance shares it. SetContextMenusForGrid sets it on each right click
        /// over a cell or label, and EnableDisableSortMenu reads it. Nothing clears it, so a click
        /// elsewhere keeps the previously captured field.
        /// </summary>
        static Field selectedField = null;
        /// <summary>
        /// Overwritten each time EnableDisableSortMenu runs, taken from the sort submenu of
        /// whichever grid's menu is opening.
        /// </summary>
        MenuItem sortAscItem = null;
        MenuItem sortDscItem = null;

        FieldLayout _activeReferenceGridLayout;
        /// <summary>
        /// Assigning a layout removes every existing layout from the grid and installs only this
        /// one. The grid is left untouched only when its FieldLayouts collection is null.
        /// </summary>
        public FieldLayout ActiveReferenceGridLayout {
            get { return _activeReferenceGridLayout; }
            set {
                _activeReferenceGridLayout = value;
                if (grdActiveReferences.FieldLayouts != null) {
                    grdActiveReferences.FieldLayouts.Clear();
                    grdActiveReferences.FieldLayouts.Add(_activeReferenceGridLayout);
                }
            }
        }
        /// <summary>
        /// Same replace-all behaviour as ActiveReferenceGridLayout, applied to the delete-processed
        /// grid.
        /// </summary>
        FieldLayout _deleteProcessedGridLayout;
        public FieldLayout DeleteProcessedGridLayout
        {
            get { return _deleteProcessedGridLayout; }
            set {
                _deleteProcessedGridLayout = value;
                if (grdDeleteProcessed.FieldLayouts != null) {
                    grdDeleteProcessed.FieldLayouts.Clear();
                    grdDeleteProcessed.FieldLayouts.Add(_deleteProcessedGridLayout);
                }
            }
        }
        public IEnumerable ActiveReferenceDataSource {
            get { return _activeReferenceDataSource; }
            set {
                _activeReferenceDataSource = value;
                // Clearing DataSource first means the grid sees a change and rebinds even when the
                // same collection object is assigned again.
                grdActiveReferences.DataSource = null;
                grdActiveReferences.DataSource = _activeReferenceDataSource;
            }
        }
        public IEnumerable DeleteProcessedDataSource {
            get { return _deleteProcessedDataSource; }
            set {
                _deleteProcessedDataSource = value;
                // Reset to null for the same reason as in ActiveReferenceDataSource: a repeated
                // assignment of the same collection still rebinds.
                grdDeleteProcessed.DataSource = null;
                grdDeleteProcessed.DataSource = _deleteProcessedDataSource;
            }
        }
        public string ProductName {
            get {
                return _productName;
            }
            // Writes the lower-cased name into both grids' labels. The value must not be null,
            // because ToLower is called on it.
            set { _productName = value; lblProduct.Content = lblProductForDeleteProcessed.Content= _productName.ToLower(); }
        }
        public GALDALINDeleteMultiple() {
            InitializeComponent();
            InitializeEvents();
            // Each print image runs the grid Print command, and CommandTarget sends that command
            // to its own grid rather than to whichever element has focus.
            imgPrintForAF.Command = DataGridCommands.Print;
            imgPrintForDP.Command = DataGridCommands.Print;
            imgPrintForAF.CommandTarget = grdActiveReferences;
            imgPrintForDP.CommandTarget = grdDeleteProcessed;
        }
        private void InitializeEvents() {
            // A single click on a cell puts it into edit mode in both grids. Field moving is
            // limited to the card area and to positions within a record.
            grdDeleteProcessed.FieldSettings.CellClickAction = CellClickAction.EditCell;
            grdActiveReferences.FieldSettings.CellClickAction = CellClickAction.EditCell;
            grdDeleteProcessed.FieldLayoutSettings.AllowFieldMoving = AllowFieldMoving.OnlyWithinCardArea | AllowFieldMoving.WithinRecord;
            grdActiveReferences.FieldLayoutSettings.AllowFieldMoving = AllowFieldMoving.OnlyWithinCardArea | AllowFieldMoving.WithinRecord;
            imgEmailForAF.Click += new RoutedEventHandler(imgEmailForAF_Click);
            imgEmailForDP.Click += new RoutedEventHandler(imgEmailForDP_Click);
            imgSaveAsForAF.Click += new RoutedEventHandler(imgSaveAsForAF_Click);
            imgSaveAsForDP.Click += new RoutedEventHandler(imgSaveAsForDP_Click);
            // The right-click handlers set up each grid's context menu. The RecordsInViewChanged
            // handlers keep the email and save-as controls in step with the record count.
            grdActiveReferences.MouseRightButtonUp += grdActiveReferences_MouseRightButtonUp;
            grdActiveReferences.RecordsInViewChanged += new EventHandler<RecordsInViewChangedEventArgs>(grdActiveReferences_RecordsInViewChanged);
            grdDeleteProcessed.RecordsInViewChanged += new EventHandler<RecordsInViewChangedEventArgs>(grdDeleteProcessed_RecordsInViewChanged);
            grdDeleteProcessed.MouseRightButtonUp += grdDeleteProcessed_MouseRightButtonUp;
            this.Loaded += new RoutedEventHandler(GALDALINDeleteMultiple_Loaded);
            grdDeleteProcessed.GotFocus += new RoutedEventHandler(grdDeleteProcessed_GotFocus);
            grdActiveReferences.GotFocus += new RoutedEventHandler(grdActiveReferences_GotFocus);
            grdActiveReferences.ContextMenuOpening+=new ContextMenuEventHandler(grdActiveReferences_ContextMenuOpening);
            grdDeleteProcessed.ContextMenuOpening += new ContextMenuEventHandler(grdDeleteProcessed_ContextMenuOpening);
        }
        /// <summary>
        /// Email and save-as are enabled only while the grid holds at least one record. For
        /// example, an empty data source gives Records.Count 0, and both images are disabled.
        /// </summary>
        void grdDeleteProcessed_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e) {
            if (grdDeleteProcessed != null && grdDeleteProcessed.Records != null && grdDeleteProcessed.Records.Count > 0) {
                imgEmailForDP.IsEnabled = true;
                imgSaveAsForDP.IsEnabled = true;
            }
            else {
                imgEmailForDP.IsEnabled = false;
                imgSaveAsForDP.IsEnabled = false;
            }
        }
        void grdActiveReferences_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e) {
            if (grdActiveReferences != null && grdActiveReferences.Records != null && grdActiveReferences.Records.Count > 0) {
                imgSaveAsForAF.IsEnabled = true;
                imgEmailForAF.IsEnabled = true;
            }
            else {
                imgEmailForAF.IsEnabled = false;
                imgSaveAsForAF.IsEnabled = false;
            }
        }
        /// <summary>
        /// The order matters: first the sort and select-all items are disabled for grids with at
        /// most one record, then the ascending and descending sub-items are set for the clicked
        /// column. The header strings passed in are the ones used by
        /// CreateContextMenuForProcessedEntitiesGrid.
        /// </summary>
        void grdDeleteProcessed_ContextMenuOpening(object sender, ContextMenuEventArgs e) {           
            DisableSortAndSelectAll(grdDeleteProcessed, CommonUIStrings.SortAltR, CommonUIStrings.SelectAllAltC);
            EnableDisableSortMenu(grdDeleteProcessed);       
        }
        /// <summary>
        /// Passes the header strings used by CreateContextMenuForActiveReferncesGrid, so the header
        /// checks match this grid's menu.
        /// </summary>
        void grdActiveReferences_ContextMenuOpening(object sender, ContextMenuEventArgs e) {           
            DisableSortAndSelectAll(grdActiveReferences, CommonUIStrings.SortAltO, CommonUIStrings.Select_All);
            EnableDisableSortMenu(grdActiveReferences);       
        }

        /// <summary>
        /// When the grid has zero or one record, sorting and select-all have nothing useful to do.
        /// This disables the top-level sort item at position 0 and the select-all item at position
        /// 5, but only if their headers match. Those positions follow the build order sort,
        /// separator, print, email, save as, select all. The indexing requires at least six items,
        /// with MenuItems at 0 and 5.
        /// </summary>
        private void DisableSortAndSelectAll(GALDALINDataGrid galdalinGrid,string sortText,string selectAllText) {
            if (galdalinGrid.Records != null && galdalinGrid.Records.Count <= 1) {
                if (galdalinGrid.ContextMenu != null && galdalinGrid.ContextMenu.Items != null) {
                    if ((galdalinGrid.ContextMenu.Items[0] as MenuItem).Header.Equals(sortText)) {
                        (galdalinGrid.ContextMenu.Items[0] as MenuItem).IsEnabled = false;
                    }
                    if ((galdalinGrid.ContextMenu.Items[5] as MenuItem).Header.Equals(selectAllText)) {
                        (galdalinGrid.ContextMenu.Items[5] as MenuItem).IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on right click, before the menu is set up, so the grid has an active record and
        /// cell. If nothing is active, the first record becomes active and selected. Then, if there
        /// is no active cell and the active record is a DataRecord, its first cell becomes active.
        /// An existing active record or cell is left as it is.
        /// </summary>
        private void SetFocusOnGrid(GALDALINDataGrid galdalinGrd) {
            if (galdalinGrd != null && galdalinGrd.Records != null && galdalinGrd.Records.Count > 0) {
                if (galdalinGrd.ActiveRecord == null) {
                    galdalinGrd.ActiveRecord = galdalinGrd.Records[0];
                    galdalinGrd.ActiveRecord.IsSelected = true;
                }
                if (galdalinGrd.ActiveCell == null && galdalinGrd.ActiveRecord != null && galdalinGrd.ActiveRecord is DataRecord) {
                    galdalinGrd.ActiveCell = (galdalinGrd.ActiveRecord as DataRecord).Cells[0];
                }
            }
        }
        /// <summary>
        /// Unlike SetFocusOnGrid, this forces the first record to be active and selected whenever
        /// it is not already selected, even if another record is active. For example, if record 3
        /// is active and record 0 is unselected, activation moves to record 0. No active cell is
        /// set.
        /// </summary>
        private void SetActiveRecord(GALDALINDataGrid galdalinGrd) {
            if (galdalinGrd != null && galdalinGrd.Records != null && galdalinGrd.Records.Count > 0) {
                if (galdalinGrd.ActiveRecord == null) {
                    galdalinGrd.ActiveRecord = galdalinGrd.Records[0];
                    galdalinGrd.ActiveRecord.IsSelected = true;
                }
                if (galdalinGrd.Records[0].IsSelected == false) {
                    galdalinGrd.ActiveRecord = galdalinGrd.Records[0];
                    galdalinGrd.ActiveRecord.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// GotFocus is a bubbling routed event, so it also fires when elements inside the grid take
        /// focus. The flag stops those repeats from resetting the selection until the other grid
        /// has been focused.
        /// </summary>
        void grdActiveReferences_GotFocus(object sender, RoutedEventArgs e) {
            if (activeReferenceGridFocus) {
                SetActiveRecord(grdActiveReferences);
                activeReferenceGridFocus = false;
                deleteProcessedGridFocus = true;
            }
        }
        void grdDeleteProcessed_GotFocus(object sender, RoutedEventArgs e) {
            if (deleteProcessedGridFocus) {
                SetActiveRecord(grdDeleteProcessed);
                activeReferenceGridFocus = true;
                deleteProcessedGridFocus = false;
            }
        }

        /// <summary>
        /// Runs after Show has already collapsed any empty grid, so the visibilities checked here
        /// are final. The reference grid gets the first-record highlight whenever it is visible.
        /// The processed grid gets it only when it is visible and the reference grid is collapsed.
        /// If both are collapsed, nothing is highlighted.
        /// </summary>
        void GALDALINDeleteMultiple_Loaded(object sender, RoutedEventArgs e) {
            if (grdActiveReferences.Visibility == Visibility.Visible && grdDeleteProcessed.Visibility == Visibility.Visible) {
                HighlightFirstRecord(grdActiveReferences);
                return;
            }
            if (grdActiveReferences.Visibility == Visibility.Visible && grdDeleteProcessed.Visibility == Visibility.Collapsed) {
                HighlightFirstRecord(grdActiveReferences);
                return;
            }
            if (grdDeleteProcessed.Visibility == Visibility.Visible && grdActiveReferences.Visibility == Visibility.Collapsed) {
                HighlightFirstRecord(grdDeleteProcessed);
                return;
            }            
        }
        /// <summary>
        /// Marks record 0 as selected and active. An empty or null record collection is left
        /// unchanged.
        /// </summary>
        private void HighlightFirstRecord(GALDALINDataGrid deleteGrid) {
                if (deleteGrid != null && deleteGrid.Records != null && deleteGrid.Records.Count > 0) {
                    deleteGrid.Records[0].IsSelected = true;
                    deleteGrid.Records[0].IsActive = true;
                }
        }

        /// <summary>
        /// Focuses the grid, gives it an active record and cell, and records the clicked field. A
        /// menu is built only while the grid has no ContextMenu. After the first assignment the
        /// early return below is always taken, so the menu is created once per grid and then
        /// reused.
        /// </summary>
        void grdDeleteProcessed_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            grdDeleteProcessed.Focus();
            SetFocusOnGrid(grdDeleteProcessed);
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null) { return; }
            grdDeleteProcessed.SetDefaultContextMenus(sender, e);
            grdDeleteProcessed.DisableGroupByContextMenu();
            SetContextMenusForGrid(sender, e);
            //If ContextMenu is set it means there is no need to show the default contextmenu,stop the bubbling of event up the visual tree.
            if (grdDeleteProcessed.ContextMenu != null) { return; }
            // A right click inside the group-by area never builds the menu, so the grid stays
            // without one until a click lands elsewhere.
            DependencyObject groupByArea = Utilities.GetAncestorFromType(source, typeof(GroupByArea), true);
            if (groupByArea is GroupByArea) { return; }
            // The built menu gets the processed-grid headers and handlers, which match the strings
            // used in grdDeleteProcessed_ContextMenuOpening.
            grdDeleteProcessed.ContextMenu = CreateContextMenuForProcessedEntitiesGrid();
        }
        /// <summary>
        /// Same sequence as grdDeleteProcessed_MouseRightButtonUp, applied to the reference grid
        /// and its own menu builder.
        /// </summary>
        void grdActiveReferences_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            grdActiveReferences.Focus();
            SetFocusOnGrid(grdActiveReferences);
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null) { return; }
            grdActiveReferences.SetDefaultContextMenus(sender, e);
            grdActiveReferences.DisableGroupByContextMenu();
            SetContextMenusForGrid(sender, e);
            //If ContextMenu is set it means there is no need to show the default contextmenu,stop the bubbling of event up the visual tree.
            if (grdActiveReferences.ContextMenu != null) { return; }
            DependencyObject groupByArea = Utilities.GetAncestorFromType(source, typeof(GroupByArea), true);
            if (groupByArea is GroupByArea) { return; }
            grdActiveReferences.ContextMenu = CreateContextMenuForActiveReferncesGrid();
        }


        
        /// <summary>
        /// Get Field object if user clicks on ColumnHeader or Label, to enable disable sort menu.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void SetContextMenusForGrid(object sender, MouseButtonEventArgs e) {
            // Checks are made in order: an enclosing cell presenter first, then the clicked
            // element itself as a label presenter, then an enclosing label presenter. The first
            // match wins; if none matches, selectedField keeps its previous value.
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null) { return; }

            CellValuePresenter cellPresenter = Utilities.GetAncestorFromType(source, typeof(CellValuePresenter), true) as CellValuePresenter;
            if (cellPresenter != null) {
                selectedField = cellPresenter.Field;
            }
            else if (source is LabelPresenter) {
                // The is-test above already guarantees the cast succeeds, so the null check that
                // follows always passes.
                LabelPresenter labelPresenter = source as LabelPresenter;
                if (labelPresenter != null) {
                    selectedField = labelPresenter.Field;
                }
            }
            else {
                LabelPresenter labelPresenterParent = Utilities.GetAncestorFromType(source, typeof(LabelPresenter), true) as LabelPresenter;
                if (labelPresenterParent != null) {
                    selectedField = labelPresenterParent.Field;
                }
            }
        }

        /// <summary>
        /// Exits without change when there is no menu, when it has no items, or when it has only
        /// one item. It also exits if item 0 is not a MenuItem with at least two sub-items, taken
        /// as ascending at index 0 and descending at index 1.
        /// </summary>
        private void EnableDisableSortMenu(GALDALINDataGrid galdalinGrid) {
            if ((galdalinGrid.ContextMenu != null && galdalinGrid.ContextMenu.Items == null) || galdalinGrid.ContextMenu == null || galdalinGrid.ContextMenu.Items.Count == 0)
                return;
            if (galdalinGrid.ContextMenu.Items.Count > 1) {
                var sortItem = galdalinGrid.ContextMenu.Items[0] as MenuItem;//SortCoumnAscDesc
                if (sortItem == null || sortItem.Items.Count < 2)
                    return;

                sortAscItem = sortItem.Items[0] as MenuItem;
                sortDscItem = sortItem.Items[1] as MenuItem;

                if (selectedField != null) {
                    // Only the first field layout's sorted fields are consulted, so the grid must
                    // have at least one layout at this point.
                    if (galdalinGrid.FieldLayouts[0].SortedFields.Count > 0) {
                        // For example, if the clicked column is sorted ascending, "ascending" is
                        // disabled and "descending" is enabled; a descending column gets the
                        // reverse.
                        if (galdalinGrid.FieldLayouts[0].SortedFields.Contains(selectedField) || selectedField.SortStatus != Infragistics.Windows.Controls.SortStatus.None) {
                            if (selectedField.SortStatus == Infragistics.Windows.Controls.SortStatus.Ascending) {
                                sortAscItem.IsEnabled = false;
                                sortDscItem.IsEnabled = true;
                                return;
                            }
                            else if (selectedField.SortStatus == Infragistics.Windows.Controls.SortStatus.Descending) {
                                sortAscItem.IsEnabled = true;
                                sortDscItem.IsEnabled = false;
                                return;
                            }
                            // The field is listed as sorted but has status None, so both sub-items
                            // keep whatever state the previous opening left them in.
                            return;
                        }
                    }
                }
                // Reached when no field was captured, when the layout has no sorted fields, or
                // when the clicked field is not sorted. Both directions are then offered.
                sortAscItem.IsEnabled = true;
                sortDscItem.IsEnabled = true;
            }
        }
        /// <summary>
        /// BitmapImage properties can only be set between BeginInit and EndInit. DecodePixelWidth
        /// decodes the image at 16 pixels wide, and with no height given the aspect ratio is kept.
        /// The path is treated as a relative URI.
        /// </summary>
        private System.Windows.Controls.Image GetImage(string imagePath)
        {
            System.Windows.Controls.Image m_Image = new System.Windows.Controls.Image();
            BitmapImage m_Image_Data = new BitmapImage();
            m_Image_Data.BeginInit();
            m_Image_Data.UriSource = new System.Uri(imagePath, UriKind.Relative);
            m_Image_Data.DecodePixelWidth = 16;
            m_Image_Data.EndInit();
            m_Image.Source = m_Image_Data;
            return m_Image;
        }
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private ContextMenu CreateContextMenuForActiveReferncesGrid() {
            // The item order built here is sort, separator, print, email, save as, select all.
            // DisableSortAndSelectAll and EnableDisableSortMenu index into it by position, so
            // reordering items breaks them.
            ContextMenu grdReferenceContextMenu = new ContextMenu();
            MenuItem sortMenu = new MenuItem()
            {
                Header = CommonUIStrings.SortAltO
            };
            MenuItem sortAscMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.Sort_Ascending,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_a_to_z_16.png"),
                Command = DataGridCommands.SortColumnAsc
            };
            sortMenu.Items.Add(sortAscMenuItem);
            MenuItem sortDscMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.Sort_Descending,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_z_to_a_16.png"),
                Command = DataGridCommands.SortColumnDesc
            };
            sortMenu.Items.Add(sortDscMenuItem);
            grdReferenceContextMenu.Items.Add(sortMenu);
            var menuItemSeparator1 = new Separator();
            grdReferenceContextMenu.Items.Add(menuItemSeparator1);

            MenuItem printMenuItem = new MenuItem()
            {
                Header = CommonUIStrings._Print,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/print_16.png"),
                Command = DataGridCommands.Print
            };
            grdReferenceContextMenu.Items.Add(printMenuItem);
            MenuItem emailMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.EmailAltE,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/email_16.png"),
            };
            // Email and save-as carry no command. Instead they reuse the reference grid's toolbar
            // click handlers, so the menu and the toolbar export the same way.
            emailMenuItem.Click += new RoutedEventHandler(imgEmailForAF_Click);
            grdReferenceContextMenu.Items.Add(emailMenuItem);
            MenuItem saveAsMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.SaveAsAltS, 
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/save_as_16.png"),
            };
            saveAsMenuItem.Click += new RoutedEventHandler(imgSaveAsForAF_Click);
            grdReferenceContextMenu.Items.Add(saveAsMenuItem);
            MenuItem selectAllMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.Select_All,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/select_all_16.png"),
                Command = DataGridCommands.SelectAll
            };
            grdReferenceContextMenu.Items.Add(selectAllMenuItem);
            return grdReferenceContextMenu;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private ContextMenu CreateContextMenuForProcessedEntitiesGrid() {
            // Built in the same order as the reference grid's menu. Only the header strings and
            // the attached click handlers differ, and those headers must match the ones passed in
            // grdDeleteProcessed_ContextMenuOpening.
            ContextMenu grdProcessedEntitiesContextMenu = new ContextMenu();
            MenuItem sortMenu = new MenuItem()
            {
                Header = CommonUIStrings.SortAltR
            };
            MenuItem sortAscMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.Sort_Ascending,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_a_to_z_16.png"),
                Command = DataGridCommands.SortColumnAsc
            };
            sortMenu.Items.Add(sortAscMenuItem);
            MenuItem sortDscMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.Sort_Descending,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/sort_z_to_a_16.png"),
                Command = DataGridCommands.SortColumnDesc
            };
            sortMenu.Items.Add(sortDscMenuItem);
            grdProcessedEntitiesContextMenu.Items.Add(sortMenu);
            var menuItemSeparator1 = new Separator();
            grdProcessedEntitiesContextMenu.Items.Add(menuItemSeparator1);

            MenuItem printMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.PrintAltT, 
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/print_16.png"),
                Command = DataGridCommands.Print
            };
            grdProcessedEntitiesContextMenu.Items.Add(printMenuItem);
            MenuItem emailMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.EmailAltM,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/email_16.png"),
            };
            emailMenuItem.Click += new RoutedEventHandler(imgEmailForDP_Click);
            grdProcessedEntitiesContextMenu.Items.Add(emailMenuItem);
            MenuItem saveAsMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.SaveAsAltV,                
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/save_as_16.png"),
            };
            saveAsMenuItem.Click += new RoutedEventHandler(imgSaveAsForDP_Click);
            grdProcessedEntitiesContextMenu.Items.Add(saveAsMenuItem);
            MenuItem selectAllMenuItem = new MenuItem()
            {
                Header = CommonUIStrings.SelectAllAltC,
                Icon = GetImage("/MELRILIX.CommonUIFramework.Controls.Resources;component/Images/select_all_16.png"),
                Command = DataGridCommands.SelectAll
            };
            grdProcessedEntitiesContextMenu.Items.Add(selectAllMenuItem);
            return grdProcessedEntitiesContextMenu;
        }

        private void btnCloseClick(object sender, RoutedEventArgs e) {
            // Closing the window makes ShowDialog return inside Show, which then drops the static
            // instance.
            Close();
        }
        private void imgSaveAsForDP_Click(object sender, RoutedEventArgs e) {
            // Asks the user where to save, then exports the delete-processed grid to that file.
            // Nothing is exported unless ShowDialog returns true; cancel gives false.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = CommonMessages.GaldalinCustom330; // Default file extension
            DateTime dateTime = DateTime.Today.Date;
            // Short date in the current culture with any slashes turned into dashes, since a slash
            // cannot appear in a file name. Cultures that use dots or other separators keep them
            // as they are.
            string date = dateTime.Date.ToString("d", Thread.CurrentThread.CurrentCulture).Replace("/", "-");
            // The file name template has its {0} placeholder replaced by the product name and its
            // {1} placeholder replaced by the date string.
            saveFileDialog.FileName = CommonMessages.GaldalinCustom331.Replace("{0}", ProductName).Replace("{1}", date); // Default file name 
            saveFileDialog.Filter = CommonMessages.GaldalinCustom332; // Filter files by extension 
            // Show save file dialog box 
            bool? result = saveFileDialog.ShowDialog();
            // Process save file dialog box results 
            if (result == true) {
                grdDeleteProcessed.OnExportToExcel(saveFileDialog.FileName);
            }
        }
        private void imgSaveAsForAF_Click(object sender, RoutedEventArgs e) {
            // Same flow as imgSaveAsForDP_Click, but exports the reference grid.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = CommonMessages.GaldalinCustom330; // Default file extension
            DateTime dateTime = DateTime.Today.Date;
            string date = dateTime.Date.ToString("d", Thread.CurrentThread.CurrentCulture).Replace("/", "-");
            saveFileDialog.FileName = CommonMessages.GaldalinCustom331.Replace("{0}", ProductName).Replace("{1}", date); // Default file name 
            saveFileDialog.Filter = CommonMessages.GaldalinCustom332; // Filter files by extension 
            // Show save file dialog box 
            bool? result = saveFileDialog.ShowDialog();
            // Process save file dialog box results 
            if (result == true) {
                grdActiveReferences.OnExportToExcel(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// The name passed to the grid is the product name followed directly by the dash-separated
        /// date, with no separator between them and no template.
        /// </summary>
        private void imgEmailForDP_Click(object sender, RoutedEventArgs e) {
            DateTime dateTime = DateTime.Today.Date;
            string date = dateTime.Date.ToString("d", Thread.CurrentThread.CurrentCulture).Replace("/", "-");
            string fileName = ProductName + date;
            grdDeleteProcessed.OnEmailAndExportToExcel(fileName);
        }
        /// <summary>
        /// Same as imgEmailForDP_Click, but hands the name to the reference grid.
        /// </summary>
        private void imgEmailForAF_Click(object sender, RoutedEventArgs e) {
            DateTime dateTime = DateTime.Today.Date;
            string date = dateTime.Date.ToString("d", Thread.CurrentThread.CurrentCulture).Replace("/", "-");
            string fileName = ProductName + date;
            grdActiveReferences.OnEmailAndExportToExcel(fileName);
        }

        private void SetInstructionText() {
            // Repeats what the ProductName setter already writes; ProductName must be non-null
            // here.
            lblProduct.Content = lblProductForDeleteProcessed.Content= ProductName.ToLower();
        }
        /// <summary>
        /// Order matters: name the product, clear both grids, set the labels, bind the data, then
        /// collapse empty grids before the modal show. For example, with empty referenceData and
        /// three processed items, the top section collapses, the height becomes 315, and Loaded
        /// highlights the first processed record. Afterwards the static reference is dropped, so
        /// the next call constructs a new window.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static void Show(string entity, IEnumerable referenceData, IEnumerable deleteProcessedData) {

            if (galdalinDeleteMultipleEntities == null) {
                galdalinDeleteMultipleEntities = new GALDALINDeleteMultiple();
            }

            galdalinDeleteMultipleEntities.ProductName = entity;
            galdalinDeleteMultipleEntities.grdActiveReferences.DataSource = null;
            galdalinDeleteMultipleEntities.grdDeleteProcessed.DataSource = null;
            galdalinDeleteMultipleEntities.SetInstructionText();
            galdalinDeleteMultipleEntities.ActiveReferenceDataSource = referenceData;
            galdalinDeleteMultipleEntities.DeleteProcessedDataSource = deleteProcessedData;

            // Reads the record counts from the data just bound, so it has to come after both data
            // sources are assigned.
            galdalinDeleteMultipleEntities.HideGridsBasedOnRecordCount();

            galdalinDeleteMultipleEntities.ShowDialog();
            galdalinDeleteMultipleEntities = null;
        }
        /// <summary>
        /// Same flow as the three-argument overload, except that each grid's field layouts are
        /// replaced with the supplied ones before any data is bound.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public static void Show(string entity,FieldLayout referenceGridLayout,FieldLayout deleteProcessedGridLayout, IEnumerable referenceData, IEnumerable deleteProcessedData) {

            if (galdalinDeleteMultipleEntities == null) {
                galdalinDeleteMultipleEntities = new GALDALINDeleteMultiple();
            }
            galdalinDeleteMultipleEntities.ProductName = entity;
            galdalinDeleteMultipleEntities.ActiveReferenceGridLayout = referenceGridLayout;
            galdalinDeleteMultipleEntities.DeleteProcessedGridLayout = deleteProcessedGridLayout;
            galdalinDeleteMultipleEntities.grdActiveReferences.DataSource = null;
            galdalinDeleteMultipleEntities.grdDeleteProcessed.DataSource = null;
            galdalinDeleteMultipleEntities.SetInstructionText();
            galdalinDeleteMultipleEntities.ActiveReferenceDataSource = referenceData;
            galdalinDeleteMultipleEntities.DeleteProcessedDataSource = deleteProcessedData;

            galdalinDeleteMultipleEntities.HideGridsBasedOnRecordCount();

            galdalinDeleteMultipleEntities.ShowDialog();
            galdalinDeleteMultipleEntities = null;
        }
        /// <summary>
        /// For each grid that has exactly zero records, collapses the grid, its label, its command
        /// panel and its border, and sets that section's rows to Auto so they take no space. Rows
        /// 1–3 belong to the references section and rows 5–7 to the processed section; rows 0 and 4
        /// are never touched. Either case sets the window height to 315, and if both grids are
        /// empty it is still 315. A null Records collection leaves the grid visible.
        /// </summary>
        private void HideGridsBasedOnRecordCount() {
            if (grdActiveReferences != null && grdActiveReferences.Records != null && grdActiveReferences.Records.Count == 0) {
                grdActiveReferences.Visibility = Visibility.Collapsed;
                stkpnlLabel.Visibility = Visibility.Collapsed;
                wrppnlCommandsForActiveReferences.Visibility = Visibility.Collapsed;
                brdActiveReferences.Visibility = Visibility.Collapsed;
                LayoutRoot.RowDefinitions[1].Height = GridLength.Auto;
                LayoutRoot.RowDefinitions[2].Height = GridLength.Auto;
                LayoutRoot.RowDefinitions[3].Height = GridLength.Auto;
                this.Height = 315;
            }
            if (grdDeleteProcessed != null && grdDeleteProcessed.Records != null && grdDeleteProcessed.Records.Count == 0) {
                grdDeleteProcessed.Visibility = Visibility.Collapsed;
                stkpnlLabelForDeleteProcessed.Visibility = Visibility.Collapsed;
                wrppnlCommandsForDeleteProcessed.Visibility = Visibility.Collapsed;
                brdDeleteProcessed.Visibility = Visibility.Collapsed;
                LayoutRoot.RowDefinitions[5].Height = GridLength.Auto;
                LayoutRoot.RowDefinitions[6].Height = GridLength.Auto;
                LayoutRoot.RowDefinitions[7].Height = GridLength.Auto;
                this.Height = 315;
            }
        }
        #region Dispose
        /// <summary>
        /// Standard dispose pattern: managed cleanup runs through Dispose(true), and finalization
        /// is suppressed.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Detaches the layout contents, unhooks event handlers, then disposes or drops the labels,
        /// the close button and both grids. Handlers are removed before the grids are disposed and
        /// nulled, because the null checks on later lines skip anything already cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // Free other state (managed objects).
                if (LayoutRoot != null) {
                    // Removes every child of the root layout, detaching the visual tree from the
                    // window.
                    LayoutRoot.Children.RemoveRange(0, LayoutRoot.Children.Count);
                }
                if (stkpnlLabel != null) {
                    stkpnlLabel = null;
                }
                if(imgEmailForAF!=null)
                    imgEmailForAF.Click -= imgEmailForAF_Click;
                if (imgEmailForDP != null)
                    imgEmailForDP.Click -= imgEmailForDP_Click;
                if (imgSaveAsForAF != null)
                    imgSaveAsForAF.Click -= imgSaveAsForAF_Click;
                if (imgSaveAsForDP != null)
                    imgSaveAsForDP.Click -= imgSaveAsForDP_Click;
                if (btnClose != null)
                    btnClose.Click -= btnCloseClick;
                if (grdActiveReferences != null)
                    grdActiveReferences.MouseRightButtonUp -= grdActiveReferences_MouseRightButtonUp;
                if (grdDeleteProcessed != null)
                    grdDeleteProcessed.MouseRightButtonUp -= grdDeleteProcessed_MouseRightButtonUp;
                // Removing a newly created delegate still works, because delegates compare equal
                // by target and method.
                if (grdActiveReferences != null)
                    grdActiveReferences.RecordsInViewChanged -= new EventHandler<RecordsInViewChangedEventArgs>(grdActiveReferences_RecordsInViewChanged);
                if (grdDeleteProcessed != null)
                    grdDeleteProcessed.RecordsInViewChanged -= new EventHandler<RecordsInViewChangedEventArgs>(grdDeleteProcessed_RecordsInViewChanged);
                this.Loaded -= GALDALINDeleteMultiple_Loaded;
                if (grdDeleteProcessed != null)
                    grdDeleteProcessed.GotFocus -= new RoutedEventHandler(grdDeleteProcessed_GotFocus);
                if (grdActiveReferences != null)
                    grdActiveReferences.GotFocus -= new RoutedEventHandler(grdActiveReferences_GotFocus);
                if (_productName != null) {
                    _productName = null;
                }
                if (_activeReferenceDataSource != null) {
                    _activeReferenceDataSource = null;
                }
                if (_deleteProcessedDataSource != null)
                {
                    _deleteProcessedDataSource = null;
                }
                // The field is static, so disposing any instance makes the next Show call
                // construct a new window.
                if (galdalinDeleteMultipleEntities != null) {
                    galdalinDeleteMultipleEntities = null;
                }
                if (lblInstructionalTextPart1 != null) {
                    lblInstructionalTextPart1.Dispose();
                    lblInstructionalTextPart1 = null;
                }
                if (lblProduct != null) {
                    lblProduct.Dispose();
                    lblProduct = null;
                }
                if (lblInstructionalTextPart1ForDeleteProcessed != null) {
                    lblInstructionalTextPart1ForDeleteProcessed.Dispose();
                    lblInstructionalTextPart1ForDeleteProcessed = null;
                }
                if (lblInstructionalTextPart2 != null) {
                    lblInstructionalTextPart2.Dispose();
                    lblInstructionalTextPart2 = null;
                }
                if (lblProductForDeleteProcessed != null) {
                    lblProductForDeleteProcessed.Dispose();
                    lblProductForDeleteProcessed = null;
                }
                if (stkpnlLabelForDeleteProcessed != null) {
                    stkpnlLabelForDeleteProcessed = null;
                }
                if (wrppnlCommandsForActiveReferences != null) {
                    wrppnlCommandsForActiveReferences.Children.RemoveRange(0, wrppnlCommandsForActiveReferences.Children.Count);
                }
                if (wrppnlCommandsForDeleteProcessed != null) {
                    wrppnlCommandsForDeleteProcessed.Children.RemoveRange(0, wrppnlCommandsForDeleteProcessed.Children.Count);
                }
                if (btnClose != null) {
                    btnClose.Dispose();
                    btnClose = null;
                }
                if (stkpnlCommandButtons != null) {
                    stkpnlCommandButtons = null;
                }
                if (grdCommandButtons != null) {
                    grdCommandButtons = null;
                }
                if (bdrCommandButtons != null) {
                    bdrCommandButtons = null;
                }
                if (grdButtonArea != null) {
                    grdButtonArea = null;
                }                
                // The grid's handlers were already removed above, so disposing it here leaves no
                // subscriptions pointing back at this window.
                if(grdActiveReferences!=null)
                {
                    grdActiveReferences.Dispose();
                    grdActiveReferences=null;
                }
                if (brdActiveReferences != null) {
                    brdActiveReferences = null;
                }
                if(grdDeleteProcessed!=null)
                {
                    grdDeleteProcessed.Dispose();
                    grdDeleteProcessed=null;
                }
                if(brdDeleteProcessed!=null)
                {
                    brdDeleteProcessed=null;
                }
            }
        }
        #endregion
    }
}

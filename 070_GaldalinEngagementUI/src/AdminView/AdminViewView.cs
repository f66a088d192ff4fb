/*
 * Lets a user pick an admin view from a two-level tree, show its data in a read-only grid, and
 * then save the grid layout, export or print it, delete custom views or run bulk edits on checked
 * rows. The tree data source and the loaded view both come from the presenter, which this form
 * calls through _presenter for loading, saving, deleting and bulk operations. LoadView binds the
 * view's content, restores its saved layout and re-fills the auto filter row from the restored
 * filters, while SaveButton_Click does the reverse by serializing the layout to XML. Export, save
 * and bulk actions each refuse to run while the grid has no data rows.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.UI.AdminView.BulkEdit;
using Galdalin.Engagement.UI.AdminView.FileTypeModel;
using Galdalin.Engagement.UI.AdminView.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.AdminView
{
    public partial class AdminViewView : GenericBaseFormView<IAdminViewPresenter>, IAdminViewView
    {
        #region Properties
        /// <summary>
        /// Backing field for PreviousSelectedAdminView; only DeleteButton_Click assigns it, and the
        /// AdminViewList setter reads it to re-expand nodes after the list is rebound.
        /// </summary>
        AdminViewListItemViewModel _adminViewListItemViewModel;
        private AdminViewListItemViewModel PreviousSelectedAdminView
        {
            get { return _adminViewListItemViewModel; }
            set { this._adminViewListItemViewModel = value; }
        }

        /// <summary>
        /// Maps the tree's focused node back to its bound list item; returns null when no node has
        /// focus.
        /// </summary>
        public AdminViewListItemViewModel SelectedAdminView
        {
            get
            {
                TreeListNode node = _reportSelectTreeList.FocusedNode;
                return node == null ? null : (AdminViewListItemViewModel)_reportSelectTreeList.GetDataRecordByNode(node); ;
            }
        }

        bool _isWaitingCursorOn;
        public bool IsWaitingCursorOn
        {
            get
            {
                return this._isWaitingCursorOn;
            }
            set
            {
                this._isWaitingCursorOn = value;
            }
        }

        /// <summary>
        /// Rebinding replaces the tree's nodes, so the icon and expansion state are reapplied here
        /// inside BeginUpdate/EndUpdate to avoid repainting per node.
        /// </summary>
        public BindingList<AdminViewListItemViewModel> AdminViewList
        {
            get { return (BindingList<AdminViewListItemViewModel>)_reportSelectTreeList.DataSource; }
            set
            {
                _reportSelectTreeList.DataSource = value;
                _reportSelectTreeList.BeginUpdate();
                // Nodes are matched by the display text of the "View" column, so the Category and
                // Content values of the previous selection must equal that text exactly.
                TreeListColumn treeListView = _reportSelectTreeList.Columns["View"];
                foreach (TreeListNode nodeParent in _reportSelectTreeList.Nodes)
                {
                    // Index 1 is the folder image, the second one added to the image list in
                    // AddNodeIcons.
                    nodeParent.ImageIndex = 1;
                    nodeParent.SelectImageIndex = 1;
                    if (PreviousSelectedAdminView != null && nodeParent.GetDisplayText(treeListView) == PreviousSelectedAdminView.Category)
                    {
                        nodeParent.Expanded = true;
                    }
                    // Only the first two levels are walked; deeper nodes are not visited here.
                    foreach (TreeListNode nodeChild in nodeParent.Nodes)
                    {
                        if (PreviousSelectedAdminView != null && nodeChild.GetDisplayText(treeListView) == PreviousSelectedAdminView.Content)
                        {
                            nodeChild.Expanded = true;
                        }
                    }
                }

                _reportSelectTreeList.EndUpdate();
            }
        }

        #endregion

        #region Constructor
        public AdminViewView()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loads selected view
        /// </summary>
        /// <param name="adminViewViewModel"></param>
        public void LoadView(AdminViewViewModel adminViewViewModel)
        {
            // A null Content leaves the grid, buttons and view label exactly as they were.
            if (adminViewViewModel.Content != null)
            {
                _saveButton.Enabled = true;
                _exportToDropdownButton.Enabled = true;
                // Clearing the binding and columns first makes the grid build columns fresh from
                // the new source instead of keeping those of the previous view.
                ReportViewGridControl.DataSource = null;
                ReportViewGridControl.DataMember = null;
                ReportViewGridView.Columns.Clear();

                // The exact type test means a class derived from DataSet falls to the else branch
                // and is bound without a DataMember.
                if (adminViewViewModel.Content?.GetType() == typeof(DataSet))
                {
                    ReportViewGridControl.DataSource = adminViewViewModel.Content;
                    // Only the first table of a DataSet is shown; its name selects the member the
                    // grid binds to.
                    ReportViewGridControl.DataMember = ((DataSet)adminViewViewModel.Content).Tables[0].TableName;
                }
                else
                {
                    ReportViewGridControl.DataSource = adminViewViewModel.Content;
                }

                // AddSelect must be non-null; only the exact lowercase string "true" turns on
                // checkbox row selection, and any other value gives single selection.
                if (adminViewViewModel.AddSelect.Equals("true"))
                {
                    ReportViewGridView.OptionsSelection.MultiSelect = true;
                    ReportViewGridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
                    ReportViewGridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
                    ReportViewGridView.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
                }
                else
                {
                    ReportViewGridView.OptionsSelection.MultiSelect = false;
                    ReportViewGridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = false;
                }

                // Each action name becomes a menu item whose Tag carries the same string, which
                // ActionCombo_DropDownClosed reads back and GetBulkOperationAction maps to an
                // operation. When the list is empty the button is hidden but keeps any menu set
                // earlier.
                _actionDropdownButton.Visible = adminViewViewModel.AddDropdownActions.Dropdowns.Any();
                _actionDropdownButton.Text = adminViewViewModel.AddDropdownActions.Name;
                if (adminViewViewModel.AddDropdownActions.Dropdowns.Any())
                {
                    DXPopupMenu popupMenu = new DXPopupMenu();
                    foreach (var exportType in adminViewViewModel.AddDropdownActions.Dropdowns)
                    {
                        popupMenu.Items.Add(new DXMenuItem(exportType, new EventHandler(ActionCombo_DropDownClosed)) { Tag = exportType });
                    }
                    _actionDropdownButton.DropDownControl = popupMenu;
                }

                // Set once here after binding; later changes are tracked by
                // ReportViewGridView_RowCountChanged.
                _rowCount.Text = string.Format("Count = {0}", ReportViewGridView.RowCount);

                // Each key must name a column field created from the bound data.
                foreach (KeyValuePair<string, string> captionOverride in adminViewViewModel.CaptionOverrides)
                {
                    ReportViewGridView.Columns[captionOverride.Key].Caption = captionOverride.Value;
                }

                // Restoring after binding lets the saved layout apply to the columns just created,
                // and must come before the loop below, which reads the filters this layout brings
                // back.
                if (!string.IsNullOrEmpty(adminViewViewModel.GridXml))
                {
                    // The layout XML is turned into bytes as UTF-8, so non-ASCII characters in it
                    // are kept when the layout is restored.
                    using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(adminViewViewModel.GridXml)))
                    {
                        ReportViewGridView.RestoreLayoutFromStream(stream);
                    }
                }

                foreach (GridColumn column in ReportViewGridView.Columns)
                {
                    FixColumnFilterOnLoadView(column);
                }

                _selectedViewLabel.Text = adminViewViewModel.Title + ":";
            }
        }

        public void ShowProgressBar()
        {
            // Centers the bar on the form; for a 784 by 561 form and a 200 by 20 bar it lands at
            // (292, 270).
            _progressBar.Location = new System.Drawing.Point((this.Width - _progressBar.Width) / 2, (this.Height - _progressBar.Height) / 2);
            _progressBar.Show();
        }

        public void HideProgressBar()
        {
            _progressBar.Hide();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads icons for tree and sets default icon image for each node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdminView_Load(object sender, EventArgs e)
        {
            // Icons must be added after the designer has built the tree, so this runs on Load
            // rather than in the constructor.
            this.Icon = GlobalResources.MainIcon;
            LoadFileTypes();
            AddNodeIcons(_reportSelectTreeList);
        }
        private void AddNodeIcons(TreeList tl)
        {
            // Image order matters: index 0 is the document icon and index 1 the folder icon used
            // by the AdminViewList setter.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new System.Drawing.Size(16, 16);
            imageList.Images.Add(Galdalin.Engagement.UI.Properties.Resources.document_16);
            imageList.Images.Add(Galdalin.Engagement.UI.Properties.Resources.folder_close_16);
            tl.SelectImageList = imageList;

            // Only top-level nodes get the folder icon; child nodes keep the default index.
            foreach (TreeListNode node in tl.Nodes)
            {
                node.ImageIndex = 1;
                node.SelectImageIndex = 1;
            }
        }
        private void LoadFileTypes()
        {
            DXPopupMenu popupMenu = new DXPopupMenu();
            // One menu item per ExportFileTypes value, tagged with the enum value so
            // FileTypeCombo_DropDownClosed can recover it.
            foreach (ExportFileTypes exportType in Enum.GetValues(typeof(ExportFileTypes)).Cast<ExportFileTypes>())
            {
                popupMenu.Items.Add(new DXMenuItem(exportType.ToString(), new EventHandler(FileTypeCombo_DropDownClosed), ExportFileType.GetIcon(exportType)) { Tag = exportType });
            }
            _exportToDropdownButton.DropDownControl = popupMenu;
        }
        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Both help handlers open the same help file at different context topic ids.
            ChmHelper.DisplayContextHelp(this.Handle, ChmHelper.EeAdminChmPath, 356);
        }
        private void HelpLinkLable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChmHelper.DisplayContextHelp(this.Handle, ChmHelper.EeAdminChmPath, 357);
        }
        /// <summary>
        /// Shows printable version of report.
        /// </summary>
        private void ShowPrintPreview(GridControl grid)
        {
            if (!grid.IsPrintingAvailable)
            {
                MessageBox.Show("The 'DevExpress.XtraPrinting' library is not found", "Error");
                return;
            }
            grid.ShowPrintPreview();
        }
        private void FileTypeCombo_DropDownClosed(object sender, EventArgs e)
        {
            // The boxed enum in Tag unboxes to a nullable; a Tag of any other type yields null.
            var exportType = ((DXMenuItem)sender).Tag as ExportFileTypes?;

            ExportReport(exportType);
        }
        private void ExportReport(ExportFileTypes? formatType)
        {
            if (ReportViewGridView.DataRowCount == 0)
            {
                MessageBox.Show("Please select a report first.", "No report loaded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Printing goes straight to the preview and needs no file name.
            if (formatType == ExportFileTypes.PRINT)
            {
                ShowPrintPreview(ReportViewGridControl);
                return;
            }

            AdminViewListItemViewModel listItemViewModel = SelectedAdminView;
            // Default file name is the selected view's Content, a space and today's date as
            // year-month-day.
            saveFileDialog.FileName = listItemViewModel.Content + " " + (DateTime.Today).Date.ToString("yyyy-MM-dd");
            saveFileDialog.Filter = ExportFileType.GetFilter(formatType);

            // Enum values other than the four handled below close the dialog without writing
            // anything.
            if (saveFileDialog.ShowDialog() == DialogResult.OK && formatType != null)
            {
                switch (formatType)
                {
                    case ExportFileTypes.CSV:
                        ReportViewGridView.ExportToCsv(saveFileDialog.FileName);
                        break;

                    case ExportFileTypes.HTML:
                        ReportViewGridView.ExportToHtml(saveFileDialog.FileName);
                        break;

                    case ExportFileTypes.PDF:
                        ReportViewGridView.ExportToPdf(saveFileDialog.FileName);
                        break;

                    case ExportFileTypes.XLSX:
                        // TextExportMode.Text writes cells as their displayed text rather than raw
                        // values.
                        var options = new XlsxExportOptionsEx(TextExportMode.Text);
                        ReportViewGridView.ExportToXlsx(saveFileDialog.FileName, options);
                        break;
                }
            }
        }
        private void ActionCombo_DropDownClosed(object sender, EventArgs e)
        {
            string action = ((DXMenuItem)sender).Tag as string;

            ActionToPerform(action);
        }
        /// <summary>
        /// Order of checks: data must be loaded, then at least one row selected, before the action
        /// string is mapped and handed to the presenter.
        /// </summary>
        private void ActionToPerform(string action)
        {
            if (ReportViewGridView.DataRowCount == 0)
            {
                MessageBox.Show("Please select a report first.", "No report loaded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!CheckSeletedItems(action))
                return;

            var doBulkAction = GetBulkOperationAction(action);
            PerformBulkEdit(doBulkAction);

        }
        /// <summary>
        /// Strings must match the menu captions supplied by AddDropdownActions exactly; any other
        /// caption maps to None, which is still passed on to the presenter.
        /// </summary>
        private DoBulkOperation GetBulkOperationAction(string action)
        {
            switch (action)
            {
                case "Assign team(s)":
                    return DoBulkOperation.AssignTeams;
                case "Unassign team(s)":
                    return DoBulkOperation.UnAssignTeams;

                case "Assign staff":
                    return DoBulkOperation.AssignStaff;
                case "Unassign staff":
                    return DoBulkOperation.UnAssignStaff;

                case "Assign license":
                    return DoBulkOperation.AssignLicense;
                case "Unassign license":
                    return DoBulkOperation.UnAssignLicense;

                case "Import work email from .csv file":
                    return DoBulkOperation.AssignStaffEmail;

                case "Import client ID, names and/or entity type from .csv file":
                    return DoBulkOperation.UpdateClientIdName;

                default:
                    return DoBulkOperation.None;
            }
        }
        private void PerformBulkEdit(DoBulkOperation doBulkAction)
        {
            // The wait cursor stays on until the presenter call returns, since the using block
            // disposes the scope only then.
            using (new ScopeWaitCursor(this))
            {
                // Get selections records from view
                var rows = GetViewSelections();

                _presenter.HandleBulkOperation(doBulkAction, rows, SelectedAdminView);
            }
        }
        /// <summary>
        /// Walks data row handles 0 to DataRowCount minus 1, so group rows, which have negative
        /// handles, are never collected; the result holds the bound row objects in grid order.
        /// </summary>
        private List<object> GetViewSelections()
        {
            var rows = new List<object>();

            for (int i = 0; i < ReportViewGridView.DataRowCount; i++)
            {
                if (ReportViewGridView.IsRowSelected(i))
                {
                    rows.Add(ReportViewGridView.GetRow(i));
                }
            }

            return rows;
        }
        private bool CheckSeletedItems(string action)
        {
            string messageBoxCaption;
            // Most actions report the no-binders message; the two license actions switch to the
            // no-staff message, and unknown actions use their own text as the caption.
            string message = BulkEdit.Resources.BULK_EDIT_ERR_NO_BINDERS;

            switch (action)
            {
                case "Assign staff":
                    messageBoxCaption = BulkEdit.Resources.ASSIGN_STAFF_MSG_TITLE;
                    break;
                case "Unassign staff":
                    messageBoxCaption = BulkEdit.Resources.UNASSIGN_STAFF_MSG_TITLE;
                    break;
                case "Assign team(s)":
                    messageBoxCaption = BulkEdit.Resources.ASSIGN_TEAMS_MSG_TITLE;
                    break;
                case "Unassign team(s)":
                    messageBoxCaption = BulkEdit.Resources.UNASSIGN_TEAMS_MSG_TITLE;
                    break;
                case "Assign license":
                    messageBoxCaption = BulkEdit.Resources.ASSIGN_LICENSE_MSG_TITLE;
                    message = BulkEdit.Resources.BULK_EDIT_ERR_NO_STAFF;
                    break;
                case "Unassign license":
                    messageBoxCaption = BulkEdit.Resources.UNASSIGN_LICENSE_MSG_TITLE;
                    message = BulkEdit.Resources.BULK_EDIT_ERR_NO_STAFF;
                    break;
                default:
                    messageBoxCaption = action;
                    break;
            }

            // Only the count matters here; the selected rows themselves are gathered again by
            // GetViewSelections.
            if (((ColumnView)ReportViewGridView).GetSelectedRows().Length == 0)
            {
                AppMessageBox.Show(message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Enables the run and delete buttons according to the level of the focused node.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportSelectTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            //Selected is now focused
            if (sender is TreeList)
            {
                //delete button enabled only for custom views
                if (e.Node != null && e.Node.Level == 2)
                {
                    // Level 0 nodes are categories and level 1 nodes the built-in views, so
                    // neither can be deleted.
                    _deleteButton.Enabled = true;
                }
                else
                {
                    _deleteButton.Enabled = false;
                }

                //run button enabled only for category or selected option
                if (e.Node != null && (e.Node.Level == 1 || e.Node.Level == 2))
                {
                    // Level 0 leaves Run disabled because a category has no view to load.
                    _runButton.Enabled = true;
                }
                else
                {
                    _runButton.Enabled = false;
                }
            }
        }
        private void ReportTreeList_DoubleClick(object sender, EventArgs e)
        {
            // Double-click and Run share DisplayView, which itself ignores category nodes, so
            // double-clicking a category only clears the view label.
            DisplayView();
        }
        private void RunButton_Click(object sender, EventArgs e)
        {
            DisplayView();
        }
        private void DisplayView()
        {
            using (new ScopeWaitCursor(this))
            {
                // Get selected node value; ignore categories
                AdminViewListItemViewModel selectedView = SelectedAdminView;
                // Level 0 items and items with an empty View are not sent to the presenter.
                if (selectedView != null && selectedView.Level > 0 && selectedView.View != string.Empty)
                {
                    _presenter.HandleLoadReport(selectedView, true);
                }
                else
                {
                    _selectedViewLabel.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Adjusts filter mode and sorting of a column and restores its auto filter row value.
        /// </summary>
        private void FixColumnFilterOnLoadView(GridColumn column)
        {
            // Change filter mode if columns isn't this type anymore
            if (column.ColumnType.IsValueType == false && column.ColumnType != typeof(String))
            {
                // Columns of reference types other than string are filtered on their display text;
                // those that implement IComparable are also made sortable.
                column.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                if (typeof(IComparable).IsAssignableFrom(column.ColumnType))
                {
                    column.OptionsColumn.AllowSort = DefaultBoolean.True;
                }
            }

            // Rebuilds the auto filter row text from the restored filter string, because restoring
            // a layout applies the filter without showing its value in that row.
            if (column.FilterInfo != null)
            {
                // For example, the filter string Contains([Name], 'abc') writes "?abc" into the
                // cell, whereas StartsWith([Name], 'ab') below writes "ab" with no prefix.
                var match = Regex.Match(column.FilterInfo.FilterString, @"Contains\(\[.*\], '(?<filterValue>.*)'\)");
                if (match.Success)
                {
                    ReportViewGridView.SetRowCellValue(GridControl.AutoFilterRowHandle, column, "?" + match.Groups["filterValue"].Value);
                    // Return stops the StartsWith test once a Contains filter has been written.
                    return;
                }

                match = Regex.Match(column.FilterInfo.FilterString, @"StartsWith\(\[.*\], '(?<filterValue>.*)'\)");
                if (match.Success)
                {
                    ReportViewGridView.SetRowCellValue(GridControl.AutoFilterRowHandle, column, match.Groups["filterValue"].Value);
                }
            }
        }
        /// <summary>
        /// Saves the current view of the grid as XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            string gridLayoutXml = string.Empty;
            // Saving with no rows is blocked, so a layout is only stored for a loaded view.
            if (ReportViewGridView.DataRowCount == 0)
            {
                MessageBox.Show("Please select a report first.", "No report loaded", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Save Grid xml
            using (MemoryStream stream = new MemoryStream())
            {
                ReportViewGridView.SaveLayoutToStream(stream);
                // The stream must be rewound after writing, or the reader would start at the end
                // and read an empty string.
                stream.Position = 0L;
                using (StreamReader reader = new StreamReader(stream))
                {
                    gridLayoutXml = reader.ReadToEnd();
                }
            }

            // The presenter receives the selected tree item together with the layout XML, which
            // LoadView later restores from UTF-8 bytes.
            _presenter.HandleSaveCustomViewInputBox(SelectedAdminView, gridLayoutXml);
        }
        /// Deletes the selected custom view
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Stored before the presenter call so the AdminViewList setter can re-expand the
            // deleted view's category and parent node when the list is rebound.
            PreviousSelectedAdminView = SelectedAdminView;
            if (_presenter.HandleRemoveCustomViewInputBox(SelectedAdminView))
            {
                // The focused custom view is gone when the presenter reports success, so both tree
                // buttons are disabled until another node gains focus.
                _deleteButton.Enabled = false;
                _runButton.Enabled = false;
            }
        }
        /// <summary>
        /// Refreshes the grid after the filter changes
        /// </summary>
        private void GridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Resets the cursor and the flag exposed through IsWaitingCursorOn once the filtered
            // data is refreshed.
            if (sender is GridView gridView)
            {
                gridView.RefreshData();
                Cursor.Current = DefaultCursor;
                IsWaitingCursorOn = false;
            }
        }
        private void ReportViewGridView_RowCountChanged(object sender, EventArgs e)
        {
            // Counts the rows visible after filtering, including group rows, so the label follows
            // the auto filter row.
            _rowCount.Text = string.Format("Count = {0}", ReportViewGridView.RowCount);
        }

        /// <summary>
        /// Buffers edit value changes in the auto filter row
        /// </summary>
        private void ReportViewGridView_ShownEditor(object sender, EventArgs e)
        {
            if (ReportViewGridView.FocusedRowHandle == GridControl.AutoFilterRowHandle)
            {
                // Buffered mode delays EditValueChanged while the user is typing in the filter
                // cell, so the grid is not re-filtered on every keystroke.
                ReportViewGridView.ActiveEditor.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            }
        }
        #endregion

        #region Dispose method
        protected override void Dispose(bool disposing)
        {
            // The designer container owns toolTip1; it is disposed before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }


}

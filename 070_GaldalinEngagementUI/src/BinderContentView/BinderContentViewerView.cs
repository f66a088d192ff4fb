/*
 * Shows a binder's tabs and workpapers in a filterable tree, and below it the notes of the focused
 * workpaper, in a modal form that hands all data work to a presenter. The caller attaches the
 * presenter and then binds a view model whose BinderContent feeds the tree. Drag, drop, filter,
 * right-click and add-workpaper actions in the tree are passed on to that presenter, which
 * supplies drop effects, notes data and system icons. Row icons are chosen from each node's
 * IconType text, and custom-draw handlers blank, bold or strike out cells. Expanded tabs are saved
 * when a column filter starts and handed back to the presenter when the filter is cleared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Native;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.SharedUtilitiesWinForms;
using Galdalin.CommonLibrary.UndoRedo;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.BinderContents;
using Galdalin.Engagement.Infrastructure.DocumentUpload;
using Galdalin.Engagement.Infrastructure.DocumentUpload.BrowserContents;
using Galdalin.Engagement.Infrastructure.NotesView;
using Galdalin.Engagement.Infrastructure.WSL;
using Galdalin.Engagement.UI.Attributes;
using Galdalin.Engagement.UI.ExtensionMethods;
using Galdalin.Engagement.UI.Properties;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// Modal form implementing IBinderContentViewerView; Attach must be called before
    /// BindViewModel, and most event handlers log any exception and rethrow it.
    /// </summary>
    public class BinderContentViewerView : Form, IBinderContentViewerView
    {
        /// <summary>
        /// Created lazily from the background colour of the first custom-drawn cell, reused for
        /// every later blanked cell, and released in Dispose.
        /// </summary>
        private Brush _noColumnBrush;
        /// <summary>
        /// Set only by Attach. BindViewModel and every drag, filter, notes and add-workpaper path
        /// call through it, so Attach must run before BindViewModel or those calls fail on null.
        /// </summary>
        private IBinderContentViewPresenter _presenter;
        private BinderContentViewerViewModel _viewModel;
        /// <summary>
        /// Node that was focused before a right-click moved focus. PopupMenuNodes_CloseUp puts it
        /// back when _needRestoreFocused is set.
        /// </summary>
        private TreeListNode _savedFocused;
        private bool _needRestoreFocused;

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection imageCollection;
        private System.Windows.Forms.Button _addWorkpapersButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Button _helpButton;
        private DevExpress.XtraEditors.LabelControl ClickAddDXLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraBars.PopupMenu popupMenuNodes;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTreeList.TreeList _centralFileRoomTreeView;
        private DevExpress.XtraTreeList.Columns.TreeListColumn IndexColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NameColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LockedColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FrozenColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NotesColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn PreparedColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ReviewedColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Reviewed2Column;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ModifiedDateColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CurrentEditorColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditLocked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditFrozen;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditNotes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FileExtention;
        private DevExpress.XtraTreeList.Columns.TreeListColumn NotesTextColumn;
        private DevExpress.XtraTreeList.TreeList _notesTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SubjectColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CreatedByColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ToColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CreatedDateColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ClearedByColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ClearedDateColumn;
        private System.Windows.Forms.Panel _notesPanel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn RepliesColumn;
        private System.Windows.Forms.Button collapsTreeButton;
        private System.Windows.Forms.Button _expandTreeButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private System.Windows.Forms.ToolTip _toolTip;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TypeIdColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Reviewed3Column;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Reviewed4Column;

        /// <summary>
        /// InitializeComponent gives the file tree a Default cursor, so both trees are switched to
        /// Arrow afterwards. The icon set here is replaced again when Form_Load runs.
        /// </summary>
        public BinderContentViewerView()
        {
            InitializeComponent();
            Icon = Resources.fensaTiaENGAGEMENT_icon;
            _centralFileRoomTreeView.Cursor = Cursors.Arrow;
            _notesTreeList.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Stores the presenter only; nothing is bound until BindViewModel is called.
        /// </summary>
        public void Attach(IBinderContentViewPresenter presenter) { _presenter = presenter; }
        #region IBinderContentViewerView
        /// <summary>
        /// Explicit interface member, so the ShowDialog() call inside resolves to Form.ShowDialog
        /// and not back to this method. It does nothing when the form is already visible, is
        /// disabled, or the process has no interactive session, so callers can invoke it without
        /// checks.
        /// </summary>
        void IBinderContentViewerView.ShowDialog()
        {
            if (Visible) return;
            if (!Enabled) return;
            if (!SystemInformation.UserInteractive) return;
            ShowDialog();
        }
        #endregion
        public BinderContentViewerViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        /// <summary>
        /// Rebinds the title, tooltips, image list, tree data and add button to the given model.
        /// Reviewer columns are only ever hidden here: NumberOfReviewers 2 hides the 3rd and 4th, 3
        /// hides only the 4th, and 4 or more leaves all of them visible.
        /// </summary>
        public void BindViewModel(BinderContentViewerViewModel viewModel)
        {
            ViewModel = viewModel;

            // Clearing first stops a second bind from adding a duplicate Text binding.
            DataBindings.Clear();
            this.DataBindings.Add(() => Text, ViewModel.BinderContent, () => ViewModel.BinderContent.Name);

            // RemoveAll drops the tooltips from an earlier bind before they are set again.
            _toolTip.RemoveAll();
            _toolTip.SetToolTip(_expandTreeButton, "Expand All");
            _toolTip.SetToolTip(collapsTreeButton, "Collapse All");
            _toolTip.SetToolTip(_addWorkpapersButton, "Add Workpapers from File");
            _toolTip.SetToolTip(_helpButton, "Help");

            // AddRange appends the presenter's icons after the 33 images loaded by
            // InitializeComponent, so the designer indexes 0 to 32 keep pointing at the same
            // images.
            imageCollection.Images.AddRange(_presenter.GetSystemIcons());
            _centralFileRoomTreeView.SelectImageList = imageCollection;
            _centralFileRoomTreeView.DataSource = viewModel.BinderContent;
            _addWorkpapersButton.DataBindings.Clear();
            // Enabled follows CanAddWorkpapers through data binding, so the button greys out
            // whenever the model says workpapers cannot be added.
            _addWorkpapersButton.DataBindings.Add("Enabled", ViewModel, "CanAddWorkpapers");

            FocusAndSelectedTab(viewModel);
            // VisibleIndex -1 hides a column without removing it from the Columns collection.
            if (ViewModel.NumberOfReviewers < 4)
            {
                _centralFileRoomTreeView.Columns.ColumnByName("Reviewed4Column").VisibleIndex = -1;
                if (ViewModel.NumberOfReviewers < 3)
                {
                    _centralFileRoomTreeView.Columns.ColumnByName("Reviewed3Column").VisibleIndex = -1;
                }
            }
        }
        /// <summary>
        /// Refocuses the tab that was selected before the add-workpaper flow, matching it by Id.
        /// Only top-level nodes are searched and the first match wins. A null model, a null Id or
        /// an Id whose IsValid is false leaves focus unchanged.
        /// </summary>
        private void FocusAndSelectedTab(BinderContentViewerViewModel viewModel)
        {
            if (viewModel == null) return;
            if (viewModel.SelectedTabBeforeLaunchAddWorkpaper == null) return;
            if (!viewModel.SelectedTabBeforeLaunchAddWorkpaper.IsValid) return;

            foreach (TreeListNode item in _centralFileRoomTreeView.Nodes)
            {
                // The cast yields null for workpaper and other records, so only tab rows can
                // match.
                var tab = _centralFileRoomTreeView.GetDataRecordByNode(item) as TabViewModel;
                if (tab != null && viewModel.SelectedTabBeforeLaunchAddWorkpaper == tab.Id)
                {
                    _centralFileRoomTreeView.FocusedNode = item;
                    _centralFileRoomTreeView.SelectNode(item);
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the bound record for a node; the handlers here cast such records to
        /// TabViewModel, WorkpaperViewModel or BinderContentViewModel.
        /// </summary>
        public object GetViewModelFrom(TreeListNode node) { return _centralFileRoomTreeView.GetDataRecordByNode(node); }
        /// <summary>
        /// Reading Handle creates the window handle if it does not exist yet.
        /// </summary>
        public IntPtr GetHandle() { return Handle; }
        /// <summary>
        /// Counterpart of GetExpandedTabs. It expands and selects every tab node, at any depth,
        /// whose Id.Guid equals one in the list. Unlisted nodes are left as they are, and a null or
        /// empty list does nothing.
        /// </summary>
        public void SetExpandedTabs(List<TabViewModel> expanded)
        {
            if (expanded == null || expanded.Count < 1) return;
            _centralFileRoomTreeView.NodesIterator.DoOperation(node =>
            {
                var tabViewModel = _centralFileRoomTreeView.GetDataRecordByNode(node) as TabViewModel;
                if (tabViewModel != null)
                {
                    // Matching is on the Guid and not on object identity, so tab models rebuilt
                    // after a refresh still match the saved ones.
                    var hasExpanded = expanded.FirstOrDefault(e => e.Id.Guid == tabViewModel.Id.Guid);
                    if (hasExpanded != null)
                    {
                        node.Expanded = true;
                        node.Selected = true;

                    }
                }
            });
        }
        /// <summary>
        /// Visits every node, not only the roots, and returns the tab models of the expanded ones.
        /// Non-tab records are skipped, and the result is an empty list, never null, when nothing
        /// is expanded.
        /// </summary>
        public List<TabViewModel> GetExpandedTabs()
        {
            var expanded = new List<TabViewModel>();
            _centralFileRoomTreeView.NodesIterator.DoOperation(node =>
            {
                if (node.Expanded)
                {
                    var tabViewModel = _centralFileRoomTreeView.GetDataRecordByNode(node) as TabViewModel;
                    if (tabViewModel != null)
                    {
                        expanded.Add(tabViewModel);
                    }
                }
            });
            return expanded;
        }
        private void ExpandTree_Click(object sender, EventArgs e)
        {
            try
            {
                // ForceInitialize makes the tree build its nodes from the data source first, so
                // ExpandAll has nodes to expand even before the tree has been shown.
                _centralFileRoomTreeView.ForceInitialize();
                _centralFileRoomTreeView.ExpandAll();
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        private void CollapseTree_Click(object sender, EventArgs e)
        {
            try
            {
                // Running CollapseAllNodes through NodesIterator collapses nodes at every level,
                // not only the roots.
                _centralFileRoomTreeView.NodesIterator.DoOperation(new CollapseAllNodes(null));
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// DragEnter and DragOver both let the presenter set the drop effect, so the cursor
        /// feedback is worked out again as the pointer moves between nodes.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                DXDragEventArgs args = _centralFileRoomTreeView.GetDXDragEventArgs(e);
                _presenter.SetDropEffect(args);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        private void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only converts the WinForms args into the tree's DXDragEventArgs; what a drop
                // does is decided entirely by the presenter.
                DXDragEventArgs args = _centralFileRoomTreeView.GetDXDragEventArgs(e);
                _presenter.Drop(args);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        private void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                DXDragEventArgs args = _centralFileRoomTreeView.GetDXDragEventArgs(e);
                _presenter.SetDropEffect(args);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Runs after the constructor, so GlobalResources.MainIcon is the icon that ends up shown.
        /// Both trees get the same image list for headers and rows, so every ImageIndex used in
        /// this form resolves against one collection.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = GlobalResources.MainIcon;
                _centralFileRoomTreeView.ColumnsImageList = imageCollection;
                _centralFileRoomTreeView.SelectImageList = imageCollection;
                _notesTreeList.ColumnsImageList = imageCollection;
                _notesTreeList.SelectImageList = imageCollection;
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Gives the file tree keyboard focus, then focuses and selects a node built over the
        /// tree's root node collection. It is called from GridLoad after the columns have been
        /// fitted.
        /// </summary>
        public void SelectFirstRowInGrid()
        {
            try
            {
                _centralFileRoomTreeView.Select();
                TreeListNode treeListNode = new XtraListNode("", _centralFileRoomTreeView.Nodes);
                _centralFileRoomTreeView.FocusedNode = treeListNode;
                _centralFileRoomTreeView.SelectNode(treeListNode);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Custom-draws tab and binder-content rows. Cells whose column FieldName is not in
        /// tabColumns are filled with the background colour and not drawn further, and an expanded
        /// tab shows its Index and Name in bold. Workpaper rows fall through to default drawing.
        /// </summary>
        private void TreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                // The brush colour comes from the first cell drawn; later appearance changes do
                // not update it.
                if (_noColumnBrush == null)
                {
                    _noColumnBrush = new SolidBrush(e.Appearance.BackColor);
                }
                // The entries are column FieldNames, not captions: for example, Reviewed2Column's
                // FieldName is "2nd Reviewer". IconType, NoteEntries and Sequence are not listed,
                // so those cells would show blank on a tab row.
                var tabColumns = new List<string> { "Name", "Index", "Locked", "Frozen", "Notes", "Prepared", "Reviewed", "2nd Reviewer", "3rd Reviewer", "4th Reviewer", "Modified Date", "Current Editor" };

                var nodeModel = _centralFileRoomTreeView.GetDataRecordByNode(e.Node);
                if (nodeModel is TabViewModel)
                {
                    if (!tabColumns.Contains(e.Column.FieldName))
                    {
                        e.Graphics.FillRectangle(_noColumnBrush, e.Bounds);
                        // Setting Handled stops the tree from drawing the cell's own text over the
                        // fill.
                        e.Handled = true;
                    }

                    // Only expanded tabs qualify: a tab's Index and Name are drawn bold while it
                    // is open and go back to regular text once it is collapsed.
                    if ((e.Column.FieldName == "Index" && e.Node.Expanded) || (e.Column.FieldName == "Name" && e.Node.Expanded))
                    {
                        e.Appearance.DrawString(e.Cache, e.CellText, e.Bounds,
                            new Font(e.Appearance.Font, FontStyle.Bold), e.Appearance.TextOptions.GetStringFormat());
                        e.Handled = true;
                    }
                }

                if (nodeModel is BinderContentViewModel)
                {
                    if (!tabColumns.Contains(e.Column.FieldName))
                    {
                        e.Graphics.FillRectangle(_noColumnBrush, e.Bounds);
                        e.Handled = true;
                    }
                }

            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Assigns icons recursively. Every node with children gets the tab icon, and each
        /// childless node is classified by GetIcons, where an empty tab with no IconType also ends
        /// up with the tab icon. Because the method is static, it logs through LoggerHelper instead
        /// of the form's LogError extension.
        /// </summary>
        private static void LoadIcons(TreeListNodes nodes)
        {
            try
            {
                foreach (TreeListNode item in nodes)
                {
                    if (item.HasChildren)
                    {
                        item.ImageIndex = Constants.ImageIndexes.Tab;
                        item.SelectImageIndex = Constants.ImageIndexes.Tab;
                        LoadIcons(item.Nodes);
                    }
                    else
                    {
                        GetIcons(item);
                        LoadIcons(item.Nodes);
                    }
                }
            }
            catch (Exception m)
            {
                LoggerHelper.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Any change to a single node reloads the icons for the whole tree, so the work grows with
        /// the size of the tree.
        /// </summary>
        private void CentralFileRoomTreeView_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            try
            {
                LoadIcons(_centralFileRoomTreeView.Nodes);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Maps a node's IconType text to an image index using the first substring that matches
        /// after upper-casing. Order matters: ".DOCX" is tested before ".DOC" because "REPORT.DOCX"
        /// contains both, and the older-format check would otherwise catch it. Non-blank text that
        /// matches nothing gets UnknownFileType. ImageIndex and SelectImageIndex are always set
        /// together, so the icon does not change when the node is selected.
        /// </summary>
        private static void GetIcons(TreeListNode childNodes)
        {
            try
            {
                // The "as string" cast makes a missing value, or one that is not a string, come
                // through as null.
                string iconType = childNodes.GetValue("IconType") as string;
                if (iconType != null)
                {
                    // Upper-casing makes the test case-insensitive, so "Budget.xlsx" and
                    // "BUDGET.XLSX" both reach the Excel branch.
                    string upperIconType = iconType.ToUpper();
                    if (upperIconType.Contains(".DOCX"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Word;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Word;
                        return;
                    }
                    if (upperIconType.Contains(".XLSX"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Excel;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Excel;
                        return;
                    }
                    if (upperIconType.Contains(".PPTX"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Powerpoint;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Powerpoint;
                        return;
                    }
                    if (upperIconType.Contains(".DOC"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Word97;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Word97;
                        return;
                    }
                    if (upperIconType.Contains(".XLS"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Excel97;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Excel97;
                        return;
                    }
                    if (upperIconType.Contains(".PPT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Powerpoint97;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Powerpoint97;
                        return;
                    }
                    if (upperIconType.Contains(".PDF"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Pdf;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Pdf;
                        return;
                    }
                    if (upperIconType.Contains(".CSV"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Csv;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Csv;
                        return;
                    }
                    if (upperIconType.Contains(".TXT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Txt;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Txt;
                        return;
                    }
                    if (upperIconType.Contains(".JPG"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Jpg;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Jpg;
                        return;
                    }
                    if (upperIconType.Contains(".BMP"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Bmp;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Bmp;
                        return;
                    }
                    if (upperIconType.Contains(".PNG"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Png;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Png;
                        return;
                    }
                    // From here on the markers have no leading dot, so they match anywhere in the
                    // text; for example, any IconType containing "ZIP" gets the zip icon.
                    if (upperIconType.Contains("PLACEHOLDER"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Placeholder;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Placeholder;
                        return;
                    }
                    if (upperIconType.Contains("MANUAL"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Manual;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Manual;
                        return;
                    }
                    if (upperIconType.Contains("STANDARDTRIALBALANCE"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Trialbalance;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Trialbalance;
                        return;
                    }
                    if (upperIconType.Contains("CONSOLIDATEDTRIALBALANCE"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Consolidated;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Consolidated;
                        return;
                    }
                    if (upperIconType.Contains("FUNDTRIALBALANCE"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Fund;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Fund;
                        return;
                    }
                    if (upperIconType.Contains("WRITEUPTRIALBALANCE"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Writeup;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Writeup;
                        return;
                    }
                    if (upperIconType.Contains("KNOWLEDGECOACH-DOC"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.KnowledgeCoachDoc;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.KnowledgeCoachDoc;
                        return;
                    }
                    if (upperIconType.Contains("KNOWLEDGECOACH-XLS"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.KnowledgeCoachXls;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.KnowledgeCoachXls;
                        return;
                    }
                    if (upperIconType.Contains("JOURNALENTRYREPORT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.JeReport;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.JeReport;
                        return;
                    }
                    if (upperIconType.Contains("TRIALBALANCEREPORT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.TbReport;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.TbReport;
                        return;
                    }
                    if (upperIconType.Contains("CONOLIDATEDREPORT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.ConsolidatedReport;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.ConsolidatedReport;
                        return;
                    }
                    if (upperIconType.Contains("WRITEUPREPORT"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.WriteUpReport;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.WriteUpReport;
                        return;
                    }
                    if (upperIconType.Contains("ZIP"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Zip;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Zip;
                        return;
                    }
                    if (upperIconType.Contains("OTHER"))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.Other;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.Other;
                        return;
                    }
                    // Only unmatched non-blank text reaches this branch; whitespace-only text
                    // falls through to the tab icon below.
                    if (!string.IsNullOrWhiteSpace(iconType))
                    {
                        childNodes.ImageIndex = Constants.ImageIndexes.UnknownFileType;
                        childNodes.SelectImageIndex = Constants.ImageIndexes.UnknownFileType;
                        return;
                    }
                    childNodes.ImageIndex = Constants.ImageIndexes.Tab;
                    childNodes.SelectImageIndex = Constants.ImageIndexes.Tab;
                    return;
                }
                // A null IconType also gets the tab icon.
                childNodes.ImageIndex = Constants.ImageIndexes.Tab;
                childNodes.SelectImageIndex = Constants.ImageIndexes.Tab;
            }
            catch (Exception m)
            {
                LoggerHelper.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Refits the columns every time the tree reloads its nodes from the data source.
        /// </summary>
        private void TreeList_NodesReloaded(object sender, EventArgs e)
        {
            try
            {
                BestFitTreeView(null, null);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Best-fits every column, then widens the first column in the Columns collection
        /// (IndexColumn) by 10 pixels, so a best-fit width of 77 becomes 87. Its (object,
        /// EventArgs) signature lets it serve directly as the AfterExpand handler as well.
        /// </summary>
        private void BestFitTreeView(object sender, EventArgs e)
        {
            try
            {
                _centralFileRoomTreeView.BestFitColumns();
                int bestFitWidth = _centralFileRoomTreeView.Columns[0].Width;
                _centralFileRoomTreeView.Columns[0].Width = bestFitWidth + 10;
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Handles the tree's Load event: fits the columns first, then sets the initial selection.
        /// </summary>
        private void GridLoad(object sender, EventArgs e)
        {
            try
            {
                BestFitTreeView(sender, e);
                SelectFirstRowInGrid();
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// After a collapse, refits the columns and then reloads the tree from its data source.
        /// </summary>
        private void CentralFileRoomTreeView_AfterCollapse(object sender, NodeEventArgs e)
        {
            try
            {
                var treeList = sender as TreeList;
                if (treeList != null)
                {
                    BestFitTreeView(null, null);
                    treeList.RefreshDataSource();
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        #region Contextual Help
        /// <summary>
        /// Also wired to the form's HelpRequested event, so both routes open the same compiled-help
        /// topic through ChmHelper, with this form's handle as the owner.
        /// </summary>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            try
            {
                ChmHelper.DisplayContextHelp(Handle, 675);
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        #endregion Contextual Help
        #region Add Workpapers
        /// <summary>
        /// Opens the same dialog as the tree's popup-menu item.
        /// </summary>
        private void AddWorkpapersButton_Click(object sender, EventArgs e)
        {
            try
            {
                LaunchAddWorkpaperDialog();
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Handles a right-click with no modifier keys, but only when adding is allowed, the tree
        /// is in its Regular state and the click landed on a cell. Focus moves to the clicked node
        /// so that LaunchAddWorkpaperDialog targets it, and the old node is saved for
        /// PopupMenuNodes_CloseUp. The menu appears only for tab rows; after a right-click on a
        /// workpaper row, focus stays on that row.
        /// </summary>
        private void CentralFileRoomTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                var treeList = sender as TreeList;
                if (treeList != null && ViewModel.CanAddWorkpapers && e.Button == MouseButtons.Right && (ModifierKeys == Keys.None) && treeList.State == TreeListState.Regular)
                {
                    // Reads the current pointer position and converts it to tree coordinates for
                    // the hit test.
                    Point mousePosition = treeList.PointToClient(Control.MousePosition);
                    TreeListHitInfo hi = treeList.CalcHitInfo(mousePosition);
                    if (hi.HitInfoType == HitInfoType.Cell)
                    {
                        _savedFocused = treeList.FocusedNode;
                        treeList.FocusedNode = hi.Node;
                        _needRestoreFocused = true;

                        // Show your menu  
                        if (_centralFileRoomTreeView.GetDataRecordByNode(_centralFileRoomTreeView.FocusedNode) is TabViewModel)
                        {
                            popupMenuNodes.ShowPopup(MousePosition);
                        }
                    }
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Pairs with CentralFileRoomTreeView_MouseUp, which saves the node and sets the flag read
        /// here.
        /// </summary>
        private void PopupMenuNodes_CloseUp(object sender, EventArgs e)
        {
            try
            {
                // Node that was focused before right clicking some node    
                // Restore it to enable a user to perform some action on that focused node via the keyboard    
                if (_needRestoreFocused)
                {
                    _centralFileRoomTreeView.FocusedNode = _savedFocused;
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        #endregion

        #region add workpaper panel
        /// <summary>
        /// Expanded tabs saved when a column filter first becomes active, and passed back to the
        /// presenter when the filter is cleared.
        /// </summary>
        private List<TabViewModel> _expandedTabs;
        public List<TabViewModel> ExpandedTabs { get { return _expandedTabs; } set { _expandedTabs = value; } }
        /// <summary>
        /// Stays true while a filter is active, so refining the filter does not overwrite the
        /// pre-filter snapshot with the expand-all state.
        /// </summary>
        private bool _openNodesHaveBeenSaved;
        public bool OpenNodesHaveBeenSaved { get { return _openNodesHaveBeenSaved; } set { _openNodesHaveBeenSaved = value; } }
        /// <summary>
        /// Example: with tab A expanded, the user types a filter, so ExpandedTabs becomes [A] and
        /// every node expands. Typing more keeps [A] because the flag is already set. Clearing the
        /// filter resets the flag and calls RefreshView([A]). If no filter was ever active,
        /// whatever ExpandedTabs holds is passed on, possibly null.
        /// </summary>
        private void CentralFileRoomTreeView_ColumnFilterChanged(object sender, EventArgs e)
        {
            try
            {
                var treeList = sender as TreeList;
                if (treeList != null && treeList.ActiveFilterCriteria != null)
                {
                    if (!OpenNodesHaveBeenSaved)
                    {
                        OpenNodesHaveBeenSaved = true;
                        ExpandedTabs = GetExpandedTabs();
                    }

                    // Expanding everything reveals matches that sit inside collapsed tabs.
                    _centralFileRoomTreeView.ExpandAll();
                }
                else
                {
                    // Reset so the next filter takes a fresh snapshot.
                    OpenNodesHaveBeenSaved = false;
                    _presenter.RefreshView(ExpandedTabs);
                }

            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Reloads the notes list only when the newly focused record is a WorkpaperViewModel;
        /// focusing a tab leaves the previous notes on screen. Root notes that have replies get an
        /// icon from their numeric TypeId, and any other TypeId keeps the current icon. Replies
        /// then go through LoadNotesIcons, and the columns are fitted.
        /// </summary>
        private void CentralFileRoomTreeView_AfterFocusNode(object sender, NodeEventArgs e)
        {
            try
            {
                var treeList = sender as TreeList;
                if (treeList != null)
                {
                    var workpaperViewModel = _centralFileRoomTreeView.GetDataRecordByNode(_centralFileRoomTreeView.FocusedNode) as WorkpaperViewModel;
                    if (workpaperViewModel != null)
                    {
                        // The two lambdas bracket the rebuild with BeginUpdate and EndUpdate, so
                        // the notes list repaints once when the block ends.
                        using (new ScopeAction(() => { _notesTreeList.BeginUpdate(); },
                                                () => { _notesTreeList.EndUpdate(); }))
                        {
                            _notesTreeList.DataSource = _presenter.RefreshNotesView(workpaperViewModel);
                            foreach (TreeListNode item in _notesTreeList.Nodes)
                            {
                                if (item.HasChildren)
                                {
                                    var subColumn = _notesTreeList.Columns["TypeId"];
                                    // The TypeId display text must parse as an integer; any other
                                    // text makes int.Parse throw, and the exception is logged and
                                    // rethrown.
                                    switch (int.Parse(item.GetDisplayText(subColumn)))
                                    {
                                        case 1:
                                            item.ImageIndex = Constants.ImageIndexes.NoteOpen;
                                            item.SelectImageIndex = Constants.ImageIndexes.NoteOpen;
                                            break;
                                        case 2:
                                            item.ImageIndex = Constants.ImageIndexes.NoteTeam;
                                            item.SelectImageIndex = Constants.ImageIndexes.NoteTeam;
                                            break;
                                        case 50:
                                            item.ImageIndex = Constants.ImageIndexes.NoteNextPeriod;
                                            item.SelectImageIndex = Constants.ImageIndexes.NoteNextPeriod;
                                            break;
                                    }
                                }
                                LoadNotesIcons(item.Nodes);
                            }
                            _notesTreeList.BestFitColumns();
                        }
                    }
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Strikes out the text of a note whose ClearedBy is set, and of its direct children,
        /// because the parent record is checked as well; a cleared note and its replies therefore
        /// all render struck through.
        /// </summary>
        private void NotesTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                var nodeModelSubject = _notesTreeList.GetDataRecordByNode(e.Node) as NotesContentViewModel;
                var nodeModelReplies = _notesTreeList.GetDataRecordByNode(e.Node.ParentNode) as NotesContentViewModel;

                if ((nodeModelSubject != null && nodeModelSubject.ClearedBy != null) ||
                     (nodeModelReplies != null && nodeModelReplies.ClearedBy != null)
                   )
                {
                    e.Appearance.DrawString(e.Cache, e.CellText, e.Bounds,
                            new Font(e.Appearance.Font, FontStyle.Strikeout), e.Appearance.TextOptions.GetStringFormat());
                    e.Handled = true;
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Recursively clears each node's image and gives the reply icon to nodes whose Subject
        /// display text contains "RE:". The test is ordinal and case-sensitive: "RE: totals"
        /// matches, "Re: totals" does not.
        /// </summary>
        private void LoadNotesIcons(TreeListNodes nodes)
        {
            try
            {
                var subColumn = _notesTreeList.Columns["Subject"];
                foreach (TreeListNode item in nodes)
                {
                    // -1 means no image, so nodes without "RE:" show no icon.
                    item.ImageIndex = -1;
                    item.SelectImageIndex = -1;
                    if (item.GetDisplayText(subColumn).IndexOf("RE:", StringComparison.Ordinal) != -1)
                    {
                        item.ImageIndex = Constants.ImageIndexes.NoteReply;
                        item.SelectImageIndex = Constants.ImageIndexes.NoteReply;
                    }

                    LoadNotesIcons(item.Nodes);
                }
            }
            catch (Exception m)
            {
                LoggerHelper.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Colours the Subject cells of leaf notes blue and expands their parent, so replies open
        /// as soon as they are styled for painting. A root note with no replies has no parent and
        /// is only coloured.
        /// </summary>
        private void NotesTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "Subject")
                {
                    if (!e.Node.HasChildren)
                    {
                        e.Appearance.ForeColor = Color.Blue;
                        e.Node.ParentNode?.ExpandAll();
                    }
                }

            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Allows the tree's built-in context menu only under the same CanAddWorkpapers flag that
        /// gates the custom popup.
        /// </summary>
        private void TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            try
            {
                e.Allow = ViewModel.CanAddWorkpapers;
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        #endregion

        #region AddWorkpaperfromSystem
        private void AddWorkpaper_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                LaunchAddWorkpaperDialog();
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        /// <summary>
        /// Requires a focused tab row; otherwise it shows a stop message and adds nothing. On OK
        /// the presenter receives the tab's Id and every selected path in one AddWorkpaperModel.
        /// Cancelling the dialog adds nothing.
        /// </summary>
        private void LaunchAddWorkpaperDialog()
        {
            try
            {
                var treeListNode = _centralFileRoomTreeView.FocusedNode;
                var tabViewModel = _centralFileRoomTreeView.GetDataRecordByNode(treeListNode) as TabViewModel;
                if (tabViewModel == null)
                {
                    MessageBox.Show("Please select a tab first.", "Binder Contents View", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    // The filter is a series of "description|pattern" pairs joined by '|', with no
                    // separator after the last pair. "All files" comes first, so it is the filter
                    // shown when the dialog opens.
                    StringBuilder filterExtensions = new StringBuilder();
                    filterExtensions.Append("All files (*.*)|*.*|");
                    filterExtensions.Append("Excel files (*.xls;*.xslx)|*.xls;*.xlsx|");
                    filterExtensions.Append("Word files (*.doc;*.docx)|*.doc;*.docx|");
                    filterExtensions.Append("Power Point files (*.ppt;*.pptx)|*.ppt;*.pptx|");
                    filterExtensions.Append("PDF files (*.pdf)|*.pdf|");
                    filterExtensions.Append("TXT files (*.txt)|*.txt");

                    string filterResult = filterExtensions.ToString();
                    openFileDialog.Filter = filterResult;
                    openFileDialog.Multiselect = true;
                    // Clearing FileName stops the designer's default text or the previous choice
                    // from pre-filling the name box.
                    openFileDialog.FileName = string.Empty;
                    if (DialogResult.OK == openFileDialog.ShowDialog())
                    {
                        var param = new AddWorkpaperModel
                        {
                            TabId = tabViewModel.Id,
                            Files = openFileDialog.FileNames.ToList()
                        };
                        _presenter.AddWorkpapers(param);
                    }
                }
            }
            catch (Exception m)
            {
                this.LogError(m);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Releases the lazily created brush before the base disposal. When disposing is false,
        /// managed objects are left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _noColumnBrush != null)
            {
                _noColumnBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds a three-row table: a 60-pixel header with the hint, help button and button bar; a
        /// splitter with the file tree above (minimum 100) and the notes panel below (minimum 50);
        /// and a 43-pixel footer holding Close. The file tree builds its hierarchy from flat
        /// records through KeyFieldName "Id" and ParentFieldName "ParentId", and sorts siblings by
        /// the hidden Sequence column in ascending order. Close returns OK and is also the
        /// CancelButton, so Esc closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TableLayoutPanel browserContentsTableLayoutPanel;
            System.Windows.Forms.Panel headerPanel;
            System.Windows.Forms.Panel buttonBarPanel;
            System.Windows.Forms.Panel footerPanel;
            System.Windows.Forms.SplitContainer notesSplitContainer;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BinderContentViewerView));
            this._addWorkpapersButton = new System.Windows.Forms.Button();
            this.collapsTreeButton = new System.Windows.Forms.Button();
            this._expandTreeButton = new System.Windows.Forms.Button();
            this.ClickAddDXLabel = new DevExpress.XtraEditors.LabelControl();
            this._helpButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._centralFileRoomTreeView = new DevExpress.XtraTreeList.TreeList();
            this.IndexColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.NameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LockedColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEditLocked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.FrozenColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEditFrozen = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.NotesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEditNotes = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.PreparedColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ReviewedColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Reviewed2Column = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Reviewed3Column = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Reviewed4Column = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ModifiedDateColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CurrentEditorColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FileExtention = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.NotesTextColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._notesPanel = new System.Windows.Forms.Panel();
            this._notesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.SubjectColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.RepliesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CreatedByColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ToColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CreatedDateColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ClearedByColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ClearedDateColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TypeIdColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.popupMenuNodes = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            browserContentsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            headerPanel = new System.Windows.Forms.Panel();
            buttonBarPanel = new System.Windows.Forms.Panel();
            footerPanel = new System.Windows.Forms.Panel();
            notesSplitContainer = new System.Windows.Forms.SplitContainer();
            DevExpress.XtraTreeList.Columns.TreeListColumn sequenceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            System.Windows.Forms.Label notesLabel = new System.Windows.Forms.Label();
            browserContentsTableLayoutPanel.SuspendLayout();
            headerPanel.SuspendLayout();
            buttonBarPanel.SuspendLayout();
            footerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(notesSplitContainer)).BeginInit();
            notesSplitContainer.Panel1.SuspendLayout();
            notesSplitContainer.Panel2.SuspendLayout();
            notesSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._centralFileRoomTreeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditLocked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditFrozen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditNotes)).BeginInit();
            this._notesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._notesTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuNodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // BrowserContentsTableLayoutPanel
            // 
            browserContentsTableLayoutPanel.BackColor = System.Drawing.Color.White;
            browserContentsTableLayoutPanel.ColumnCount = 1;
            browserContentsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            browserContentsTableLayoutPanel.Controls.Add(headerPanel, 0, 0);
            browserContentsTableLayoutPanel.Controls.Add(footerPanel, 0, 2);
            browserContentsTableLayoutPanel.Controls.Add(notesSplitContainer, 0, 1);
            browserContentsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            browserContentsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            browserContentsTableLayoutPanel.Name = "BrowserContentsTableLayoutPanel";
            browserContentsTableLayoutPanel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            browserContentsTableLayoutPanel.RowCount = 3;
            browserContentsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            browserContentsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            browserContentsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            browserContentsTableLayoutPanel.Size = new System.Drawing.Size(784, 561);
            browserContentsTableLayoutPanel.TabIndex = 1;
            // 
            // HeaderPanel
            // 
            headerPanel.Controls.Add(buttonBarPanel);
            headerPanel.Controls.Add(this.ClickAddDXLabel);
            headerPanel.Controls.Add(this._helpButton);
            headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            headerPanel.Location = new System.Drawing.Point(13, 3);
            headerPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            headerPanel.Name = "HeaderPanel";
            headerPanel.Size = new System.Drawing.Size(758, 57);
            headerPanel.TabIndex = 1;
            // 
            // ButtonBarPanel
            // 
            buttonBarPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            buttonBarPanel.Controls.Add(this._addWorkpapersButton);
            buttonBarPanel.Controls.Add(this.collapsTreeButton);
            buttonBarPanel.Controls.Add(this._expandTreeButton);
            buttonBarPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonBarPanel.Location = new System.Drawing.Point(0, 30);
            buttonBarPanel.Name = "ButtonBarPanel";
            buttonBarPanel.Size = new System.Drawing.Size(758, 27);
            buttonBarPanel.TabIndex = 7;
            // 
            // _addWorkpapersButton
            // 
            this._addWorkpapersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._addWorkpapersButton.FlatAppearance.BorderSize = 0;
            this._addWorkpapersButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._addWorkpapersButton.Image = Resources.document;
            this._addWorkpapersButton.Location = new System.Drawing.Point(7, 0);
            this._addWorkpapersButton.Name = "_addWorkpapersButton";
            this._addWorkpapersButton.Size = new System.Drawing.Size(157, 23);
            this._addWorkpapersButton.TabIndex = 1;
            this._addWorkpapersButton.Text = "&Add Workpapers. . .";
            this._addWorkpapersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._addWorkpapersButton.UseVisualStyleBackColor = true;
            this._addWorkpapersButton.Click += new System.EventHandler(this.AddWorkpapersButton_Click);
            // 
            // collapsTreeButton
            // 
            this.collapsTreeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.collapsTreeButton.AutoSize = true;
            this.collapsTreeButton.BackgroundImage = Resources.CloseTree;
            this.collapsTreeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.collapsTreeButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.collapsTreeButton.FlatAppearance.BorderSize = 0;
            this.collapsTreeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.collapsTreeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsTreeButton.Location = new System.Drawing.Point(704, 6);
            this.collapsTreeButton.Name = "collapsTreeButton";
            this.collapsTreeButton.Size = new System.Drawing.Size(16, 16);
            this.collapsTreeButton.TabIndex = 6;
            this.collapsTreeButton.Text = "&S";
            this.collapsTreeButton.UseVisualStyleBackColor = true;
            this.collapsTreeButton.Click += new System.EventHandler(this.CollapseTree_Click);
            // 
            // _expandTreeButton
            // 
            this._expandTreeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._expandTreeButton.AutoSize = true;
            this._expandTreeButton.BackgroundImage = Resources.OpenTree;
            this._expandTreeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._expandTreeButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._expandTreeButton.FlatAppearance.BorderSize = 0;
            this._expandTreeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._expandTreeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._expandTreeButton.Location = new System.Drawing.Point(677, 6);
            this._expandTreeButton.Name = "_expandTreeButton";
            this._expandTreeButton.Size = new System.Drawing.Size(16, 16);
            this._expandTreeButton.TabIndex = 5;
            this._expandTreeButton.Text = "&D";
            this._expandTreeButton.UseVisualStyleBackColor = true;
            this._expandTreeButton.Click += new System.EventHandler(this.ExpandTree_Click);
            // 
            // ClickAddDXLabel
            // 
            this.ClickAddDXLabel.AllowHtmlString = true;
            this.ClickAddDXLabel.Location = new System.Drawing.Point(7, 8);
            this.ClickAddDXLabel.Name = "ClickAddDXLabel";
            this.ClickAddDXLabel.Size = new System.Drawing.Size(461, 13);
            this.ClickAddDXLabel.TabIndex = 4;
            this.ClickAddDXLabel.Text = "To insert workpapers in the binder, select Add Workpapers or drag/drop files to the desired tab.";
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.AutoSize = true;
            this._helpButton.BackColor = System.Drawing.Color.White;
            this._helpButton.BackgroundImage = Resources.help_button_16;
            this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._helpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._helpButton.FlatAppearance.BorderSize = 0;
            this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._helpButton.ForeColor = System.Drawing.SystemColors.Control;
            this._helpButton.Location = new System.Drawing.Point(739, 3);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(16, 16);
            this._helpButton.TabIndex = 2;
            this._helpButton.Text = "&H";
            this._helpButton.UseVisualStyleBackColor = false;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // FooterPanel
            // 
            footerPanel.Controls.Add(this._closeButton);
            footerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            footerPanel.Location = new System.Drawing.Point(13, 521);
            footerPanel.Name = "FooterPanel";
            footerPanel.Size = new System.Drawing.Size(758, 37);
            footerPanel.TabIndex = 2;
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._closeButton.Location = new System.Drawing.Point(674, 5);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 0;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // _notesSlitContainer
            // 
            notesSplitContainer.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            notesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            notesSplitContainer.Location = new System.Drawing.Point(13, 60);
            notesSplitContainer.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            notesSplitContainer.Name = "_notesSlitContainer";
            notesSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            notesSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            notesSplitContainer.Panel1.Controls.Add(this._centralFileRoomTreeView);
            notesSplitContainer.Panel1MinSize = 100;
            notesSplitContainer.Panel2.Controls.Add(this._notesPanel);
            notesSplitContainer.Panel2MinSize = 50;
            notesSplitContainer.Size = new System.Drawing.Size(758, 455);
            notesSplitContainer.SplitterDistance = 324;
            notesSplitContainer.TabIndex = 3;
            // 
            // _centralFileRoomTreeView
            // 
            this._centralFileRoomTreeView.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.IndexColumn,
            this.NameColumn,
            this.LockedColumn,
            this.FrozenColumn,
            this.NotesColumn,
            this.PreparedColumn,
            this.ReviewedColumn,
            this.Reviewed2Column,
            this.Reviewed3Column,
            this.Reviewed4Column,
            this.ModifiedDateColumn,
            this.CurrentEditorColumn,
            this.FileExtention,
            this.NotesTextColumn,
            sequenceColumn});
            this._centralFileRoomTreeView.ColumnsImageList = this.imageCollection;
            this._centralFileRoomTreeView.Cursor = System.Windows.Forms.Cursors.Default;
            this._centralFileRoomTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._centralFileRoomTreeView.KeyFieldName = "Id";
            this._centralFileRoomTreeView.Location = new System.Drawing.Point(0, 0);
            this._centralFileRoomTreeView.Margin = new System.Windows.Forms.Padding(0);
            this._centralFileRoomTreeView.Name = "_centralFileRoomTreeView";
            this._centralFileRoomTreeView.OptionsBehavior.AllowBoundCheckBoxesInVirtualMode = true;
            this._centralFileRoomTreeView.OptionsBehavior.EnableFiltering = true;
            this._centralFileRoomTreeView.OptionsBehavior.ExpandNodesOnFiltering = true;
            this._centralFileRoomTreeView.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this._centralFileRoomTreeView.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this._centralFileRoomTreeView.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Extended;
            this._centralFileRoomTreeView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._centralFileRoomTreeView.OptionsSelection.SelectNodesOnRightClick = true;
            this._centralFileRoomTreeView.OptionsView.AutoWidth = false;
            this._centralFileRoomTreeView.OptionsView.ShowAutoFilterRow = true;
            this._centralFileRoomTreeView.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this._centralFileRoomTreeView.ParentFieldName = "ParentId";
            this._centralFileRoomTreeView.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditFrozen,
            this.repositoryItemCheckEditLocked,
            this.repositoryItemCheckEditNotes});
            this._centralFileRoomTreeView.Size = new System.Drawing.Size(758, 324);
            this._centralFileRoomTreeView.TabIndex = 3;
            this._centralFileRoomTreeView.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.BestFitTreeView);
            this._centralFileRoomTreeView.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.CentralFileRoomTreeView_AfterCollapse);
            this._centralFileRoomTreeView.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.CentralFileRoomTreeView_AfterFocusNode);
            this._centralFileRoomTreeView.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.CentralFileRoomTreeView_NodeChanged);
            this._centralFileRoomTreeView.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.TreeList_CustomDrawNodeCell);
            this._centralFileRoomTreeView.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.TreeList_PopupMenuShowing);
            this._centralFileRoomTreeView.NodesReloaded += new System.EventHandler(this.TreeList_NodesReloaded);
            this._centralFileRoomTreeView.ColumnFilterChanged += new System.EventHandler(this.CentralFileRoomTreeView_ColumnFilterChanged);
            this._centralFileRoomTreeView.Load += new System.EventHandler(this.GridLoad);
            this._centralFileRoomTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this._centralFileRoomTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_DragEnter);
            this._centralFileRoomTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this._centralFileRoomTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CentralFileRoomTreeView_MouseUp);
            // 
            // IndexColumn
            // 
            this.IndexColumn.Caption = "Index";
            this.IndexColumn.FieldName = "Index";
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.OptionsColumn.AllowEdit = false;
            this.IndexColumn.OptionsColumn.AllowSort = false;
            this.IndexColumn.OptionsColumn.ReadOnly = true;
            this.IndexColumn.ToolTip = "Index";
            this.IndexColumn.Visible = true;
            this.IndexColumn.VisibleIndex = 0;
            this.IndexColumn.Width = 77;
            // 
            // NameColumn
            // 
            this.NameColumn.Caption = "Name";
            this.NameColumn.FieldName = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.OptionsColumn.AllowEdit = false;
            this.NameColumn.OptionsColumn.AllowSort = false;
            this.NameColumn.OptionsColumn.ReadOnly = true;
            this.NameColumn.ToolTip = "Name";
            this.NameColumn.Visible = true;
            this.NameColumn.VisibleIndex = 1;
            // 
            // LockedColumn
            // 
            this.LockedColumn.Caption = "Locked";
            this.LockedColumn.ColumnEdit = this.repositoryItemCheckEditLocked;
            this.LockedColumn.FieldName = "Locked";
            this.LockedColumn.ImageIndex = 4;
            this.LockedColumn.MinWidth = 28;
            this.LockedColumn.Name = "LockedColumn";
            this.LockedColumn.OptionsColumn.AllowEdit = false;
            this.LockedColumn.OptionsColumn.AllowSize = false;
            this.LockedColumn.OptionsColumn.FixedWidth = true;
            this.LockedColumn.OptionsColumn.ReadOnly = true;
            this.LockedColumn.OptionsFilter.AllowAutoFilter = false;
            this.LockedColumn.OptionsFilter.AllowFilter = false;
            this.LockedColumn.ToolTip = "Locked";
            this.LockedColumn.Visible = true;
            this.LockedColumn.VisibleIndex = 2;
            this.LockedColumn.Width = 28;
            // 
            // repositoryItemCheckEditLocked
            // 
            this.repositoryItemCheckEditLocked.AutoHeight = false;
            this.repositoryItemCheckEditLocked.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEditLocked.DisplayValueChecked = "True";
            this.repositoryItemCheckEditLocked.DisplayValueUnchecked = "False";
            this.repositoryItemCheckEditLocked.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
            this.repositoryItemCheckEditLocked.ImageIndexChecked = 4;
            this.repositoryItemCheckEditLocked.Images = this.imageCollection;
            this.repositoryItemCheckEditLocked.Name = "repositoryItemCheckEditLocked";
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "unknown_file_type_16.png");
            this.imageCollection.Images.SetKeyName(1, "assignedto.png");
            this.imageCollection.Images.SetKeyName(2, "curenteditor.png");
            this.imageCollection.Images.SetKeyName(3, "Frozen.png");
            this.imageCollection.Images.SetKeyName(4, "locked.png");
            this.imageCollection.Images.SetKeyName(5, "modified.png");
            this.imageCollection.Images.SetKeyName(6, "notes.png");
            this.imageCollection.Images.SetKeyName(7, "prepared.png");
            this.imageCollection.Images.SetKeyName(8, "reviewed.png");
            this.imageCollection.Images.SetKeyName(9, "2ndReviewed.png");
            this.imageCollection.Images.SetKeyName(10, "3rdReviewed.png");
            this.imageCollection.Images.SetKeyName(11, "4thReviewed.png");
            this.imageCollection.Images.SetKeyName(12, "tab.png");
            this.imageCollection.Images.SetKeyName(13, "calendar_16.png");
            this.imageCollection.Images.SetKeyName(14, "placeholder.png");
            this.imageCollection.Images.SetKeyName(15, "manual_workpaper.png");
            this.imageCollection.Images.SetKeyName(16, "trial_balance.png");
            this.imageCollection.Images.SetKeyName(17, "consolidated_tb.png");
            this.imageCollection.Images.SetKeyName(18, "fund_tb.png");
            this.imageCollection.Images.SetKeyName(19, "write_up_tb.png");
            this.imageCollection.Images.SetKeyName(20, "kc_wp_word.png");
            this.imageCollection.Images.SetKeyName(21, "kc_wp_excel.png");
            this.imageCollection.Images.SetKeyName(22, "noteReply.png");
            this.imageCollection.Images.SetKeyName(23, "noteOpen.png");
            this.imageCollection.Images.SetKeyName(24, "noteTeam.png");
            this.imageCollection.Images.SetKeyName(25, "noteNextPeriod.png");
            this.imageCollection.Images.SetKeyName(26, "journal_entry_report.png");
            this.imageCollection.Images.SetKeyName(27, "tb_report.png");
            this.imageCollection.Images.SetKeyName(28, "consolidated_report.png");
            this.imageCollection.Images.SetKeyName(29, "write_up_report.png");
            this.imageCollection.Images.SetKeyName(30, "zippedFileIcon16.png");
            this.imageCollection.Images.SetKeyName(31, "unfiled_workpaper.png");
            this.imageCollection.Images.SetKeyName(32, "Custom.JPG");
            // 
            // FrozenColumn
            // 
            this.FrozenColumn.Caption = "Frozen";
            this.FrozenColumn.ColumnEdit = this.repositoryItemCheckEditFrozen;
            this.FrozenColumn.FieldName = "Frozen";
            this.FrozenColumn.ImageIndex = 3;
            this.FrozenColumn.MinWidth = 28;
            this.FrozenColumn.Name = "FrozenColumn";
            this.FrozenColumn.OptionsColumn.AllowEdit = false;
            this.FrozenColumn.OptionsColumn.AllowSize = false;
            this.FrozenColumn.OptionsColumn.FixedWidth = true;
            this.FrozenColumn.OptionsColumn.ReadOnly = true;
            this.FrozenColumn.OptionsFilter.AllowAutoFilter = false;
            this.FrozenColumn.OptionsFilter.AllowFilter = false;
            this.FrozenColumn.ToolTip = "Frozen";
            this.FrozenColumn.Visible = true;
            this.FrozenColumn.VisibleIndex = 3;
            this.FrozenColumn.Width = 28;
            // 
            // repositoryItemCheckEditFrozen
            // 
            this.repositoryItemCheckEditFrozen.AutoHeight = false;
            this.repositoryItemCheckEditFrozen.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEditFrozen.DisplayValueChecked = "True";
            this.repositoryItemCheckEditFrozen.DisplayValueUnchecked = "False";
            this.repositoryItemCheckEditFrozen.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
            this.repositoryItemCheckEditFrozen.ImageIndexChecked = 3;
            this.repositoryItemCheckEditFrozen.Images = this.imageCollection;
            this.repositoryItemCheckEditFrozen.Name = "repositoryItemCheckEditFrozen";
            // 
            // NotesColumn
            // 
            this.NotesColumn.Caption = "Notes";
            this.NotesColumn.ColumnEdit = this.repositoryItemCheckEditNotes;
            this.NotesColumn.FieldName = "Notes";
            this.NotesColumn.ImageIndex = 6;
            this.NotesColumn.MinWidth = 28;
            this.NotesColumn.Name = "NotesColumn";
            this.NotesColumn.OptionsColumn.AllowEdit = false;
            this.NotesColumn.OptionsColumn.AllowSize = false;
            this.NotesColumn.OptionsColumn.FixedWidth = true;
            this.NotesColumn.OptionsColumn.ReadOnly = true;
            this.NotesColumn.OptionsFilter.AllowAutoFilter = false;
            this.NotesColumn.OptionsFilter.AllowFilter = false;
            this.NotesColumn.ToolTip = "Notes";
            this.NotesColumn.Visible = true;
            this.NotesColumn.VisibleIndex = 4;
            this.NotesColumn.Width = 28;
            // 
            // repositoryItemCheckEditNotes
            // 
            this.repositoryItemCheckEditNotes.AutoHeight = false;
            this.repositoryItemCheckEditNotes.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEditNotes.DisplayValueChecked = "True";
            this.repositoryItemCheckEditNotes.DisplayValueUnchecked = "False";
            this.repositoryItemCheckEditNotes.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
            this.repositoryItemCheckEditNotes.ImageIndexChecked = 6;
            this.repositoryItemCheckEditNotes.Images = this.imageCollection;
            this.repositoryItemCheckEditNotes.Name = "repositoryItemCheckEditNotes";
            // 
            // PreparedColumn
            // 
            this.PreparedColumn.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.PreparedColumn.AppearanceCell.ForeColor = System.Drawing.Color.Green;
            this.PreparedColumn.AppearanceCell.Options.UseFont = true;
            this.PreparedColumn.AppearanceCell.Options.UseForeColor = true;
            this.PreparedColumn.Caption = "Preparer";
            this.PreparedColumn.FieldName = "Prepared";
            this.PreparedColumn.ImageIndex = 7;
            this.PreparedColumn.Name = "PreparedColumn";
            this.PreparedColumn.OptionsColumn.AllowEdit = false;
            this.PreparedColumn.OptionsColumn.ReadOnly = true;
            this.PreparedColumn.ToolTip = "Preparer";
            this.PreparedColumn.Visible = true;
            this.PreparedColumn.VisibleIndex = 5;
            // 
            // ReviewedColumn
            // 
            this.ReviewedColumn.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.ReviewedColumn.AppearanceCell.ForeColor = System.Drawing.Color.Blue;
            this.ReviewedColumn.AppearanceCell.Options.UseFont = true;
            this.ReviewedColumn.AppearanceCell.Options.UseForeColor = true;
            this.ReviewedColumn.Caption = "1st Reviewer";
            this.ReviewedColumn.FieldName = "Reviewed";
            this.ReviewedColumn.ImageIndex = 8;
            this.ReviewedColumn.Name = "ReviewedColumn";
            this.ReviewedColumn.OptionsColumn.AllowEdit = false;
            this.ReviewedColumn.OptionsColumn.ReadOnly = true;
            this.ReviewedColumn.ToolTip = "1st Reviewer";
            this.ReviewedColumn.Visible = true;
            this.ReviewedColumn.VisibleIndex = 6;
            // 
            // Reviewed2Column
            // 
            this.Reviewed2Column.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.Reviewed2Column.AppearanceCell.ForeColor = System.Drawing.Color.Red;
            this.Reviewed2Column.AppearanceCell.Options.UseFont = true;
            this.Reviewed2Column.AppearanceCell.Options.UseForeColor = true;
            this.Reviewed2Column.Caption = "2nd Reviewer";
            this.Reviewed2Column.FieldName = "2nd Reviewer";
            this.Reviewed2Column.ImageIndex = 9;
            this.Reviewed2Column.Name = "Reviewed2Column";
            this.Reviewed2Column.OptionsColumn.AllowEdit = false;
            this.Reviewed2Column.OptionsColumn.ReadOnly = true;
            this.Reviewed2Column.ToolTip = "2nd Reviewer";
            this.Reviewed2Column.Visible = true;
            this.Reviewed2Column.VisibleIndex = 7;
            // 
            // Reviewed3Column
            // 
            this.Reviewed3Column.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.Reviewed3Column.AppearanceCell.ForeColor = System.Drawing.Color.Orange;
            this.Reviewed3Column.AppearanceCell.Options.UseFont = true;
            this.Reviewed3Column.AppearanceCell.Options.UseForeColor = true;
            this.Reviewed3Column.Caption = "3rd Reviewer";
            this.Reviewed3Column.FieldName = "3rd Reviewer";
            this.Reviewed3Column.ImageIndex = 10;
            this.Reviewed3Column.Name = "Reviewed3Column";
            this.Reviewed3Column.ToolTip = "3rd Reviewer";
            this.Reviewed3Column.Visible = true;
            this.Reviewed3Column.VisibleIndex = 8;
            // 
            // Reviewed4Column
            // 
            this.Reviewed4Column.AppearanceCell.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.Reviewed4Column.AppearanceCell.ForeColor = System.Drawing.Color.Purple;
            this.Reviewed4Column.AppearanceCell.Options.UseFont = true;
            this.Reviewed4Column.AppearanceCell.Options.UseForeColor = true;
            this.Reviewed4Column.Caption = "4th Reviewer";
            this.Reviewed4Column.FieldName = "4th Reviewer";
            this.Reviewed4Column.ImageIndex = 11;
            this.Reviewed4Column.Name = "Reviewed4Column";
            this.Reviewed4Column.ToolTip = "4th Reviewer";
            this.Reviewed4Column.Visible = true;
            this.Reviewed4Column.VisibleIndex = 9;
            // 
            // ModifiedDateColumn
            // 
            this.ModifiedDateColumn.Caption = "Modified Date";
            this.ModifiedDateColumn.FieldName = "Modified Date";
            this.ModifiedDateColumn.ImageIndex = 13;
            this.ModifiedDateColumn.Name = "ModifiedDateColumn";
            this.ModifiedDateColumn.OptionsColumn.AllowEdit = false;
            this.ModifiedDateColumn.OptionsColumn.ReadOnly = true;
            this.ModifiedDateColumn.ToolTip = "Modified Date";
            this.ModifiedDateColumn.Visible = true;
            this.ModifiedDateColumn.VisibleIndex = 10;
            // 
            // CurrentEditorColumn
            // 
            this.CurrentEditorColumn.Caption = "Current Editor";
            this.CurrentEditorColumn.FieldName = "Current Editor";
            this.CurrentEditorColumn.ImageIndex = 2;
            this.CurrentEditorColumn.Name = "CurrentEditorColumn";
            this.CurrentEditorColumn.OptionsColumn.AllowEdit = false;
            this.CurrentEditorColumn.OptionsColumn.ReadOnly = true;
            this.CurrentEditorColumn.ToolTip = "Current Editor";
            this.CurrentEditorColumn.Visible = true;
            this.CurrentEditorColumn.VisibleIndex = 11;
            // 
            // FileExtention
            // 
            this.FileExtention.Caption = "IconType";
            this.FileExtention.FieldName = "IconType";
            this.FileExtention.Name = "FileExtention";
            this.FileExtention.OptionsColumn.AllowEdit = false;
            this.FileExtention.OptionsColumn.AllowFocus = false;
            this.FileExtention.OptionsColumn.AllowMove = false;
            this.FileExtention.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.FileExtention.OptionsColumn.AllowSize = false;
            this.FileExtention.OptionsColumn.AllowSort = false;
            this.FileExtention.OptionsColumn.ReadOnly = true;
            this.FileExtention.OptionsColumn.ShowInCustomizationForm = false;
            this.FileExtention.OptionsColumn.ShowInExpressionEditor = false;
            this.FileExtention.OptionsFilter.AllowAutoFilter = false;
            this.FileExtention.OptionsFilter.AllowFilter = false;
            // 
            // NotesTextColumn
            // 
            this.NotesTextColumn.Caption = "NoteEntries";
            this.NotesTextColumn.FieldName = "NoteEntries";
            this.NotesTextColumn.Name = "NotesTextColumn";
            this.NotesTextColumn.OptionsColumn.AllowEdit = false;
            this.NotesTextColumn.OptionsColumn.AllowFocus = false;
            this.NotesTextColumn.OptionsColumn.AllowMove = false;
            this.NotesTextColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.NotesTextColumn.OptionsColumn.AllowSize = false;
            this.NotesTextColumn.OptionsColumn.AllowSort = false;
            this.NotesTextColumn.OptionsColumn.ReadOnly = true;
            this.NotesTextColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.NotesTextColumn.OptionsColumn.ShowInExpressionEditor = false;
            this.NotesTextColumn.OptionsFilter.AllowAutoFilter = false;
            this.NotesTextColumn.OptionsFilter.AllowFilter = false;
            // 
            // SequenceColumn
            // 
            sequenceColumn.Caption = "Sequence";
            sequenceColumn.FieldName = "Sequence";
            sequenceColumn.Name = "SequenceColumn";
            sequenceColumn.OptionsColumn.AllowEdit = false;
            sequenceColumn.OptionsColumn.AllowSort = false;
            sequenceColumn.OptionsColumn.ReadOnly = true;
            sequenceColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            sequenceColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // _notesPanel
            // 
            this._notesPanel.BackColor = System.Drawing.SystemColors.Control;
            this._notesPanel.Controls.Add(notesLabel);
            this._notesPanel.Controls.Add(this._notesTreeList);
            this._notesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._notesPanel.Location = new System.Drawing.Point(0, 0);
            this._notesPanel.Name = "_notesPanel";
            this._notesPanel.Size = new System.Drawing.Size(758, 127);
            this._notesPanel.TabIndex = 3;
            // 
            // _notesLabel
            // 
            notesLabel.AutoSize = true;
            notesLabel.Location = new System.Drawing.Point(3, 5);
            notesLabel.Name = "_notesLabel";
            notesLabel.Size = new System.Drawing.Size(38, 13);
            notesLabel.TabIndex = 2;
            notesLabel.Text = "Notes:";
            // 
            // _notesTreeList
            // 
            this._notesTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._notesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.SubjectColumn,
            this.RepliesColumn,
            this.CreatedByColumn,
            this.ToColumn,
            this.CreatedDateColumn,
            this.ClearedByColumn,
            this.ClearedDateColumn,
            this.TypeIdColumn});
            this._notesTreeList.ColumnsImageList = this.imageCollection;
            this._notesTreeList.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._notesTreeList.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            this._notesTreeList.Location = new System.Drawing.Point(0, 23);
            this._notesTreeList.Name = "_notesTreeList";
            this._notesTreeList.OptionsBehavior.Editable = false;
            this._notesTreeList.OptionsView.AutoWidth = false;
            this._notesTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this._notesTreeList.Size = new System.Drawing.Size(759, 101);
            this._notesTreeList.TabIndex = 1;
            this._notesTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.NotesTreeList_NodeCellStyle);
            this._notesTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.NotesTreeList_CustomDrawNodeCell);
            // 
            // SubjectColumn
            // 
            this.SubjectColumn.AppearanceCell.Options.UseTextOptions = true;
            this.SubjectColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.SubjectColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.SubjectColumn.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.SubjectColumn.Caption = "Subject";
            this.SubjectColumn.FieldName = "Subject";
            this.SubjectColumn.ImageIndex = 6;
            this.SubjectColumn.Name = "SubjectColumn";
            this.SubjectColumn.ToolTip = "Subject";
            this.SubjectColumn.Visible = true;
            this.SubjectColumn.VisibleIndex = 0;
            this.SubjectColumn.Width = 140;
            // 
            // RepliesColumn
            // 
            this.RepliesColumn.AppearanceCell.Options.UseTextOptions = true;
            this.RepliesColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.RepliesColumn.Caption = "Replies";
            this.RepliesColumn.FieldName = "Replies";
            this.RepliesColumn.ImageIndex = 22;
            this.RepliesColumn.MinWidth = 28;
            this.RepliesColumn.Name = "RepliesColumn";
            this.RepliesColumn.OptionsColumn.AllowEdit = false;
            this.RepliesColumn.OptionsColumn.AllowSize = false;
            this.RepliesColumn.OptionsColumn.AllowSort = false;
            this.RepliesColumn.OptionsColumn.FixedWidth = true;
            this.RepliesColumn.OptionsColumn.ReadOnly = true;
            this.RepliesColumn.ToolTip = "Replies";
            this.RepliesColumn.Visible = true;
            this.RepliesColumn.VisibleIndex = 1;
            this.RepliesColumn.Width = 28;
            // 
            // CreatedByColumn
            // 
            this.CreatedByColumn.Caption = "Created By";
            this.CreatedByColumn.FieldName = "CreatedBy";
            this.CreatedByColumn.MinWidth = 100;
            this.CreatedByColumn.Name = "CreatedByColumn";
            this.CreatedByColumn.ToolTip = "Created By";
            this.CreatedByColumn.Visible = true;
            this.CreatedByColumn.VisibleIndex = 2;
            this.CreatedByColumn.Width = 117;
            // 
            // ToColumn
            // 
            this.ToColumn.Caption = "To";
            this.ToColumn.FieldName = "To";
            this.ToColumn.MinWidth = 70;
            this.ToColumn.Name = "ToColumn";
            this.ToColumn.ToolTip = "To";
            this.ToColumn.Visible = true;
            this.ToColumn.VisibleIndex = 3;
            this.ToColumn.Width = 117;
            // 
            // CreatedDateColumn
            // 
            this.CreatedDateColumn.Caption = "Date Created";
            this.CreatedDateColumn.FieldName = "CreatedDate";
            this.CreatedDateColumn.MinWidth = 70;
            this.CreatedDateColumn.Name = "CreatedDateColumn";
            this.CreatedDateColumn.ToolTip = "Date Created";
            this.CreatedDateColumn.Visible = true;
            this.CreatedDateColumn.VisibleIndex = 4;
            this.CreatedDateColumn.Width = 117;
            // 
            // ClearedByColumn
            // 
            this.ClearedByColumn.Caption = "Cleared By";
            this.ClearedByColumn.FieldName = "ClearedBy";
            this.ClearedByColumn.MinWidth = 70;
            this.ClearedByColumn.Name = "ClearedByColumn";
            this.ClearedByColumn.ToolTip = "Cleared By";
            this.ClearedByColumn.Visible = true;
            this.ClearedByColumn.VisibleIndex = 5;
            this.ClearedByColumn.Width = 117;
            // 
            // ClearedDateColumn
            // 
            this.ClearedDateColumn.Caption = "Date Cleared";
            this.ClearedDateColumn.FieldName = "ClearedDate";
            this.ClearedDateColumn.MinWidth = 70;
            this.ClearedDateColumn.Name = "ClearedDateColumn";
            this.ClearedDateColumn.ToolTip = "Date Cleared";
            this.ClearedDateColumn.Visible = true;
            this.ClearedDateColumn.VisibleIndex = 6;
            this.ClearedDateColumn.Width = 117;
            // 
            // TypeIdColumn
            // 
            this.TypeIdColumn.Caption = "TypeId";
            this.TypeIdColumn.FieldName = "TypeId";
            this.TypeIdColumn.Name = "TypeIdColumn";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemTextEdit1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemTextEdit1.MaxLength = 50;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // popupMenuNodes
            // 
            this.popupMenuNodes.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.popupMenuNodes.Manager = this.barManager;
            this.popupMenuNodes.Name = "popupMenuNodes";
            this.popupMenuNodes.CloseUp += new System.EventHandler(this.PopupMenuNodes_CloseUp);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Add Workpapers. . .";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ImageOptions.Image = Resources.document;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddWorkpaper_ItemClick);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1});
            this.barManager.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 561);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 561);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 561);
            // 
            // BinderContentViewerView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(browserContentsTableLayoutPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 397);
            this.Name = "BinderContentViewerView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Binder Contents View";
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HelpButton_Click);
            browserContentsTableLayoutPanel.ResumeLayout(false);
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            buttonBarPanel.ResumeLayout(false);
            buttonBarPanel.PerformLayout();
            footerPanel.ResumeLayout(false);
            notesSplitContainer.Panel1.ResumeLayout(false);
            notesSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(notesSplitContainer)).EndInit();
            notesSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._centralFileRoomTreeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditLocked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditFrozen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditNotes)).EndInit();
            this._notesPanel.ResumeLayout(false);
            this._notesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._notesTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuNodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

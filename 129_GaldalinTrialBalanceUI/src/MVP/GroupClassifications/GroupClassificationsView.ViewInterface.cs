/*
 * Implements the form side of a presenter-driven editor for groups and their sub-groups. A
 * presenter handed to AttachToPresenter is called from the load, close and click handlers, and it
 * calls back into the public setters to fill both grids, show or hide columns, enable buttons and
 * menu items, and restore focus. AttachToPresenter must run before the form loads, because
 * Form_Load calls the presenter at once. The field _lastActiveGrid decides which grid the shared
 * New button acts on. Closing asks for confirmation when there is unsaved work, and once the form
 * has closed the presenter resequences the groups.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public partial class GroupClassificationsView : Form, IGroupClassificationsView
    {
        public GroupClassificationsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicit interface implementation that lets the presenter show the form modally; the
        /// DialogResult from Form.ShowDialog is discarded.
        /// </summary>
        void IGroupClassificationsView.ShowDialog()
        {
            ShowDialog();
        }

        public void AttachToPresenter(object presenter)
        {
            // The cast throws InvalidCastException if the object is not an
            // IGroupClassificationsPresenter.
            _presenter = (IGroupClassificationsPresenter)presenter;
        }

        public void SetGroups(BindingList<GroupViewModel> groups)
        {
            // Clearing the DataSource first makes the grid rebind even when the same list instance
            // is passed again.
            _groupGrid.DataSource = null;
            _groupGrid.DataSource = groups;
            _groupGrid.Focus();
        }

        public void SetSubGroups(GroupViewModel selectedGroup, BindingList<SubGroupViewModel> subGroups)
        {
            // Cancels any pending edit of the focused sub-group row, so it is discarded rather
            // than carried into the swap to the new list.
            _subGroupGrid.MainGridView().CancelUpdateCurrentRow();

            _subGroupGrid.DataSource = null;
            _subGroupGrid.DataSource = subGroups;
        }

        public void ShowM3OptionColumn(Boolean show)
        {
            // ColumnByFieldName returns null for an unknown field name, so both grids must define
            // this column or setting Visible throws.
            _groupGrid.MainGridView().Columns.ColumnByFieldName("M3OptionCode").Visible = show;
            _subGroupGrid.MainGridView().Columns.ColumnByFieldName("M3OptionCode").Visible = show;
        }

        public void ShowSendToTaxColumn(Boolean show)
        {
            _groupGrid.MainGridView().Columns.ColumnByFieldName("SendToTax").Visible = show;
            _subGroupGrid.MainGridView().Columns.ColumnByFieldName("SendToTax").Visible = show;
        }

        public void DeselectAllSubGroups()
        {
            _subGroupGrid.MainGridView().ClearSelection();
        }

        public void FocusRows(Boolean isGroupGridSelected, Int32 groupRowHandle, String groupFieldName, Int32 subGroupRowHandle, String subGroupFieldName)
        {
            // The four arguments have the same shape as the values ClassificationsButton_Click
            // sends to the presenter: a grid flag, then a row handle and a field name for each
            // grid.
            _groupGrid.MainGridView().FocusedRowHandle = groupRowHandle;
            _groupGrid.MainGridView().FocusedColumn = _groupGrid.MainGridView().Columns.ColumnByFieldName(groupFieldName);
            _subGroupGrid.MainGridView().FocusedRowHandle = subGroupRowHandle;
            _subGroupGrid.MainGridView().FocusedColumn = _subGroupGrid.MainGridView().Columns.ColumnByFieldName(subGroupFieldName);

            // Only the sub-group grid is given keyboard focus explicitly; when the group grid was
            // the selected one, focus is left where it is.
            if(!isGroupGridSelected)
            {
                _subGroupGrid.Focus();
            }
        }

        public void FocusClassificationButton()
        {
            _classificationsButton.Focus();
        }

        public void FocusGroupGrid()
        {
            _groupGrid.Focus();
        }
        public void EnableDelete(Boolean enable)
        {
            _deleteButton.Enabled = enable;
            _deleteMenuItem.Enabled = enable;
        }

        public void EnablePromote(Boolean enable)
        {
            _promoteSubGroupButton.Enabled = enable;
        }

        public void EnableRename(Boolean enable)
        {
            _renameButton.Enabled = enable;
            _renameMenuItem.Enabled = enable;
        }

        public void EnableNew(Boolean enable)
        {
            // The New button is shared by both grids. When the sub-group grid was last active,
            // EnableNewSubGroup owns the button, so here only the add-group menu item is touched.
            if(_lastActiveGrid == _subGroupGrid)
            {
                _addGroupMenuItem.Enabled = false;
            }
            else
            {
                _addGroupMenuItem.Enabled = enable;
                _newButton.Enabled = enable;
            }
            // Bottom shows the grid's new-item row at the end and None hides it, so this also
            // controls whether rows can be typed in directly.
            _groupGrid.MainGridView().OptionsView.NewItemRowPosition = enable ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
        }

        public void EnableNewSubGroup(Boolean enable)
        {
            _addSubGroupMenuItem.Enabled = enable;

            // Mirrors EnableNew: the shared New button follows sub-group rules only while the
            // sub-group grid was last active.
            if(_lastActiveGrid == _subGroupGrid)
            {
                _newButton.Enabled = enable;
            }

            _subGroupGrid.MainGridView().OptionsView.NewItemRowPosition = enable ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
        }

        public void EnableCut(Boolean enable)
        {
            _cutMenuItem.Enabled = enable;
        }

        public void EnableCopy(Boolean enable)
        {
            _copyMenuItem.Enabled = enable;
        }

        public void EnablePaste(Boolean enable)
        {
            _pasteMenuItem.Enabled = enable;
        }
        public void EnableMoveUp(Boolean enable)
        {
            _upButton.Enabled = enable;
        }

        public void EnableMoveDown(Boolean enable)
        {
            _downButton.Enabled = enable;
        }

        public void SetLookupDataSources(BindingList<AccountClassViewModel> accountClasses,
                                         FilterableBindingList<RatioClassViewModel> ratioBindingSource,
                                         BindingList<SendToTaxViewModel> sendToTaxes,
                                         FilterableBindingList<M3OptionViewModel> m3OptionsBindingList)
        {
            // Each list instance is given to both the group and the sub-group editors, so a change
            // to a list, such as filtering, shows in both grids.
            _groupAccountClassLookUpEdit.DataSource = accountClasses;
            _subGroupAccountClassLookUpEdit.DataSource = accountClasses;
            _groupRatioClassLookUpEdit.DataSource = ratioBindingSource;
            _subGroupRatioClassLookUpEdit.DataSource = ratioBindingSource;
            _groupSendToTaxLookUpEdit.DataSource = sendToTaxes;
            _subGroupSendToTaxLookUpEdit.DataSource = sendToTaxes;
            _groupM3OptionLookUpEdit.DataSource = m3OptionsBindingList;
            _subGroupM3OptionLookUpEdit.DataSource = m3OptionsBindingList;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            LoadLocale();
            InitializeGroupGrid();
            InitializeSubGroupGrid();

            // Suppresses redraw while the presenter fills the groups and lookups; the grids are
            // initialized before any data arrives.
            _groupGrid.BeginUpdate();
            _presenter.RefreshGroups();
            _presenter.RefreshLookUpDataSources();
            _groupGrid.EndUpdate();
        }

        private void Form_Closing(Object sender, FormClosingEventArgs e)
        {
            if(HasUnsavedWork())
            {
                // Closing is cancelled when the user answers No; No is the default button, so
                // pressing Enter keeps the form open.
                e.Cancel = AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.gmpViewStillHaveChangesSaved_7052), Localizer.GetMessage(MessageId.gmpPageCaption_3823), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No;
            }
        }

        private void Form_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Runs after the form has closed, whether or not the user chose to keep unsaved
            // changes.
            _presenter.ResequenceGroups();
        }

        private void ClassificationsButton_Click(Object eventSender, EventArgs eventArgs)
        {
            // Passes which grid was active plus each grid's focused row and column field name.
            _presenter.LaunchClassifications(_lastActiveGrid == _groupGrid,
                                             _groupGrid.MainGridView().FocusedRowHandle,
                                             _groupGrid.MainGridView().FocusedColumn.FieldName,
                                             _subGroupGrid.MainGridView().FocusedRowHandle,
                                             _subGroupGrid.MainGridView().FocusedColumn.FieldName);
        }

        private void HelpButton_Click(Object eventSender, EventArgs eventArgs)
        {
            // Passes the form's native window handle to the presenter.
            _presenter.LaunchHelp(this.Handle);
        }
        
        private void NewButton_Click(Object eventSender, EventArgs eventArgs)
        {
            HandleNew();
        }

        public void AddGroupMenuItem_Click(Object eventSender, EventArgs eventArgs)
        {
            HandleNew();
        }

        public void AddSubGroupMenuItem_Click(Object eventSender, EventArgs eventArgs)
        {
            // The sub-group grid is focused before HandleNew. Focusing it first is the only thing
            // that separates this path from AddGroupMenuItem_Click and NewButton_Click.
            _subGroupGrid.Focus();
            HandleNew();
        }
    }
}

/*
 * Routes the group classifications form's button, menu and lookup-editor events to the presenter,
 * choosing the group grid or the sub-group grid by comparing _lastActiveGrid with each. Handlers
 * read the focused or selected rows through grid extension helpers, pass them to the presenter
 * (with the grid's binding list when reordering), then scroll to and refocus the affected grid.
 * Rename and delete share one dispatcher each between their button and menu entry points. Every
 * catch block rethrows, so exceptions reach the caller unchanged.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using BL.Interfaces;
    using BL.Models.GroupClassifications;
    using BL.UtilityClasses;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using ExtensionMethods;
    using Infrastructure;
    using Mappers;
    using Resources;
    using Services;
    using TrialBalance.BL.UtilityClasses.Logging;
    using UtilityClasses;

    public partial class GroupClassificationsView : Form, IGroupClassificationsView
    {
        #region Internal methods

        /// <summary>
        /// Shares HandleRename with RenameMenuItem_Click, so the button and the menu always rename
        /// the same way.
        /// </summary>
        private void RenameButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                HandleRename();
            }
            catch (Exception ex)
            {

                // A bare throw rethrows the original exception with its stack trace intact; this
                // handler does no recovery or logging of its own.
                throw;
            }


        }


        /// <summary>
        /// Menu entry point for rename; unlike the button handler it is public, but it goes through
        /// the same HandleRename dispatch.
        /// </summary>
        public void RenameMenuItem_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                HandleRename();
            }
            catch (Exception ex)
            {

                throw;
            }


        }

        private void DeleteButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                HandleDelete();

            }
            catch (Exception ex)
            {

                throw;
            }

        }
        /// <summary>
        /// Menu counterpart of DeleteButton_Click; both end in HandleDelete.
        /// </summary>
        public void DeleteMenuItem_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                HandleDelete();
            }
            catch (Exception ex)
            {

                throw;
            }


        }

        private void UpButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            try
            {


                // The two checks are independent ifs; when _lastActiveGrid is neither grid, the
                // click does nothing.
                if (_lastActiveGrid == _groupGrid)
                {
                    // The focused group and the grid's binding list are read before sorting is
                    // suspended, so the presenter receives the row the user had selected.
                    var group = GridViewExtensions.GetFocusedGroup(_groupGridView);
                    var groupBindingList = GridControlExtensions.GroupBindingList(this._groupGrid);
                    // BeginSort and EndSort bracket the presenter's reorder so the view re-sorts
                    // once after the binding list changes, not on each change; MakeRowVisible then
                    // scrolls to whichever row is focused after the move, and Focus returns
                    // keyboard focus to the grid.
                    this._groupGrid.MainGridView().BeginSort();
                    this._presenter.MoveUpGroup(groupBindingList, group);
                    this._groupGrid.MainGridView().EndSort();
                    this._groupGrid.MainGridView().MakeRowVisible(this._groupGrid.MainGridView().FocusedRowHandle);
                    this._groupGrid.Focus();
                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    var subGroup = GridViewExtensions.GetFocusedSubGroup(this._subGroupGridView);
                    var subGroupBindingList = GridControlExtensions.SubGroupBindingList(this._subGroupGrid);
                    this._subGroupGrid.MainGridView().BeginSort();
                    this._presenter.MoveUpSubGroup(subGroupBindingList, subGroup);
                    this._subGroupGrid.MainGridView().EndSort();
                    this._subGroupGrid.MainGridView().MakeRowVisible(this._subGroupGrid.MainGridView().FocusedRowHandle);
                    this._subGroupGrid.Focus();
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }

        /// <summary>
        /// Mirrors UpButton_Click step for step, calling MoveDownGroup or MoveDownSubGroup instead.
        /// </summary>
        private void DownButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (_lastActiveGrid == _groupGrid)
                {
                    var group = GridViewExtensions.GetFocusedGroup(_groupGridView);
                    var groupBindingList = GridControlExtensions.GroupBindingList(this._groupGrid);
                    this._groupGrid.MainGridView().BeginSort();
                    this._presenter.MoveDownGroup(groupBindingList, group);
                    this._groupGrid.MainGridView().EndSort();
                    this._groupGrid.MainGridView().MakeRowVisible(this._groupGrid.MainGridView().FocusedRowHandle);
                    this._groupGrid.Focus();
                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    var subGroup = GridViewExtensions.GetFocusedSubGroup(this._subGroupGridView);
                    var subGroupBindingList = GridControlExtensions.SubGroupBindingList(this._subGroupGrid);
                    this._subGroupGrid.MainGridView().BeginSort();
                    this._presenter.MoveDownSubGroup(subGroupBindingList, subGroup);
                    this._subGroupGrid.MainGridView().EndSort();
                    this._subGroupGrid.MainGridView().MakeRowVisible(this._subGroupGrid.MainGridView().FocusedRowHandle);
                    this._subGroupGrid.Focus();
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }
        private void PromoteSubGroupButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                // Promotion reads the sub-group grid's selection whatever _lastActiveGrid is, and
                // ToList fixes the selection as a list before the presenter changes any rows.
                var selectedSubGroups = _subGroupGrid.MainGridView().GetSelectedSubGroups().ToList();
                this._presenter.PromoteSubGroup(selectedSubGroups);
            }
            catch (Exception ex)
            {

                throw;
            }



        }



        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                // No rows are passed; SetCopy takes no arguments, so what gets marked is decided
                // inside the presenter.
                _presenter.SetCopy();
            }
            catch (Exception ex)
            {

                throw;
            }

        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                // Like copy, cut passes nothing from the grids to the presenter.
                _presenter.SetCut();
            }
            catch (Exception ex)
            {

                throw;
            }


        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {


                // Paste likewise takes no arguments; the presenter works from the state that
                // SetCopy or SetCut left.
                _presenter.PasteSubGroups();
            }
            catch (Exception ex)
            {

                throw;
            }


        }



        /// <summary>
        /// Closing the active grid's editor as soon as the lookup value changes posts the chosen
        /// ratio class to the row at once, rather than when the user leaves the cell.
        /// </summary>
        private void RatioClassLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {


            try
            {

                if (_lastActiveGrid == _groupGrid)
                {
                    GridView view = this._groupGrid.MainGridView();
                    view.CloseEditor();


                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    GridView view = this._subGroupGrid.MainGridView();
                    view.CloseEditor();

                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Same commit-on-change behaviour as RatioClassLookUpEdit_EditValueChanged, for the
        /// account class lookup.
        /// </summary>
        private void AccountClassLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {


            try
            {

                if (_lastActiveGrid == _groupGrid)
                {
                    GridView view = this._groupGrid.MainGridView();
                    view.CloseEditor();


                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    GridView view = this._subGroupGrid.MainGridView();
                    view.CloseEditor();

                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Trims text typed into grid cells before it is stored: "  Cash " becomes "Cash".
        /// </summary>
        private void GridTextEditor_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            try
            {

                TextEdit textEdit = sender as TextEdit;
                // If the sender is not a TextEdit or the value is not a string, the handler
                // returns without setting Handled, so the editor's default conversion applies.
                if (textEdit == null)
                    return;

                string editValue = e.Value as string;
                if (editValue == null)
                    return;

                e.Value = editValue.Trim();
                // Handled tells the editor to use the trimmed e.Value instead of converting the
                // raw text itself.
                e.Handled = true;

                // The test uses the untrimmed input: for "   " with a NullValuePrompt set, e.Value
                // becomes an empty string while the editor's EditValue is set to the prompt text.
                if (string.IsNullOrWhiteSpace(editValue) && !string.IsNullOrWhiteSpace(textEdit.Properties.NullValuePrompt))
                {
                    textEdit.EditValue = textEdit.Properties.NullValuePrompt;
                }


            }
            catch (Exception ex)
            {

                throw;
            }

        }

        /// <summary>
        /// Dispatches creation to the group or sub-group handler by the last active grid; when that
        /// grid is neither of them, nothing is created.
        /// </summary>
        private void HandleNew()
        {
            try
            {
                if (_lastActiveGrid == _groupGrid)
                {
                    HandleNewGroup();
                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    HandleNewSubGroup();
                }
            }
            catch (Exception ex)
            {

                throw;
            }


        }

        private void HandleRename()
        {
            try
            {


                // Group rename and sub-group rename go to separate handlers; the second if is not
                // an else, but both cannot match because _lastActiveGrid holds one reference.
                if (_lastActiveGrid == _groupGrid)
                {
                    HandleRenameGroup();
                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    HandleSubgroupRename();
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }

        private void HandleDelete()
        {
            try
            {
                if (_lastActiveGrid == _groupGrid)
                {
                    // Only the focused group is deleted. The focused group is then read again,
                    // giving the row the grid focuses after the deletion, and is passed to
                    // GroupSelectionChanged so the presenter learns of the new focus.
                    this._presenter.DeleteGroup(GridViewExtensions.GetFocusedGroup(this._groupGrid.MainGridView()));
                    this._presenter.GroupSelectionChanged(GridViewExtensions.GetFocusedGroup(this._groupGrid.MainGridView()));
                }
                if (_lastActiveGrid == _subGroupGrid)
                {
                    // Unlike groups, sub-groups are deleted as the whole multi-row selection,
                    // materialized with ToList before deletion alters the grid.
                    var selectedSubGroups = _subGroupGrid.MainGridView().GetSelectedSubGroups().ToList();
                    this._presenter.DeleteSubGroups(selectedSubGroups);
                }
            }
            catch (Exception ex)
            {

                throw;
            }

        }
        #endregion
    }
}

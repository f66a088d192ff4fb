using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.BL.Models.ExtensionMethods;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.UI.ExtensionMethods;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
	#region Class GroupClassificationsView

	/// <summary>
	/// View responsible for interacting with the user.
	/// </summary>
	public partial class GroupClassificationsView : Form, IGroupClassificationsView
	{
		#region Private Methods

		/// <summary>
		/// Load the Form Locale
		/// </summary>
		private void LoadLocale()
		{
			// Form captions are looked up by this form's id and a numeric text key, and tooltips
			// by their own key, so each number must match an entry in the localized text tables.
			Text = Localizer.GetFormText(FormId, 2020);
			_groupLabel.Text = Localizer.GetFormText(FormId, 2025);
			_subGroupLabel.Text = Localizer.GetFormText(FormId, 2030);
			_classificationsButton.Text = Localizer.GetFormText(FormId, 2035);
			_newButton.Text = Localizer.GetFormText(FormId, 2040);
			_renameButton.Text = Localizer.GetFormText(FormId, 2045);
			_deleteButton.Text = Localizer.GetFormText(FormId, 2050);
			_closeButton.Text = Localizer.GetFormText(FormId, 2055);
			_helpButton.Text = Localizer.GetFormText(FormId, 2060);

			_toolTipMain.SetToolTip(_promoteSubGroupButton, Localizer.GetTooltipText(77));
			_toolTipMain.SetToolTip(_upButton, Localizer.GetTooltipText(73));
			_toolTipMain.SetToolTip(_downButton, Localizer.GetTooltipText(74));
		}

		private void HandleNewSubGroup()
		{
			ColumnView view = _subGroupGrid.MainGridView();
			view.ClearSelection();
			// Focusing NewItemRowHandle opens the grid's new-item row, and ShowEditor then starts
			// typing straight into the subgroup code column.
			view.FocusedRowHandle = GridControl.NewItemRowHandle;
			view.SelectRow(GridControl.NewItemRowHandle);
			view.FocusedColumn = view.Columns["SecondLevelIndex"];
			view.ShowEditor();
		}

		private void HandleNewGroup()
		{
			ColumnView view = _groupGrid.MainGridView();
			view.ClearSelection();
			// The new-item row is focused on the group code column so a new group begins with its
			// code.
			view.FocusedRowHandle = GridControl.NewItemRowHandle;
			view.SelectRow(GridControl.NewItemRowHandle);
			view.FocusedColumn = view.Columns["FirstLevelIndex"];
			view.ShowEditor();
		}

		private void HandleRenameGroup()
		{
			GridView view = _groupGrid.MainGridView();
			int rowHandle = view.FocusedRowHandle;
			view.ClearSelection();
			view.FocusedRowHandle = rowHandle;

			var column = view.Columns.ColumnByFieldName("FirstLevelIndex");
			view.FocusedColumn = column;
			view.ShowEditor();
		}

		private void HandleSubgroupRename()
		{
			GridView view = _subGroupGrid.MainGridView();
			view.ClearSelection();

			int focusedRowHandle = view.FocusedRowHandle;
			// Re-assigning the focused handle after ClearSelection, then selecting it, keeps the
			// row being renamed both focused and highlighted while its code cell opens for
			// editing.
			view.FocusedRowHandle = focusedRowHandle;
			view.SelectRow(focusedRowHandle);
			var column = view.Columns.ColumnByFieldName("SecondLevelIndex");
			view.FocusedColumn = column;
			view.ShowEditor();
		}

		private void GroupGridM3OptionCodeShownEditor(GridView view)
		{
			// Get a reference to the look up edit
			var lookUpEdit = view.ActiveEditor as LookUpEdit;
			if (null == lookUpEdit)
			{
				return;
			}
			// Get a reference to the data behind the edited cell
			var group = view.GetFocusedGroup();
			if (null == group)
			{
				return;
			}

			// The full option list is read from the shared repository editor, not the active
			// editor, so each clone starts from the unfiltered list even after an earlier filter
			// was applied.
			var list = _groupM3OptionLookUpEdit.DataSource as FilterableBindingList<M3OptionViewModel>;
			if (null == list)
			{
				return;
			}

			// Copy the existing view into a filterable clone
			_m3OptionClone = list.Clone();

			// Filter the new list so it only contains related views
			_m3OptionClone.Filter = string.Format("OptionCodeId='{0}'", group.OptionCodeId);

			// Set the look up edit source to the filtered view
			lookUpEdit.Properties.DataSource = _m3OptionClone;
		}

		private void GroupGridRatioClassShownEditor(GridView view)
		{
			// Get a reference to the look up edit
			var lookUpEdit = view.ActiveEditor as LookUpEdit;
			if (null == lookUpEdit)
			{
				return;
			}
			// Get a reference to the data behind the edited cell
			var group = view.GetFocusedGroup();
			if (null == group)
			{
				return;
			}

			// The clone is taken from the active editor's current source, which is whatever that
			// editor is bound to when it opens.
			var list = lookUpEdit.Properties.DataSource as FilterableBindingList<RatioClassViewModel>;
			if (null == list)
			{
				return;
			}

			// Copy the existing view into a filterable clone
			_ratioClassLookUpEditClone = list.Clone();

			// Filter the new list so it only contains related views
			var actualClassId = group.AccountClass ?? -1;
			_ratioClassLookUpEditClone.Filter = string.Format("AccountClassID='{0}'", actualClassId);

			// Set the look up edit source to the filtered view
			lookUpEdit.Properties.DataSource = _ratioClassLookUpEditClone;
		}

		/// <summary>
		/// Dynamically filters the M3 Option Code lookup editor control on a grid.
		/// </summary>
		private void SubGroupGridM3OptionCodeShownEditor(GridView view)
		{
			// Get a reference to the look up edit
			var lookUpEdit = view.ActiveEditor as LookUpEdit;
			// If the editor is not the look up edit we need then return.
			if (null == lookUpEdit)
			{
				return;
			}
			// Get a reference to the data behind the edited cell
			// Get a reference to the data behind the edited cell
			var group = _groupGrid.MainGridView().GetFocusedGroup();
			if (null == group)
			{
				return;
			}

			var list = _groupM3OptionLookUpEdit.DataSource as FilterableBindingList<M3OptionViewModel>;
			if (null == list)
			{
				return;
			}

			// Copy the existing view into a filterable clone
			_m3OptionClone = list.Clone();

			// Filter the new list so it only contains related views
			_m3OptionClone.Filter = string.Format("OptionCodeId='{0}'", group.OptionCodeId);

			// Set the look up edit source to the filtered view
			lookUpEdit.Properties.DataSource = _m3OptionClone;
		}

		private void SubGroupGridRatioClassEditorShown(GridView view)
		{
			// Get a reference to the look up edit
			var lookUpEdit = view.ActiveEditor as LookUpEdit;
			if (null == lookUpEdit)
			{
				return;
			}
			// Get a reference to the data behind the edited cell
			var group = view.GetFocusedSubGroup();
			if (null == group)
			{
				return;
			}

			var list = lookUpEdit.Properties.DataSource as FilterableBindingList<RatioClassViewModel>;
			if (null == list)
			{
				return;
			}

			// Copy the existing view into a filterable clone
			_ratioClassLookUpEditClone = list.Clone();

			// Filter the new list so it only contains related views
			var actualClassId = group.AccountClass ?? -1;
			_ratioClassLookUpEditClone.Filter = string.Format("AccountClassID='{0}'", actualClassId);

			// Set the look up edit source to the filtered view
			lookUpEdit.Properties.DataSource = _ratioClassLookUpEditClone;
		}

		/// <summary>
		/// Initialize the group gird.
		/// </summary>
		private void InitializeGroupGrid()
		{
			GridColumnCollection columns = _groupGrid.MainGridView().Columns;
			GridColumn codeGridColumn = columns["FirstLevelIndex"];
			GridColumn nameGridColumn = columns["Name"];

			if (codeGridColumn.RealColumnEdit != null)
			{
				// Empty NullText shows blank cells where a code or name is null instead of the
				// editor's default placeholder.
				codeGridColumn.RealColumnEdit.NullText = "";
			}
			if (nameGridColumn.RealColumnEdit != null)
			{
				nameGridColumn.RealColumnEdit.NullText = "";
			}
		}

		#endregion

		#region Events

		#region Grid Events

		#region Group Events

		/// <summary>
		/// Shows the group pop-up menu on the group grid.
		/// </summary>
		private void GroupGrid_RowClicked(object sender, RowClickEventArgs e)
		{
			// Group features are refreshed on every click, including clicks on the new-item row.
			_presenter.EnableGroupFeatures();
			// A click on the new-item row clears selection and leaves before the context menu, so
			// the menu never opens for a row that has not been created.
			if (_groupGrid.MainGridView().IsNewItemRow(e.RowHandle))
			{
				_groupGrid.MainGridView().ClearSelection();
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				_groupGrid.Focus();
				_presenter.EnableGroupFeatures();
				_popupMenu.Show(_groupGrid, e.Location);
			}
		}

		/// <summary>
		/// Handles the event raised when the focused group changes.
		/// </summary>
		/// <param name="sender">The gird view.</param>
		/// <param name="e">The event args.</param>
		private void GroupGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			var viewModel = _groupGrid.MainGridView().GetFocusedGroup();
			_presenter.GroupSelectionChanged(viewModel);
			_presenter.EnableGroupFeatures();
		}

		/// <summary>
		/// Handles the event raised to initialise a new group.
		/// </summary>
		/// <param name="sender">The grid view.</param>
		/// <param name="e">The event args.</param>
		private void GroupGrid_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			// The row handle of the new-item row is passed through so the presenter can seed
			// defaults before the user types.
			var viewModel = _groupGrid.MainGridView().GetGroup(e.RowHandle);
			_presenter.InitializeNewGroup(viewModel);
		}

		/// <summary>
		/// Handles the event raised when the grid asks the client if a column can edit any data it may contain
		/// </summary>
		/// <param name="sender">The grid view.</param>
		/// <param name="e">The event arguments.</param>
		private void GroupGrid_ShowingEditor(object sender, CancelEventArgs e)
		{
			var viewModel = _groupGrid.MainGridView().GetFocusedGroup();
			string fieldName = _groupGrid.MainGridView().FocusedColumn.FieldName;
			// The presenter decides per field whether a group cell may be edited; a false answer
			// cancels the editor before it opens.
			e.Cancel = !_presenter.CanEditGroup(viewModel, fieldName);
		}

		/// <summary>
		/// Handles the event raised when the grid has shown the editor.
		///
		/// Checks the caption of the focused columns and dynamically filters the look up lists on them.
		/// </summary>
		/// <param name="sender">The gird view.</param>
		/// <param name="e">The event arguments.</param>
		private void GroupGrid_ShownEditor(object sender, EventArgs e)
		{
			// Get a reference to the gridview that raised the event.
			var viewControl = sender as GridView;
			// If the sender is not a GridView then return.
			if (null == viewControl)
			{
				return;
			}
			// Get the currently focused column.
			string fieldName = viewControl.FocusedColumn.FieldName;
			// Filter the look up list for the focused column.
			switch (fieldName)
			{
				case "RatioClass":
					GroupGridRatioClassShownEditor(viewControl);
					break;
				case "M3OptionCode":
					GroupGridM3OptionCodeShownEditor(viewControl);
					break;
			}
		}

		/// <summary>
		/// Handles the event raised when the grid asks the client to validate any data it contained.
		/// </summary>
		/// <param name="sender">The grid view.</param>
		/// <param name="e">The event arguments.</param>
		private void GroupGrid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			try
			{
				// While unsaved work is being checked, every edit is rejected so no cell value can
				// be committed in the middle of that check.
				if (_checkingForUnsavedWork)
				{
					e.Valid = false;
					return;
				}

				var view = _groupGrid.MainGridView();
				// Get a reference to the column that raised the validating event.
				string fieldName = view.FocusedColumn.FieldName;
				// Get the value in the cell.
				object value = e.Value;

				var group = view.GetFocusedGroup();

				// Validate the current Group's data.
				ValidationResult result = _presenter.ValidateGroupField(group, fieldName, value);

				// If the data is valid then invalidate the editor on form otherwise.
				// Leave the invalid value there.
				if (result.IsValid)
				{
					GridColumn gridColumn = view.Columns[fieldName];
					// The column error is cleared only when one is set, so a valid value removes
					// any earlier error marker on this column.
					if (view.GetColumnErrorType(gridColumn) != ErrorType.None)
					{
						view.SetColumnError(gridColumn, string.Empty, ErrorType.None);
					}
					e.Valid = true;
					// Focus returns to the grid once a value is accepted.
					_groupGrid.Focus();
					return;
				}

				// If the validation result is to display an error message, then do so.
				if (ValidationAction.NotifyUser == result.Action)
				{
					// Only NotifyUser sets the error text; a failed result with another action
					// keeps the grid's default validity.
					e.Valid = result.IsValid;
					e.ErrorText = result.AccumulateMessages();
				}

				// If the validation results tell us to cancel the edit and close the editor then do so.
				if (ValidationAction.CancelEdits == result.Action)
				{
					// CancelEdits closes the editor, which discards the value the user typed.
					view.HideEditor();
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				// An exception during validation keeps the editor open with the value rejected
				// instead of committing data that was never checked.
				e.Valid = false;
			}
		}

		/// <summary>
		/// Handles the event raised when a group's editor is hidden.
		/// </summary>
		/// <param name="sender">The gird view.</param>
		/// <param name="e">The event args.</param>
		private void GroupGrid_HiddenEditor(object sender, EventArgs e)
		{
			// The filtered lookup clones live only while an editor is open; dropping them here
			// means the next ShownEditor always builds a fresh clone filtered for the row focused
			// at that moment.
			_ratioClassLookUpEditClone = null;
			_m3OptionClone = null;
		}

		/// <summary>
		/// Handles the event raised when a Group's value has been changed by the user.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void GroupGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				var viewModel = _groupGrid.MainGridView().GetGroup(e.RowHandle);
				_presenter.GroupValueChanged(viewModel, e.Column.FieldName, e.Value);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				// After a failed change the groups are reloaded so the grid shows presenter data
				// again rather than the value that failed to apply.
				_presenter.RefreshGroups();
			}
		}

		#endregion

		#endregion

		#endregion
	}

	#endregion
}

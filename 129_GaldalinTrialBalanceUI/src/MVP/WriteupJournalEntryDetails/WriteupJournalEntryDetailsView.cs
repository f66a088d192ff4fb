/*
 * Runs a Windows Forms window for editing write-up journal entries in a DevExpress grid, where the
 * trial balance and journal are chosen from two combo boxes. The presenter is attached through
 * AttachToPresenter and sets ViewModel, then fills the window through the Refresh, Set and
 * ApplyEnablements methods. Grid and combo events send user actions back to the presenter:
 * selection changes, field and row validation, saving committed rows, deleting, and focus changes.
 * Before switching trial balance or journal, opening setup or options, or closing,
 * CheckForUnsavedWork commits the open editor, hides the new-item row and asks the user whether to
 * discard work. The _isInitializing, _checkingForUnsavedWork and _closing flags steer how the grid
 * events react while those operations run.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL.Authorization;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.WriteupJournals;
using Galdalin.TrialBalance.UI.CloseToExcel;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.UI.Services;
using Galdalin.TrialBalance.UI.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
  public class WriteupJournalEntryDetailsView : Form, IWriteupJournalEntryDetailsView
  {
    /// <summary>
    /// First argument of every Localizer.GetFormText call in LoadLocale; each text id there is
    /// looked up together with this value.
    /// </summary>
    private const int FormId = 3500;
    /// <summary>
    /// True only while ValidateChildren runs inside HasUnsavedWork; it switches both grid exception
    /// handlers to ThrowException, so a failed validation reaches the catch in HasUnsavedWork
    /// instead of being shown to the user.
    /// </summary>
    private bool _checkingForUnsavedWork = false;
    /// <summary>
    /// Set while the trial balance combo is rebound; HasUnsavedWork returns false while it is set,
    /// so selection events raised by the rebinding do not prompt the user.
    /// </summary>
    private bool _isInitializing = false;
    /// <summary>
    /// Set by AttachToPresenter; handlers call it without a null check, so it must be attached
    /// before the form receives events.
    /// </summary>
    private IWriteupJournalEntryDetailsPresenter _presenter;
    /// <summary>
    /// Set in Form_Closing before the unsaved-work check; GridView_BeforeLeaveRow refuses row
    /// changes while it is true, and it is cleared again if the user cancels the close.
    /// </summary>
    private bool _closing = false;
    private string[] visualControls = new string[] { "components", "ToolTipMain", "cmdNew", "_cmdClose", "cmdHelp", "cmdClose1", "cmdOptions", "cmdNew1", "cmdDelete", "cmdChange", "JournalTypeCombo", "TbCombo", "lblCredit", "lblDebit", "Label2", "lblTotal", "Label1" };

    public WriteupJournalEntryDetailsView()
    {
      // Do not remove or change code in InitializeComponents
      InitializeComponent();
    }

    /// <summary>
    /// Shared state with the presenter: the view reads lists and enablement flags from it and
    /// writes the current trial balance, journal type, focused entry and new-row status into it.
    /// </summary>
    public WriteupJournalEntryDetailsViewModel ViewModel { get; set; }

    public void RefreshTrialBalances()
    {
      // Rebinding can raise the combo's selection events; the flag keeps HasUnsavedWork from
      // reporting work during them.
      _isInitializing = true;
      // Clearing the source first forces a full rebind even when TrialBalances is the same list
      // instance as before.
      _trialBalanceCombo.DataSource = null;
      _trialBalanceCombo.DataSource = ViewModel.TrialBalances;
      _isInitializing = false;
    }

    public void SetInitialTrialBalance(TrialBalanceViewModel defaultTrialBalance)
    {
      // Matches by TrialBalanceGuid rather than by reference, so an equal object from another list
      // still selects the combo's own instance; if nothing matches, the selection is left as it
      // is.
      foreach (object obj in _trialBalanceCombo.Items)
      {
        TrialBalanceViewModel item = obj as TrialBalanceViewModel;
        if (item == null)
        {
          continue;
        }
        // Unlike SetCurrentJournalType there is no null guard, so defaultTrialBalance must be
        // non-null whenever the combo holds items.
        if (item.TrialBalanceGuid == defaultTrialBalance.TrialBalanceGuid)
        {
          _trialBalanceCombo.SelectedItem = item;
          break;
        }
      }
    }

    public void ApplyEnablements()
    {
      _journalSetupButton.Enabled = ViewModel.EnableJournalSetup;
      _newEntryButton.Enabled = ViewModel.EnableNewEntry;
      _deleteEntryButton.Enabled = ViewModel.EnableDeleteEntry;
      _journalOptionsButton.Enabled = ViewModel.EnableOptions;
      // The new-item row appears at the bottom only when EnableNewRow is set. HasUnsavedWork hides
      // this row, and in the shown code only this assignment shows it again.
      _gridView.OptionsView.NewItemRowPosition = ViewModel.EnableNewRow ?
        NewItemRowPosition.Bottom : NewItemRowPosition.None;
    }

    public void RefreshJournalTypes()
    {
      _journalTypeCombo.DataSource = null;
      // DisplayMember and ValueMember are set before DataSource so that the first binding already
      // uses them.
      _journalTypeCombo.DisplayMember = "DisplayName";
      _journalTypeCombo.ValueMember = "Id";
      _journalTypeCombo.DataSource = ViewModel.JournalTypes;
    }

    public void SetCurrentJournalType(WriteupJournalTypeViewModel defaultJournalType)
    {
      // A null journal type leaves the current selection unchanged, and so does an id that no item
      // matches.
      if (defaultJournalType == null)
      {
        return;
      }
      foreach (object obj in _journalTypeCombo.Items)
      {
        WriteupJournalTypeViewModel item = obj as WriteupJournalTypeViewModel;
        if (item == null)
        {
          continue;
        }
        if (item.Id == defaultJournalType.Id)
        {
          _journalTypeCombo.SelectedItem = item;
          break;
        }
      }
    }

    public void RefreshEntries()
    {
      // Null first forces the grid to rebind even if JournalEntries is the same list instance.
      _gridControl.DataSource = null;
      _gridControl.DataSource = ViewModel.JournalEntries;
    }

    public void RefreshColumns()
    {
      // The account column holds AccountId values; the lookup turns each one into its DisplayName
      // by matching it against Id in ViewModel.Accounts.
      _accountLookUpEdit.DisplayMember = "DisplayName";
      _accountLookUpEdit.ValueMember = "Id";
      _accountLookUpEdit.DataSource = ViewModel.Accounts;
    }

    public void RefreshSummary()
    {
      // Recomputes the footer and group totals, which raises GridView_CustomSummaryCalculate for
      // the custom items.
      _gridView.UpdateSummary();
      _gridView.UpdateTotalSummary();
    }

    public void RefreshGrid()
    {
      // Re-reads the values of the current data source without rebinding, so the focus and the
      // binding stay in place.
      _gridControl.RefreshDataSource();
    }

    #region event handlers
    public void Form_Load(object sender, System.EventArgs e)
    {
      try
      {
        // Overwrites the captions set in InitializeComponent, so the localized texts replace the
        // designer defaults.
        LoadLocale();
        this.Icon = GlobalResources.MainIcon;
        // added for the out of process close to excel
        InternalGlobals.NeedsRefresh = true;
      }
      catch
      {
        throw;
      }
    }

    void LoadLocale()
    {
      try
      {
        this.Text = Localizer.GetFormText(FormId, 2165);
        _trialBalanceLabel.Text = Localizer.GetFormText(FormId, 2170);
        _journalLabel.Text = Localizer.GetFormText(FormId, 2175);
        _journalSetupButton.Text = Localizer.GetFormText(FormId, 2180);
        _newEntryButton.Text = Localizer.GetFormText(FormId, 2190);
        _cmdNew.Text = Localizer.GetFormText(FormId, 2191);
        _deleteEntryButton.Text = Localizer.GetFormText(FormId, 2195);
        _journalOptionsButton.Text = Localizer.GetFormText(FormId, 2200);
        _closeButton.Text = Localizer.GetFormText(FormId, 2205);
        _cmdClose.Text = Localizer.GetFormText(FormId, 2206);
      }
      catch
      {
        throw;
      }
    }

    private void CloseButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      try
      {
        // Raises FormClosing, so Form_Closing can still cancel the close after the unsaved-work
        // prompt.
        Close();
      }
      catch
      {
        throw;
      }
    }

    private void DeleteButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      try
      {
        // The button has CausesValidation off, so clicking it does not first run validation on the
        // focused grid cell.
        DeleteRow();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        // The Delete key goes through the same DeleteRow path as the Delete button, including the
        // confirmation.
        if (e.KeyCode == Keys.Delete)
        {
          DeleteRow();
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Deletes the selected rows. Example: if the selection is {row 3, new-item row}, rows holds
    /// only row 3's entry, so the prompt appears. If the user confirms while the new row is
    /// focused, that row's pending input is discarded and then row 3 is passed to DeleteEntry. If
    /// only the new-item row is selected, there is no prompt, the new row is canceled and the loop
    /// does nothing.
    /// </summary>
    void DeleteRow()
    {
      // The selected row handles are taken as a list up front, because deletions made by the
      // presenter can change the selection.
      var indexes = _gridView.GetSelectedRows().ToList();
      var rows = indexes
        .Where(h => h != GridControl.NewItemRowHandle)
        .Select(h => _gridView.GetRow(h) as WriteupJournalEntryViewModel)
        .ToList();
      if (rows.Count > 0) // more than the new row selected
      {
        IErrorHandler eHandler = new ErrorHandler();
        int temp_errorNumber = eHandler.DisplayMessageBox(MessageId.DeleteConfirmation,
            Microsoft.VisualBasic.MsgBoxStyle.YesNo | Microsoft.VisualBasic.MsgBoxStyle.Critical | Microsoft.VisualBasic.MsgBoxStyle.Question);
        // Any result from DisplayMessageBox other than 6 cancels the deletion before anything is
        // changed.
        if (6 != temp_errorNumber)
        {
          return;
        }
      }
      // A half-entered new row is canceled rather than sent to the presenter, because it has no
      // saved entry to delete.
      if (GridControl.NewItemRowHandle == _gridView.FocusedRowHandle)
      {
        _gridView.CancelUpdateCurrentRow();
      }
      foreach (var d in rows)
      {
        _presenter.DeleteEntry(d);
      }
    }

    /// <summary>
    /// Discards the edits on the focused row without saving them. HideEditor drops the value in the
    /// open editor, and CancelUpdateCurrentRow then reverts the row's pending changes.
    /// </summary>
    void CancelGridEdit()
    {
      try
      {
        // Leaves the auto-filter row alone so that filter text typed there is not thrown away.
        if (_gridView.FocusedRowHandle == GridControl.AutoFilterRowHandle)
        {
          return;
        }
        if (_gridView.IsEditing)
        {
          _gridView.HideEditor();
        }
        _gridView.CancelUpdateCurrentRow();
      }
      catch
      {
        throw;
      }
    }

    private void NewEntryButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      try
      {
        // Focuses the grid's new-item row, which raises InitNewRow; there the presenter
        // initializes the new entry.
        _gridView.AddNewRow();
      }
      catch
      {
        throw;
      }
    }

    private void HelpButton_Click(object eventSender, System.EventArgs eventArgs)
    {
      try
      {
        Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 195);
      }
      catch
      {
        throw;
      }
    }

    public void AttachToPresenter(IWriteupJournalEntryDetailsPresenter presenter)
    {
      _presenter = presenter;
    }

    /// <summary>
    /// Fills the Difference summary from ViewModel.Difference rather than from the row values.
    /// Example: -250 writes the text "250.00", formatted with the culture's N format, into the
    /// Debit column's second summary and clears the Credit one. +250 returns "250.00" as the Credit
    /// total value and clears the Debit text. Zero leaves both empty.
    /// </summary>
    private void GridView_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
    {
      try
      {
        GridColumnSummaryItem item = (GridColumnSummaryItem)e.Item;
        // Only summary items on the Credit field are handled; the Debit side is shown through the
        // DisplayFormat text set below.
        if (item.FieldName != "Credit")
        {
          return;
        }
        // The value is set during the earlier stages; returning at Finalize keeps the grid from
        // replacing it.
        if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
        {
          return;
        }
        // - means credit
        // + means debit
        // 0 means the same
        decimal difference = ViewModel.Difference;
        if (difference < 0) // credit
        {
          // The DisplayFormat has no placeholder, so the summary shows this literal text whatever
          // value it holds.
          _debitColumn.Summary[1].DisplayFormat = (-1 * difference).ToString("N");
          _creditColumn.Summary[1].DisplayFormat = "";
        }
        else if (difference > 0) // debit
        {
          e.TotalValue = difference.ToString("N");
          _debitColumn.Summary[1].DisplayFormat = "";
        }
        else
        {
          e.TotalValue = string.Empty;
          _debitColumn.Summary[1].DisplayFormat = "";
        }
      }
      catch
      {
        throw;
      }
    }

    private void TrialBalanceCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Filters are cleared before the switch so that criteria from the old trial balance do not
        // hide the new entries.
        _gridView.ClearColumnsFilter();
        TrialBalanceViewModel currentTrialBalance = _trialBalanceCombo.SelectedItem
          as TrialBalanceViewModel;
        // The previous value must be captured before it is overwritten, so the presenter can see
        // both the old and the new selection.
        ViewModel.PreviousTrialBalance = ViewModel.CurrentTrialBalance; // grab the old value
        ViewModel.CurrentTrialBalance = currentTrialBalance; // set the new value
        // this call passes control to the presenter
        _presenter.CurrentTrialBalanceChanged();
      }
      catch
      {
        throw;
      }
    }

    private void JournalTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Clears the filters so that the new journal's entries are not hidden by the old criteria;
        // unlike the trial balance switch, no previous value is kept.
        _gridView.ClearColumnsFilter();
        WriteupJournalTypeViewModel currentJournal = _journalTypeCombo.SelectedItem
          as WriteupJournalTypeViewModel;
        ViewModel.CurrentJournalType = currentJournal; // set the new value
        // this call passes control to the presenter
        _presenter.CurrentJournalTypeChanged();
      }
      catch
      {
        throw;
      }
    }

    private void JournalOptionsButton_Click(object sender, EventArgs e)
    {
      try
      {
        // A true result means the user chose to keep the unsaved work, so the options are not
        // opened.
        if (CheckForUnsavedWork())
        {
          _gridView.Focus(); // rightfully or wrongly this eliminates certain bugs
          return; // keep focus on the grid because the user canceled out
        }
        // Pending grid edits the user agreed to lose are discarded before the presenter opens the
        // options.
        CancelGridEdit();
        _gridView.ClearColumnsFilter();
        _presenter.HandleEditJournalTypeOptions();
      }
      catch
      {
        throw;
      }
    }

    private void JournalSetupButton_Click(object sender, EventArgs e)
    {
      try
      {
        // The same guard as for Options: the user must agree to discard work before journal setup
        // opens.
        if (CheckForUnsavedWork())
        {
          _gridView.Focus(); // rightfully or wrongly this eliminates certain bugs
          return; // keep focus on the grid because the user canceled out
        }
        CancelGridEdit();
        _gridView.ClearColumnsFilter();
        _presenter.HandleEditJournalTypes();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_ShowingEditor(object sender, CancelEventArgs e)
    {
      try
      {
        // A read-only model blocks every cell editor; otherwise, if the new-item row is focused,
        // it is made the only selected row before editing starts.
        if (ViewModel.IsReadOnly)
        {
          e.Cancel = true;
        }
        else
          SelectOnlyNewRowWhenHasFocus();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
    {
      try
      {
        // Runs when the grid commits a row. The presenter validates the whole entry, and setting
        // e.Valid to false keeps the row from being saved and raises InvalidRowException.
        var entry = _gridView.GetRow(e.RowHandle) as
          WriteupJournalEntryViewModel;
        var r = _presenter.ValidateEntry(entry);
        if (!r.IsValid)
        {
          e.Valid = false;
          // Errors from an earlier attempt are cleared first, so only the columns named in this
          // result show errors.
          ResetAllColumnErrors();
          SetColumnErrors(r);
        }
      }
      catch
      {
        throw;
      }
    }

    private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
    {
      try
      {
        /* This was setting columns to errors and showing the message box when the grid
         * called this RECV and we were checking for unsaved work. This could happen
         * because we were forcing the grid to validate and giving the grid opportunity.
         * to tell us to force the error to show up.
         * The other odd experience we had was that closing the grid without updating the 
         * focused row (which could happen in some odd soft keyboard or hard keyboard
         * scenarios) left the selected row with errors and the grid throwing this exception.
         * The original view didn't even have this code. We added it to display the soft
         * keyboard error message. The solution was to set the ExceptionMode to ThrowException when we
         * were checking for unsaved work*/
        if (_checkingForUnsavedWork)
        {
          // With ThrowException the grid throws, and the catch in HasUnsavedWork turns the failure
          // into "unsaved work".
          e.ExceptionMode = ExceptionMode.ThrowException;
        }
        else
        {
          // NoAction keeps the invalid row focused with its column errors shown, and no default
          // message box appears.
          e.ExceptionMode = ExceptionMode.NoAction;
        }
        // The end result of doing this is that we properly respond to all tries
        // to update a row with errors in it
      }
      catch
      {
        throw;
      }
    }

    private void GridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
    {
      try
      {
        /* This was setting columns to errors and showing the message box when the grid
         * called this RECV and we were checking for unsaved work. This could happen
         * because we were forcing the grid to validate and giving the grid opportunity.
         * to tell us to force the error to show up. The end result of doing this is 
         * that we properly respond to all tries
         * to update a row with errors in it*/
        if (_checkingForUnsavedWork)
        {
          e.ExceptionMode = ExceptionMode.ThrowException;
        }
        else
        {
          // DisplayError shows the ErrorText that GridView_ValidatingEditor set for the rejected
          // cell value.
          e.ExceptionMode = ExceptionMode.DisplayError;
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Validates one cell value before it reaches the row. The focused column's old error is
    /// cleared, the column is mapped to a field name, and the presenter checks e.Value, the value
    /// not yet committed. Example: a Debit edit whose result has errors for Debit and Credit gets
    /// the Debit message as its editor text, and error marks appear on both columns.
    /// </summary>
    private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      try
      {
        // Cells in the auto-filter row hold filter criteria, not entry data, so they are not
        // validated.
        if (_gridView.IsFilterRow(_gridView.FocusedRowHandle))
        {
          return;
        }
        var focusedColumn = _gridView.FocusedColumn;
        _gridView.SetColumnError(focusedColumn, string.Empty);
        string fieldName = ColumnToFieldName(focusedColumn);
        var entry = _gridView.GetRow(_gridView.FocusedRowHandle) as
          WriteupJournalEntryViewModel;
        var r = _presenter.ValidateEntryField(entry, fieldName, e.Value);
        if (!r.IsValid)
        {
          e.Valid = false;
          e.ErrorText = GetErrorTextForFocusedColumn(r);
          SetColumnErrors(r);
        }
      }
      catch
      {
        throw;
      }
    }

    private void ResetAllColumnErrors()
    {
      // Clears the error text on every grid column, whether or not it appears in the validation
      // result.
      foreach (GridColumn column in _gridView.Columns)
      {
        _gridView.SetColumnError(column, string.Empty);
      }
    }

    /// <summary>
    /// The idea is to get the text for the focused column. This is used by 
    /// the grid as an indication that we don't want to move focus out of grid editor
    /// </summary>
    /// <param name="validationResult"></param>
    /// <returns></returns>
    private string GetErrorTextForFocusedColumn(ValidationResult validationResult)
    {
      try
      {
        // Joins the messages for the focused column with single spaces. Example: "A" and "B" for
        // Debit while Debit is focused give "A B". If no message targets that column, the result
        // is empty.
        var errorText = string.Empty;
        foreach (var error in validationResult.Messages)
        {
          var col = FieldNameToColumn(error.Field);
          if (col == null)
          {
            throw new Exception("could not map error to column");
          }
          if (col == _gridView.FocusedColumn)
          {
            if (!string.IsNullOrWhiteSpace(errorText))
            {
              errorText += " ";
            }
            errorText += error.Message;
          }
        }
        return errorText;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Puts each message on its mapped column. A column with several messages shows only the last
    /// one, because each SetColumnError call replaces that column's text.
    /// </summary>
    private void SetColumnErrors(ValidationResult validationResult)
    {
      bool focusedColumnHasErrors = false;
      foreach (var error in validationResult.Messages)
      {
        var col = FieldNameToColumn(error.Field);
        if (col == null)
        {
          throw new Exception("could not map error to column");
        }
        _gridView.SetColumnError(col, error.Message);
        if (!focusedColumnHasErrors)
        {
          focusedColumnHasErrors = true;
        }
      }
    }

    /// <summary>
    /// Translates a grid column into the field name used by validation. These names are validation
    /// keys, not the grid's field names; for example the account column binds AccountId but maps to
    /// "Account". Columns not listed here give an empty string.
    /// </summary>
    private string ColumnToFieldName(GridColumn focusedColumn)
    {
      string fieldName = string.Empty;

      if (focusedColumn == _accountColumn)
      {
        fieldName = "Account";
      }
      if (focusedColumn == _transactionDateColumn)
      {
        fieldName = "TransactionDate";
      }
      if (focusedColumn == _referenceNumberColumn)
      {
        fieldName = "ReferenceNumber";
      }
      if (focusedColumn == _transactionDescriptionColumn)
      {
        fieldName = "TransactionDescription";
      }
      if (focusedColumn == _debitColumn)
      {
        fieldName = "Debit";
      }
      if (focusedColumn == _creditColumn)
      {
        fieldName = "Credit";
      }
      return fieldName;
    }

    /// <summary>
    /// The reverse of ColumnToFieldName with the same six names. Any other name, including the
    /// empty string, throws.
    /// </summary>
    private GridColumn FieldNameToColumn(string fieldName)
    {
      if (fieldName == "Account")
      {
        return _accountColumn;
      }
      if (fieldName == "TransactionDate")
      {
        return _transactionDateColumn;
      }
      if (fieldName == "ReferenceNumber")
      {
        return _referenceNumberColumn;
      }
      if (fieldName == "TransactionDescription")
      {
        return _transactionDescriptionColumn;
      }
      if (fieldName == "Debit")
      {
        return _debitColumn;
      }
      if (fieldName == "Credit")
      {
        return _creditColumn;
      }
      throw new Exception("could not map field name to column");
    }

    private void GridView_ColumnFilterChanged(object sender, System.EventArgs e)
    {
      try
      {
        GridView gridView = sender as GridView;
        // Re-runs row filtering so that GridView_CustomRowFilter judges every row against the new
        // criteria.
        gridView?.RefreshData();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
    {
      try
      {
        GridView gridView = sender as GridView;
        if (gridView != null)
        {
          // The RegExFilter extension decides whether each row is visible. Setting Handled
          // replaces the grid's built-in filtering entirely.
          e.Visible = gridView.RegExFilter(gridView.GetRowHandle(e.ListSourceRow));
          e.Handled = true;
        }
      }
      catch
      {
        throw;
      }
    }

    private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      try
      {
        // Existing rows are committed after every cell change, which raises ValidateRow and then
        // RowUpdated, so each edit is saved at once. The new-item row stays pending until the user
        // leaves it.
        if (!_gridView.IsNewItemRow(e.RowHandle))
        {
          _gridView.UpdateCurrentRow();
        }
      }
      catch
      {
        throw;
      }
    }

    private void GridView_FocusRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      try
      {
        //Method 1 - try and make sure only the new row can get selected
        SelectOnlyNewRowWhenHasFocus();
        // adjust our model
        ViewModel.IsOnNewRow = false;
        // The filter row has no entry, so FocusedEntry is cleared and the presenter is not
        // notified.
        if (_gridView.IsFilterRow(e.FocusedRowHandle))
        {
          ViewModel.FocusedEntry = null;
          return;
        }
        if (_gridView.IsNewItemRow(e.FocusedRowHandle))
        {
          ViewModel.IsOnNewRow = true;
          // Clears the filters so that the entry being added is not hidden as soon as it is
          // created.
          _gridView.ClearColumnsFilter();
          var entry = _gridView.GetRow(e.FocusedRowHandle) as
          WriteupJournalEntryViewModel;
          // No entry object exists yet, so focus moves to the date column and its editor opens to
          // start input there.
          if (entry == null)
          {
            _gridView.FocusedColumn = _transactionDateColumn;
            _gridView.ShowEditor();
          }
        }
        // Runs for existing rows and for the new-item row, and only after IsOnNewRow has been set
        // for this row.
        ViewModel.FocusedEntry = _gridView.GetFocusedRow() as WriteupJournalEntryViewModel;
        _presenter.FocusedEntryChanged();
      }
      catch
      {
        throw;
      }
    }

    // This handles the case where the user selects from the grid
    // This fixes a couple of bugs - the most important being that
    // you can delete a row
    private void SelectOnlyNewRowWhenHasFocus()
    {
      // When the new-item row has focus, every other selected row is unselected and the new row is
      // selected, so a multi-selection never mixes the new row with existing ones. For any other
      // focused row it does nothing.
      try
      {
        //Method 1 - try and make sure only the new row can get selected
        if (GridControl.NewItemRowHandle == _gridView.FocusedRowHandle)
        {
          foreach (int row in _gridView.GetSelectedRows())
          {
            if (GridControl.NewItemRowHandle == row)
            {
              continue;
            }
            _gridView.UnselectRow(row);
          }
          _gridView.SelectRow(GridControl.NewItemRowHandle);
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// This determines if the Form has unsaved work - they are either edit or have errors
    /// I couldn't find a better word than unsaved - even though these things might be
    /// saved in the database if we saved
    /// </summary>
    /// <returns></returns>
    private bool HasUnsavedWork()
    {
      try
      {
        if (_gridView.IsEditing)
        {
          _gridView.CloseEditor();
        }
        _gridView.UpdateCurrentRow();
        KillNewRowAutomaticallyAddedByDevExpress(); // disable the new row because we need
                                                    // it to not exist for the CheckForErrors to work
        if (_isInitializing)
        {
          return false;
        }
        WriteupJournalEntryViewModel entry = _gridView.GetFocusedRow()
          as WriteupJournalEntryViewModel;
        if (entry != null && entry.HasEdits())
        {
          return true;
        }
        try
        {
          _checkingForUnsavedWork = true;
          // ValidateChildren returns false when any child control fails validation, and that
          // counts as unsaved work.
          return !ValidateChildren();
        }
        catch
        {
          return true;
        }
        finally
        {
          _checkingForUnsavedWork = false;
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Returns true only when unsaved work exists and the user answers No; the default button is
    /// No. A Yes answer returns false, and the caller then discards the edits.
    /// </summary>
    private bool CheckForUnsavedWork()
    {
      try
      {
        if (HasUnsavedWork())
        {
          bool tempCheckForUnsavedWork = AppMessageBox.ShowYesNo(
            Localizer.GetMessage(MessageId.LooseUnsavedWork7052),
            Localizer.GetMessage(MessageId.Confirmation3823), MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2) == DialogResult.No;
          return tempCheckForUnsavedWork;
        }
        return false;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Setting Cancel keeps the old trial balance selected. Otherwise the edits are discarded
    /// before SelectedIndexChanged sends control to the presenter.
    /// </summary>
    private void TrialBalanceCombo_SelectedIndexChanging(object sender, CancelEventArgs e)
    {
      try
      {
        if (CheckForUnsavedWork())
        {
          e.Cancel = true;
          _gridView.Focus(); // rightfully or wrongly this eliminates certain bugs
          return; // keep focus on the grid because the user canceled out
        }
        CancelGridEdit();
        _gridView.ClearColumnsFilter();
      }
      catch
      {
        throw;
      }
    }

    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
      try
      {
        // Both flags are set before the check so that the grid events raised during it know a
        // close is under way; if the user cancels, both are cleared again.
        _presenter.Closing(true); // set a flag to tell other events what is going on
        _closing = true;
        if (CheckForUnsavedWork())
        {
          e.Cancel = true;
          _gridView.Focus(); // rightfully or wrongly this eliminates certain bugs
          _presenter.Closing(false);
          _closing = false;
          return; // keep focus on the grid because the user canceled out
        }
        // We should check for checkingForUnsavedWork
        // when on the new row, the new row would remain with errors, which
        // could not be corrected at this point
        CancelGridEdit();
        // Only reached after the pending grid edits have been discarded, so the presenter closes
        // without a half-entered row.
        _presenter.HandleClose();
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Cancels any half-entered new row first, then hides the new-item row so it is no longer part
    /// of the grid during validation.
    /// </summary>
    private void KillNewRowAutomaticallyAddedByDevExpress()
    {
      try
      {
        CancelGridEdit();
        _gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
      }
      catch
      {
        throw;
      }
    }

    private void JournalTypeCombo_SelectedIndexChanging(object sender, CancelEventArgs e)
    {
      try
      {
        // The same veto as the trial balance combo: a canceled change keeps the current journal
        // selected.
        if (CheckForUnsavedWork())
        {
          e.Cancel = true;
          _gridView.Focus(); // rightfully or wrongly this eliminates certain bugs
          return; // keep focus on the grid because the user canceled out
        }
        CancelGridEdit();
        _gridView.ClearColumnsFilter();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_RowUpdated(object sender, RowObjectEventArgs e)
    {
      try
      {
        // Raised after a row passes ValidateRow and is committed, for new rows and existing ones;
        // the presenter saves the entry.
        _presenter.SaveEntry(e.Row as WriteupJournalEntryViewModel);
      }
      catch
      {
        throw;
      }
    }

    // when the parse event has finished we go to it to see what the user actually
    // committed and then trim that. It is called Parse because that is what the event is
    // called and its the only place we can properly trim values committed by
    // a user. 
    private void TextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
    {
      try
      {
        // Only string values are trimmed, so a value from another type passes through unchanged.
        // Example: "  abc " becomes "abc", and a value of only spaces becomes "".
        if (e.Value != null && e.Value is string)
        {
          string s = e.Value.ToString();
          string trimmed = s.Trim();
          e.Value = trimmed;
        }
      }
      catch
      {
        throw;
      }
    }

    private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      try
      {
        // F1 uses the same help topic as the help button.
        HelpButton_Click(sender, hlpevent);
      }
      catch
      {
        throw;
      }
    }

    // Because we close the editor when going from 
    // not on the last row - we have to mark the editor as modified
    // not the grid. We have to do this because the underlying entity
    // has not been inserted. If we don't do this then nothing committed
    // by the editor will be recognized. This is hard to reproduce by
    // dummy up data, but it appeared on larger amounts of data
    private void GridView_ShownEditor(object sender, EventArgs e)
    {
      try
      {
        // Applies only to the new-item row while an editor is open and its entry is missing or not
        // yet Initialized. IsModified makes the grid post the editor's value even when the user
        // has not changed it.
        if (!_gridView.IsNewItemRow(_gridView.FocusedRowHandle))
        {
          return;
        }
        if (_gridView.ActiveEditor != null)
        {
          var entry = _gridView.GetRow(_gridView.FocusedRowHandle) as
          WriteupJournalEntryViewModel;
          if (entry == null || !entry.Initialized)
          {
            _gridView.ActiveEditor.IsModified = true;
          }
        }
      }
      catch
      {
        throw;
      }
    }

    private void GridView_InitNewRow(object sender, InitNewRowEventArgs e)
    {
      try
      {
        var r = _gridView.GetRow(e.RowHandle) as WriteupJournalEntryViewModel;
        if (r == null)
        {
          return;
        }
        // Initialize must be called synchronously in the Initialize
        // event. The overall design choice is that Initialize must be 
        // called prior to the user having the option of editing the
        // row in a manner such that its effects get validated. Since this event
        // is the place where that first occurs, we have to call it from here
        _presenter.Initalize(r);
        // Puts the EntryDate set by Initalize into the date editor that is already open, so the
        // editor shows that date instead of its earlier empty value.
        if (_gridView.FocusedColumn == _transactionDateColumn)
        {
          if (_gridView.ActiveEditor != null)
          {
            _gridView.ActiveEditor.EditValue = r.EntryDate;
          }
        }
      }
      catch
      {
        throw;
      }
    }

    private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
    {
      try
      {
        // Acts only while the new-item row is focused, has column errors, and a row is being added
        // to the selection.
        if (GridControl.NewItemRowHandle != _gridView.FocusedRowHandle)
        {
          return;
        }
        // Method 2 recommended by Devexpress
        if (!_gridView.HasColumnErrors)
        {
          return;
        }
        if (e.Action != System.ComponentModel.CollectionChangeAction.Add)
        {
          return;
        }
        // unselect the row to prevent the OK button from getting enabled
        _gridView.UnselectRow(e.ControllerRow); // force it to false
      }
      catch
      {
        throw;
      }
    }

    private void GridView_FocusColumnChanged(object sender, FocusedColumnChangedEventArgs e)
    {
      try
      {
        // Reapplies the single-selection rule for the new-item row whenever the focused column
        // changes.
        SelectOnlyNewRowWhenHasFocus();
      }
      catch
      {
        throw;
      }
    }

    private void GridView_BeforeLeaveRow(object sender, RowAllowEventArgs e)
    {
      try
      {
        // While closing, focus cannot leave the current row, so validation during the close stays
        // on that row.
        if (_closing)
        {
          e.Allow = false;
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Builds the controls and connects every event handler used above, including the combos'
    /// SelectedIndexChanging veto and the grid events. Column captions and texts set here are
    /// replaced by LoadLocale at load time. Debit and credit use numeric masks with two decimal
    /// places, and the reference and transaction editors limit their length.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
      try
      {
        this.components = new System.ComponentModel.Container();
        this.ToolTipMain = new System.Windows.Forms.ToolTip(components);
        this._cmdNew = new System.Windows.Forms.Button();
        this._cmdClose = new System.Windows.Forms.Button();
        this._helpButton = new System.Windows.Forms.Button();
        this._closeButton = new System.Windows.Forms.Button();
        this._journalOptionsButton = new System.Windows.Forms.Button();
        this._newEntryButton = new System.Windows.Forms.Button();
        this._deleteEntryButton = new System.Windows.Forms.Button();
        this._journalSetupButton = new System.Windows.Forms.Button();
        this._journalTypeCombo = new ComboBoxEx();
        this._trialBalanceCombo = new ComboBoxEx();
        this._journalLabel = new System.Windows.Forms.Label();
        this._trialBalanceLabel = new System.Windows.Forms.Label();
        this.panel2 = new System.Windows.Forms.Panel();
        this._gridControl = new DevExpress.XtraGrid.GridControl();
        this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
        this._transactionDateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._transactionDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
        this._referenceNumberColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._referenceTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this._transactionDescriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._transactionTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this._accountColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._accountLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
        this._debitColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._debitTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this._creditColumn = new DevExpress.XtraGrid.Columns.GridColumn();
        this._creditTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.panel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionDateEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionDateEdit.VistaTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._referenceTextEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionTextEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._accountLookUpEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._debitTextEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._creditTextEdit)).BeginInit();
        this.SuspendLayout();
        // 
        // _cmdNew
        // 
        this._cmdNew.BackColor = System.Drawing.SystemColors.Control;
        this._cmdNew.ForeColor = System.Drawing.SystemColors.ControlText;
        this._cmdNew.Location = new System.Drawing.Point(3, 123);
        this._cmdNew.Name = "_cmdNew";
        this._cmdNew.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._cmdNew.Size = new System.Drawing.Size(55, 26);
        this._cmdNew.TabIndex = 16;
        this._cmdNew.Text = "Ne&w";
        this._cmdNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._cmdNew.UseVisualStyleBackColor = false;
        // 
        // _cmdClose
        // 
        this._cmdClose.BackColor = System.Drawing.SystemColors.Control;
        this._cmdClose.ForeColor = System.Drawing.SystemColors.ControlText;
        this._cmdClose.Location = new System.Drawing.Point(208, 123);
        this._cmdClose.Name = "_cmdClose";
        this._cmdClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._cmdClose.Size = new System.Drawing.Size(51, 26);
        this._cmdClose.TabIndex = 14;
        this._cmdClose.Text = "Clo&se";
        this._cmdClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._cmdClose.UseVisualStyleBackColor = false;
        // 
        // _helpButton
        // 
        this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._helpButton.BackColor = System.Drawing.SystemColors.Control;
        this._helpButton.BackgroundImage = App.Resources.Resources.help_button_16;
        this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this._helpButton.FlatAppearance.BorderSize = 0;
        this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this._helpButton.Font = new System.Drawing.Font("Segoe UI", 1F);
        this._helpButton.ForeColor = System.Drawing.SystemColors.Control;
        this._helpButton.Location = new System.Drawing.Point(691, 3);
        this._helpButton.Name = "_helpButton";
        this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._helpButton.Size = new System.Drawing.Size(16, 16);
        this._helpButton.TabIndex = 10;
        this._helpButton.Text = "&h";
        this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._helpButton.UseVisualStyleBackColor = false;
        this._helpButton.Click += this.HelpButton_Click;
        // 
        // _closeButton
        // 
        this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._closeButton.BackColor = System.Drawing.SystemColors.Control;
        this._closeButton.CausesValidation = false;
        this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._closeButton.Location = new System.Drawing.Point(647, 427);
        this._closeButton.Name = "_closeButton";
        this._closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._closeButton.Size = new System.Drawing.Size(64, 25);
        this._closeButton.TabIndex = 9;
        this._closeButton.Text = "&Close";
        this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._closeButton.UseVisualStyleBackColor = false;
        this._closeButton.Click += this.CloseButton_Click;
        // 
        // _journalOptionsButton
        // 
        this._journalOptionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._journalOptionsButton.BackColor = System.Drawing.SystemColors.Control;
        this._journalOptionsButton.CausesValidation = false;
        this._journalOptionsButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._journalOptionsButton.Location = new System.Drawing.Point(7, 427);
        this._journalOptionsButton.Name = "_journalOptionsButton";
        this._journalOptionsButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._journalOptionsButton.Size = new System.Drawing.Size(67, 25);
        this._journalOptionsButton.TabIndex = 7;
        this._journalOptionsButton.Text = "&Options...";
        this._journalOptionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._journalOptionsButton.UseVisualStyleBackColor = false;
        this._journalOptionsButton.Click += this.JournalOptionsButton_Click;
        // 
        // _newEntryButton
        // 
        this._newEntryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._newEntryButton.BackColor = System.Drawing.SystemColors.Control;
        this._newEntryButton.CausesValidation = false;
        this._newEntryButton.FlatAppearance.BorderSize = 0;
        this._newEntryButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this._newEntryButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._newEntryButton.Image = global::App.Resources.Resources.new_16;
        this._newEntryButton.Location = new System.Drawing.Point(573, 24);
        this._newEntryButton.Name = "_newEntryButton";
        this._newEntryButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._newEntryButton.Size = new System.Drawing.Size(67, 25);
        this._newEntryButton.TabIndex = 4;
        this._newEntryButton.Text = "&New";
        this._newEntryButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this._newEntryButton.UseVisualStyleBackColor = false;
        this._newEntryButton.Click += this.NewEntryButton_Click;
        // 
        // _deleteEntryButton
        // 
        this._deleteEntryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._deleteEntryButton.BackColor = System.Drawing.SystemColors.Control;
        this._deleteEntryButton.CausesValidation = false;
        this._deleteEntryButton.FlatAppearance.BorderSize = 0;
        this._deleteEntryButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this._deleteEntryButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._deleteEntryButton.Image = global::App.Resources.Resources.delete_red_16;
        this._deleteEntryButton.Location = new System.Drawing.Point(640, 25);
        this._deleteEntryButton.Name = "_deleteEntryButton";
        this._deleteEntryButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._deleteEntryButton.Size = new System.Drawing.Size(67, 25);
        this._deleteEntryButton.TabIndex = 5;
        this._deleteEntryButton.Text = "&Delete";
        this._deleteEntryButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this._deleteEntryButton.UseVisualStyleBackColor = false;
        this._deleteEntryButton.Click += this.DeleteButton_Click;
        // 
        // _journalSetupButton
        // 
        this._journalSetupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._journalSetupButton.BackColor = System.Drawing.SystemColors.Control;
        this._journalSetupButton.CausesValidation = false;
        this._journalSetupButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._journalSetupButton.Location = new System.Drawing.Point(80, 427);
        this._journalSetupButton.Name = "_journalSetupButton";
        this._journalSetupButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._journalSetupButton.Size = new System.Drawing.Size(101, 25);
        this._journalSetupButton.TabIndex = 8;
        this._journalSetupButton.Text = "&Journals Setup...";
        this._journalSetupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this._journalSetupButton.UseVisualStyleBackColor = false;
        this._journalSetupButton.Click += this.JournalSetupButton_Click;
        // 
        // _journalTypeCombo
        // 
        this._journalTypeCombo.CausesValidation = false;
        this._journalTypeCombo.DisplayMember = "DisplayName";
        this._journalTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this._journalTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._journalTypeCombo.Location = new System.Drawing.Point(352, 5);
        this._journalTypeCombo.Name = "_journalTypeCombo";
        this._journalTypeCombo.ShowToolTip = false;
        this._journalTypeCombo.Size = new System.Drawing.Size(202, 21);
        this._journalTypeCombo.TabIndex = 3;
        this._journalTypeCombo.ValueMember = "Id";
        this._journalTypeCombo.SelectedIndexChanging += this.JournalTypeCombo_SelectedIndexChanging;
        this._journalTypeCombo.SelectedIndexChanged += this.JournalTypeCombo_SelectedIndexChanged;
        // 
        // _trialBalanceCombo
        // 
        this._trialBalanceCombo.CausesValidation = false;
        this._trialBalanceCombo.DisplayMember = "DisplayName";
        this._trialBalanceCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this._trialBalanceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._trialBalanceCombo.Location = new System.Drawing.Point(82, 5);
        this._trialBalanceCombo.Name = "_trialBalanceCombo";
        this._trialBalanceCombo.ShowToolTip = false;
        this._trialBalanceCombo.Size = new System.Drawing.Size(205, 21);
        this._trialBalanceCombo.TabIndex = 1;
        this._trialBalanceCombo.ValueMember = "TrialBalanceGuid";
        this._trialBalanceCombo.SelectedIndexChanging += this.TrialBalanceCombo_SelectedIndexChanging;
        this._trialBalanceCombo.SelectedIndexChanged += this.TrialBalanceCombo_SelectedIndexChanged;
        // 
        // _journalLabel
        // 
        this._journalLabel.BackColor = System.Drawing.SystemColors.Control;
        this._journalLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._journalLabel.Location = new System.Drawing.Point(303, 7);
        this._journalLabel.Name = "_journalLabel";
        this._journalLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._journalLabel.Size = new System.Drawing.Size(49, 17);
        this._journalLabel.TabIndex = 2;
        this._journalLabel.Text = "Jou&rnal:";
        // 
        // _trialBalanceLabel
        // 
        this._trialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
        this._trialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this._trialBalanceLabel.Location = new System.Drawing.Point(5, 7);
        this._trialBalanceLabel.Name = "_trialBalanceLabel";
        this._trialBalanceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._trialBalanceLabel.Size = new System.Drawing.Size(73, 17);
        this._trialBalanceLabel.TabIndex = 0;
        this._trialBalanceLabel.Text = "&Trial balance:";
        // 
        // panel2
        // 
        this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.panel2.Controls.Add(this._closeButton);
        this.panel2.Controls.Add(this._journalOptionsButton);
        this.panel2.Controls.Add(this._journalSetupButton);
        this.panel2.Controls.Add(this._gridControl);
        this.panel2.Controls.Add(this._trialBalanceLabel);
        this.panel2.Controls.Add(this._deleteEntryButton);
        this.panel2.Controls.Add(this._helpButton);
        this.panel2.Controls.Add(this._trialBalanceCombo);
        this.panel2.Controls.Add(this._newEntryButton);
        this.panel2.Controls.Add(this._journalLabel);
        this.panel2.Controls.Add(this._journalTypeCombo);
        this.panel2.Location = new System.Drawing.Point(0, 0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(721, 459);
        this.panel2.TabIndex = 0;
        // 
        // _gridControl
        // 
        this._gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this._gridControl.Location = new System.Drawing.Point(7, 56);
        this._gridControl.MainView = this._gridView;
        this._gridControl.Name = "_gridControl";
        this._gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._accountLookUpEdit,
            this._debitTextEdit,
            this._creditTextEdit,
            this._transactionTextEdit,
            this._transactionDateEdit,
            this._referenceTextEdit});
        this._gridControl.Size = new System.Drawing.Size(705, 369);
        this._gridControl.TabIndex = 6;
        this._gridControl.ViewCollection.AddRange(new BaseView[] {
            this._gridView});
        // 
        // _gridView
        // 
        this._gridView.Columns.AddRange(new GridColumn[] {
            this._transactionDateColumn,
            this._referenceNumberColumn,
            this._transactionDescriptionColumn,
            this._accountColumn,
            this._debitColumn,
            this._creditColumn});
        this._gridView.GridControl = this._gridControl;
        this._gridView.GroupSummary.AddRange(new GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", null, "Total={0:n2}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "Debit", null, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", null, "Total={0:n2}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "Credit", null, "")});
        this._gridView.Name = "_gridView";
        this._gridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
        this._gridView.OptionsBehavior.AllowIncrementalSearch = true;
        // added after the upgrade
        this._gridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
        this._gridView.OptionsCustomization.AllowColumnMoving = false;
        this._gridView.OptionsCustomization.AllowGroup = false;
        this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
        this._gridView.OptionsCustomization.AllowSort = false;
        this._gridView.OptionsFilter.AllowFilterEditor = false;
        this._gridView.OptionsFind.AllowFindPanel = false;
        this._gridView.OptionsMenu.EnableFooterMenu = false;
        this._gridView.OptionsMenu.EnableGroupPanelMenu = false;
        this._gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
        this._gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
        this._gridView.OptionsNavigation.EnterMoveNextColumn = true;
        this._gridView.OptionsSelection.MultiSelect = true;
        this._gridView.OptionsView.AllowHtmlDrawHeaders = true;
        this._gridView.OptionsView.ShowAutoFilterRow = true;
        this._gridView.OptionsView.ShowDetailButtons = false;
        this._gridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
        this._gridView.OptionsView.ShowFooter = true;
        this._gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
        this._gridView.OptionsView.ShowGroupPanel = false;
        this._gridView.CustomSummaryCalculate += this.GridView_CustomSummaryCalculate;
        this._gridView.SelectionChanged += this.GridView_SelectionChanged;
        this._gridView.ShowingEditor += this.GridView_ShowingEditor;
        this._gridView.InitNewRow += this.GridView_InitNewRow;
        this._gridView.ShownEditor += this.GridView_ShownEditor;
        this._gridView.FocusedRowChanged += this.GridView_FocusRowChanged;
        this._gridView.FocusedColumnChanged += this.GridView_FocusColumnChanged;
        this._gridView.CellValueChanged += this.GridView_CellValueChanged;
        this._gridView.InvalidRowException += this.GridView_InvalidRowException;
        this._gridView.BeforeLeaveRow += this.GridView_BeforeLeaveRow;
        this._gridView.ValidateRow += this.GridView_ValidateRow;
        this._gridView.RowUpdated += this.GridView_RowUpdated;
        this._gridView.ColumnFilterChanged += this.GridView_ColumnFilterChanged;
        this._gridView.CustomRowFilter += this.GridView_CustomRowFilter;
        this._gridView.KeyUp += this.GridView_KeyUp;
        this._gridView.ValidatingEditor += this.GridView_ValidatingEditor;
        this._gridView.InvalidValueException += this.GridView_InvalidValueException;
        // 
        // _transactionDateColumn
        // 
        this._transactionDateColumn.Caption = "<color=red>*</color>Date";
        this._transactionDateColumn.ColumnEdit = this._transactionDateEdit;
        this._transactionDateColumn.DisplayFormat.FormatString = "d";
        this._transactionDateColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this._transactionDateColumn.FieldName = "EntryDate";
        this._transactionDateColumn.MinWidth = 85;
        this._transactionDateColumn.Name = "_transactionDateColumn";
        this._transactionDateColumn.Visible = true;
        this._transactionDateColumn.VisibleIndex = 0;
        this._transactionDateColumn.Width = 85;
        // 
        // _transactionDateEdit
        // 
        this._transactionDateEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this._transactionDateEdit.AutoHeight = false;
        this._transactionDateEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
        this._transactionDateEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
        this._transactionDateEdit.Name = "_transactionDateEdit";
        this._transactionDateEdit.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
        // 
        // _referenceNumberColumn
        // 
        this._referenceNumberColumn.Caption = "Ref";
        this._referenceNumberColumn.ColumnEdit = this._referenceTextEdit;
        this._referenceNumberColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this._referenceNumberColumn.FieldName = "ReferenceNumber";
        this._referenceNumberColumn.MinWidth = 50;
        this._referenceNumberColumn.Name = "_referenceNumberColumn";
        this._referenceNumberColumn.Visible = true;
        this._referenceNumberColumn.VisibleIndex = 1;
        this._referenceNumberColumn.Width = 50;
        // 
        // _referenceTextEdit
        // 
        this._referenceTextEdit.AutoHeight = false;
        this._referenceTextEdit.MaxLength = 10;
        this._referenceTextEdit.Name = "_referenceTextEdit";
        this._referenceTextEdit.ParseEditValue += this.TextEdit_ParseEditValue;
        // 
        // _transactionDescriptionColumn
        // 
        this._transactionDescriptionColumn.Caption = "Transaction";
        this._transactionDescriptionColumn.ColumnEdit = this._transactionTextEdit;
        this._transactionDescriptionColumn.FieldName = "TransactionDescription";
        this._transactionDescriptionColumn.MinWidth = 125;
        this._transactionDescriptionColumn.Name = "_transactionDescriptionColumn";
        this._transactionDescriptionColumn.Visible = true;
        this._transactionDescriptionColumn.VisibleIndex = 2;
        this._transactionDescriptionColumn.Width = 131;
        // 
        // _transactionTextEdit
        // 
        this._transactionTextEdit.AutoHeight = false;
        this._transactionTextEdit.MaxLength = 128;
        this._transactionTextEdit.Name = "_transactionTextEdit";
        this._transactionTextEdit.ParseEditValue += this.TextEdit_ParseEditValue;
        // 
        // _accountColumn
        // 
        this._accountColumn.Caption = "<color=red>*</color>Account";
        this._accountColumn.ColumnEdit = this._accountLookUpEdit;
        this._accountColumn.FieldName = "AccountId";
        this._accountColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
        this._accountColumn.MinWidth = 200;
        this._accountColumn.Name = "_accountColumn";
        this._accountColumn.Summary.AddRange(new GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "Account", "Total ="),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "Account", "Difference =")});
        this._accountColumn.Visible = true;
        this._accountColumn.VisibleIndex = 3;
        this._accountColumn.Width = 238;
        // 
        // _accountLookUpEdit
        // 
        this._accountLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this._accountLookUpEdit.AutoHeight = false;
        this._accountLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        this._accountLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
        this._accountLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "Id", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountNumber", "Account#"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Account Description")});
        this._accountLookUpEdit.Name = "_accountLookUpEdit";
        this._accountLookUpEdit.NullText = "";
        this._accountLookUpEdit.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
        this._accountLookUpEdit.ValidateOnEnterKey = true;
        this._accountLookUpEdit.ValueMember = "Id";
        // 
        // _debitColumn
        // 
        this._debitColumn.Caption = "Debit";
        this._debitColumn.ColumnEdit = this._debitTextEdit;
        this._debitColumn.DisplayFormat.FormatString = "{0:n2}";
        this._debitColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._debitColumn.FieldName = "Debit";
        this._debitColumn.MinWidth = 80;
        this._debitColumn.Name = "_debitColumn";
        this._debitColumn.Summary.AddRange(new GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:n2}"),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom)});
        this._debitColumn.Visible = true;
        this._debitColumn.VisibleIndex = 4;
        this._debitColumn.Width = 84;
        // 
        // _debitTextEdit
        // 
        this._debitTextEdit.AutoHeight = false;
        this._debitTextEdit.DisplayFormat.FormatString = "{0:n2}";
        this._debitTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._debitTextEdit.EditFormat.FormatString = "{0:n2}";
        this._debitTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._debitTextEdit.Mask.EditMask = "#############.##";
        this._debitTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
        this._debitTextEdit.Mask.ShowPlaceHolders = false;
        this._debitTextEdit.MaxLength = 16;
        this._debitTextEdit.Name = "_debitTextEdit";
        this._debitTextEdit.ParseEditValue += this.TextEdit_ParseEditValue;
        // 
        // _creditColumn
        // 
        this._creditColumn.Caption = "Credit";
        this._creditColumn.ColumnEdit = this._creditTextEdit;
        this._creditColumn.DisplayFormat.FormatString = "{0:n2}";
        this._creditColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._creditColumn.FieldName = "Credit";
        this._creditColumn.MinWidth = 80;
        this._creditColumn.Name = "_creditColumn";
        this._creditColumn.Summary.AddRange(new GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", "{0:n2}"),
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom)});
        this._creditColumn.Visible = true;
        this._creditColumn.VisibleIndex = 5;
        this._creditColumn.Width = 94;
        // 
        // _creditTextEdit
        // 
        this._creditTextEdit.AutoHeight = false;
        this._creditTextEdit.DisplayFormat.FormatString = "{0:n2}";
        this._creditTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._creditTextEdit.EditFormat.FormatString = "{0:n2}";
        this._creditTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this._creditTextEdit.Mask.EditMask = "#############.##";
        this._creditTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
        this._creditTextEdit.MaxLength = 16;
        this._creditTextEdit.Name = "_creditTextEdit";
        this._creditTextEdit.ParseEditValue += this.TextEdit_ParseEditValue;
        // 
        // WriteupJournalEntryDetailsView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(722, 461);
        this.Controls.Add(this.panel2);
        this.Location = new System.Drawing.Point(4, 23);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(736, 493);
        this.Name = "WriteupJournalEntryDetailsView";
        this.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Write Up Journal Entry";
        this.FormClosing += this.Form_Closing;
        this.Load += this.Form_Load;
        this.HelpRequested += this.Form_HelpRequested;
        this.panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionDateEdit.VistaTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionDateEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._referenceTextEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._transactionTextEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._accountLookUpEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._debitTextEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._creditTextEdit)).EndInit();
        this.ResumeLayout(false);
      }
      catch
      {
        throw;
      }
    }

    #endregion

    #region Auto-generated control declarations
    public System.Windows.Forms.ToolTip ToolTipMain;
    public System.Windows.Forms.Button _cmdNew;
    public System.Windows.Forms.Button _cmdClose;
    public System.Windows.Forms.Button _helpButton;
    public System.Windows.Forms.Button _closeButton;
    public System.Windows.Forms.Button _journalOptionsButton;
    public System.Windows.Forms.Button _newEntryButton;
    public System.Windows.Forms.Button _deleteEntryButton;
    public System.Windows.Forms.Button _journalSetupButton;
    /// <summary>
    /// ComboBoxEx offers a cancelable SelectedIndexChanging event, which the view uses to refuse a
    /// switch while unsaved work is kept.
    /// </summary>
    private ComboBoxEx _journalTypeCombo;
    private ComboBoxEx _trialBalanceCombo;
    public System.Windows.Forms.Label _journalLabel;
    public System.Windows.Forms.Label _trialBalanceLabel;
    private System.Windows.Forms.Panel panel2;
    private DevExpress.XtraGrid.GridControl _gridControl;
    /// <summary>
    /// The grid's MainView; every editing, validation, selection and summary handler is attached to
    /// this view.
    /// </summary>
    private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
    private DevExpress.XtraGrid.Columns.GridColumn _transactionDateColumn;
    private DevExpress.XtraGrid.Columns.GridColumn _referenceNumberColumn;
    private DevExpress.XtraGrid.Columns.GridColumn _transactionDescriptionColumn;
    private DevExpress.XtraGrid.Columns.GridColumn _accountColumn;
    /// <summary>
    /// Shows AccountNumber and Description in its popup and stores the chosen Id in the AccountId
    /// cell; RefreshColumns supplies its list.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _accountLookUpEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _debitColumn;
    private DevExpress.XtraGrid.Columns.GridColumn _creditColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit _transactionDateEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _referenceTextEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _transactionTextEdit;
    /// <summary>
    /// Numeric masked editor for Debit; its values are not strings, so the trim in
    /// TextEdit_ParseEditValue leaves them as they are.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _debitTextEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _creditTextEdit;
    private System.ComponentModel.IContainer components;

    #endregion
  }
}

/*
 * Shows fund rows pasted from the clipboard in a grid, lets the user correct them, and imports
 * them into a chosen fund trial balance. On load, the clipboard text is split into rows, parsed as
 * tab-delimited data, and passed to FundImportDomain for formatting and validation. Each row then
 * carries a dictionary that maps a column index to a validation error. Seven counters hold the
 * per-category error totals and show them in labels. ShowRowErrors adds to them and
 * ClearErrorsForRow subtracts the same amounts, so editing a cell can re-validate just that row.
 * The Import button is enabled only while every counter is zero and the clipboard was not empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Domain;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
  public class ImportPasteFundsView : FundImportViewBase, IImportPasteFundsView
  {
    #region Properties

    /// <summary>
    /// Holds the guid of the trial balance that received the import. It stays an empty string until
    /// an import succeeds, so a caller can read it after the form closes to tell success from
    /// cancel or failure.
    /// </summary>
    public WorkpaperGuid SuccessTrialBalanceGuid
    {
      get { return (WorkpaperGuid)_succesTrialBalanceGuid; }
      private set { _succesTrialBalanceGuid = (string)(EntityGuid)value; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Binder whose fund trial balances fill the combo box in Form_Load. It must be set, either by
    /// the constructor or by SetRequiredBinderGuid, before the form loads.
    /// </summary>
    private string _binderGuid;
    private int _blankFundsCount;
    private int _blankFundSubtypesCount;
    private int _blankFundTypesCount;
    /// <summary>
    /// Set when the pasted table has no rows, so ErrorExists keeps Import disabled even though
    /// every counter is zero.
    /// </summary>
    private bool _clipboardEmpty;
    private int _duplicateFundsCount;
    private int _invalidFundCount;
    private int _invalidFundSubtypesCount;
    private int _invalidFundTypesCount;
    /// <summary>
    /// Set once an import has run, so DataGridView_CellPainting stops restyling cells while the
    /// form closes.
    /// </summary>
    private bool _isClosing;
    private string _succesTrialBalanceGuid;

    #region Properties

    /// <summary>
    /// Each counter property writes its value into the matching label in its setter. This means
    /// every ++, -- or reset in the methods below updates the display at once.
    /// </summary>
    private int DuplicateFundsCount
    {
      get { return _duplicateFundsCount; }
      set
      {
        _duplicateFundsCount = value;
        _duplicateFundsCountLabel.Text = _duplicateFundsCount.ToString();
      }
    }

    private int InvalidFundCount
    {
      get { return _invalidFundCount; }
      set
      {
        _invalidFundCount = value;
        _invalidFundsCountLabel.Text = _invalidFundCount.ToString();
      }
    }

    private int InvalidFundTypesCount
    {
      get { return _invalidFundTypesCount; }
      set
      {
        _invalidFundTypesCount = value;
        _invalidFundTypesCountLabel.Text = _invalidFundTypesCount.ToString();
      }
    }

    private int InvalidFundSubtypeCount
    {
      get { return _invalidFundSubtypesCount; }
      set
      {
        _invalidFundSubtypesCount = value;
        _invalidFundSubtypesCountLabel.Text = _invalidFundSubtypesCount.ToString();
      }
    }

    private int BlankFundsCount
    {
      get { return _blankFundsCount; }
      set
      {
        _blankFundsCount = value;
        _blankFundsCountLabel.Text = _blankFundsCount.ToString();
      }
    }

    private int BlankFundTypesCount
    {
      get { return _blankFundTypesCount; }
      set
      {
        _blankFundTypesCount = value;
        _blankFundTypesCountLabel.Text = _blankFundTypesCount.ToString();
      }
    }

    private int BlankFundSubtypesCount
    {
      get { return _blankFundSubtypesCount; }
      set
      {
        _blankFundSubtypesCount = value;
        _blankFundSubtypesCountLabel.Text = _blankFundSubtypesCount.ToString();
      }
    }

    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves the binder as the empty-guid string, so SetRequiredBinderGuid has to supply a real
    /// binder before the form is shown.
    /// </summary>
    public ImportPasteFundsView()
    {
      _binderGuid = Guid.Empty.ToString();
      _succesTrialBalanceGuid = string.Empty;
      InitializeComponent();
    }

    public ImportPasteFundsView(BinderGuid binderGuid)
    {
      // Stores the binder guid in its string form, which is what LoadAllFundTb and the live-editor
      // check in ImportButton_Click read back.
      _binderGuid = (string)(EntityGuid)binderGuid;
      _succesTrialBalanceGuid = string.Empty;
      InitializeComponent();

      CenterToScreen();
    }

    #endregion

    #region Events

    private void Form_Load(object sender, EventArgs e)
    {
      // Order matters here: parse, format and validate the table before binding it, so the error
      // column already holds its dictionaries when ShowErrors reads them.
      _dataGridView.DoubleBuffered(true);
      Icon = GlobalResources.MainIcon;
      var parser = new TabDelimitedDataParser();
      var text = Clipboard.GetText(TextDataFormat.Text);
      // Rows are split on CRLF only, so text with bare LF line endings arrives as a single row.
      var rows = text.Split(new[] {"\r\n"}, StringSplitOptions.None);
      var table = parser.ParseTabDelimitedData(false, rows);
      FundImportDomain.FormatTableForImport(table);
      FundImportDomain.ValidateTable(table);
      _dataGridView.DataSource = table;
      // Columns 6 and 7 are bookkeeping and stay hidden. Column 6 holds the row's error
      // dictionary, and ShowErrors reads column 7 as the row's grid index.
      _dataGridView.Columns[6].Visible = false;
      _dataGridView.Columns[7].Visible = false;

      if (table.Rows.Count == 0)
      {
        // The flag keeps Import disabled, because the code after Close() still runs to the end of
        // this handler.
        _clipboardEmpty = true;
        MessageBox.Show(Localizer.GetMessage(MessageId.PasteGridDataIsEmpty), Text, MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        Close();
      }

      // Sorting is turned off so the user cannot reorder the grid by clicking headers. ShowErrors
      // depends on column 7 being a valid grid row index.
      foreach (DataGridViewColumn column in _dataGridView.Columns)
      {
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
      }

      ShowErrors();

      var dataHelper = new DataHelper();
      var trialBalances = dataHelper.LoadAllFundTb(_binderGuid, true);
      _trialBalanceComboBox.DisplayMember = "WPFullName";
      _trialBalanceComboBox.ValueMember = "IntID";
      _trialBalanceComboBox.DataSource = trialBalances;
      // Preselects the trial balance whose guid matches the presenter's current workpaper; if none
      // matches, the first entry is selected.
      if (trialBalances.Any())
      {
        if (trialBalances.Exists(i => i.WPGuid == _presenter.CommandContext.WorkpaperGuid))
        {
          _trialBalanceComboBox.SelectedItem =
            trialBalances.Find(i => i.WPGuid == _presenter.CommandContext.WorkpaperGuid);
        }
        else
        {
          _trialBalanceComboBox.SelectedIndex = 0;
        }
      }

      dataHelper.Dispose();
    }

    private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // The row's duplicate state must be read before ClearErrorsForRow wipes it. Otherwise an
      // edit that removes a duplicate would never trigger the table-wide duplicate recheck.
      var duplicateBlankError = false;
      var currentRow = _dataGridView.Rows[e.RowIndex];
      var errorsCell = currentRow.Cells["errors"];

      if (e.ColumnIndex == 0)
      {
        var errorRow = errorsCell.Value is DBNull
          ? null
          : (Dictionary<int, FundImportValidationError>)errorsCell.Value;
        FundImportValidationError errorValue;

        if (errorRow != null && errorRow.TryGetValue(0, out errorValue))
        {
          duplicateBlankError = errorValue == FundImportValidationError.DuplicateBlank;
        }
      }

      // Subtracts this row's old errors from the counters before re-validating, so the row is not
      // counted twice.
      ClearErrorsForRow(e.RowIndex);

      // Duplicates are judged against the whole table's Fund Index values. The grid row is mapped
      // back to its DataRow position through DataBoundItem before ValidateRow runs.
      var duplicateHashSet =
        FundImportDomain.GetDuplicateHashSetTable((DataTable)_dataGridView.DataSource, "Fund Index");
      FundImportDomain.ValidateRow((DataTable)_dataGridView.DataSource,
        ((DataTable)_dataGridView.DataSource).Rows.IndexOf(((DataRowView)currentRow.DataBoundItem).Row
        ), duplicateHashSet);

      ShowRowErrors(e.RowIndex);

      // Example: row 3 and row 5 share a fund index and both show DuplicateBlank. Editing row 3's
      // index clears only row 3's entry. Because row 3 had that error before the edit,
      // ValidateDuplicates and ShowDuplicates run again over all rows, which also clears row 5 and
      // resets the duplicate count.
      if (e.ColumnIndex == 0)
      {
        if (!duplicateBlankError)
        {
          var errorRow = errorsCell.Value is DBNull
            ? null
            : (Dictionary<int, FundImportValidationError>)errorsCell.Value;
          FundImportValidationError errorValue;

          if (errorRow != null && errorRow.TryGetValue(0, out errorValue))
          {
            duplicateBlankError = errorValue == FundImportValidationError.DuplicateBlank;
          }
        }

        if (duplicateBlankError)
        {
          FundImportDomain.ValidateDuplicates((DataTable)_dataGridView.DataSource);
          ShowDuplicates();
        }
      }

      // Re-evaluated after every edit, since any edit can add or remove errors in any category.
      _importButton.Enabled = !ErrorExists();
    }

    private void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Negative row indexes belong to the header row, which has no errors entry.
      if (_isClosing)
        return;

      if (e.RowIndex < 0)
        return;

      var row = _dataGridView.Rows[e.RowIndex];
      var errorsCell = row.Cells["errors"];
      var errorRow = errorsCell.Value is DBNull
        ? null
        : (Dictionary<int, FundImportValidationError>)errorsCell.Value;
      // Resets the cell's stored style to the grid default first, so colours left by ShowRowErrors
      // disappear once the error is gone. The current error colour is then applied only through
      // e.CellStyle for this paint.
      row.Cells[e.ColumnIndex].Style.ApplyStyle(_dataGridView.DefaultCellStyle);

      FundImportValidationError errorValue;

      if (errorRow == null || !errorRow.TryGetValue(e.ColumnIndex, out errorValue))
        return;

      // Blue text marks a duplicate, red text marks an invalid value, and a yellow background
      // marks a blank value. These match the colours of the count labels.
      switch (errorValue)
      {
        case FundImportValidationError.DuplicateBlank:
          e.CellStyle.ForeColor = Color.Blue;
          break;
        case FundImportValidationError.InvalidFundType:
        case FundImportValidationError.InvalidFundSubtype:
        case FundImportValidationError.InvalidFund:
          e.CellStyle.ForeColor = Color.Red;
          e.CellStyle.SelectionForeColor = Color.Red;
          break;
        case FundImportValidationError.BlankFund:
        case FundImportValidationError.BlankFundType:
        case FundImportValidationError.BlankFundSubtype:
          e.CellStyle.BackColor = Color.Yellow;
          break;
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns false after showing an error when the clipboard holds no text. The binder guid is
    /// stored only when true is returned, so the caller should check the result before showing the
    /// form.
    /// </summary>
    public bool SetRequiredBinderGuid(string binderGuid)
    {
      var dataObject = Clipboard.GetDataObject();

      if (dataObject != null && dataObject.GetDataPresent(DataFormats.Text))
      {
        _binderGuid = binderGuid;
        return true;
      }

      MessageBox.Show(Localizer.GetMessage(MessageId.PasteGridDataIsEmpty), Text, MessageBoxButtons.OK,
        MessageBoxIcon.Error);

      return false;
    }

    #endregion

    #region Private Methods

    private void ShowErrors()
    {
      // All counters are reset first because ShowRowErrors only adds to them. Calling it again
      // without the reset would double every total.
      InvalidFundCount = 0;
      InvalidFundTypesCount = 0;
      InvalidFundSubtypeCount = 0;
      BlankFundsCount = 0;
      BlankFundTypesCount = 0;
      BlankFundSubtypesCount = 0;
      DuplicateFundsCount = 0;

      var gridSource = (DataTable)_dataGridView.DataSource;
      long lRows = gridSource.Rows.Count;

      for (int i = 0; i < lRows; i++)
      {
        // Rows whose error column is DBNull have no errors and are skipped.
        if (gridSource.Rows[i][6].GetType() != typeof(DBNull))
        {
          ShowRowErrors((int)gridSource.Rows[i][7]);
        }
      }

      _importButton.Enabled = !ErrorExists();
    }

    private void ShowRowErrors(int rowIndex)
    {
      // These per-row flags count each invalid or blank category at most once per row. For
      // example, a row with InvalidFundType in columns 2 and 3 gets both cells painted red but
      // adds only 1 to InvalidFundTypesCount. DuplicateBlank has no flag, so each affected cell
      // counts.
      var hasInvalidFund = false;
      var hasInvalidFundType = false;
      var hasInvalidFundSubtype = false;
      var hasBlankFund = false;
      var hasBlankFundType = false;
      var hasBlankFundSubtype = false;

      var row = _dataGridView.Rows[rowIndex];
      var errorsCell = row.Cells["errors"];
      var errorRow = errorsCell.Value is DBNull
        ? null
        : (Dictionary<int, FundImportValidationError>)errorsCell.Value;

      if (errorRow == null)
        return;

      // Only the six visible data columns are scanned; the hidden columns 6 and 7 never hold error
      // entries that are read.
      for (int colIndex = 0; colIndex < 6; colIndex++)
      {
        FundImportValidationError errorValue;

        if (!errorRow.TryGetValue(colIndex, out errorValue))
          continue;

        var cell = row.Cells[colIndex];

        switch (errorValue)
        {
          case FundImportValidationError.DuplicateBlank:
            cell.Style.ForeColor = Color.Blue;
            DuplicateFundsCount++;
            break;
          case FundImportValidationError.InvalidFund:
            cell.Style.ForeColor = Color.Red;
            cell.Style.SelectionForeColor = Color.Red;
            if (!hasInvalidFund)
            {
              InvalidFundCount++;
              hasInvalidFund = true;
            }
            break;
          case FundImportValidationError.InvalidFundType:
            cell.Style.ForeColor = Color.Red;
            cell.Style.SelectionForeColor = Color.Red;
            if (!hasInvalidFundType)
            {
              InvalidFundTypesCount++;
              hasInvalidFundType = true;
            }
            break;
          case FundImportValidationError.InvalidFundSubtype:
            cell.Style.ForeColor = Color.Red;
            cell.Style.SelectionForeColor = Color.Red;
            if (!hasInvalidFundSubtype)
            {
              InvalidFundSubtypeCount++;
              hasInvalidFundSubtype = true;
            }
            break;
          case FundImportValidationError.BlankFund:
            cell.Style.BackColor = Color.Yellow;
            if (!hasBlankFund)
            {
              BlankFundsCount++;
              hasBlankFund = true;
            }
            break;
          case FundImportValidationError.BlankFundType:
            cell.Style.BackColor = Color.Yellow;
            if (!hasBlankFundType)
            {
              BlankFundTypesCount++;
              hasBlankFundType = true;
            }
            break;
          case FundImportValidationError.BlankFundSubtype:
            cell.Style.BackColor = Color.Yellow;
            if (!hasBlankFundSubtype)
            {
              BlankFundSubtypesCount++;
              hasBlankFundSubtype = true;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Recounts duplicates from scratch over every row because ValidateDuplicates can change rows
    /// other than the edited one. Only column 0 is checked for DuplicateBlank.
    /// </summary>
    private void ShowDuplicates()
    {
      DuplicateFundsCount = 0;

      // Update duplicate highlighting and error counter
      for (var rowIndex = 0; rowIndex < _dataGridView.Rows.Count; rowIndex++)
      {
        var row = _dataGridView.Rows[rowIndex];
        var errorsCell = row.Cells["errors"];
        var errorRow = errorsCell.Value is DBNull
          ? null
          : (Dictionary<int, FundImportValidationError>)errorsCell.Value;

        if (errorRow == null)
          continue;

        // Resets column 0 to the default style so a row that is no longer a duplicate loses its
        // blue text.
        row.Cells[0].Style.ApplyStyle(_dataGridView.DefaultCellStyle);

        FundImportValidationError errorValue;

        if (!errorRow.TryGetValue(0, out errorValue))
          continue;

        if (errorValue != FundImportValidationError.DuplicateBlank)
          continue;

        var cell = row.Cells[0];
        cell.Style.ForeColor = Color.Blue;
        DuplicateFundsCount++;
      }

      // Forces a repaint so CellPainting reapplies colours to every row, not just the edited one.
      _dataGridView.Refresh();
    }

    /// <summary>
    /// Mirrors ShowRowErrors in reverse, using the same once-per-row rule for each category, so a
    /// row's later ShowRowErrors call restores the counters to the same totals.
    /// </summary>
    private void ClearErrorsForRow(int rowIndex)
    {
      var row = _dataGridView.Rows[rowIndex];
      var errorsCell = row.Cells["errors"];
      var errorRow = errorsCell.Value is DBNull
        ? null
        : (Dictionary<int, FundImportValidationError>)errorsCell.Value;

      if (errorRow == null)
        return;

      bool invalidFundError = false, invalidFundTypeError = false, invalidFundSubtypeError = false,
        blankFundError = false, blankFundTypeError = false, blankFundSubtypeError = false;

      for (var colIndex = 0; colIndex < 6; colIndex++)
      {
        FundImportValidationError errorValue;

        if (!errorRow.TryGetValue(colIndex, out errorValue))
          continue;

        switch (errorValue)
        {
          case FundImportValidationError.DuplicateBlank:
            DuplicateFundsCount--;
            break;
          case FundImportValidationError.InvalidFund:
            if (!invalidFundError)
            {
              InvalidFundCount--;
              invalidFundError = true;
            }
            break;
          case FundImportValidationError.InvalidFundType:
            if (!invalidFundTypeError)
            {
              InvalidFundTypesCount--;
              invalidFundTypeError = true;
            }
            break;
          case FundImportValidationError.InvalidFundSubtype:
            if (!invalidFundSubtypeError)
            {
              InvalidFundSubtypeCount--;
              invalidFundSubtypeError = true;
            }
            break;
          case FundImportValidationError.BlankFund:
            if (!blankFundError)
            {
              BlankFundsCount--;
              blankFundError = true;
            }
            break;
          case FundImportValidationError.BlankFundType:
            if (!blankFundTypeError)
            {
              BlankFundTypesCount--;
              blankFundTypeError = true;
            }
            break;
          case FundImportValidationError.BlankFundSubtype:
            if (!blankFundSubtypeError)
            {
              BlankFundSubtypesCount--;
              blankFundSubtypeError = true;
            }
            break;
        }
      }

      ((DataRowView)(row.DataBoundItem)).Row[6] = null;
    }

    /// <summary>
    /// Any nonzero counter, or an empty paste, counts as an error. A single remaining error in any
    /// category keeps Import disabled.
    /// </summary>
    private bool ErrorExists()
    {
      return DuplicateFundsCount != 0 || InvalidFundCount != 0 || InvalidFundTypesCount != 0 ||
             InvalidFundSubtypeCount != 0 || BlankFundsCount != 0 || BlankFundTypesCount != 0 ||
             BlankFundSubtypesCount != 0 || _clipboardEmpty;
    }

    private void ImportButton_Click(object sender, EventArgs e)
    {
      // Does nothing while no trial balance is selected, for example when the binder has none.
      if (_trialBalanceComboBox.SelectedIndex == -1)
        return;
      // Declared outside the try so the finally block disposes it on every exit path, including
      // the early return when the workpaper is not the live editor.
      LiveEditorManager liveEditorManager = null;

      try
      {
        //Check if workpaper context is live editor
        var dataAccess = new DBAccessMgr();
        // The live-editor check runs only when the file room is shared. For a local file room, the
        // import proceeds straight to confirmation.
        if (dataAccess.FileRoomShared)
        {
          liveEditorManager = new LiveEditorManager((BinderGuid)new Guid(_binderGuid),
            (WorkpaperGuid)((WorkPaperItem)_trialBalanceComboBox.SelectedItem).WPGuid);
          if (!liveEditorManager.IsLiveEditor)
          {
            MessageBox.Show(Localizer.GetMessage(MessageId.WorkpaperContextNotLiveEditor), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
        }

        // Overwrite and append use different confirmation texts. Both get the fund, type, subtype
        // and no-type counts of the pasted table substituted into their placeholders.
        var messageId = _overWriteRadioButton.Checked
          ? MessageId.ConfirmOverwriteImportPasteFunds
          : MessageId.ConfirmAppendImportFunds;
        var message = Localizer.GetMessage(messageId)
          .Replace("{FundsCount}", FundImportDomain.GetFundCount((DataTable)_dataGridView.DataSource).ToString())
          .Replace("{FundTypesCount}", FundImportDomain.GetFundTypeCount((DataTable)_dataGridView.DataSource).ToString())
          .Replace("{FundSubtypesCount}",
            FundImportDomain.GetFundSubtypeCount((DataTable)_dataGridView.DataSource).ToString())
          .Replace("{FundsNoneTypeCount}",
            FundImportDomain.GetFundNoneTypeCount((DataTable)_dataGridView.DataSource).ToString());

        if (MessageBox.Show(message, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
            DialogResult.Yes)
        {
          try
          {
            var trialBalanceId =
              (long)_trialBalanceComboBox.SelectedValue;
            // The Overwrite radio button decides between replacing and appending. Append is
            // checked by default in the designer.
            FundImportDomain.ImportFundGrid(trialBalanceId, (DataTable)_dataGridView.DataSource,
              _overWriteRadioButton.Checked);

            // _isClosing is set before the grid changes so CellPainting stops styling cells during
            // the close that follows.
            _isClosing = true;
            _dataGridView.Columns[6].Visible = false;
            // The guid comes from the bound list at the selected index, so the list order must
            // match the combo box items.
            SuccessTrialBalanceGuid = (WorkpaperGuid)((List<WorkPaperItem>)_trialBalanceComboBox.DataSource)[_trialBalanceComboBox.SelectedIndex].WPGuid.ToString();
          }
          catch (Exception ex)
          {
            // A failed import is traced and reported, but the form still closes and
            // SuccessTrialBalanceGuid stays empty. Answering No leaves the form open.
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(Localizer.GetMessage(MessageId.ErrorOnImport), Text, MessageBoxButtons.OK,
              MessageBoxIcon.Error);
          }

          Close();
        }
      }
      finally
      {
        liveEditorManager?.Dispose();
      }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void HelpButton_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Returns unless the key is Alt+H or F1. Either key opens the same help topic as clicking
      // the button.
      if ((!e.Alt || e.KeyCode.ToString() != "H") && e.KeyCode.ToString() != "F1") return;

      Html5Help.GetHelpTopic(new Uri(Path.Combine(GlobalPaths.AppPath, "Help", "eemain.htm")).ToString(),
        668);
    }

    private void HelpButton_Click(object sender, EventArgs e)
    {
      Html5Help.GetHelpTopic(new Uri(Path.Combine(GlobalPaths.AppPath, "Help", "eemain.htm")).ToString(),
        668);
    }

    /// <summary>
    /// Limits typed input each time a cell is entered. The index columns 0, 2 and 4 allow 10
    /// characters and the name columns 1, 3 and 5 allow 250. The casts expect the first six bound
    /// columns to be text box columns.
    /// </summary>
    private void DataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
      var column1 = (DataGridViewTextBoxColumn)_dataGridView.Columns[0];
      var column2 = (DataGridViewTextBoxColumn)_dataGridView.Columns[1];
      var column3 = (DataGridViewTextBoxColumn)_dataGridView.Columns[2];
      var column4 = (DataGridViewTextBoxColumn)_dataGridView.Columns[3];
      var column5 = (DataGridViewTextBoxColumn)_dataGridView.Columns[4];
      var column6 = (DataGridViewTextBoxColumn)_dataGridView.Columns[5];

      column1.MaxInputLength = 10;
      column2.MaxInputLength = 250;
      column3.MaxInputLength = 10;
      column4.MaxInputLength = 250;
      column5.MaxInputLength = 10;
      column6.MaxInputLength = 250;
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list created in InitializeComponent, so disposing it releases
      // that list with the form.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportPasteFundsView));
      _trialBalanceComboBox = new ComboBox();
      _trialBalanceLabel = new Label();
      _importOptionsGroupBox = new GroupBox();
      _label1 = new Label();
      _warningLabel = new Label();
      _overWriteRadioButton = new RadioButton();
      _appendRadioButton = new RadioButton();
      _blankFundsCountLabel = new Label();
      _blankFundSubtypesCountLabel = new Label();
      _blankFundTypesCountLabel = new Label();
      _invalidFundsCountLabel = new Label();
      _invalidFundSubtypesCountLabel = new Label();
      _invalidFundTypesCountLabel = new Label();
      _blankFundsLabel = new Label();
      _blankFundSubTypesLabel = new Label();
      _blankFundTypesLabel = new Label();
      _invalidFundsLabel = new Label();
      _invalidFundSubTypesLabel = new Label();
      _invalidFundTypesLabel = new Label();
      _dataGridView = new DataGridView();
      _importButton = new Button();
      _cancelButton = new Button();
      _invalidFieldGroupBox = new GroupBox();
      _duplicateFundsLabel = new Label();
      _duplicateFundsCountLabel = new Label();
      _blankFieldGroupBox = new GroupBox();
      _imageList = new ImageList(components);
      _helpButton = new Button();
      _panel2 = new Panel();
      _panel1 = new Panel();
      _importOptionsGroupBox.SuspendLayout();
      ((ISupportInitialize)(_dataGridView)).BeginInit();
      _invalidFieldGroupBox.SuspendLayout();
      _blankFieldGroupBox.SuspendLayout();
      _panel2.SuspendLayout();
      SuspendLayout();
      // 
      // _trialBalanceComboBox
      // 
      _trialBalanceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      _trialBalanceComboBox.Font = new Font("Segoe UI", 9F);
      _trialBalanceComboBox.FormattingEnabled = true;
      _trialBalanceComboBox.Location = new Point(22, 45);
      _trialBalanceComboBox.Name = "_trialBalanceComboBox";
      _trialBalanceComboBox.Size = new Size(380, 23);
      _trialBalanceComboBox.TabIndex = 1;
      // 
      // _trialBalanceLabel
      // 
      _trialBalanceLabel.AutoSize = true;
      _trialBalanceLabel.Font = new Font("Segoe UI", 9F);
      _trialBalanceLabel.Location = new Point(22, 24);
      _trialBalanceLabel.Name = "_trialBalanceLabel";
      _trialBalanceLabel.Size = new Size(104, 15);
      _trialBalanceLabel.TabIndex = 0;
      _trialBalanceLabel.Text = "Fund &trial balance:";
      // 
      // _importOptionsGroupBox
      // 
      _importOptionsGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                                                       | AnchorStyles.Right)));
      _importOptionsGroupBox.Controls.Add(_label1);
      _importOptionsGroupBox.Controls.Add(_warningLabel);
      _importOptionsGroupBox.Controls.Add(_overWriteRadioButton);
      _importOptionsGroupBox.Controls.Add(_appendRadioButton);
      _importOptionsGroupBox.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
      _importOptionsGroupBox.ForeColor = SystemColors.MenuHighlight;
      _importOptionsGroupBox.Location = new Point(408, 391);
      _importOptionsGroupBox.Name = "_importOptionsGroupBox";
      _importOptionsGroupBox.Size = new Size(350, 110);
      _importOptionsGroupBox.TabIndex = 5;
      _importOptionsGroupBox.TabStop = false;
      _importOptionsGroupBox.Text = "Import options";
      // 
      // _label1
      // 
      _label1.AutoSize = true;
      _label1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
      _label1.ForeColor = SystemColors.ControlText;
      _label1.Location = new Point(12, 55);
      _label1.Name = "_label1";
      _label1.Size = new Size(57, 15);
      _label1.TabIndex = 9;
      _label1.Text = "Warning:";
      // 
      // _warningLabel
      // 
      _warningLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                                               | AnchorStyles.Right)));
      _warningLabel.Font = new Font("Segoe UI", 9F);
      _warningLabel.ForeColor = SystemColors.ControlText;
      _warningLabel.Location = new Point(12, 55);
      _warningLabel.Name = "_warningLabel";
      _warningLabel.Size = new Size(335, 52);
      _warningLabel.TabIndex = 2;
      _warningLabel.Text =
  "Warning:   Overwrite will remove all existing funds, fund types and fund subtypes. All accounts will need to be assigned to the newly imported funds.";
      // 
      // _overWriteRadioButton
      // 
      _overWriteRadioButton.AutoSize = true;
      _overWriteRadioButton.Font = new Font("Segoe UI", 9F);
      _overWriteRadioButton.ForeColor = SystemColors.ControlText;
      _overWriteRadioButton.Location = new Point(12, 34);
      _overWriteRadioButton.Name = "_overWriteRadioButton";
      _overWriteRadioButton.Size = new Size(76, 19);
      _overWriteRadioButton.TabIndex = 1;
      _overWriteRadioButton.Text = "&Overwrite";
      _overWriteRadioButton.UseVisualStyleBackColor = true;
      // 
      // _appendRadioButton
      // 
      _appendRadioButton.AutoSize = true;
      _appendRadioButton.Checked = true;
      _appendRadioButton.Font = new Font("Segoe UI", 9F);
      _appendRadioButton.ForeColor = SystemColors.ControlText;
      _appendRadioButton.Location = new Point(12, 15);
      _appendRadioButton.Name = "_appendRadioButton";
      _appendRadioButton.Size = new Size(67, 19);
      _appendRadioButton.TabIndex = 0;
      _appendRadioButton.TabStop = true;
      _appendRadioButton.Text = "&Append";
      _appendRadioButton.UseVisualStyleBackColor = true;
      // 
      // _blankFundsCountLabel
      // 
      _blankFundsCountLabel.AutoSize = true;
      _blankFundsCountLabel.Font = new Font("Segoe UI", 9F);
      _blankFundsCountLabel.ForeColor = SystemColors.ControlText;
      _blankFundsCountLabel.Location = new Point(132, 17);
      _blankFundsCountLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundsCountLabel.Name = "_blankFundsCountLabel";
      _blankFundsCountLabel.Size = new Size(13, 15);
      _blankFundsCountLabel.TabIndex = 1;
      _blankFundsCountLabel.Text = "0";
      _blankFundsCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _blankFundSubtypesCountLabel
      // 
      _blankFundSubtypesCountLabel.AutoSize = true;
      _blankFundSubtypesCountLabel.Font = new Font("Segoe UI", 9F);
      _blankFundSubtypesCountLabel.ForeColor = SystemColors.ControlText;
      _blankFundSubtypesCountLabel.Location = new Point(132, 55);
      _blankFundSubtypesCountLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundSubtypesCountLabel.Name = "_blankFundSubtypesCountLabel";
      _blankFundSubtypesCountLabel.Size = new Size(13, 15);
      _blankFundSubtypesCountLabel.TabIndex = 4;
      _blankFundSubtypesCountLabel.Text = "0";
      _blankFundSubtypesCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _blankFundTypesCountLabel
      // 
      _blankFundTypesCountLabel.AutoSize = true;
      _blankFundTypesCountLabel.Font = new Font("Segoe UI", 9F);
      _blankFundTypesCountLabel.ForeColor = SystemColors.ControlText;
      _blankFundTypesCountLabel.Location = new Point(132, 36);
      _blankFundTypesCountLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundTypesCountLabel.Name = "_blankFundTypesCountLabel";
      _blankFundTypesCountLabel.Size = new Size(13, 15);
      _blankFundTypesCountLabel.TabIndex = 2;
      _blankFundTypesCountLabel.Text = "0";
      _blankFundTypesCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _invalidFundsCountLabel
      // 
      _invalidFundsCountLabel.AutoSize = true;
      _invalidFundsCountLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundsCountLabel.ForeColor = Color.Red;
      _invalidFundsCountLabel.Location = new Point(132, 36);
      _invalidFundsCountLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundsCountLabel.Name = "_invalidFundsCountLabel";
      _invalidFundsCountLabel.Size = new Size(13, 15);
      _invalidFundsCountLabel.TabIndex = 3;
      _invalidFundsCountLabel.Text = "0";
      _invalidFundsCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _invalidFundSubtypesCountLabel
      // 
      _invalidFundSubtypesCountLabel.AutoSize = true;
      _invalidFundSubtypesCountLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundSubtypesCountLabel.ForeColor = Color.Red;
      _invalidFundSubtypesCountLabel.Location = new Point(132, 74);
      _invalidFundSubtypesCountLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundSubtypesCountLabel.Name = "_invalidFundSubtypesCountLabel";
      _invalidFundSubtypesCountLabel.Size = new Size(13, 15);
      _invalidFundSubtypesCountLabel.TabIndex = 7;
      _invalidFundSubtypesCountLabel.Text = "0";
      _invalidFundSubtypesCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _invalidFundTypesCountLabel
      // 
      _invalidFundTypesCountLabel.AutoSize = true;
      _invalidFundTypesCountLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundTypesCountLabel.ForeColor = Color.Red;
      _invalidFundTypesCountLabel.Location = new Point(132, 55);
      _invalidFundTypesCountLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundTypesCountLabel.Name = "_invalidFundTypesCountLabel";
      _invalidFundTypesCountLabel.Size = new Size(13, 15);
      _invalidFundTypesCountLabel.TabIndex = 5;
      _invalidFundTypesCountLabel.Text = "0";
      _invalidFundTypesCountLabel.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // _blankFundsLabel
      // 
      _blankFundsLabel.AutoSize = true;
      _blankFundsLabel.Font = new Font("Segoe UI", 9F);
      _blankFundsLabel.ForeColor = SystemColors.ControlText;
      _blankFundsLabel.Location = new Point(6, 17);
      _blankFundsLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundsLabel.Name = "_blankFundsLabel";
      _blankFundsLabel.Size = new Size(72, 15);
      _blankFundsLabel.TabIndex = 0;
      _blankFundsLabel.Text = "Blank funds:";
      // 
      // _blankFundSubTypesLabel
      // 
      _blankFundSubTypesLabel.AutoSize = true;
      _blankFundSubTypesLabel.Font = new Font("Segoe UI", 9F);
      _blankFundSubTypesLabel.ForeColor = SystemColors.ControlText;
      _blankFundSubTypesLabel.Location = new Point(6, 55);
      _blankFundSubTypesLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundSubTypesLabel.Name = "_blankFundSubTypesLabel";
      _blankFundSubTypesLabel.Size = new Size(117, 15);
      _blankFundSubTypesLabel.TabIndex = 3;
      _blankFundSubTypesLabel.Text = "Blank fund subtypes:";
      // 
      // _blankFundTypesLabel
      // 
      _blankFundTypesLabel.AutoSize = true;
      _blankFundTypesLabel.Font = new Font("Segoe UI", 9F);
      _blankFundTypesLabel.ForeColor = SystemColors.ControlText;
      _blankFundTypesLabel.Location = new Point(6, 36);
      _blankFundTypesLabel.Margin = new Padding(3, 3, 3, 3);
      _blankFundTypesLabel.Name = "_blankFundTypesLabel";
      _blankFundTypesLabel.Size = new Size(98, 15);
      _blankFundTypesLabel.TabIndex = 0;
      _blankFundTypesLabel.Text = "Blank fund types:";
      // 
      // _invalidFundsLabel
      // 
      _invalidFundsLabel.AutoSize = true;
      _invalidFundsLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundsLabel.ForeColor = Color.Red;
      _invalidFundsLabel.Location = new Point(6, 36);
      _invalidFundsLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundsLabel.Name = "_invalidFundsLabel";
      _invalidFundsLabel.Size = new Size(78, 15);
      _invalidFundsLabel.TabIndex = 2;
      _invalidFundsLabel.Text = "Invalid funds:";
      // 
      // _invalidFundSubTypesLabel
      // 
      _invalidFundSubTypesLabel.AutoSize = true;
      _invalidFundSubTypesLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundSubTypesLabel.ForeColor = Color.Red;
      _invalidFundSubTypesLabel.Location = new Point(6, 74);
      _invalidFundSubTypesLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundSubTypesLabel.Name = "_invalidFundSubTypesLabel";
      _invalidFundSubTypesLabel.Size = new Size(123, 15);
      _invalidFundSubTypesLabel.TabIndex = 6;
      _invalidFundSubTypesLabel.Text = "Invalid fund subtypes:";
      // 
      // _invalidFundTypesLabel
      // 
      _invalidFundTypesLabel.AutoSize = true;
      _invalidFundTypesLabel.Font = new Font("Segoe UI", 9F);
      _invalidFundTypesLabel.ForeColor = Color.Red;
      _invalidFundTypesLabel.Location = new Point(6, 55);
      _invalidFundTypesLabel.Margin = new Padding(3, 3, 3, 3);
      _invalidFundTypesLabel.Name = "_invalidFundTypesLabel";
      _invalidFundTypesLabel.Size = new Size(104, 15);
      _invalidFundTypesLabel.TabIndex = 4;
      _invalidFundTypesLabel.Text = "Invalid fund types:";
      // 
      // _dataGridView
      // 
      _dataGridView.AllowUserToAddRows = false;
      _dataGridView.AllowUserToDeleteRows = false;
      _dataGridView.AllowUserToResizeRows = false;
      _dataGridView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                               | AnchorStyles.Left)
                                              | AnchorStyles.Right)));
      _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      _dataGridView.BackgroundColor = SystemColors.ControlLightLight;
      _dataGridView.BorderStyle = BorderStyle.Fixed3D;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.BottomLeft;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Segoe UI", 9F);
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      _dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.BottomLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
        ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      _dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
      _dataGridView.Location = new Point(22, 78);
      _dataGridView.Name = "_dataGridView";
      _dataGridView.RowHeadersVisible = false;
      _dataGridView.ShowCellErrors = false;
      _dataGridView.ShowRowErrors = false;
      _dataGridView.Size = new Size(736, 302);
      _dataGridView.TabIndex = 2;
      _dataGridView.CellEnter += DataGridView_CellEnter;
      _dataGridView.CellPainting += DataGridView_CellPainting;
      _dataGridView.CellValueChanged += DataGridView_CellValueChanged;
      // 
      // _importButton
      // 
      _importButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      _importButton.Location = new Point(600, 526);
      _importButton.Name = "_importButton";
      _importButton.Size = new Size(83, 24);
      _importButton.TabIndex = 6;
      _importButton.Text = "Import";
      _importButton.UseVisualStyleBackColor = true;
      _importButton.Click += ImportButton_Click;
      // 
      // _cancelButton
      // 
      _cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      _cancelButton.DialogResult = DialogResult.Cancel;
      _cancelButton.Location = new Point(689, 526);
      _cancelButton.Name = "_cancelButton";
      _cancelButton.Size = new Size(83, 24);
      _cancelButton.TabIndex = 7;
      _cancelButton.Text = "Cancel";
      _cancelButton.UseVisualStyleBackColor = true;
      _cancelButton.Click += CancelButton_Click;
      // 
      // _invalidFieldGroupBox
      // 
      _invalidFieldGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      _invalidFieldGroupBox.Controls.Add(_invalidFundTypesLabel);
      _invalidFieldGroupBox.Controls.Add(_duplicateFundsLabel);
      _invalidFieldGroupBox.Controls.Add(_invalidFundSubTypesLabel);
      _invalidFieldGroupBox.Controls.Add(_invalidFundsLabel);
      _invalidFieldGroupBox.Controls.Add(_invalidFundTypesCountLabel);
      _invalidFieldGroupBox.Controls.Add(_invalidFundsCountLabel);
      _invalidFieldGroupBox.Controls.Add(_invalidFundSubtypesCountLabel);
      _invalidFieldGroupBox.Controls.Add(_duplicateFundsCountLabel);
      _invalidFieldGroupBox.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      _invalidFieldGroupBox.ForeColor = SystemColors.MenuHighlight;
      _invalidFieldGroupBox.ImeMode = ImeMode.Off;
      _invalidFieldGroupBox.Location = new Point(22, 391);
      _invalidFieldGroupBox.Name = "_invalidFieldGroupBox";
      _invalidFieldGroupBox.Size = new Size(185, 110);
      _invalidFieldGroupBox.TabIndex = 3;
      _invalidFieldGroupBox.TabStop = false;
      _invalidFieldGroupBox.Text = "Invalid field errors";
      // 
      // _duplicateFundsLabel
      // 
      _duplicateFundsLabel.AutoSize = true;
      _duplicateFundsLabel.Font = new Font("Segoe UI", 9F);
      _duplicateFundsLabel.ForeColor = Color.Blue;
      _duplicateFundsLabel.Location = new Point(6, 17);
      _duplicateFundsLabel.Margin = new Padding(3, 3, 3, 3);
      _duplicateFundsLabel.Name = "_duplicateFundsLabel";
      _duplicateFundsLabel.Size = new Size(93, 15);
      _duplicateFundsLabel.TabIndex = 0;
      _duplicateFundsLabel.Text = "Duplicate funds:";
      // 
      // _duplicateFundsCountLabel
      // 
      _duplicateFundsCountLabel.AutoSize = true;
      _duplicateFundsCountLabel.Font = new Font("Segoe UI", 9F);
      _duplicateFundsCountLabel.ForeColor = Color.Blue;
      _duplicateFundsCountLabel.Location = new Point(132, 17);
      _duplicateFundsCountLabel.Margin = new Padding(3, 3, 3, 3);
      _duplicateFundsCountLabel.Name = "_duplicateFundsCountLabel";
      _duplicateFundsCountLabel.Size = new Size(13, 15);
      _duplicateFundsCountLabel.TabIndex = 1;
      _duplicateFundsCountLabel.Text = "0";
      _duplicateFundsCountLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // _blankFieldGroupBox
      // 
      _blankFieldGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      _blankFieldGroupBox.Controls.Add(_blankFundTypesLabel);
      _blankFieldGroupBox.Controls.Add(_blankFundsLabel);
      _blankFieldGroupBox.Controls.Add(_blankFundSubtypesCountLabel);
      _blankFieldGroupBox.Controls.Add(_blankFundSubTypesLabel);
      _blankFieldGroupBox.Controls.Add(_blankFundTypesCountLabel);
      _blankFieldGroupBox.Controls.Add(_blankFundsCountLabel);
      _blankFieldGroupBox.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      _blankFieldGroupBox.ForeColor = SystemColors.MenuHighlight;
      _blankFieldGroupBox.Location = new Point(215, 391);
      _blankFieldGroupBox.Name = "_blankFieldGroupBox";
      _blankFieldGroupBox.Size = new Size(185, 110);
      _blankFieldGroupBox.TabIndex = 4;
      _blankFieldGroupBox.TabStop = false;
      _blankFieldGroupBox.Text = "Blank field diagnostics";
      // 
      // _imageList
      // 
      _imageList.ColorDepth = ColorDepth.Depth8Bit;
      _imageList.ImageSize = new Size(16, 16);
      _imageList.TransparentColor = Color.Transparent;
      // 
      // _helpButton
      // 
      _helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      _helpButton.BackgroundImage = App.Resources.Resources.help_button_16;
      _helpButton.BackgroundImageLayout = ImageLayout.Zoom;
      _helpButton.FlatAppearance.BorderColor = Color.White;
      _helpButton.FlatStyle = FlatStyle.Flat;
      _helpButton.Location = new Point(753, 12);
      _helpButton.Name = "_helpButton";
      _helpButton.Size = new Size(16, 16);
      _helpButton.TabIndex = 8;
      _helpButton.UseVisualStyleBackColor = true;
      _helpButton.Click += HelpButton_Click;
      _helpButton.PreviewKeyDown += HelpButton_PreviewKeyDown;
      // 
      // _panel2
      // 
      _panel2.BackColor = SystemColors.ButtonFace;
      _panel2.Controls.Add(_panel1);
      _panel2.Dock = DockStyle.Bottom;
      _panel2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      _panel2.Location = new Point(0, 513);
      _panel2.Margin = new Padding(0);
      _panel2.Name = "_panel2";
      _panel2.Size = new Size(784, 49);
      _panel2.TabIndex = 9;
      // 
      // _panel1
      // 
      _panel1.BackColor = Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
      _panel1.Dock = DockStyle.Top;
      _panel1.Location = new Point(0, 0);
      _panel1.Margin = new Padding(0);
      _panel1.Name = "_panel1";
      _panel1.Size = new Size(784, 1);
      _panel1.TabIndex = 7;
      // 
      // ImportPasteFundsView
      // 
      AcceptButton = _importButton;
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      BackColor = SystemColors.Window;
      CancelButton = _cancelButton;
      ClientSize = new Size(784, 562);
      Controls.Add(_helpButton);
      Controls.Add(_blankFieldGroupBox);
      Controls.Add(_invalidFieldGroupBox);
      Controls.Add(_cancelButton);
      Controls.Add(_importButton);
      Controls.Add(_dataGridView);
      Controls.Add(_importOptionsGroupBox);
      Controls.Add(_trialBalanceLabel);
      Controls.Add(_trialBalanceComboBox);
      Controls.Add(_panel2);
      DoubleBuffered = true;
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      MinimizeBox = false;
      MinimumSize = new Size(800, 600);
      Name = "ImportPasteFundsView";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Paste Funds Import";
      Load += Form_Load;
      _importOptionsGroupBox.ResumeLayout(false);
      _importOptionsGroupBox.PerformLayout();
      ((ISupportInitialize)(_dataGridView)).EndInit();
      _invalidFieldGroupBox.ResumeLayout(false);
      _invalidFieldGroupBox.PerformLayout();
      _blankFieldGroupBox.ResumeLayout(false);
      _blankFieldGroupBox.PerformLayout();
      _panel2.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    private ComboBox _trialBalanceComboBox;
    private Label _trialBalanceLabel;
    private GroupBox _importOptionsGroupBox;
    private Label _warningLabel;
    /// <summary>
    /// Checked means the import replaces existing funds; otherwise they are appended. The choice is
    /// read both for the confirmation text and for ImportFundGrid.
    /// </summary>
    private RadioButton _overWriteRadioButton;
    private RadioButton _appendRadioButton;
    private Label _blankFundsLabel;
    private Label _blankFundSubTypesLabel;
    private Label _blankFundTypesLabel;
    private Label _invalidFundsLabel;
    private Label _invalidFundSubTypesLabel;
    private Label _invalidFundTypesLabel;
    /// <summary>
    /// Bound in Form_Load to the parsed table; its hidden columns 6 and 7 carry the error
    /// bookkeeping.
    /// </summary>
    private DataGridView _dataGridView;
    private Label _blankFundsCountLabel;
    private Label _blankFundSubtypesCountLabel;
    private Label _blankFundTypesCountLabel;
    private Label _invalidFundsCountLabel;
    private Label _invalidFundSubtypesCountLabel;
    private Label _invalidFundTypesCountLabel;
    /// <summary>
    /// Also the form's AcceptButton, so pressing Enter runs ImportButton_Click. Its Enabled state
    /// is driven by ErrorExists.
    /// </summary>
    private Button _importButton;
    private Button _cancelButton;
    private GroupBox _invalidFieldGroupBox;
    private GroupBox _blankFieldGroupBox;
    private ImageList _imageList;
    private Label _duplicateFundsCountLabel;
    private Label _duplicateFundsLabel;
    private Button _helpButton;
    private Label _label1;
    private Panel _panel2;
    private Panel _panel1;

    #endregion

  }
}

/*
 * Runs a modal WinForms dialog for setting up a consolidated trial balance: the target trial
 * balance, a DevExpress grid of subsidiary rows, the consolidation basis, rounding and the number
 * of prior periods. The view holds no business rules. Each user action is forwarded to the
 * presenter set through SetPresenter. The presenter drives the screen back through RefreshView,
 * RefreshSubsidiaries, EnableControls and UpdateProgress, which read the shared
 * ConsolidateViewModel. Cell and row validation are delegated to the presenter as well. The
 * unsaved-work check calls ValidateChildren while _checkingForUnsavedWork is set, which makes the
 * grid's invalid-value and invalid-row handlers throw, so an invalid edit counts as unsaved work
 * instead of showing a message. Three flags, _isInitializing, _closingOnConsolidateSuccess and
 * _consolidateFailed, decide whether a combo change or a close is allowed to go ahead.
 */
#region Includes

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Drawing;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.UserControls;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
  /// <summary>
  /// User interface for the TB Consolidate option.
  /// </summary>
  public class ConsolidateView : Form, IConsolidateView
  {
    #region Fields

    // FormId is used to get the localized Text of controls on the form.
    private const int FormId = 3700;

    /// <summary>
    /// Set only by SetPresenter. Almost every handler dereferences it, so it must be assigned
    /// before the form is shown or any event fires.
    /// </summary>
    private IConsolidatePresenter _presenter;

    // dpi scaling.
    private SizeF _scaleFactor = new SizeF();
    /// <summary>
    /// Replaced through the ViewModel property. RefreshView, RefreshSubsidiaries, EnableControls
    /// and the grid editor handlers all read whatever instance is current at the time they run.
    /// </summary>
    private ConsolidateViewModel _viewModel;
    /// <summary>
    /// Filtered lists built in Grid_ShownEditor while a lookup editor is open in the grid. Each one
    /// becomes the active editor's data source, so the repository item's own DataSource is never
    /// given the filter.
    /// </summary>
    private FilterableBindingList<ColumnViewModel> _subsidiaryColumnsListClone;
    private FilterableBindingList<GroupingListViewModel> _subsidiaryGroupingListListClone;
    private FilterableBindingList<TrialBalanceViewModel> _subsidiaryTrialBalanceListClone;
    
    /// <summary>
    /// True only for the duration of HasUnsavedWork. While it is set, editor validation fails on
    /// purpose and the grid's exception handlers throw instead of prompting the user.
    /// </summary>
    private bool _checkingForUnsavedWork;
    
    #endregion

    // ensures no event handlers trigger during set up/loading.
    private bool _isInitializing;

    // don't ask you to save changes that aren't there.
    private bool _closingOnConsolidateSuccess;

    /// <summary>
    /// Set when Consolidate throws during OKButton_Click. Form_Closing reads it once to cancel the
    /// close that the OK button's DialogResult triggers, then clears it so the next close attempt
    /// is handled normally.
    /// </summary>
    private bool _consolidateFailed;

    #region Controls

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _okButton;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.Label _balanceRoundingLabel;
    private System.Windows.Forms.GroupBox _balanceRoundingGroupBox;
    private System.Windows.Forms.Button _downButton;
    private System.Windows.Forms.Button _removeButton;
    private System.Windows.Forms.Button _addButton;
    private System.Windows.Forms.Button _helpButton;
    private System.Windows.Forms.Button _upButton;
    private System.Windows.Forms.RadioButton _consolidationBasedOnAccountsRadioButton;
    private System.Windows.Forms.RadioButton _consolidationBasedOnSubgroupsRadioButton;
    private System.Windows.Forms.RadioButton _consolidationBasedOnGroupsRadioButton;
    private System.Windows.Forms.Label _consolidationBasedOnLabel;
    private System.Windows.Forms.GroupBox _consolidationBasisGroupBox;
    private System.Windows.Forms.Label _numberOfPriorPeriodsLabel;
    private System.Windows.Forms.NumericUpDown _numberOfPriorPeriodUpDown;
    private DevExpress.XtraGrid.GridControl _subsidiariesGridControl;
    /// <summary>
    /// Bound to ViewModel.Subsidiaries by RefreshSubsidiaries. It is sorted ascending on the hidden
    /// _sequenceColumn, so the row order follows each row's Sequence value.
    /// </summary>
    private DevExpress.XtraGrid.Views.Grid.GridView _subsidiariesGridView;
    private ComboBoxEx _consolidatedTrialBalanceCombo;
    private ComboBoxEx _balanceRoundingCombo;
    private System.Windows.Forms.ProgressBar _progressBar;
    private DevExpress.XtraGrid.Columns.GridColumn _trialBalanceGridColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _trialBalanceLookUpEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _abbreviationGridColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _abbreviationTextEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _groupingListGridColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _groupingListLookUpEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _overridingSubsidiaryGridColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _overridingSubsidiaryCheckEdit;
    private DevExpress.XtraGrid.Columns.GridColumn _columnColumn;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _columnLookUpEdit;
    /// <summary>
    /// Neither visible nor focusable, and cannot be edited. It is the sort key; values come from
    /// Grid_InitNewRow and the presenter's MoveUp and MoveDown.
    /// </summary>
    private DevExpress.XtraGrid.Columns.GridColumn _sequenceColumn;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label _consolidatedTrialBalanceLabel;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _sequenceTextEdit;

    #endregion

    #region Constructors

    public ConsolidateView()
    {
      InitializeComponent();
      // A blank view model exists from construction onward, so property reads made before the
      // presenter supplies its own instance find an object rather than null.
      ViewModel = new ConsolidateViewModel();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies each enable flag from the view model onto its control. The prior-periods label and
    /// up-down share one flag, and the rounding group, label and combo share another. Call it again
    /// after any change that alters these flags, because nothing here refreshes automatically.
    /// </summary>
    public void EnableControls()
    {
      _consolidationBasedOnGroupsRadioButton.Enabled = ViewModel.BasedOnGroupsEnabled;

      _consolidationBasedOnSubgroupsRadioButton.Enabled = ViewModel.BasedOnSubgroupsEnabled;

      _consolidationBasedOnAccountsRadioButton.Enabled = ViewModel.BasedOnAccountsEnabled;
      _consolidationBasedOnLabel.Enabled = ViewModel.BasedOnLabelEnabled;

      _consolidationBasedOnLabel.ForeColor = ViewModel.BasedOnLabelForeColor;

      _okButton.Enabled = ViewModel.OkButtonEnabled;

      _upButton.Enabled = ViewModel.UpButtonEnabled;
      _downButton.Enabled = ViewModel.DownButtonEnabled;
      _addButton.Enabled = ViewModel.AddButtonEnabled;
      _removeButton.Enabled = ViewModel.RemoveButtonEnabled;

      _numberOfPriorPeriodsLabel.Enabled = ViewModel.NumberOfPriorPeriodsEnabled;
      _numberOfPriorPeriodUpDown.Enabled = ViewModel.NumberOfPriorPeriodsEnabled;

      _balanceRoundingGroupBox.Enabled = ViewModel.RoundingOptionsEnabled;
      _balanceRoundingLabel.Enabled = ViewModel.RoundingOptionsEnabled;
      _balanceRoundingCombo.Enabled = ViewModel.RoundingOptionsEnabled;
    }

    public void FocusGridFirstRow()
    {
      _subsidiariesGridControl.Focus();
      // With no rows there is nothing to focus, so only the grid control itself receives focus.
      if(_subsidiariesGridView.RowCount > 0)
      {
        // The focus might return to the first cell.
        _subsidiariesGridView.FocusedRowHandle = _subsidiariesGridView.GetRowHandle(1);
        _subsidiariesGridView.FocusedRowHandle = _subsidiariesGridView.GetRowHandle(0);
        _subsidiariesGridView.FocusedColumn = _subsidiariesGridView.Columns[0];
      }
    }

    /// <summary>
    /// Focuses the new-item row, which the grid shows at the bottom, and opens the trial balance
    /// editor on it. Opening that editor runs Grid_ShowingEditor and Grid_ShownEditor, so the
    /// lookup list is filtered before the user picks anything.
    /// </summary>
    private void HandleAdd()
    {
      _subsidiariesGridView.Focus();
      _subsidiariesGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
      _subsidiariesGridView.FocusedColumn = _trialBalanceGridColumn;
      _subsidiariesGridView.ShowEditor();
    }

    private void HandleHelp()
    {
      // Help ID = 191,#TB-Consolidate Trial Balance
      Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 191);
    }

    private void SetRounding()
    {
      // Looks for the combo item whose RoundingOptions equals ViewModel.Rounding. The combo must
      // already be bound to ViewModel.AllRoundings by RefreshView, otherwise no match can be found
      // and the method throws.
      RoundingViewModel rounding = _balanceRoundingCombo.Items.Cast<RoundingViewModel>()
        .FirstOrDefault(r => r.RoundingOptions == ViewModel.Rounding);
      if (rounding == null)
      {
        throw new Exception("Could not set rounding");
      }
      // Changing SelectedItem raises SelectedIndexChanged, so this step reports the rounding back
      // to the presenter through RoundingChanged.
      _balanceRoundingCombo.SelectedItem = rounding;
    }

    // Set the consolidation level radio buttons.
    private void SetConsolidationLevelCheckboxes()
    {
      // Exactly one button ends up checked for a matching level; for any other value all three are
      // cleared. Setting Checked does not raise the Enter handlers, so the presenter is not
      // notified from here.
      _consolidationBasedOnGroupsRadioButton.Checked = ViewModel.ConsolidationLevels == ConsolidationLevels.BasedOnGroups;
      _consolidationBasedOnSubgroupsRadioButton.Checked = ViewModel.ConsolidationLevels == ConsolidationLevels.BasedOnSubgroups;
      _consolidationBasedOnAccountsRadioButton.Checked = ViewModel.ConsolidationLevels == ConsolidationLevels.BasedOnAccountsDetail;
    }

    // Set the number of prior periods.
    private void SetNumberOfPriorPeriods()
    {
      // Assigning Value raises ValueChanged, which passes the number back to the presenter. A
      // value outside the up-down's range (0 to 36 in the designer) makes NumericUpDown throw.
      _numberOfPriorPeriodUpDown.Value = ViewModel.NumberOfPriorPeriods;
    }

    // Load the locale form text.
    private void LoadLocale()
    {
      // Each text is looked up by this form's FormId together with a per-control text number. The
      // designer texts remain only when these lookups are not run.
      Text = Localizer.GetFormText(FormId, 2270);
      _consolidatedTrialBalanceLabel.Text = Localizer.GetFormText(FormId, 2275);
      _consolidationBasisGroupBox.Text = Localizer.GetFormText(FormId, 2280);
      _consolidationBasedOnGroupsRadioButton.Text = Localizer.GetFormText(FormId, 2285);
      _consolidationBasedOnSubgroupsRadioButton.Text = Localizer.GetFormText(FormId, 2290);
      _consolidationBasedOnAccountsRadioButton.Text = Localizer.GetFormText(FormId, 2295);
      _consolidationBasedOnLabel.Text = Localizer.GetFormText(FormId, 2300);
      _addButton.Text = Localizer.GetFormText(FormId, 2305);
      _removeButton.Text = Localizer.GetFormText(FormId, 2310);
      _balanceRoundingGroupBox.Text = Localizer.GetFormText(FormId, 2325);
      _balanceRoundingLabel.Text = Localizer.GetFormText(FormId, 2330);
      _numberOfPriorPeriodsLabel.Text = Localizer.GetFormText(FormId, 2335);
      _okButton.Text = Localizer.GetFormText(FormId, 2340);
      _cancelButton.Text = Localizer.GetFormText(FormId, 2345);
    }

    private void HandleDelete()
    {
      GridView view = _subsidiariesGridView;
      // The new-item row has no bound object yet, so there is nothing for the presenter to remove.
      if (view.FocusedRowHandle == GridControl.NewItemRowHandle)
      {
        // You can't currently delete a row on the hidden/empty row.
        return;
      }
      SubsidiaryViewModel focusedRow = view.GetFocusedRow() as SubsidiaryViewModel;
      // The presenter decides whether the row may go. The grid row is removed only when it returns
      // true, which keeps the grid and the presenter's list in step.
      bool deleted = _presenter.Delete(focusedRow);
      if (deleted)
      {
        view.DeleteSelectedRows();
      }
    }

    /// <summary>
    /// Scales the up and down button icons based on DPI.
    /// </summary>
    private void LoadButtonScaledImages()
    {
      // Relies on ScaleControl having already stored the DPI factor in _scaleFactor; Form_Load
      // calls this method.
      _upButton.Image = App.Resources.Resources.move_up_button_24.Scale(_scaleFactor);
      _downButton.Image = App.Resources.Resources.move_down_button_24.Scale(_scaleFactor);
    }
    #endregion

    #region Event Handling Methodss
    private void Form_HelpRequested(System.Object sender, HelpEventArgs hlpevent)
    {
      HandleHelp();
    }

    #endregion

    #region IView Members
    public ConsolidateViewModel ViewModel
    {
      get { return _viewModel; }
      set { _viewModel = value; }
    }

    /// <summary>
    /// Update the percent complete anywhere from 0% to 100%
    /// </summary>
    /// <param name="percent"></param>
    public void UpdateProgress(int percent)
    {
      // ProgressBar keeps its default 0 to 100 range because the designer sets no bounds. A
      // percent outside that range makes the Value setter throw.
      _progressBar.Visible = true;
      _progressBar.Value = percent;
      // Repaints at once, because consolidation runs on the UI thread inside OKButton_Click, which
      // blocks the normal paint messages.
      _progressBar.Refresh();
    }

    void IConsolidateView.ShowDialog()
    {
      // Opens the form modally, so this call returns only after the dialog closes.
      ShowDialog();
    }

    /// <summary>
    /// Reloads the subsidiaries panel based on the view model.
    /// </summary>
    public void RefreshSubsidiaries()
    {
      SetConsolidationLevelCheckboxes();
      SetRounding();
      SetNumberOfPriorPeriods();

      // Rebinding the grid after the three setters means the rows shown match the refreshed basis,
      // rounding and period settings.
      _subsidiariesGridControl.DataSource = ViewModel.Subsidiaries;

      _subsidiariesGridView.Focus();
    }

    /// <summary>
    /// Updates the UI based on the view model.
    /// </summary>
    public void RefreshView()
    {
      // Keeps HasUnsavedWork returning false while the lookup and combo sources are replaced.
      // Otherwise setting SelectedItem would raise SelectedIndexChanging and prompt about unsaved
      // work.
      _isInitializing = true;
      _trialBalanceLookUpEdit.DataSource = ViewModel.AvailableTrialBalances;
      _groupingListLookUpEdit.DataSource = ViewModel.AllGroupingLists;
      _columnLookUpEdit.DataSource = ViewModel.AllColumns;

      _balanceRoundingCombo.DataSource = ViewModel.AllRoundings;
      // Selects the rounding held in OriginalRounding. SetRounding later selects the item that
      // matches ViewModel.Rounding instead.
      _balanceRoundingCombo.SelectedItem = ViewModel.OriginalRounding;

      _consolidatedTrialBalanceCombo.DataSource = ViewModel.AllConsolidatedTrialBalances;
      // Matches on TrialBalanceGuid. ViewModel.InitialConsolidated must be non-null here; if no
      // entry matches, the selection is set to null.
      _consolidatedTrialBalanceCombo.SelectedItem = ViewModel.AllConsolidatedTrialBalances
        .FirstOrDefault(c => c.TrialBalanceGuid == ViewModel.InitialConsolidated.TrialBalanceGuid);
      _isInitializing = false;
    }

    public void SetPresenter(IConsolidatePresenter presenter)
    {
      _presenter = presenter;
    }
    #endregion

    #region Event Handlers
    private void ConsolidatedTrialBalanceCombo_SelectedIndexChanging(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // A true result means the user chose to stay, so the selection change is cancelled and the
      // current consolidated trial balance stays selected.
      if(CheckForUnsavedWork())
      {
        e.Cancel = true;
        return;
      }
    }


    private void ConsolidatedTrialBalanceCombo_SelectedItemChanged(object sender, EventArgs e)
    {
      TrialBalanceViewModel trialBalanceViewModel = _consolidatedTrialBalanceCombo.SelectedItem as TrialBalanceViewModel;
      // The item may be null when the combo is cleared; it is passed on to the presenter
      // unchecked.
      _presenter.ConsolidatedTrialBalanceChanged(trialBalanceViewModel);
    }

    /// <summary>
    /// When the form is loaded, set the text and locale dependent
    /// items.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Form_Load(object sender, EventArgs e)
    {
      LoadLocale();
      LoadButtonScaledImages();
      Icon = GlobalResources.MainIcon;
      _progressBar.Visible = false;
    }

    // DPI scaling  
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      // factor.Width and factor.Height is what the
      // form auto scaled to.
      base.ScaleControl(factor, specified);
      // Stored so LoadButtonScaledImages can scale the up and down icons by the same factor the
      // form was scaled with.
      _scaleFactor = factor;
    }

    private void Form_Closing(System.Object eventSender, FormClosingEventArgs eventArgs)
    {
      // OK has DialogResult.OK, so after a failed consolidation the dialog would close. This
      // cancels that single close and clears the flag, so a later close by any other route is not
      // blocked.
      if (_consolidateFailed)
      {
        _consolidateFailed = false;
        eventArgs.Cancel = true;
        return;
      }
      
      // Cancelling keeps the dialog open when the user chose to stay with unsaved work.
      if (CheckForUnsavedWork())
      {
        eventArgs.Cancel = true;
        return;
      }
      
      // Reached only once the close is going ahead.
      _presenter.UnloadLiveEdit();
    }


    private void HelpButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      HandleHelp();
    }


    private void OKButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      // The progress bar stays visible if Consolidate throws, because the catch block returns
      // before it is hidden again.
      _progressBar.Visible = true;
      _consolidateFailed = false;
      try
      {
        // Runs to completion before the form closes, because the close caused by the OK button's
        // DialogResult is handled after this click handler returns and then reaches Form_Closing.
        _presenter.Consolidate();
      }
      catch (ErrorMessageException exception)
      {
        // A validation error has occured, or some kind of unexpected error
        // during the consolidation process. Show the message - user can
        // then fix data on validation error or perhaps report an unexpected 
        // error in fatal case.
        exception.DisplayErrorMessage();

        // Don't close - give the user a chance to try and consolidate again.
        _consolidateFailed = true;
        // _closingOnConsolidateSuccess stays false here, so a later close still checks for unsaved
        // work.
        return;
      }
      _progressBar.Visible = false;

      // Changes were consolidated and any work in progress is already saved - don't ask to save.
      _closingOnConsolidateSuccess = true;
    }

    private void CancelButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      // Clears any earlier failure so Form_Closing goes on to the unsaved-work check. The button
      // has CausesValidation off, so clicking it does not validate the grid first.
      _consolidateFailed = false;
    }

    private void RemoveButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      HandleDelete();
    }

    private void DownButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      /*
       * BeginSort and EndSort required when swapping rows up and down and sequencing
       * changes for display. Without this, you would get strange behaviour with the
       * grid changing rows still highlighted around. 
       */
      _subsidiariesGridView.BeginSort();

      _presenter.MoveDown();

      _subsidiariesGridView.EndSort();
    }

    private void UpButton_Click(System.Object eventSender, EventArgs eventArgs)
    {
      // The presenter reorders the rows by changing their sequence values.
      _presenter.MoveUp();
    }
    
    private void ConsolidationBasedOnAccountsRadioButton_Enter(System.Object eventSender, EventArgs eventArgs)
    {
      // Enter fires when the button gains focus, which happens on click and on keyboard
      // navigation. Checking it here and notifying the presenter ties the basis change to focus
      // rather than to CheckedChanged.
      _consolidationBasedOnAccountsRadioButton.Checked = true;
      _presenter.ConsolidationLevelChanged(ConsolidationLevels.BasedOnAccountsDetail);
    }

    private void ConsolidationBasedOnGroupsRadioButton_Enter(System.Object eventSender, EventArgs eventArgs)
    {
      _consolidationBasedOnGroupsRadioButton.Checked = true;
      _presenter.ConsolidationLevelChanged(ConsolidationLevels.BasedOnGroups);
    }

    private void ConsolidationBasedOnSubgroupsRadioButton_Enter(System.Object eventSender, EventArgs eventArgs)
    {
      _consolidationBasedOnSubgroupsRadioButton.Checked = true;
      _presenter.ConsolidationLevelChanged(ConsolidationLevels.BasedOnSubgroups);
    }

    private void BalanceRoundingCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The direct cast throws if the selected item is not a RoundingViewModel. A null selection
      // is passed through to the presenter.
      _presenter.RoundingChanged((RoundingViewModel)_balanceRoundingCombo.SelectedItem);
    }

    private void NumberOfPriorPeriodsUpDown_ValueChanged(object sender, EventArgs e)
    {
      // The cast to short cannot overflow, because the up-down is limited to 36.
      _presenter.NumberOfPriorPeriodsChanged((short)_numberOfPriorPeriodUpDown.Value);
    }

    private void AddButton_Click(object sender, EventArgs e)
    {
      HandleAdd();
    }

    private void Grid_InitNewRow(object sender, InitNewRowEventArgs e)
    {
      // The new row takes the next sequence number from the presenter and is written through the
      // grid, so the sort on _sequenceColumn places it straight away.
      int sequence = _presenter.NextSubsidiarySequence();
      _subsidiariesGridView.SetRowCellValue(e.RowHandle, _sequenceColumn, sequence);
      SubsidiaryViewModel subsidiary = _subsidiariesGridView.GetRow(e.RowHandle) as SubsidiaryViewModel;
      // Tells the presenter about the new row so its button states can follow the row being
      // edited.
      _presenter.CurrentSubsidiaryChanged(subsidiary);
    }

    private void Grid_FocusRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      // GetRow returns null for handles that are not data rows, such as the new-item row before it
      // is initialised, and that null is passed to the presenter.
      SubsidiaryViewModel subsidiary = _subsidiariesGridView.GetRow(e.FocusedRowHandle) as SubsidiaryViewModel;
      _presenter.CurrentSubsidiaryChanged(subsidiary);
    }

    /// <summary>
    /// Parse the edit as it is modified - removes white space or sets defaults.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GridTextEditor_ParseEditValue(object sender, ConvertEditValueEventArgs e)
    {
      TextEdit editor = sender as TextEdit;
      if (editor == null)
      {
        return;
      }
      string editText = e.Value as string;
      if (editText == null)
      {
        return;
      }
      // Trims leading and trailing white space from the typed text; for example "  ABC " is stored
      // as "ABC".
      e.Value = editText.Trim();
      e.Handled = true;
      // Uses the untrimmed text to decide, so input made only of blanks puts the editor's
      // NullValuePrompt back when one is set.
      if (string.IsNullOrWhiteSpace(editText) && !string.IsNullOrWhiteSpace(editor.Properties.NullValuePrompt))
      {
        editor.EditValue = editor.Properties.NullValuePrompt;
      }
    }

    /// <summary>
    /// Disallows editing when the consolidation is read only, and
    /// disallows the user from changing the subsidiary sequence manually.
    /// The other settings of a row can only be edited once a trial
    /// balance has been chosen for it.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The read-only check does not return early. The checks below can only add further
      // cancellations; none of them undo this one.
      if (ViewModel.IsReadonly)
      {
        e.Cancel = true;
      }

      GridView view = sender as GridView;
      if (view == null)
      {
        return;
      }

      SubsidiaryViewModel viewModel = view.GetFocusedRow() as SubsidiaryViewModel;
      if (view.FocusedColumn == _sequenceColumn)
      {
        e.Cancel = true;
      }
      // A row without SubsidiaryDocId has no trial balance chosen, so only the trial balance
      // column can be edited on it.
      if (viewModel == null || ! viewModel.SubsidiaryDocId.HasValue)
      {
        // Cannot change these settings until a trial balance is chosen.
        if (view.FocusedColumn == _abbreviationGridColumn)
        {
          e.Cancel = true;
        }
        if (view.FocusedColumn == _groupingListGridColumn)
        {
          e.Cancel = true;
        }
        if (view.FocusedColumn == _overridingSubsidiaryGridColumn)
        {
          e.Cancel = true;
        }
        if (view.FocusedColumn == _columnColumn)
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Reads the focused row prior to a look up edit and 
    /// sets the filter on the source so only relevant values
    /// are shown for the corresponding column.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_ShownEditor(object sender, EventArgs e)
    {
      GridView view = sender as GridView;
      if (view == null)
      {
        return;
      }
      // Each lookup column gets its own filtered list. The abbreviation and check columns need
      // none.
      if (view.FocusedColumn == _trialBalanceGridColumn)
      {
        GridTrialBalanceShown(view);
      }
      if (view.FocusedColumn == _groupingListGridColumn)
      {
        GridGroupingListShown(view);
      }
      if (view.FocusedColumn == _columnColumn)
      {
        GridColumnShown(view);
      }
    }

    private void GridTrialBalanceShown(GridView view)
    {
      LookUpEdit lookup = view.ActiveEditor as LookUpEdit;
      if (lookup == null)
      {
        throw new Exception("wasn't a look up edit");
      }

      SubsidiaryViewModel viewModel = view.GetFocusedRow() as SubsidiaryViewModel;
      // The new-item row has no view model yet, so its filter uses the empty GUID instead of a
      // document id.
      string subsidiaryDocIdFilter = Guid.Empty.ToString();

      if (viewModel != null)
      {
        subsidiaryDocIdFilter = viewModel.SubsidiaryDocId.ToString();
      }

      FilterableBindingList<TrialBalanceViewModel> source = _trialBalanceLookUpEdit.DataSource as FilterableBindingList<TrialBalanceViewModel>;
      if (source == null)
      {
        throw new Exception("Trial balance combo is missing a data source.");
      }

      // The filter is set on the clone, and the clone, not the repository list, becomes this
      // editor's data source for as long as the editor is open.
      _subsidiaryTrialBalanceListClone = source.Clone();
      // Builds a filter expression such as SubsidiaryDocId='<row id>' from the focused row's
      // SubsidiaryDocId.
      _subsidiaryTrialBalanceListClone.Filter = string.Format("SubsidiaryDocId='{0}'", subsidiaryDocIdFilter);
      lookup.Properties.DataSource = _subsidiaryTrialBalanceListClone;
    }

    private void GridGroupingListShown(GridView view)
    {
      LookUpEdit lookup = view.ActiveEditor as LookUpEdit;
      if (lookup == null)
      {
        throw new Exception("wasn't a look up edit");
      }

      // Grid_ShowingEditor allows this column only on a row with a chosen trial balance, so a
      // missing view model is treated as an error.
      SubsidiaryViewModel viewModel = view.GetFocusedRow() as SubsidiaryViewModel;
      if (viewModel == null)
      {
        throw new Exception("no view model");
      }

      FilterableBindingList<GroupingListViewModel> source = _groupingListLookUpEdit.DataSource as FilterableBindingList<GroupingListViewModel>;
      if (source == null)
      {
        throw new Exception("Grouping list combo is missing a data source.");
      }
      _subsidiaryGroupingListListClone = source.Clone();
      // Restricts the grouping lists offered to those belonging to the focused row's subsidiary
      // document.
      _subsidiaryGroupingListListClone.Filter = string.Format("SubsidiaryDocId='{0}'", viewModel.SubsidiaryDocId);
      lookup.Properties.DataSource = _subsidiaryGroupingListListClone;
    }

    private void GridColumnShown(GridView view)
    {
      LookUpEdit lookup = view.ActiveEditor as LookUpEdit;
      if (lookup == null)
      {
        throw new Exception("wasn't a look up edit");
      }
      SubsidiaryViewModel viewModel = view.GetFocusedRow() as SubsidiaryViewModel;
      if (viewModel == null)
      {
        throw new Exception("no view model");
      }
      FilterableBindingList<ColumnViewModel> source = _columnLookUpEdit.DataSource as FilterableBindingList<ColumnViewModel>;
      if (source == null)
      {
        throw new Exception("Grouping list combo is missing a data source.");
      }
      _subsidiaryColumnsListClone = source.Clone();
      // Restricts the balance columns offered to those belonging to the focused row's subsidiary
      // document.
      _subsidiaryColumnsListClone.Filter = string.Format("SubsidiaryDocId='{0}'", viewModel.SubsidiaryDocId);
      lookup.Properties.DataSource = _subsidiaryColumnsListClone;
    }

    /// <summary>
    /// Clean up after a lookup edit.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_HiddenEditor(object sender, EventArgs e)
    {
      // Releases the grouping-list and column clones once the editor closes, so the next editor
      // that opens builds a fresh filtered list.
      _subsidiaryColumnsListClone = null;
      _subsidiaryGroupingListListClone = null;
    }

    /// <summary>
    /// Validates the edited cell value on the fly.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      try
      {
        if (_checkingForUnsavedWork)
        {
          // Prevents the user saving work in progress before
          // prompting them to save work in progress. The validation of
          // other widgets can re-enable the validation of the grid.
          e.Valid = false;
          return;
        }
        GridColumn column = _subsidiariesGridView.FocusedColumn;
        SubsidiaryViewModel subsidiary = _subsidiariesGridView.GetFocusedRow() as SubsidiaryViewModel;
        ValidationResult result = new ValidationResult();
        // The value is trimmed before validation, so "  X " is checked as "X".
        string value = e.Value == null ? null : e.Value.ToString().Trim();
        // Only the validator for the focused column runs; for any other column the result stays
        // empty.
        if (column == _trialBalanceGridColumn)
        {
          result.Merge(_presenter.ValidateSubsidiaryTrialBalance(subsidiary, value));
        }
        if (column == _abbreviationGridColumn)
        {
          result.Merge(_presenter.ValidateSubsidiaryAbbreviation(subsidiary, value));
        }
        if (column == _overridingSubsidiaryGridColumn)
        {
          result.Merge(_presenter.ValidateSubsidiaryOverriding(subsidiary, value));
        }
        if (column == _groupingListGridColumn)
        {
          result.Merge(_presenter.ValidateSubsidiaryGroupingList(subsidiary, value));
        }
        if (column == _columnColumn)
        {
          result.Merge(_presenter.ValidateSubsidiaryColumn(subsidiary, value));
        }
        e.Valid = result.IsValid;
        if (result.IsValid)
        {
          ErrorType colError = _subsidiariesGridView.GetColumnErrorType(column);
          if (colError != ErrorType.None)
          {
            // Clears an error left on the column by Grid_ValidateRow once the cell is valid again.
            _subsidiariesGridView.SetColumnError(column, string.Empty, ErrorType.None);
          }
          e.Valid = true;
          return;
        }
        if (ValidationAction.ShowMessage == result.Action)
        {
          e.Valid = result.IsValid;
          e.ErrorText = result.AccumulateMessages();
        }
        // HideEditor closes the editor without posting its value, so the cell keeps its previous
        // content.
        if (ValidationAction.RevertFieldValue == result.Action)
        {
          // Don't allow the invalid value to be entered - revert.
          _subsidiariesGridView.HideEditor();
        }
      }
      catch (Exception)
      {
        e.Valid = false;
        // Valid is set to false before the exception is rethrown, so the failed edit is not
        // posted.
        throw;
      }
    }

    /// <summary>
    /// While checking for unsaved work an invalid value throws, so the
    /// check reports unsaved work; otherwise the error is displayed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
    {
      // ThrowException makes ValidateChildren fail inside HasUnsavedWork; otherwise the grid shows
      // its own error display for the cell.
      e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.ThrowException : ExceptionMode.DisplayError;
    }

    /// <summary>
    /// Only update the view model for Grouping list when the look up edit
    /// value has been committed for ease of use, which is triggered on Enter.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GroupingListLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      LookUpEdit lookup = sender as LookUpEdit;
      if (lookup == null)
      {
        return;
      }
      SubsidiaryViewModel viewModel = _subsidiariesGridView.GetFocusedRow() as SubsidiaryViewModel;
      if (viewModel == null)
      {
        return;
      }
      // EditValue carries the ValueMember, SurrogateKey, of the chosen list. It is written
      // straight onto the focused row's view model, bypassing the grid's own posting.
      viewModel.GroupingListSurrogateKey = (string)lookup.EditValue;
    }

    /// <summary>
    /// Only update the view model for Column when the look up edit
    /// value has been committed for ease of use, which is triggered on Enter.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ColumnLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      LookUpEdit lookup = sender as LookUpEdit;
      if (lookup == null)
      {
        return;
      }
      SubsidiaryViewModel viewModel = _subsidiariesGridView.GetFocusedRow() as SubsidiaryViewModel;
      if (viewModel == null)
      {
        return;
      }
      // Stores the chosen column's SurrogateKey on the focused row, like the grouping-list handler
      // above.
      viewModel.SubsidiaryColumnSurrogateKey = (string)lookup.EditValue;
    }

    /// <summary>
    /// Only update the view model for trial balance when the grid
    /// value has been committed for ease of use, which is triggered on Enter.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      // Fires once a cell value is posted to the row, including values posted by PostEditor in the
      // check-box handler below.
      _presenter.SubsidiaryChanged(_subsidiariesGridView.GetRow(e.RowHandle) as SubsidiaryViewModel);
    }

    private void OverridingSubsidiaryCheckEdit_EditValueChanged(object sender, EventArgs e)
    {
      // Posts the check state straight away so CellValueChanged reaches the presenter without the
      // user leaving the cell.
      _subsidiariesGridView.PostEditor();
    }

    /// <summary>
    /// Catches any validation exceptions from the presenter
    /// and binds them to the corresponding columns in a 
    /// saved row.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_ValidateRow(object sender, ValidateRowEventArgs e)
    {
      try
      {
        SubsidiaryViewModel subsidiary = e.Row as SubsidiaryViewModel;
        // Runs when the grid tries to save the row. Each failing field is mapped to its column so
        // the error icon appears on the right cell.
        ValidationResult result = _presenter.ValidateSubsidiary(subsidiary);
        if (result.IsValid)
        {
          return;
        }
        e.Valid = false;
        foreach (FieldMessage message in result.Messages)
        {
          string fieldName = message.Field;
          GridColumn gridColumn = GridColumnBy(fieldName);
          // Messages for fields with no matching column still leave the row invalid, but no error
          // icon is shown for them.
          if (gridColumn != null)
          {
            _subsidiariesGridView.SetColumnError(gridColumn, message.Message);
          }
        }
      }
      catch (Exception)
      {
        e.Valid = false;
        throw;
      }
    }

    /// <summary>
    /// Maps the field names used in the presenter's validation messages to grid columns. Any other
    /// name returns null.
    /// </summary>
    private GridColumn GridColumnBy(string fieldName)
    {
      GridColumn answer = null;
      switch (fieldName)
      {
        case "SubsidiaryDocId":
          answer = _trialBalanceGridColumn;
          break;
        case "Abbreviation":
          answer = _abbreviationGridColumn;
          break;
        case "OverridingList":
          answer = _overridingSubsidiaryGridColumn;
          break;
        case "GroupingList":
          answer = _groupingListGridColumn;
          break;
        case "SubsidiaryColumn":
          answer = _columnColumn;
          break;
      }
      return answer;
    }

    /// <summary>
    /// Keeps the focus on an invalid row without a message box; while
    /// checking for unsaved work the exception is thrown instead.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
    {
      // NoAction keeps focus on the invalid row without a message box, while ThrowException lets
      // HasUnsavedWork count the row as unsaved.
      e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.ThrowException : ExceptionMode.NoAction;
    }

    /// <summary>
    /// Sort of admin mode keys, e.g. press delete key to delete a TB row.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        // The Delete key follows the same path as the Remove button, so the presenter still
        // decides whether the row goes.
        HandleDelete();
      } 
    }

    #endregion Event Handlers

    #region Functions

    /// <summary>
    /// Uses the view and view model to see whether there is any
    /// unsaved work. Note that this validates the active edit,
    /// so the grid validation events are suppressed during the checking
    /// operation as otherwise we get MessageBox prompts showing.
    /// This is used when leaving the TB combo or closing the form to 
    /// prompt the user about their changes before you can switch TB.
    /// </summary>
    /// <returns></returns>
    private bool HasUnsavedWork()
    {
      // RefreshView sets this flag while binding the combos, so binding does not trigger a save
      // prompt.
      if (_isInitializing)
      {
        // Don't check unsaved work during initial setup/hydration of controls
        return false;
      }
      // After a successful consolidation there is nothing left to prompt about, so closing goes
      // ahead.
      if(_closingOnConsolidateSuccess)
      {
        return false;
      }
      try
      {
        _checkingForUnsavedWork = true;
        // Validating the controls posts the active grid edit. With the flag set, any invalid cell
        // or row throws, and the catch below reports unsaved work.
        if (!ValidateChildren())
        {
          return true;
        }
        if (_presenter.ConsolidationHasChanges())
        {
          return true;
        }
        return false;
      }
      catch (Exception)
      {
        return true;
      }
      finally
      {
        // Resetting the flag in finally puts normal grid validation back on every exit path,
        // including the early returns.
        _checkingForUnsavedWork = false;
      }
    }

    /// <summary>
    /// Checks for unsaved changes when switching TBs, and give the user the
    /// option to cancel switching and staying put to save changes.
    /// </summary>
    /// <returns>True prevents TB switch.</returns>
    private bool CheckForUnsavedWork()
    {
      if (HasUnsavedWork())
      {
        // The second button is the default. The method returns true, which blocks the switch or
        // the close, only when the answer is No.
        return AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.DoYouWantToSaveYourChangesXNYes),
            Localizer.GetMessage(MessageId.Question), MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No;
      }
      return false;
    }

    /// <summary>
    /// Prevent the tab control from moving with alt c, and pass on the
    /// event to the control.
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="keyData"></param>
    /// <returns></returns>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
      // Access the consolidated TB combo.
      if (keyData == (Keys.C | Keys.Alt))
      {
        // Returning true consumes Alt+C after moving focus to the consolidated trial balance
        // combo, so no other control processes that key.
        _consolidatedTrialBalanceCombo.Focus();
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Support check edits in the grid, allowing clicks to toggle the check state.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Grid_MouseDown(object sender, MouseEventArgs e)
    {
      GridHitInfo hit = _subsidiariesGridView.CalcHitInfo(e.Location);
      // Clicking a check cell toggles it with a single click, instead of first opening the editor
      // and then toggling on a second click.
      if (hit.InRowCell)
      {
        // cell clicked
        RepositoryItemCheckEdit checkRepositoryItem = hit.Column.RealColumnEdit as RepositoryItemCheckEdit;
        if (checkRepositoryItem != null)
        {
          // Column clicked is a check edit, so toggle the check
          _subsidiariesGridView.FocusedColumn = hit.Column;
          _subsidiariesGridView.FocusedRowHandle = hit.RowHandle;
          _subsidiariesGridView.ShowEditor();
          CheckEdit checkEdit = _subsidiariesGridView.ActiveEditor as CheckEdit;
          if (checkEdit == null) return;
          checkEdit.Toggle();
          // Marking the DevExpress mouse event as handled stops the grid's default click handling,
          // which would otherwise toggle the check a second time.
          DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
        }
      }
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Builds the controls and wires every handler above to its event. The subsidiary columns map
    /// to the view model fields SubsidiaryDocId, Abbreviation, GroupingListSurrogateKey,
    /// OverridingList, SubsidiaryColumnSurrogateKey and Sequence. OK and Cancel carry DialogResult
    /// values, so clicking either closes the dialog through Form_Closing.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
      this._consolidatedTrialBalanceLabel = new System.Windows.Forms.Label();
      this._consolidationBasisGroupBox = new System.Windows.Forms.GroupBox();
      this._consolidationBasedOnAccountsRadioButton = new System.Windows.Forms.RadioButton();
      this._consolidationBasedOnSubgroupsRadioButton = new System.Windows.Forms.RadioButton();
      this._consolidationBasedOnGroupsRadioButton = new System.Windows.Forms.RadioButton();
      this._consolidatedTrialBalanceCombo = new ComboBoxEx();
      this._helpButton = new System.Windows.Forms.Button();
      this._consolidationBasedOnLabel = new System.Windows.Forms.Label();
      this._addButton = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this._downButton = new System.Windows.Forms.Button();
      this._upButton = new System.Windows.Forms.Button();
      this._removeButton = new System.Windows.Forms.Button();
      this._progressBar = new System.Windows.Forms.ProgressBar();
      this._balanceRoundingGroupBox = new System.Windows.Forms.GroupBox();
      this._balanceRoundingCombo = new ComboBoxEx();
      this._balanceRoundingLabel = new System.Windows.Forms.Label();
      this._numberOfPriorPeriodsLabel = new System.Windows.Forms.Label();
      this._numberOfPriorPeriodUpDown = new System.Windows.Forms.NumericUpDown();
      this._subsidiariesGridControl = new DevExpress.XtraGrid.GridControl();
      this._subsidiariesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._trialBalanceGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._trialBalanceLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this._abbreviationGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._abbreviationTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this._groupingListGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._groupingListLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this._overridingSubsidiaryGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._overridingSubsidiaryCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this._columnColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._columnLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this._sequenceColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this._sequenceTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this._cancelButton = new System.Windows.Forms.Button();
      this._okButton = new System.Windows.Forms.Button();
      System.Windows.Forms.Panel panelConsolidateTB = new System.Windows.Forms.Panel();
      panelConsolidateTB.SuspendLayout();
      this._consolidationBasisGroupBox.SuspendLayout();
      this.panel1.SuspendLayout();
      this._balanceRoundingGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numberOfPriorPeriodUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._subsidiariesGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._subsidiariesGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._trialBalanceLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._abbreviationTextEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._groupingListLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._overridingSubsidiaryCheckEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._columnLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._sequenceTextEdit)).BeginInit();
      this.SuspendLayout();
      // 
      // panelConsolidateTB
      // 
      panelConsolidateTB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      panelConsolidateTB.Controls.Add(this._consolidatedTrialBalanceLabel);
      panelConsolidateTB.Controls.Add(this._consolidationBasisGroupBox);
      panelConsolidateTB.Controls.Add(this._consolidatedTrialBalanceCombo);
      panelConsolidateTB.Controls.Add(this._helpButton);
      panelConsolidateTB.Controls.Add(this._consolidationBasedOnLabel);
      panelConsolidateTB.Controls.Add(this._addButton);
      panelConsolidateTB.Controls.Add(this.panel1);
      panelConsolidateTB.Controls.Add(this._removeButton);
      panelConsolidateTB.Controls.Add(this._progressBar);
      panelConsolidateTB.Controls.Add(this._balanceRoundingGroupBox);
      panelConsolidateTB.Controls.Add(this._subsidiariesGridControl);
      panelConsolidateTB.Controls.Add(this._cancelButton);
      panelConsolidateTB.Controls.Add(this._okButton);
      panelConsolidateTB.Location = new System.Drawing.Point(0, 0);
      panelConsolidateTB.Name = "_panelConsolidateTB";
      panelConsolidateTB.Size = new System.Drawing.Size(534, 429);
      panelConsolidateTB.TabIndex = 13;
      // 
      // _consolidatedTrialBalanceLabel
      // 
      this._consolidatedTrialBalanceLabel.AutoSize = true;
      this._consolidatedTrialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this._consolidatedTrialBalanceLabel.Location = new System.Drawing.Point(8, 9);
      this._consolidatedTrialBalanceLabel.Name = "_consolidatedTrialBalanceLabel";
      this._consolidatedTrialBalanceLabel.Size = new System.Drawing.Size(131, 13);
      this._consolidatedTrialBalanceLabel.TabIndex = 0;
      this._consolidatedTrialBalanceLabel.Text = "Consolidated trial balance:";
      // 
      // _consolidationBasisGroupBox
      // 
      this._consolidationBasisGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._consolidationBasisGroupBox.BackColor = System.Drawing.SystemColors.Control;
      this._consolidationBasisGroupBox.Controls.Add(this._consolidationBasedOnAccountsRadioButton);
      this._consolidationBasisGroupBox.Controls.Add(this._consolidationBasedOnSubgroupsRadioButton);
      this._consolidationBasisGroupBox.Controls.Add(this._consolidationBasedOnGroupsRadioButton);
      this._consolidationBasisGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
      this._consolidationBasisGroupBox.Location = new System.Drawing.Point(8, 274);
      this._consolidationBasisGroupBox.Name = "_consolidationBasisGroupBox";
      this._consolidationBasisGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._consolidationBasisGroupBox.Size = new System.Drawing.Size(241, 81);
      this._consolidationBasisGroupBox.TabIndex = 6;
      this._consolidationBasisGroupBox.TabStop = false;
      this._consolidationBasisGroupBox.Text = "Consolidation basis";
      // 
      // _consolidationBasedOnAccountsRadioButton
      // 
      this._consolidationBasedOnAccountsRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._consolidationBasedOnAccountsRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._consolidationBasedOnAccountsRadioButton.Location = new System.Drawing.Point(6, 54);
      this._consolidationBasedOnAccountsRadioButton.Name = "_consolidationBasedOnAccountsRadioButton";
      this._consolidationBasedOnAccountsRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._consolidationBasedOnAccountsRadioButton.Size = new System.Drawing.Size(227, 21);
      this._consolidationBasedOnAccountsRadioButton.TabIndex = 2;
      this._consolidationBasedOnAccountsRadioButton.TabStop = true;
      this._consolidationBasedOnAccountsRadioButton.Text = "Consolidate based on account &detail";
      this._consolidationBasedOnAccountsRadioButton.UseVisualStyleBackColor = false;
      this._consolidationBasedOnAccountsRadioButton.Enter += new System.EventHandler(this.ConsolidationBasedOnAccountsRadioButton_Enter);
      // 
      // _consolidationBasedOnSubgroupsRadioButton
      // 
      this._consolidationBasedOnSubgroupsRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._consolidationBasedOnSubgroupsRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._consolidationBasedOnSubgroupsRadioButton.Location = new System.Drawing.Point(6, 35);
      this._consolidationBasedOnSubgroupsRadioButton.Name = "_consolidationBasedOnSubgroupsRadioButton";
      this._consolidationBasedOnSubgroupsRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._consolidationBasedOnSubgroupsRadioButton.Size = new System.Drawing.Size(203, 21);
      this._consolidationBasedOnSubgroupsRadioButton.TabIndex = 1;
      this._consolidationBasedOnSubgroupsRadioButton.TabStop = true;
      this._consolidationBasedOnSubgroupsRadioButton.Text = "Consolidate based on &subgroups";
      this._consolidationBasedOnSubgroupsRadioButton.UseVisualStyleBackColor = false;
      this._consolidationBasedOnSubgroupsRadioButton.Enter += new System.EventHandler(this.ConsolidationBasedOnSubgroupsRadioButton_Enter);
      // 
      // _consolidationBasedOnGroupsRadioButton
      // 
      this._consolidationBasedOnGroupsRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._consolidationBasedOnGroupsRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._consolidationBasedOnGroupsRadioButton.Location = new System.Drawing.Point(6, 16);
      this._consolidationBasedOnGroupsRadioButton.Name = "_consolidationBasedOnGroupsRadioButton";
      this._consolidationBasedOnGroupsRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._consolidationBasedOnGroupsRadioButton.Size = new System.Drawing.Size(203, 21);
      this._consolidationBasedOnGroupsRadioButton.TabIndex = 0;
      this._consolidationBasedOnGroupsRadioButton.TabStop = true;
      this._consolidationBasedOnGroupsRadioButton.Text = "Consolidate based on &groups";
      this._consolidationBasedOnGroupsRadioButton.UseVisualStyleBackColor = false;
      this._consolidationBasedOnGroupsRadioButton.Enter += new System.EventHandler(this.ConsolidationBasedOnGroupsRadioButton_Enter);
      // 
      // _consolidatedTrialBalanceCombo
      // 
      this._consolidatedTrialBalanceCombo.DisplayMember = "Name";
      this._consolidatedTrialBalanceCombo.FormattingEnabled = true;
      this._consolidatedTrialBalanceCombo.Location = new System.Drawing.Point(8, 27);
      this._consolidatedTrialBalanceCombo.Name = "_consolidatedTrialBalanceCombo";
      this._consolidatedTrialBalanceCombo.ShowToolTip = false;
      this._consolidatedTrialBalanceCombo.Size = new System.Drawing.Size(267, 21);
      this._consolidatedTrialBalanceCombo.TabIndex = 1;
      this._consolidatedTrialBalanceCombo.SelectedIndexChanging += new System.ComponentModel.CancelEventHandler(this.ConsolidatedTrialBalanceCombo_SelectedIndexChanging);
      this._consolidatedTrialBalanceCombo.SelectedIndexChanged += new System.EventHandler(this.ConsolidatedTrialBalanceCombo_SelectedItemChanged);
      // 
      // _helpButton
      // 
      this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._helpButton.BackgroundImage = App.Resources.Resources.help_button_16;
      this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._helpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
      this._helpButton.FlatAppearance.BorderSize = 0;
      this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._helpButton.ForeColor = System.Drawing.Color.Transparent;
      this._helpButton.Location = new System.Drawing.Point(505, 8);
      this._helpButton.Name = "_helpButton";
      this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._helpButton.Size = new System.Drawing.Size(16, 16);
      this._helpButton.TabIndex = 10;
      this._helpButton.UseVisualStyleBackColor = false;
      this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
      // 
      // _consolidationBasedOnLabel
      // 
      this._consolidationBasedOnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._consolidationBasedOnLabel.Cursor = System.Windows.Forms.Cursors.Default;
      this._consolidationBasedOnLabel.ForeColor = System.Drawing.Color.Red;
      this._consolidationBasedOnLabel.Location = new System.Drawing.Point(8, 360);
      this._consolidationBasedOnLabel.Name = "_consolidationBasedOnLabel";
      this._consolidationBasedOnLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._consolidationBasedOnLabel.Size = new System.Drawing.Size(424, 41);
      this._consolidationBasedOnLabel.TabIndex = 11;
      this._consolidationBasedOnLabel.Text = "Once a consolidation has been performed, the consolidation basis may not be changed and the order of subsidiaries must be changed in TB Column Setup.";
      // 
      // _addButton
      // 
      this._addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._addButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this._addButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._addButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
      this._addButton.FlatAppearance.BorderSize = 0;
      this._addButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._addButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._addButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._addButton.Image = App.Resources.Resources.new_16;
      this._addButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._addButton.Location = new System.Drawing.Point(354, 25);
      this._addButton.Name = "_addButton";
      this._addButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._addButton.Size = new System.Drawing.Size(60, 23);
      this._addButton.TabIndex = 2;
      this._addButton.Text = "&Add";
      this._addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._addButton.UseVisualStyleBackColor = true;
      this._addButton.Click += new System.EventHandler(this.AddButton_Click);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.Controls.Add(this._downButton);
      this.panel1.Controls.Add(this._upButton);
      this.panel1.Location = new System.Drawing.Point(496, 53);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(38, 218);
      this.panel1.TabIndex = 5;
      // 
      // _downButton
      // 
      this._downButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._downButton.BackColor = System.Drawing.SystemColors.Control;
      this._downButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this._downButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._downButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
      this._downButton.FlatAppearance.BorderSize = 0;
      this._downButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._downButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._downButton.Image = App.Resources.Resources.move_down_button_24;
      this._downButton.Location = new System.Drawing.Point(7, 113);
      this._downButton.Name = "_downButton";
      this._downButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._downButton.Size = new System.Drawing.Size(24, 24);
      this._downButton.TabIndex = 1;
      this._downButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._downButton.UseVisualStyleBackColor = false;
      this._downButton.Click += new System.EventHandler(this.DownButton_Click);
      // 
      // _upButton
      // 
      this._upButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._upButton.BackColor = System.Drawing.SystemColors.Control;
      this._upButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this._upButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._upButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
      this._upButton.FlatAppearance.BorderSize = 0;
      this._upButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._upButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._upButton.Image = App.Resources.Resources.move_up_button_24;
      this._upButton.Location = new System.Drawing.Point(7, 76);
      this._upButton.Name = "_upButton";
      this._upButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._upButton.Size = new System.Drawing.Size(24, 24);
      this._upButton.TabIndex = 0;
      this._upButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._upButton.UseVisualStyleBackColor = false;
      this._upButton.Click += new System.EventHandler(this.UpButton_Click);
      // 
      // _removeButton
      // 
      this._removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._removeButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._removeButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
      this._removeButton.FlatAppearance.BorderSize = 0;
      this._removeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._removeButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._removeButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._removeButton.Image = App.Resources.Resources.delete_red_16;
      this._removeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._removeButton.Location = new System.Drawing.Point(420, 25);
      this._removeButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
      this._removeButton.Name = "_removeButton";
      this._removeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._removeButton.Size = new System.Drawing.Size(80, 23);
      this._removeButton.TabIndex = 3;
      this._removeButton.Text = "&Remove";
      this._removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._removeButton.UseVisualStyleBackColor = false;
      this._removeButton.Click += new System.EventHandler(this.RemoveButton_Click);
      // 
      // _progressBar
      // 
      this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._progressBar.Location = new System.Drawing.Point(8, 405);
      this._progressBar.Name = "_progressBar";
      this._progressBar.Size = new System.Drawing.Size(241, 23);
      this._progressBar.TabIndex = 12;
      // 
      // _balanceRoundingGroupBox
      // 
      this._balanceRoundingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._balanceRoundingGroupBox.BackColor = System.Drawing.SystemColors.Control;
      this._balanceRoundingGroupBox.Controls.Add(this._balanceRoundingCombo);
      this._balanceRoundingGroupBox.Controls.Add(this._balanceRoundingLabel);
      this._balanceRoundingGroupBox.Controls.Add(this._numberOfPriorPeriodsLabel);
      this._balanceRoundingGroupBox.Controls.Add(this._numberOfPriorPeriodUpDown);
      this._balanceRoundingGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
      this._balanceRoundingGroupBox.Location = new System.Drawing.Point(260, 274);
      this._balanceRoundingGroupBox.Name = "_balanceRoundingGroupBox";
      this._balanceRoundingGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._balanceRoundingGroupBox.Size = new System.Drawing.Size(265, 81);
      this._balanceRoundingGroupBox.TabIndex = 7;
      this._balanceRoundingGroupBox.TabStop = false;
      this._balanceRoundingGroupBox.Text = "Rounding and period options:";
      // 
      // _balanceRoundingCombo
      // 
      this._balanceRoundingCombo.DisplayMember = "Name";
      this._balanceRoundingCombo.FormattingEnabled = true;
      this._balanceRoundingCombo.Location = new System.Drawing.Point(148, 16);
      this._balanceRoundingCombo.Name = "_balanceRoundingCombo";
      this._balanceRoundingCombo.ShowToolTip = false;
      this._balanceRoundingCombo.Size = new System.Drawing.Size(109, 21);
      this._balanceRoundingCombo.TabIndex = 1;
      this._balanceRoundingCombo.SelectedIndexChanged += new System.EventHandler(this.BalanceRoundingCombo_SelectedIndexChanged);
      // 
      // _balanceRoundingLabel
      // 
      this._balanceRoundingLabel.Cursor = System.Windows.Forms.Cursors.Default;
      this._balanceRoundingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this._balanceRoundingLabel.Location = new System.Drawing.Point(3, 20);
      this._balanceRoundingLabel.Name = "_balanceRoundingLabel";
      this._balanceRoundingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._balanceRoundingLabel.Size = new System.Drawing.Size(145, 17);
      this._balanceRoundingLabel.TabIndex = 0;
      this._balanceRoundingLabel.Text = "R&ound balance to nearest:";
      // 
      // _numberOfPriorPeriodsLabel
      // 
      this._numberOfPriorPeriodsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._numberOfPriorPeriodsLabel.BackColor = System.Drawing.SystemColors.Control;
      this._numberOfPriorPeriodsLabel.Cursor = System.Windows.Forms.Cursors.Default;
      this._numberOfPriorPeriodsLabel.ForeColor = System.Drawing.SystemColors.WindowText;
      this._numberOfPriorPeriodsLabel.Location = new System.Drawing.Point(3, 49);
      this._numberOfPriorPeriodsLabel.Name = "_numberOfPriorPeriodsLabel";
      this._numberOfPriorPeriodsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._numberOfPriorPeriodsLabel.Size = new System.Drawing.Size(142, 29);
      this._numberOfPriorPeriodsLabel.TabIndex = 2;
      this._numberOfPriorPeriodsLabel.Text = "Number of &prior periods:";
      // 
      // _numberOfPriorPeriodUpDown
      // 
      this._numberOfPriorPeriodUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._numberOfPriorPeriodUpDown.BackColor = System.Drawing.SystemColors.Control;
      this._numberOfPriorPeriodUpDown.Location = new System.Drawing.Point(147, 49);
      this._numberOfPriorPeriodUpDown.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
      this._numberOfPriorPeriodUpDown.Name = "_numberOfPriorPeriodUpDown";
      this._numberOfPriorPeriodUpDown.Size = new System.Drawing.Size(37, 20);
      this._numberOfPriorPeriodUpDown.TabIndex = 4;
      this._numberOfPriorPeriodUpDown.ValueChanged += new System.EventHandler(this.NumberOfPriorPeriodsUpDown_ValueChanged);
      // 
      // _subsidiariesGridControl
      // 
      this._subsidiariesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._subsidiariesGridControl.Location = new System.Drawing.Point(8, 53);
      this._subsidiariesGridControl.MainView = this._subsidiariesGridView;
      this._subsidiariesGridControl.Name = "_subsidiariesGridControl";
      this._subsidiariesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._trialBalanceLookUpEdit,
            this._abbreviationTextEdit,
            this._groupingListLookUpEdit,
            this._overridingSubsidiaryCheckEdit,
            this._columnLookUpEdit,
            this._sequenceTextEdit});
      this._subsidiariesGridControl.Size = new System.Drawing.Size(485, 218);
      this._subsidiariesGridControl.TabIndex = 4;
      this._subsidiariesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._subsidiariesGridView});
      // 
      // _subsidiariesGridView
      // 
      this._subsidiariesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._trialBalanceGridColumn,
            this._abbreviationGridColumn,
            this._groupingListGridColumn,
            this._overridingSubsidiaryGridColumn,
            this._columnColumn,
            this._sequenceColumn});
      this._subsidiariesGridView.GridControl = this._subsidiariesGridControl;
      this._subsidiariesGridView.Name = "_subsidiariesGridView";
      this._subsidiariesGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
      this._subsidiariesGridView.OptionsBehavior.FocusLeaveOnTab = true;
      this._subsidiariesGridView.OptionsCustomization.AllowColumnMoving = false;
      this._subsidiariesGridView.OptionsCustomization.AllowFilter = false;
      this._subsidiariesGridView.OptionsCustomization.AllowGroup = false;
      this._subsidiariesGridView.OptionsCustomization.AllowQuickHideColumns = false;
      this._subsidiariesGridView.OptionsFilter.AllowColumnMRUFilterList = false;
      this._subsidiariesGridView.OptionsFilter.AllowFilterEditor = false;
      this._subsidiariesGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
      this._subsidiariesGridView.OptionsFilter.AllowMRUFilterList = false;
      this._subsidiariesGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
      this._subsidiariesGridView.OptionsFind.AllowFindPanel = false;
      this._subsidiariesGridView.OptionsMenu.EnableColumnMenu = false;
      this._subsidiariesGridView.OptionsMenu.EnableFooterMenu = false;
      this._subsidiariesGridView.OptionsMenu.EnableGroupPanelMenu = false;
      this._subsidiariesGridView.OptionsNavigation.AutoFocusNewRow = true;
      this._subsidiariesGridView.OptionsView.AllowHtmlDrawHeaders = true;
      this._subsidiariesGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this._subsidiariesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this._subsidiariesGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
      this._subsidiariesGridView.OptionsView.ShowGroupPanel = false;
      this._subsidiariesGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._sequenceColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
      this._subsidiariesGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.Grid_ShowingEditor);
      this._subsidiariesGridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.Grid_InitNewRow);
      this._subsidiariesGridView.HiddenEditor += new System.EventHandler(this.Grid_HiddenEditor);
      this._subsidiariesGridView.ShownEditor += new System.EventHandler(this.Grid_ShownEditor);
      this._subsidiariesGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.Grid_FocusRowChanged);
      this._subsidiariesGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.Grid_CellValueChanged);
      this._subsidiariesGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.Grid_InvalidRowException);
      this._subsidiariesGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.Grid_ValidateRow);
      this._subsidiariesGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
      this._subsidiariesGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseDown);
      this._subsidiariesGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.Grid_ValidatingEditor);
      this._subsidiariesGridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.Grid_InvalidValueException);
      // 
      // _trialBalanceGridColumn
      // 
      this._trialBalanceGridColumn.Caption = "<color=red>*</color>Trial Balance";
      this._trialBalanceGridColumn.ColumnEdit = this._trialBalanceLookUpEdit;
      this._trialBalanceGridColumn.FieldName = "SubsidiaryDocId";
      this._trialBalanceGridColumn.Name = "_trialBalanceGridColumn";
      this._trialBalanceGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._trialBalanceGridColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._trialBalanceGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._trialBalanceGridColumn.OptionsColumn.AllowMove = false;
      this._trialBalanceGridColumn.OptionsColumn.AllowShowHide = false;
      this._trialBalanceGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._trialBalanceGridColumn.OptionsFilter.AllowFilter = false;
      this._trialBalanceGridColumn.Visible = true;
      this._trialBalanceGridColumn.VisibleIndex = 0;
      // 
      // _trialBalanceLookUpEdit
      // 
      this._trialBalanceLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this._trialBalanceLookUpEdit.AutoHeight = false;
      this._trialBalanceLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
      this._trialBalanceLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._trialBalanceLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SubsidiaryDocId", "SubsidiaryDocId", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "Index"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
      this._trialBalanceLookUpEdit.DisplayMember = "Name";
      this._trialBalanceLookUpEdit.Name = "_trialBalanceLookUpEdit";
      this._trialBalanceLookUpEdit.NullText = "";
      this._trialBalanceLookUpEdit.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
      this._trialBalanceLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._trialBalanceLookUpEdit.ValueMember = "SubsidiaryDocId";
      // 
      // _abbreviationGridColumn
      // 
      this._abbreviationGridColumn.Caption = "<color=red>*</color>Abbreviation";
      this._abbreviationGridColumn.ColumnEdit = this._abbreviationTextEdit;
      this._abbreviationGridColumn.FieldName = "Abbreviation";
      this._abbreviationGridColumn.Name = "_abbreviationGridColumn";
      this._abbreviationGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._abbreviationGridColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._abbreviationGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._abbreviationGridColumn.OptionsColumn.AllowMove = false;
      this._abbreviationGridColumn.OptionsColumn.AllowShowHide = false;
      this._abbreviationGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._abbreviationGridColumn.Visible = true;
      this._abbreviationGridColumn.VisibleIndex = 1;
      // 
      // _abbreviationTextEdit
      // 
      this._abbreviationTextEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this._abbreviationTextEdit.AutoHeight = false;
      this._abbreviationTextEdit.MaxLength = 32;
      this._abbreviationTextEdit.Name = "_abbreviationTextEdit";
      this._abbreviationTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.GridTextEditor_ParseEditValue);
      // 
      // _groupingListGridColumn
      // 
      this._groupingListGridColumn.Caption = "<color=red>*</color>Grouping List";
      this._groupingListGridColumn.ColumnEdit = this._groupingListLookUpEdit;
      this._groupingListGridColumn.FieldName = "GroupingListSurrogateKey";
      this._groupingListGridColumn.Name = "_groupingListGridColumn";
      this._groupingListGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._groupingListGridColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._groupingListGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._groupingListGridColumn.OptionsColumn.AllowMove = false;
      this._groupingListGridColumn.OptionsColumn.AllowShowHide = false;
      this._groupingListGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._groupingListGridColumn.Visible = true;
      this._groupingListGridColumn.VisibleIndex = 2;
      // 
      // _groupingListLookUpEdit
      // 
      this._groupingListLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this._groupingListLookUpEdit.AutoHeight = false;
      this._groupingListLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._groupingListLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SurrogateKey", "SurrogateKey", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
      this._groupingListLookUpEdit.DisplayMember = "Name";
      this._groupingListLookUpEdit.Name = "_groupingListLookUpEdit";
      this._groupingListLookUpEdit.NullText = "";
      this._groupingListLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._groupingListLookUpEdit.ValueMember = "SurrogateKey";
      this._groupingListLookUpEdit.EditValueChanged += new System.EventHandler(this.GroupingListLookUpEdit_EditValueChanged);
      // 
      // _overridingSubsidiaryGridColumn
      // 
      this._overridingSubsidiaryGridColumn.Caption = "Overriding List";
      this._overridingSubsidiaryGridColumn.ColumnEdit = this._overridingSubsidiaryCheckEdit;
      this._overridingSubsidiaryGridColumn.FieldName = "OverridingList";
      this._overridingSubsidiaryGridColumn.Name = "_overridingSubsidiaryGridColumn";
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowMove = false;
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowShowHide = false;
      this._overridingSubsidiaryGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._overridingSubsidiaryGridColumn.Visible = true;
      this._overridingSubsidiaryGridColumn.VisibleIndex = 3;
      // 
      // _overridingSubsidiaryCheckEdit
      // 
      this._overridingSubsidiaryCheckEdit.AutoHeight = false;
      this._overridingSubsidiaryCheckEdit.Name = "_overridingSubsidiaryCheckEdit";
      this._overridingSubsidiaryCheckEdit.EditValueChanged += new System.EventHandler(this.OverridingSubsidiaryCheckEdit_EditValueChanged);
      // 
      // _columnColumn
      // 
      this._columnColumn.Caption = "<color=red>*</color>Balance";
      this._columnColumn.ColumnEdit = this._columnLookUpEdit;
      this._columnColumn.FieldName = "SubsidiaryColumnSurrogateKey";
      this._columnColumn.Name = "_columnColumn";
      this._columnColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._columnColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._columnColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._columnColumn.OptionsColumn.AllowMove = false;
      this._columnColumn.OptionsColumn.AllowShowHide = false;
      this._columnColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._columnColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this._columnColumn.Visible = true;
      this._columnColumn.VisibleIndex = 4;
      // 
      // _columnLookUpEdit
      // 
      this._columnLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      this._columnLookUpEdit.AutoHeight = false;
      this._columnLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this._columnLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SurrogateKey", "SurrogateKey", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
      this._columnLookUpEdit.DisplayMember = "Name";
      this._columnLookUpEdit.Name = "_columnLookUpEdit";
      this._columnLookUpEdit.NullText = "";
      this._columnLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._columnLookUpEdit.ValueMember = "SurrogateKey";
      this._columnLookUpEdit.EditValueChanged += new System.EventHandler(this.ColumnLookUpEdit_EditValueChanged);
      // 
      // _sequenceColumn
      // 
      this._sequenceColumn.Caption = "Sequence";
      this._sequenceColumn.ColumnEdit = this._sequenceTextEdit;
      this._sequenceColumn.FieldName = "Sequence";
      this._sequenceColumn.Name = "_sequenceColumn";
      this._sequenceColumn.OptionsColumn.AllowEdit = false;
      this._sequenceColumn.OptionsColumn.AllowFocus = false;
      this._sequenceColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this._sequenceColumn.OptionsColumn.AllowIncrementalSearch = false;
      this._sequenceColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this._sequenceColumn.OptionsColumn.AllowMove = false;
      this._sequenceColumn.OptionsColumn.AllowShowHide = false;
      this._sequenceColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this._sequenceColumn.OptionsFilter.AllowFilter = false;
      // 
      // _sequenceTextEdit
      // 
      this._sequenceTextEdit.AutoHeight = false;
      this._sequenceTextEdit.Name = "_sequenceTextEdit";
      // 
      // _cancelButton
      // 
      this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._cancelButton.BackColor = System.Drawing.SystemColors.Control;
      this._cancelButton.CausesValidation = false;
      this._cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._cancelButton.Location = new System.Drawing.Point(448, 403);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._cancelButton.Size = new System.Drawing.Size(77, 25);
      this._cancelButton.TabIndex = 9;
      this._cancelButton.Text = "Cancel";
      this._cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._cancelButton.UseVisualStyleBackColor = false;
      this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // _okButton
      // 
      this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._okButton.BackColor = System.Drawing.SystemColors.Control;
      this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
      this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
      this._okButton.Location = new System.Drawing.Point(371, 403);
      this._okButton.Name = "_okButton";
      this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._okButton.Size = new System.Drawing.Size(77, 25);
      this._okButton.TabIndex = 8;
      this._okButton.Text = "OK";
      this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this._okButton.UseVisualStyleBackColor = false;
      this._okButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // ConsolidateView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ClientSize = new System.Drawing.Size(534, 437);
      this.Controls.Add(panelConsolidateTB);
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.Location = new System.Drawing.Point(4, 23);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(546, 462);
      this.Name = "ConsolidateView";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Consolidate TB";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
      this.Load += new System.EventHandler(this.Form_Load);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
      panelConsolidateTB.ResumeLayout(false);
      panelConsolidateTB.PerformLayout();
      this._consolidationBasisGroupBox.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this._balanceRoundingGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._numberOfPriorPeriodUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._subsidiariesGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._subsidiariesGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._trialBalanceLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._abbreviationTextEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._groupingListLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._overridingSubsidiaryCheckEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._columnLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._sequenceTextEdit)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}

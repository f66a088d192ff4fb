/*
 * Drives the rounding-account combo box and balance rounding on the wizard's accounts page, and
 * picks the first page the wizard shows. The combo is filled once from the clipboard data table's
 * default view, sorted by account number, with a "new account" sentinel item at index 0. Choosing
 * the sentinel runs an injected delegate that can append a placeholder row to the same table. That
 * row is removed again when the user picks another account or the combo is disabled. Rounding
 * rounds every cell of each account-balance column and adds the summed differences to the selected
 * rounding account's row; state is shared through _clipBoardDataTable, _newRoundingAccountItem and
 * the populated flag.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.Tabs;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using DialogResult = System.Windows.Forms.DialogResult;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard : Form, IFormImportWizard
    {
        #region ' AccountsPage '
        
        /// <summary>
        /// SelectionChangeCommitted event handler.
        /// Changed event handler of the Rounding Account combobox: part of the 'AccountsPage'.
        /// </summary>
        [LogException(MessageThreshold = MessageThreshold.Error), LogTime(AttributeExclusions = new[] { "System.ComponentModel.BrowsableAttribute" })]
        private void AccountsPage_RoundingAccountComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                UnloadColumnMenu();
                UltraGridRow selectedRow;
                if (_accountsPage_RoundingAccountComboBox.SelectedItem == _newRoundingAccountItem)
                {
                    // While a new account already exists, reselecting the sentinel does nothing,
                    // so the user is not asked to create a second one.
                    if (_newRoundingAccountItem.IsCreatingNewAccount) { return; }
                    // Remembers the active row, or the first row when none is active, so focus can
                    // be put back after the grid is refreshed below.
                    selectedRow = _accountsPage_AccountsGrid.ActiveRow;
                    if (selectedRow == null)
                    {
                        if (_accountsPage_AccountsGrid.Rows.Count > 0)
                        {
                            selectedRow = _accountsPage_AccountsGrid.Rows[0];
                        }
                    }
                    // The delegate is given IsAccountInAccountsGrid as its duplicate check and
                    // HandleNewRoundingAccount_AccountsPage as the callback that adds the row; its
                    // bool result tells whether an account was actually added.
                    bool newRoundingAccountAdded = _delegateImportRoundingAccount.Invoke(IsAccountInAccountsGrid, HandleNewRoundingAccount_AccountsPage);
                    if (!newRoundingAccountAdded)
                    {
                        // Clearing the selection stops the sentinel from staying selected with no
                        // account row behind it.
                        _accountsPage_RoundingAccountComboBox.SelectedIndex = -1;
                        return;
                    }

                    // The refresh makes the appended placeholder row visible before the saved row
                    // is reactivated.
                    _accountsPage_AccountsGrid.Refresh();
                    if (selectedRow != null)
                    {
                        selectedRow.Activate();
                    }
                    return;
                }
                // A regular account was chosen while a new account exists; switching removes the
                // placeholder row, so the user must confirm.
                if (_newRoundingAccountItem.IsCreatingNewAccount)
                {
                    bool userConfirmation = UserConfirmation.ConfirmRoundingAccountWillBeDeleted();
                    if (userConfirmation)
                    {
                        // The reset sets SelectedIndex to -1, so the chosen item is saved first
                        // and selected again afterwards.
                        var chosenItem = _accountsPage_RoundingAccountComboBox.SelectedItem;
                        ResetNewRoundAccount_AccountsPage();
                        _accountsPage_RoundingAccountComboBox.SelectedItem = chosenItem;
                    }
                    else
                    {
                        // On refusal the sentinel is reselected and the new account, with its row,
                        // is kept.
                        _accountsPage_RoundingAccountComboBox.SelectedItem = _newRoundingAccountItem;
                    }
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Callback passed to the rounding-account delegate; it returns true once the row is added,
        /// and any failure is thrown rather than returned as false.
        /// </summary>
        private bool HandleNewRoundingAccount_AccountsPage(string accountNumber, string accountDescription)
        {
            try
            {
                AddNewRoundingAccountToAccountsGrid(accountNumber, accountDescription);

                return true;
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Appends the placeholder row for a new rounding account and binds it to the sentinel
        /// item. The number and description go into columns 0 and 1 by position.
        /// </summary>
        internal void AddNewRoundingAccountToAccountsGrid(string accountNumber, string accountDescription)
        {
            try
            {
                DataRow newDataRow = _clipBoardDataTable.NewRow();
                newDataRow[0] = accountNumber;
                newDataRow[1] = accountDescription;
                // Int32.MinValue matches the sentinel's RowId, which is the combo's ValueMember,
                // tying the row to the sentinel.
                newDataRow["rowid"] = Int32.MinValue;

                // A negative index means no balance column was found for this trial balance type,
                // so no balance is set. Otherwise the balance starts at zero; for example, a later
                // rounding difference of 0.85 leaves this row at 0.85.
                int colBalIndex = AccountsGridHelper.GetBalanceColumnIndex(_accountsPage_AccountsGrid, _trialBalanceEntity.TrialBalanceType);
                if (colBalIndex >= 0)
                {
                    newDataRow[colBalIndex] = 0;
                }
                _clipBoardDataTable.Rows.Add(newDataRow);
                // AcceptChanges commits the added row, so its row state becomes Unchanged rather
                // than Added.
                _clipBoardDataTable.AcceptChanges();

                _newRoundingAccountItem.DataRowView = newDataRow.View();
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, which
                // WinForms fires only for user changes, so the handler above is not re-entered.
                _accountsPage_RoundingAccountComboBox.SelectedItem = _newRoundingAccountItem;
            }
            catch 
            {
                throw;
            }
        }

        internal void PopulateRoundingAccountComboBox_AccountsPage()
        {
            try
            {
                // The list is built only once; ClearAccountsPage_RoundingAccountComboBox resets
                // the flag so the next call rebuilds it from the current table.
                if (_roundingAccountComboBoxAccountsPagePopulated) { return; }
                
                using (new ScopeWaitCursor(this))
                {
                    _accountsPage_RoundingAccountComboBox.BeginUpdate();
                    _accountsPage_RoundingAccountComboBox.Items.Clear();

                    // Each row of the table's default view becomes an item, ordered by account
                    // number. List-changed events stay off while the combo is bound and are turned
                    // back on afterwards.
                    _roundingItemList = new BindingList<RoundingAccountComboItem>(
                        _clipBoardDataTable.DefaultView
                        .OfType<DataRowView>()
                        .Select(DataRowToRoundingAccountComboItem)
                        .OrderBy(item => item.AccountNumber)
                        .ToList()
                    )
                    { RaiseListChangedEvents = false };

                    // A fresh sentinel is created on every rebuild; its RowId equals the rowid
                    // given to a placeholder row.
                    _newRoundingAccountItem = new RoundingAccountComboItem(RoundingAccountComboItem.ItemTypes.New)
                    {
                        Description = "Round to New Account",
                        RowId = Int32.MinValue
                    };

                    // Inserting at index 0 keeps the sentinel ahead of the sorted accounts.
                    _roundingItemList.Insert(0, _newRoundingAccountItem);

                    var bindingSource = new BindingSource { DataSource = _roundingItemList };
                    _accountsPage_RoundingAccountComboBox.DisplayMember = "Text";
                    _accountsPage_RoundingAccountComboBox.ValueMember = "RowId";
                    _accountsPage_RoundingAccountComboBox.DataSource = bindingSource;

                    _roundingItemList.RaiseListChangedEvents = true;
                    // Nothing is selected at first, so ApplyRoundingToAccountsGridColumns does
                    // nothing until the user picks an account.
                    _accountsPage_RoundingAccountComboBox.SelectedIndex = -1;
                    _accountsPage_RoundingAccountComboBox.EndUpdate();
                    _roundingAccountComboBoxAccountsPagePopulated = true;
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps one table row view in a combo item; the item reads its values from that row view.
        /// </summary>
        private RoundingAccountComboItem DataRowToRoundingAccountComboItem(DataRowView row)
        {
            try
            {
                return new RoundingAccountComboItem
                {
                    DataRowView = row
                };
            }
            catch 
            {
                throw;
            }
        }

        internal void ResetNewRoundAccount_AccountsPage()
        {
            try
            {
                // The selection is cleared on every call, even when there is no new account to
                // remove.
                _accountsPage_RoundingAccountComboBox.SelectedIndex = -1;

                if (_newRoundingAccountItem == null) { return; }
                // Without a created new account there is no placeholder row to delete.
                if (!_newRoundingAccountItem.IsCreatingNewAccount) { return; }

                // Removing the row also discards any rounding difference already added to it. The
                // removal runs inside SuspendFor on the accounts grid.
                _accountsPage_AccountsGrid.SuspendFor(_ =>
                {
                    var rowView = _newRoundingAccountItem.DataRowView;
                    var dataRow = rowView.Row;
                    if (dataRow != null)
                    {
                        _clipBoardDataTable.Rows.Remove(dataRow);
                    }
                    ResetNewRoundingAccountItem();
                });
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the sentinel to the same state it had when the combo was populated: no row,
        /// empty number, default label and zero balance.
        /// </summary>
        private void ResetNewRoundingAccountItem()
        {
            try
            {
                if (_newRoundingAccountItem != null)
                {
                    _newRoundingAccountItem.DataRowView = null;
                    _newRoundingAccountItem.AccountNumber = string.Empty;
                    _newRoundingAccountItem.Description = "Round to New Account";
                    _newRoundingAccountItem.Balance = 0;
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// SelectedIndexChanged event handler.
        /// Changed event handler of the 'Round By' combobox: part of the 'AccountsPage'.
        /// </summary>
        [LogException(MessageThreshold = MessageThreshold.Error), LogTime(AttributeExclusions = new[] { "System.ComponentModel.BrowsableAttribute" })]
        private void AccountsPage_RoundByComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            try
            {
                UnloadColumnMenu();
                // The order matters: ApplyRoundingByToAccountsPageRoundingComboBox reads the
                // rounding combo's Enabled state, so it runs after the shared handler has
                // processed the new round-by value.
                HandleRoundByComboBoxSelectedIndexChanged(_accountsPage_RoundingAccountComboBox);
                ApplyRoundingByToAccountsPageRoundingComboBox();
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Enables the 'RoundBy' combo-box.
        /// </summary>
        private void EnableAccountsPageRoundByComboBox()
        {
            try
            {
                _accountsPage_RoundByComboBox.Enabled = true;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Disables the 'RoundBy' combo-box and sets to default value.
        /// </summary>
        private void DisableAccountsPageRoundByComboBox()
        {
            try
            {
                // The round-by selection is cleared before disabling, then the rounding combo is
                // filled or reset to match its own Enabled state.
                _accountsPage_RoundByComboBox.SelectedIndex = -1;
                _accountsPage_RoundByComboBox.Enabled = false;

                ApplyRoundingByToAccountsPageRoundingComboBox();
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Determines if the RoundingAccountComboBox on the AccountsPage should be populated, or if the new rounding account should be reset.
        /// </summary>
        private void ApplyRoundingByToAccountsPageRoundingComboBox()
        {
            try
            {
                // An enabled combo is filled, a no-op once populated; a disabled one drops any
                // placeholder row for a new account.
                if (_accountsPage_RoundingAccountComboBox.Enabled)
                {
                    PopulateRoundingAccountComboBox_AccountsPage();
                }
                else
                {
                    ResetNewRoundAccount_AccountsPage();
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the selection of the 'RoundingAccount' combobox on the AccountsPage.
        /// </summary>
        private void DisableAccountsPage_RoundingAccountComboBox()
        {
            try
            {
                // The selection is cleared only when the combo has items.
                if (_accountsPage_RoundingAccountComboBox.Items.Count > 0)
                {
                    _accountsPage_RoundingAccountComboBox.SelectedIndex = -1;
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Clears the data source of the 'RoundingAccount' combobox on the AccountsPage.
        /// </summary>
        private void ClearAccountsPage_RoundingAccountComboBox()
        {
            try
            {
                // Resetting the flag lets PopulateRoundingAccountComboBox_AccountsPage rebuild the
                // list against the current table.
                _roundingAccountComboBoxAccountsPagePopulated = false;
                _accountsPage_RoundingAccountComboBox.DataSource = null;
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Rounds all account balances in the AccountsGrid based on the RoundingLevel.
        /// </summary>
        internal void ApplyRoundingToAccountsGridColumns()
        {
            try
            {
                // Index 0 of the active round-by combo, or no selection at all, means no rounding;
                // a rounding account must also be selected, or nothing changes.
                if (_inUse_RoundByComboBox.SelectedIndex <= 0 || _accountsPage_RoundingAccountComboBox.SelectedIndex == -1) { return; }
                RoundingLevel roundingLevel = RoundingLevel_AccountsPage;
                _accountsPage_AccountsGrid.SuspendFor(grid =>
                {
                    foreach (var col in AccountsGridColumns)
                    {
                        // Each column's tag gives its type; only account-balance columns are
                        // rounded.
                        var columnType = AccountsGridColumnTypeHelper.GetColumnTypeFromTag(col.Tag.ToString());
                        if (columnType != AccountsGridColumnType.AccountBalance) continue;

                        int index = col.Index;
                        // Empty cells are turned into zero first, so every cell value parses as a
                        // balance.
                        UltraGridHelper.TransformEmptyIntoZero(grid, index);
                        decimal roundDiff = 0;
                        // If the level rounds to whole units, 10.40 becomes 10 and 20.45 becomes
                        // 20; the differences 0.40 and 0.45 add up to roundDiff 0.85. The rounding
                        // account's own row is rounded here too, before the difference is added to
                        // it.
                        foreach (UltraGridRow row in grid.Rows)
                        {
                            var cell = row.Cells[index];
                            decimal originalValue = BalanceFormatter.ExtractBalanceFromString(cell.Value.ToString());
                            decimal roundedValue = RoundHelper.RoundWithMidpointToCeiling(originalValue, roundingLevel);
                            cell.Value = BalanceFormatter.FormatBalanceForAccountsGrid(roundedValue);
                            decimal diff = originalValue - roundedValue;
                            roundDiff += diff;
                        }

                        // The summed difference is rounded to two decimal places before it is
                        // stored or posted.
                        roundDiff = Math.Round(roundDiff, 2);

                        // Each balance column overwrites the item's Balance, so with several
                        // columns it ends up holding the last column's difference.
                        if (_accountsPage_RoundingAccountComboBox.SelectedItem is RoundingAccountComboItem item)
                        {
                            item.Balance = roundDiff;
                        }
                        SetRoundingAccountAmount_AccountsGrid(roundDiff, index);
                    }
                });
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Adds the difference to the rounding account's current balance in the given column: the
        /// cell is read as a string, converted, summed and written back formatted. For example,
        /// "0.00" plus 0.85 is written as the formatted 0.85.
        /// </summary>
        internal void SetRoundingAccountAmount_AccountsGrid(decimal roundDiff, int accountBalanceColumnIndex)
        {
            try
            {
                int index = accountBalanceColumnIndex;
                decimal diff = roundDiff;

                // Nothing is changed when no rounding account is selected.
                if (!(_accountsPage_RoundingAccountComboBox.SelectedItem is RoundingAccountComboItem selectedItem)) { return; }

                _accountsPage_AccountsGrid.SuspendFor(g =>
                {
                    var rowView = selectedItem.DataRowView;
                    // A sentinel with no placeholder row has no row view, so nothing is written.
                    if (rowView != null)
                    {
                        string balanceString = rowView.CellAs<string>(index);
                        var balance = GaldalinConvert.ToDecimal(balanceString);
                        var newbalance = balance + diff;
                        var newbalanceString = BalanceFormatter.FormatBalanceForAccountsGrid(newbalance);
                        rowView.Row[index] = newbalanceString;
                    }
                });
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string when no item is selected, and the sentinel's account number when
        /// it is the selection.
        /// </summary>
        internal string GetRoundingAccountNumber_AccountsPage()
        {
            try
            {
                string roundingAccountNumber = string.Empty;

                _accountsPage_AccountsGrid.SuspendFor(g =>
                {
                    if (!(_accountsPage_RoundingAccountComboBox.SelectedItem is RoundingAccountComboItem selectedItem)) { return; }
                    roundingAccountNumber = selectedItem.AccountNumber;
                });

                return roundingAccountNumber;
            }
            catch 
            {
                throw;
            }
        }

        #endregion ' AccountsPage '

        #region ' Tab Methods '

        /// <summary>
        /// Navigates to the start page depending on the import source.
        /// </summary>
        private void NavigateInitial()
        {
            try
            {
                ImportSourceType importSource = ImportSource;

                // A pasted trial balance skips ahead toward the accounts page; every other source
                // starts on the import source page.
                switch (importSource)
                {
                    case ImportSourceType.PasteTrialBalance:
                        NavigateInitial_PasteTrialBalanceImport();
                        break;
                    default:
                        NavigateInitial_ImportSourcePage();
                        break;
                }
            }
            catch 
            {
                throw;
            }
        }

        private void NavigateInitial_ImportSourcePage()
        {
            try
            {
                // The two sub-tabs are set to their hidden source pages before the main tab shows
                // the visible one.
                ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.ImportSourcePage_0_Hidden, false, false);
                GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.ImportSourcePage_0_Hidden, false, false);
                
                MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);
                LoadPage_ImportSourcePage();
                SelectDeferredPages();
            }
            catch 
            {
                throw;
            }
        }

        private void NavigateInitial_PasteTrialBalanceImport()
        {
            try
            {
                ThirdPartyTab.SelectPage(PageIndex_ThirdPartyTab.ImportSourcePage_0_Hidden, false, false);
                GaldalinTbTab.SelectPage(PageIndex_GaldalinTbTab.ImportSourcePage_0_Hidden, false, false);
                
                MainTab.SelectPage(PageIndex_MainTab.ImportSourcePage_0, true, false);
                LoadPage_ImportSourcePage();
                
                // The paste path steps through the same pages a user would: the source page, then
                // the text file page.
                NavigateNext_ImportSourcePage_To_TextFilePage();
                LoadPage_TextFilePage();

                // The clipboard text is checked for the minimum column count; if it fails, the
                // wizard stays on the text file page.
                bool validInputs = ValidateInputs_AccountsPage(EnhancedClipboardHelper.GetText(), MessageId.LoadContent_ShouldContainAtLeastColumns);
                if (validInputs)
                {
                    MainTab.SelectPage(PageIndex_MainTab.AccountsPage_4, true, false);
                    bool ok = LoadPage_AccountsPage();
                    if (!ok)
                    {
                        // If the accounts page fails to load, the wizard closes with a Cancel
                        // result.
                        DialogResult = DialogResult.Cancel;
                        Close();
                    }
                }
            }
            catch 
            {
                throw;
            }
        }

        #endregion ' Tab Methods '
    }
}

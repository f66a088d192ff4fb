/*
 * Drives the column-type context menu on the import wizard's accounts grid, plus a few
 * rounding-account combo box helpers. ConfigureColumnMenu builds and shows the menu for a clicked
 * column. A menu click goes through HandleClickMenuItem, which works out the caption and then
 * dispatches on the chosen type to the balance, non-balance or none handler, each followed by
 * ValidateAccountsGrid. The menu instance and _accountsPageData_columnMenuOn are shared state that
 * UnloadColumnMenu tears down before each rebuild.
 */
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard
    {
        private void ConfigureColumnMenu(AccountsGridColumnType selectedColumnType, int selectedColumnIndex, Point position)
        {
            // Any previous menu is disposed first, so at most one menu built here exists at a
            // time.
            UnloadColumnMenu();
            // For an engagement import, the grid columns cannot be mapped until a source trial
            // balance is picked, so the user is told and no menu appears.
            if (ImportSource == ImportSourceType.Engagement
                && _accountsPage_EngagementTrialBalanceComboBox.SelectedIndex == -1)
            {
                UserConfirmation.Acknowledge(MessageId.SourceEngagementTBMustBeSelectedFirst);
                return;
            }

            // Account number and description columns get no menu, and their type cannot be changed
            // from here.
            if (selectedColumnType == AccountsGridColumnType.AccountNumber ||
                selectedColumnType == AccountsGridColumnType.AccountDescription)
            {
                return;
            }

            _accountsPageData_columnMenuOn = true;
            // The index is stored on the form because the click handlers run later, after this
            // method has returned.
            accountsPageData_selectedColumnIndex = selectedColumnIndex;

            _accountsPage_columnMenu = new ContextMenu();
            // The builder receives the current header captions of band 0, so the menu reflects
            // what is already assigned across the grid.
            var columnNames = ((UltraGridBase)_accountsPage_AccountsGrid).DisplayLayout.Bands[0].Columns
                .Cast<UltraGridColumn>().Select(c => c.Header.Caption).ToArray();

            // Build fills _accountsPage_columnMenu in place and wires the two click handlers
            // passed in.
            new AccountsGridColumnMenuBuilder(
                _trialBalanceEntity, 
                columnNames, 
                SupportsFundColumn,
                SupportsGroupColumns,
                AccountsPage_AccountsGrid_ClickSubMenu,
                AccountsPage_AccountsGrid_ClickMenuItem,
                _accountsPage_columnMenu
            ).Build();

            _accountsPage_columnMenu.Show(_accountsPage_AccountsGrid, position);
        }

        private void HandleClickMenuItem(MenuItem menuItem, int selectedColumnIndex)
        {
            try
            {
                // All changes happen inside SuspendFor, so the grid is not repainted mid-update.
                _accountsPage_AccountsGrid.SuspendFor(g =>
                {
                    string tag = menuItem.Tag.ToString();
                    string caption = menuItem.Text;
                    var columnType = AccountsGridColumnTypeHelper.GetColumnTypeFromTag(tag);
                    switch (columnType)
                    {
                        case AccountsGridColumnType.Subgroup:
                        // For grouping columns, the menu text is replaced by a caption built from
                        // the grouping list whose id is encoded in the tag. If no list matches,
                        // groupingListName is null, and that null goes to BuildForGroupingList.
                        case AccountsGridColumnType.Group:
                            string groupingListName = _trialBalanceEntity.GroupingLists
                            .Where(gl => gl.Id == AccountsGridColumnTag.GetGroupingListIntId(tag))
                            .Select(gl => gl.Name)
                            .FirstOrDefault();
                            caption = AccountsGridColumnCaption.BuildForGroupingList(groupingListName, columnType);
                            break;
                    }
                    // The target column is looked up by the stored index in AccountsGridColumns,
                    // and then the column with that same index is scrolled into view.
                    HandleClickMenuItem(tag, caption, AccountsGridColumns[selectedColumnIndex]);
                    EnsureNextRightColumnIsInView(selectedColumnIndex, g);
                });
            }
            catch
            {
                throw;
            }
        }

        private void EnsureNextRightColumnIsInView(int selectedColumnIndex, UltraGrid g)
        {
            try
            {
                // The column is matched by its Index rather than its position in the collection.
                // If nothing matches, no scrolling happens.
                var column = ((UltraGridBase)g).DisplayLayout.Bands[0].Columns
                                .Cast<UltraGridColumn>()
                                .Where(c => c.Index == selectedColumnIndex)
                                .FirstOrDefault();

                if (column != null)
                {
                    ((UltraGridBase)g).ActiveColScrollRegion.ScrollColIntoView(column, true);
                }
            }
            catch
            {
                throw;
            }
        }

        private void HandleClickMenuItem(string newTag, string newCaption, UltraGridColumn column)
        {
            try
            {
                var columnType = AccountsGridColumnTypeHelper.GetColumnTypeFromTag(newTag);
                // When the funds mask is on and tag "-3" is chosen, the user is warned. Answering
                // No turns the choice into None, so the column is reset instead of assigned.
                if (newTag == "-3" && _accountsPageData_fundsMaskOn)
                {
                    if (MessageBox.Show(Localizer.GetMessage(MessageId.FundsColumnShouldNotBeSelectedBecauseOfMasking), Localizer.GetMessage(MessageId.TrialBalance), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        columnType = AccountsGridColumnType.None;
                        newCaption = "None";
                    }
                }
                // The column's current type comes from its existing tag, not the new one.
                // HandleMenuItemNone stores an int 0 there, which is why ToString is used.
                AccountsGridColumnType columnTypeColumn =
                    AccountsGridColumnTypeHelper.GetColumnTypeFromTag(column.Tag.ToString());

                // Columns that previously held a mapped type get their colours reset to black on
                // white before being reassigned. This happens even if the new assignment is later
                // rejected.
                switch (columnTypeColumn)
                {
                    case AccountsGridColumnType.Subgroup:
                    case AccountsGridColumnType.Group:
                    case AccountsGridColumnType.Fund:
                    case AccountsGridColumnType.AccountBalance:
                        UltraGridHelper.SetColumnColors(column.Index, Color.Black, Color.White, _accountsPage_AccountsGrid);
                        break;
                }


                // Any new type not listed below leaves the column unchanged apart from the colour
                // reset and the resize.
                switch (columnType)
                {
                    case AccountsGridColumnType.AccountBalance:
                        HandleMenuItemBalance(newTag, newCaption, column);
                        ValidateAccountsGrid();
                        break;
                    case AccountsGridColumnType.Subgroup:

                    case AccountsGridColumnType.Group:

                    case AccountsGridColumnType.Fund:
                        HandleMenuItemNonBalance(newTag, newCaption, column);
                        ValidateAccountsGrid();
                        break;
                    case AccountsGridColumnType.None:
                        HandleMenuItemNone(column);
                        ValidateAccountsGrid();
                        break;
                }
                column.PerformAutoResize(PerformAutoSizeType.None, true);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Assigns a balance type only if every cell passes the numeric check. Otherwise the user
        /// is shown an error and the tag and caption stay as they were.
        /// </summary>
        private void HandleMenuItemBalance(string newTag, string newCaption, UltraGridColumn column)
        {
            try
            {
                UltraGridColumn columnLocal = column;
                bool doesColumnContainNumericsOnly = false;
                _accountsPage_AccountsGrid.SuspendFor(g =>
                {
                    // The result is captured in a local because SuspendFor takes a lambda.
                    doesColumnContainNumericsOnly = AccountsGridHelper.DoesColumnContainNumericsOnly(columnLocal.Index, g.Rows);
                });
                if (doesColumnContainNumericsOnly)
                {
                    // Empty cells become zero before formatting, so blank rows count as a zero
                    // balance.
                    UltraGridHelper.TransformEmptyIntoZero(_accountsPage_AccountsGrid, columnLocal.Index);
                    columnLocal.Tag = newTag;
                    columnLocal.Header.Caption = newCaption;
                    columnLocal.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                    columnLocal.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                    columnLocal.PerformAutoResize();
                    // Balance cells are disabled for editing. Group and fund columns, by contrast,
                    // are left editable.
                    columnLocal.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                    _accountsPage_AccountsGrid.SuspendFor(g =>
                    {
                        AccountsGridHelper.FormatBalancesInColumn(g, columnLocal.Index);
                    });
                }
                else
                {
                    ErrorHandler.DisplayMessageBox(MessageId.UltraGridContainsFormattedNumbers, MsgBoxStyle.OkOnly);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Text mappings such as group, subgroup and fund stay editable. Clearing Format drops any
        /// balance formatting applied earlier.
        /// </summary>
        private void HandleMenuItemNonBalance(string newTag, string newCaption, UltraGridColumn column)
        {
            try
            {
                column.Header.Caption = newCaption;
                column.Tag = newTag;
                column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                column.Format = string.Empty;
            }
            catch
            {
                throw;
            }
        }

        private void HandleMenuItemNone(UltraGridColumn column)
        {
            try
            {
                // Resetting to None gives the caption "V" and the tag 0, whatever caption was
                // passed by the caller.
                column.Header.Caption = "V";
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                column.Tag = 0;
                column.Format = string.Empty;
                // Cell values are restored from the original clipboard table, undoing changes such
                // as empty-to-zero made when the column was a balance.
                UltraGridHelper.RevertColumnToOriginalValues(_accountsPage_AccountsGrid, _clipBoardDataTable, _clipBoardDataTableOriginal, column.Index);
            }
            catch
            {
                throw;
            }
        }

        private void UnloadColumnMenu()
        {
            try
            {
                // The menu is only disposed while the flag says it is on. The flag is cleared in
                // every case, so repeated calls do nothing more.
                if (_accountsPageData_columnMenuOn)
                {
                    if (_accountsPage_columnMenu != null)
                    {
                        _accountsPage_columnMenu.MenuItems.Clear();
                        _accountsPage_columnMenu.Dispose();
                        _accountsPage_columnMenu = null;
                    }
                }

                _accountsPageData_columnMenuOn = false;
            }
            catch
            {
                throw;
            }
        }
        internal void SelectItemOnRoundingAccountComboBox(string comboItemText)
        {
            SelectItemOnRoundingAccountComboBox(_inUse_RoundingAccountComboBox, comboItemText);
        }

        internal void SelectItemOnRoundingAccountComboBox(ComboBox comboBox, string comboItemText)
        {
            try
            {
                // An empty or null argument falls back to the trial balance's rounding account
                // number. If that is empty too, the selection is left as is.
                comboItemText = string.IsNullOrEmpty(comboItemText) ? RoundingHelper.TrialBalanceRoundingAccountNumber(_trialBalanceEntity) : comboItemText;
                if (!string.IsNullOrEmpty(comboItemText))
                {
                    // FindStringExact returns -1 when no item matches, which clears the current
                    // selection.
                    comboBox.SelectedIndex = comboBox.FindStringExact(comboItemText);
                }
            }
            catch
            {
                throw;
            }
        }

        internal static string ExtractRoundingAccountNumberFromComboItemText(string comboItemText)
        {
            try
            {
                // Takes the text before the first colon, trimmed: "4000 : Rounding" gives "4000".
                // Text without a colon is returned whole after trimming, and null throws.
                return comboItemText.Split(':')[0].Trim();
            }
            catch
            {
                throw;
            }
        }

        private void HandleRoundByComboBoxSelectedIndexChanged()
        {
            try
            {
                // Delegates using whichever rounding-account combo box is currently in use.
                HandleRoundByComboBoxSelectedIndexChanged(_inUse_RoundingAccountComboBox);
            }
            catch
            {
                throw;
            }
        }
    }
}

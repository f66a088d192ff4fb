/*
 * Drives the accounts page of the import wizard: it validates the accounts grid, shows
 * diagnostics, and runs the import once the user confirms. ValidatePage_AccountsPage validates the
 * grid inside a wait cursor and suspended grid, colours rows and fills the blank, invalid and
 * duplicate counters. It then reports the first problem found and checks the rounding-account
 * choice and the pairing of group and subgroup columns. ExecuteAccountsPageImport asks its
 * confirmations in a fixed order, rounds grid columns, runs TextFileOrClipboardImporter and
 * records the result. Choosing a trial balance in the combo box updates the fund mask, fund column
 * and grouping names; clearing the choice releases _trialBalanceConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Common.UpgradeHelpers.VB6.Interop.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office.ClassConfig;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Data;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.TextFileOrClipboard;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Constants.App;
using Galdalin.TrialBalance.Infrastructure.Engagement;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using WinFormsLibrary = Galdalin.Common.UpgradeHelpers.VB6.Interop.Windows.Forms;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    /// <summary>
    /// Summary description for FormImportWizard.
    /// </summary>
    internal partial class FormImportWizard : Form, IFormImportWizard
    {
        /// <summary>
        /// Returns false as soon as the user declines a prompt, the quick-link check fails or the
        /// importer reports failure. It returns true only after a successful import, once the
        /// result, the imported workpaper id and the rounding-account flag have been recorded.
        /// </summary>
        private bool ExecuteAccountsPageImport()
        {
            // Only one of the overwrite or append confirmations is asked, chosen by the radio
            // button; the begin-conversion prompt follows in both cases.
            if (_accountsPage_OverwriteRadioButton.Checked)
            {
                if (!UserConfirmation.ConfirmImportOverwrite())
                {
                    return false;
                }
            }
            else if (!UserConfirmation.ConfirmImportAppend())
            {
                return false;
            }

            if (!UserConfirmation.ConfirmBeginConversion())
            {
                return false;
            }

            // Stops before anything is imported when the quick-link update status check for this
            // binder and workpaper fails.
            if (!QuickLinkHelper.CheckQuickLinkUpdateStatus(_binderGuid, _workpaperGuid))
            {
                return false;
            }


            // Rounding is applied to the grid columns before the request and result are built from
            // the form.
            ApplyRoundingToAccountsGridColumns();

            var importer = new TextFileOrClipboardImporter();
            var request = CreateTextFileOrClipboardImportRequestFromForm();
            // The result object goes to Execute with the request and is kept in _importResult only
            // when Execute returns true.
            var importResult = CreateTextFileOrClipboardImportResultFromForm(request);
            if (importer.Execute(request, importResult))
            {
                _importResult = importResult;
                TrialBalanceImported = _workpaperGuid;
                // Flags the rounding account chosen on this page, in the trial balance identified
                // by the connection; this runs only after a successful import.
                ImportConversionWizardDataCommands.SetRoundingAccountFlag(
                    this.GetRoundingAccountNumber_AccountsPage(),
                    _trialBalanceConnection.TrialBalanceIntId,
                    _trialBalanceConnection.Connection);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Runs the validation through SuspendFor on the grid, then refreshes the grid once. The
        /// result is created inside the callback, so it stays null unless SuspendFor invokes the
        /// callback.
        /// </summary>
        private AccountsGridValidationResult ValidateAccountsGrid()
        {
            using (new ScopeWaitCursor(this))
            {
                AccountsGridValidationResult result = null;
                _accountsPage_AccountsGrid.SuspendFor(g =>
                {
                    result = new AccountsGridValidationResult();
                    ValidateAccountsGrid(result);
                });
                _accountsPage_AccountsGrid.Refresh();
                return result;
            }
        }

        private void ValidateAccountsGrid(AccountsGridValidationResult result)
        {
            // Marks the first column with an ascending sort indicator and refreshes the grid
            // before the validator reads the table.
            AccountsGridColumns[0].SortIndicator = SortIndicator.Ascending;
            _accountsPage_AccountsGrid.Refresh();
            // The validator reads _clipBoardDataTable and fills result; it also gets the fund
            // column index and the group and subgroup column lists built below.
            var accountsGridValidator = new AccountsGridValidator(_clipBoardDataTable, result, this.AccountsPage_FundColumnIndex, GetGroupIndexColumns(), GetSubGroupIndexColumns());
            accountsGridValidator.Validate();
            // Rows are coloured after validation, using the table's column count, and the counts
            // are then copied to the diagnostics labels.
            Galdalin.TrialBalance.Import.AccountsGrid.RowColorizer.ColorizeRows(
                _accountsPage_AccountsGrid.Rows, _clipBoardDataTable.Columns.Count);
            UpdateDiagnostics(result);
        }

        private void UpdateDiagnostics(AccountsGridValidationResult result)
        {
            _accountsPage_DiagnosticsBlankCountLabel.Text = Convert.ToString(result.BlankCount);
            _accountsPage_DiagnosticsInvalidCountLabel.Text = Convert.ToString(result.InvalidCount);
            _accountsPage_DiagnosticsDuplicateCountLabel.Text = Convert.ToString(result.DuplicateCount);
        }

        /// <summary>
        /// Returns true when a message was shown. Only the first matching problem is reported, in
        /// this order: duplicates, blanks, invalid, long account, long description, long fund. For
        /// example, 2 duplicates and 5 blanks show only the duplicate error box.
        /// </summary>
        private bool ShowAccountsGridValidationMessage(AccountsGridValidationResult result)
        {
            if (result.DuplicateCount > 0)
            {
                ErrorHandler.DisplayMessageBox(MessageId.AlreadyFound);
            }
            else if (result.BlankCount > 0)
            {
                // An internal data report source gets its own blank-accounts message.
                UserConfirmation.Acknowledge(ImportSource == ImportSourceType.InternalDataReport
                    ? MessageId.EntityTypeConvertWizardBlankAccounts
                    : MessageId.BlankAccountsConfirmationMessage);
            }
            else if (result.InvalidCount > 0)
            {
                UserConfirmation.Acknowledge(MessageId.InvalidAccountsFound_PleaseRevise);
            }
            else if (result.IsAccountLongerThanMax)
            {
                UserConfirmation.Acknowledge(MessageId.InvalidOrLongAccounts_AccountsMoreThanFiveCharactersLongFound);
            }
            else if (result.IsDescriptionLongerThanMax)
            {
                UserConfirmation.Acknowledge(MessageId.InvalidOrLongDescription_DescMoreThanFiftyCharactersLongFound);
            }
            else if (result.IsFundLongerThanMax)
            {
                UserConfirmation.Acknowledge(MessageId.InvalidOrLongFund_FundMoreThanFifteenCharactersLongFound);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every column whose tag resolves to the Fund type is reset through HandleMenuItemNone,
        /// and the grid is refreshed after each reset.
        /// </summary>
        private void UnassignFundColumn()
        {
            // Unassign Fund Columns

            foreach (var ultraGridColumn in AccountsGridColumns)
            {
                if (AccountsGridColumnTypeHelper.GetColumnTypeFromTag(ultraGridColumn.Tag.ToString()) == AccountsGridColumnType.Fund)
                {
                    HandleMenuItemNone(ultraGridColumn);
                    _accountsPage_AccountsGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// Clicks on these labels and changes to the radio buttons only close any open column menu.
        /// </summary>
        private void AccountsPage_DiagnosticsBlankLabel_Click(Object eventSender, EventArgs eventArgs)
        {
            UnloadColumnMenu();
        }

        private void AccountsPage_RoundByLabel_Click(Object eventSender, EventArgs eventArgs)
        {
            UnloadColumnMenu();
        }

        private void AccountsPage_RoundingLabel_Click(Object eventSender, EventArgs eventArgs)
        {
            UnloadColumnMenu();
        }

        private void AccountsPage_OverwriteRadioButton_CheckChanged(Object eventSender, EventArgs eventArgs)
        {
            UnloadColumnMenu();
        }

        private void AccountsPage_AppendRadioButton_CheckChanged(Object eventSender, EventArgs eventArgs)
        {
            UnloadColumnMenu();
        }

        internal bool IsAccountInAccountsGrid(string accountNumber)
        {
            return AccountsGridHelper.IsAccountInAccountsGrid(_accountsPage_AccountsGrid, accountNumber);
        }

        /// <summary>
        /// The mask is on only when fund columns are supported and the trial balance has at least
        /// one fund account segment. The label shows one of two localized texts for the on and off
        /// states. When funds are unsupported, the label is hidden and cleared and the mask stays
        /// off.
        /// </summary>
        private void UpdateFundMask()
        {
            _accountsPageData_fundsMaskOn = false;
            if (SupportsFundColumn)
            {
                if (SqlQueriesWithoutEntity.CountFundAccountSegments(
                        _trialBalanceConnection.TrialBalanceIntId,
                        _trialBalanceConnection.Connection) > 0)
                {
                    _accountsPageData_fundsMaskOn = true;
                }

                _accountsPage_FundMaskLabel.Visible = true;
                _accountsPage_FundMaskLabel.Text =
                    Localizer.GetFormText(FormId, _accountsPageData_fundsMaskOn ? 3580 : 3575);
            }
            else
            {
                _accountsPage_FundMaskLabel.Visible = false;
                _accountsPage_FundMaskLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// With at least one row, this right-aligns the last column, activates the first row and
        /// sets the active-row, edit-cell and header appearance on band 0. Column 2 is
        /// right-aligned whether or not there are rows.
        /// </summary>
        private void AdjustAccountsGridStyles()
        {
            if (_accountsPage_AccountsGrid.Rows.Count > 0)
            {
                _accountsPage_AccountsGrid.Rows[0].Cells[AccountsGridColumns.Count - 1].Column.CellAppearance.TextHAlign = HAlign.Right;
                _accountsPage_AccountsGrid.Rows[0].Activate();
                var columnStyleOverrides = _accountsPage_AccountsGrid.DisplayLayout.Bands[0].Override;
                columnStyleOverrides.ActiveRowAppearance.BackColor = SystemColors.MenuHighlight;
                columnStyleOverrides.ActiveRowAppearance.ForeColor = Color.White;
                columnStyleOverrides.EditCellAppearance.BackColor = Color.White;
                columnStyleOverrides.EditCellAppearance.ForeColor = Color.Black;
                columnStyleOverrides.HeaderStyle = HeaderStyle.Standard;
                columnStyleOverrides.BorderStyleHeader = UIElementBorderStyle.Raised;
            }

            if (AccountsGridColumns[2] != null)
            {
                AccountsGridColumns[2].CellAppearance.TextHAlign = HAlign.Right;
            }
        }

        /// <summary>
        /// A selection loads the entity, refreshes the fund mask, and drops fund column assignments
        /// when the entity has no fund support. It then reloads grouping names and enables Round By
        /// and Next. Clearing the selection (index -1) empties and disables the rounding controls,
        /// releases the connection and disables Next.
        /// </summary>
        private void AccountsPage_EngagementTrialBalanceComboBox_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            if (_accountsPage_EngagementTrialBalanceComboBox.SelectedIndex != -1)
            {
                GaldalinTrace.WriteLineWithContext(_accountsPage_EngagementTrialBalanceComboBox.SelectedIndex.ToString(), 0);
                SelectTrialBalanceEntity();
                UpdateFundMask();
                if (!SupportsFundColumn)
                {
                    UnassignFundColumn();
                }

                PopulateGroupingListNames();
                EnableAccountsPageRoundByComboBox();
                _bottomPane_NextButton.Enabled = true;
            }
            else
            {
                ClearAccountsPage_RoundingAccountComboBox();
                DisableAccountsPage_RoundingAccountComboBox();
                DisableAccountsPageRoundByComboBox();

                _trialBalanceConnection.Release();

                _bottomPane_NextButton.Enabled = false;
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: the grid validation message, the
        /// rounding account, group and subgroup pairing, then the grouping lists. Returns true only
        /// when all of them pass.
        /// </summary>
        private bool ValidatePage_AccountsPage()
        {
            bool shouldContinue = true;

            AccountsGridValidationResult result = ValidateAccountsGrid();
            if (ShowAccountsGridValidationMessage(result))
            {
                shouldContinue = false;
            }
            else if (_accountsPage_RoundByComboBox.SelectedIndex > 0 && _accountsPage_RoundingAccountComboBox.SelectedIndex == -1)
            {
                UserConfirmation.AcknowledgeRoundingAccountRequiredForImport();
                shouldContinue = false;
            }
            else if (!CheckGroupColumns())
            {
                UserConfirmation.AcknowledgeCritical(MessageId.AHTBcontainsGroupingsOrSubgroupsThatCannotBePaired);
                shouldContinue = false;
            }
            else if (!CheckGroupingLists())
            {
                UserConfirmation.AcknowledgeCritical(MessageId.GroupingContainsSubgroupDataThatCannotBeMatched);
                shouldContinue = false;
            }

            return shouldContinue;
        }

        /// <summary>
        /// Returns the text after the first dot, or an empty string when the tag is null, empty or
        /// has no dot. For example, "x.12" gives "12" and "a.b.c" gives "b.c".
        /// </summary>
        private string GetColumnHeadingTagId(string tagValue)
        {
            string result;

            if (String.IsNullOrEmpty(tagValue))
            {
                result = String.Empty;
            }
            else if (tagValue.Contains("."))
            {
                int pos = tagValue.IndexOf(".");
                string id = tagValue.Substring(pos + 1);
                result = id;
            }
            else
                result = String.Empty;

            return result;
        }

        /// <summary>
        /// For each Group-typed column, collects its grouping-list id and grid column index. A null
        /// tag is read as an empty string, and the list is empty when group columns aren't
        /// supported.
        /// </summary>
        internal List<GroupTagColumnIndex> GetGroupIndexColumns()
        {
            List<GroupTagColumnIndex> result = new List<GroupTagColumnIndex>();
            if (!SupportsGroupColumns)
            {
                return result; //Just return empty result if this isn't a posting entity == no group columns for us to collect.
            }

            foreach (var ultraGridColumn in this.AccountsGridColumns)
            {
                string tag = (ultraGridColumn.Tag ?? string.Empty).ToString();
                if (!AccountsGridColumnTag.CheckColumnHeadingTagType(AccountsGridColumnType.Group, tag))
                {
                    continue;
                }

                int groupingListTag = AccountsGridColumnTag.GetGroupingListIntId(tag);
                GroupTagColumnIndex groupTagColumnIndex = new GroupTagColumnIndex()
                {
                    Tag = groupingListTag,
                    ColumnIndex = ultraGridColumn.Index
                };
                result.Add(groupTagColumnIndex);
            }

            return result;
        }

        /// <summary>
        /// Same as the group list, except that the id is the text after the first dot of the tag.
        /// If that text isn't an integer, Convert.ToInt32 throws.
        /// </summary>
        internal List<GroupTagColumnIndex> GetSubGroupIndexColumns()
        {
            List<GroupTagColumnIndex> result = new List<GroupTagColumnIndex>();
            if (!SupportsGroupColumns)
            {
                return result; //Just return empty result if this isn't a posting entity == no subgroup columns for us to collect.
            }

            foreach (var ultraGridColumn in this.AccountsGridColumns)
            {
                string tag = (ultraGridColumn.Tag ?? string.Empty).ToString();
                if (!AccountsGridColumnTag.CheckColumnHeadingTagType(AccountsGridColumnType.Subgroup, tag))
                {
                    continue;
                }

                int subgrouptag = Convert.ToInt32(GetColumnHeadingTagId(tag));
                result.Add(new GroupTagColumnIndex()
                {
                    Tag = subgrouptag,
                    ColumnIndex = ultraGridColumn.Index
                });
            }
            

            return result;
        }

        /// <summary>
        /// True when every subgroup id matches the id of some group column, and also when there are
        /// no subgroup columns. For example, groups {4, 7} with subgroups {7} pass, while subgroups
        /// {9} fail.
        /// </summary>
        private bool CheckGroupColumns()
        {
            List<GroupTagColumnIndex> groups = GetGroupIndexColumns();
            IEnumerable<int> groupTags = groups.Select(g => g.Tag);

            List<GroupTagColumnIndex> subgroups = GetSubGroupIndexColumns();

            IEnumerable<int> subgroupTags = subgroups.Select(sg => sg.Tag);

            return subgroupTags.All(subgroupTag => groupTags.Contains(subgroupTag));
        }

    }
}

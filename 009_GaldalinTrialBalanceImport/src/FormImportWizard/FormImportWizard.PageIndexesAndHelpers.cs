/*
 * Defines index enums for the pages of the wizard's three tab controls, plus small helper objects
 * that carry state for the accounts-grid steps. Each helper keeps its inputs and its result in
 * public fields: a caller sets the fields, calls the single method, then reads the result back.
 * Several hold the wizard itself as Wizard and act on its accounts grid and combo boxes to
 * populate, paste, validate, round balances and read cell values. Only some of the methods use
 * their UltraGrid parameter directly; the others reach the grid through Wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard : Form, IFormImportWizard
    {
        /// <summary>
        /// Page positions on the main tab; the Syvofen, Csa and text-file entries all share value
        /// 1, so the number alone cannot tell those pages apart.
        /// </summary>
        private enum PageIndex_MainTab
        {
            Undefined = -1,

            ImportSourcePage_0     = 0,
            SyvofenPage_1_Hidden  = 1,
            CsaPage_1_Hidden       = 1,
            TextFilePage_1         = 1,
            GroupingsPage_2_Hidden = 2,
            AccountsPage_4         = 4,
            SummaryPage_5          = 5,
        }

        /// <summary>
        /// Page positions on the Galdalin TB tab, with -1 as the value for no page.
        /// </summary>
        private enum PageIndex_GaldalinTbTab
        {
            Undefined              = -1,

            ImportSourcePage_0_Hidden = 0,
            GaldalinTbPage_1               = 1,
            SummaryPage_5             = 5,
        }

        /// <summary>
        /// On the third-party tab the Csa page has index 6, above Summary at 5, so the declaration
        /// order here is not index order.
        /// </summary>
        private enum PageIndex_ThirdPartyTab
        {
            Undefined              = -1,

            ImportSourcePage_0_Hidden = 0,
            SyvofenPage_1            = 1,
            GroupingsPage_2           = 2,
            CsaPage_6                 = 6,
            SummaryPage_5_Hidden      = 5,
        }

        private sealed partial class GroupingListMatcher
        {
            /// <summary>
            /// True when the grouping list's Id equals the integer grouping-list id that
            /// AccountsGridColumnTag reads from this matcher's tag.
            /// </summary>
            internal bool MatchesGroupingList(IGroupingListEntity gl) => gl.Id == AccountsGridColumnTag.GetGroupingListIntId(tag);
        }

        private sealed class SelectedColumnMatcher
        {
            public int selectedColumnIndex;

            /// <summary>
            /// Compares by the column's Index, so selectedColumnIndex must be set before this is
            /// used as a predicate.
            /// </summary>
            internal bool IsSelectedColumn(UltraGridColumn c) => c.Index == selectedColumnIndex;
        }

        private sealed class ColumnFormatter
        {
            public bool doesColumnContainNumericsOnly;
            public UltraGridColumn column;

            /// <summary>
            /// Stores AccountsGridHelper's numerics-only verdict for this column's rows in
            /// doesColumnContainNumericsOnly, for the caller to read afterwards.
            /// </summary>
            internal void CheckColumnNumericsOnly(UltraGrid g) { doesColumnContainNumericsOnly = AccountsGridHelper.DoesColumnContainNumericsOnly(column.Index, g.Rows); }
            internal void FormatColumnBalances(UltraGrid g) { AccountsGridHelper.FormatBalancesInColumn(g, column.Index); }
        }

        private sealed class AccountsGridPopulator
        {
            public bool                         accountsGridPopulated;
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;

            /// <summary>
            /// Fills the wizard's accounts grid, sets up the accounts page when that succeeds, and
            /// restyles the grid either way; accountsGridPopulated reports the outcome.
            /// </summary>
            internal void PopulateAndValidateGrid(UltraGrid g)
            {
                accountsGridPopulated = Wizard.PopulateAccountsGrid();

                // Validation, the round-by combo and the Next button are set up only after a
                // successful population; AdjustAccountsGridStyles below runs even on failure.
                if (accountsGridPopulated)
                {
                    Wizard.ValidateAccountsGrid();
                    Wizard._accountsPage_RoundByComboBox.PopulateRoundByComboBox();
                    Wizard._accountsPage_RoundByComboBox.SelectedIndex = 0;
                    // A Selvaren results file cannot continue until an engagement trial balance is
                    // picked; every other source can.
                    Wizard._bottomPane_NextButton.Enabled = (Wizard.ImportSource != ImportSourceType.SelvarenResultsFile) || (Wizard._accountsPage_EngagementTrialBalanceComboBox.SelectedIndex != -1);

                    // With no rows there is no first row to activate, so focus is not moved to
                    // Next.
                    if (Wizard._accountsPage_AccountsGrid.Rows.Count > 0)
                    {
                        Wizard._accountsPage_AccountsGrid.Rows[0].Activate();
                        Wizard._bottomPane_NextButton.Select();
                    }
                }

                Wizard.AdjustAccountsGridStyles();
            }
        }

        private sealed class ClipboardAccountsImporter
        {
            public bool                         result;
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;

            /// <summary>
            /// result is true only when the clipboard text went into the grid; the comma radio
            /// button decides whether the text is read as comma-delimited.
            /// </summary>
            internal void PasteClipboardAccounts(UltraGrid g)
            {
                result = Wizard.PopulateAccountsGridFromClipboardText(commaDelimited: Wizard._textFilePage_CommaDelimitedRadioButton.Checked);

                if (result)
                {
                    // Marks the first two columns as non-balance columns, tagged -1 and -2, with
                    // the headers Account # and Description.
                    Wizard.HandleMenuItemNonBalance("-1", "Account #", Wizard.AccountsGridColumns[0]);
                    Wizard.HandleMenuItemNonBalance("-2", "Description", Wizard.AccountsGridColumns[1]);
                    Wizard._accountsPage_AccountsGrid.AutoResizeColumns();
                    Wizard._accountsPage_AccountsGrid.Refresh();
                    // Cleared after the header calls above, so the flag ends false whatever those
                    // calls set.
                    Wizard._accountsPageData_gridHeaderChanged = false;
                }
            }
        }

        private sealed class ClipboardColumnCleaner
        {
            public int colIndex;

            /// <summary>
            /// colIndex is post-incremented, so successive values get indices 0, 1, 2 and so on;
            /// after three values it is 3, and it must be reset to 0 before starting a new row.
            /// </summary>
            internal string CleanClipboardText(string t) { return t.CleanupClipboardTextValue(colIndex++); }
        }

        private sealed class AccountsValidator
        {
            public AccountsGridValidationResult                           result;
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;

            /// <summary>
            /// A new result object on each call keeps findings from an earlier validation out of
            /// this one.
            /// </summary>
            internal void ValidateAccounts(UltraGrid g) { result = new AccountsGridValidationResult(); Wizard.ValidateAccountsGrid(result); }
        }

        private sealed class GroupTagFilter
        {
            public IEnumerable<int> groupTags;

            /// <summary>
            /// Enumerable.Contains throws when groupTags is null, so it must be set first.
            /// </summary>
            internal bool ContainsGroupTag(int subgroupTag) => groupTags.Contains(value: subgroupTag);
        }

        private sealed class BalanceRounder
        {
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;
            public RoundingLevel                roundingLevel;

            /// <summary>
            /// Rounds every cell of each account-balance column to roundingLevel and posts that
            /// column's total rounding difference to the rounding account.
            /// </summary>
            internal void RoundBalanceColumn(UltraGrid g)
            {
                foreach (UltraGridColumn c in Wizard.AccountsGridColumns)
                {
                    // Every column needs a non-null Tag, because ToString is called on it.
                    var ct = AccountsGridColumnTypeHelper.GetColumnTypeFromTag(c.Tag.ToString());

                    if (ct != AccountsGridColumnType.AccountBalance) continue;
                    var colIndex = c.Index;
                    // Empty cells become zero first, so every row has a value to parse and round.
                    UltraGridHelper.TransformEmptyIntoZero(g, colIndex);
                    var actualRoundingDifference = 0.0M;

                    foreach (UltraGridRow r in g.Rows)
                    {
                        var cell         = r.Cells[colIndex];
                        var originalValue = cell.Value.ToString().ExtractBalanceFromString();
                        var roundedValue = originalValue.RoundWithMidpointToCeiling(roundingLevel);
                        cell.Value = roundedValue.FormatBalanceForAccountsGrid();
                        // Difference is original minus rounded: if the level rounds to whole
                        // units, 10.40 gives 10 and +0.40, and 5.50 goes up to 6 and gives -0.50,
                        // a running total of -0.10.
                        var diff = originalValue - roundedValue;
                        actualRoundingDifference += diff;
                    }

                    // The summed difference is rounded to two decimal places before it is stored.
                    actualRoundingDifference = Math.Round(d: actualRoundingDifference, decimals: 2);
                    // With several balance columns, item.Balance ends with the last column's
                    // difference, while each column still gets its own
                    // SetRoundingAccountAmount_AccountsGrid call.
                    if (Wizard._accountsPage_RoundingAccountComboBox.SelectedItem is RoundingAccountComboItem item) { item.Balance = actualRoundingDifference; }

                    Wizard.SetRoundingAccountAmount_AccountsGrid(actualRoundingDifference, colIndex);
                }
            }
        }

        private sealed class RoundingDifferenceApplier
        {
            public RoundingAccountComboItem selectedItem;
            public int                      accountBalanceColumnIndex;
            public decimal                  roundDiff;

            /// <summary>
            /// Adds roundDiff to the rounding account's balance cell and writes it back formatted;
            /// nothing changes when the item has no DataRowView.
            /// </summary>
            internal void ApplyRoundingDifference(UltraGrid g)
            {
                var dr = selectedItem.DataRowView;
                if (dr != null)
                {
                    var currentBalance    = dr.CellAs<string>(accountBalanceColumnIndex);
                    var decCurrentBalance = GaldalinConvert.ToDecimal(currentBalance);
                    var decNewBalance     = decCurrentBalance + roundDiff;
                    var strNewBalance     = decNewBalance.FormatBalanceForAccountsGrid();
                    // The new value goes to the underlying DataRow; for example, a balance of
                    // 12.00 with roundDiff -0.10 becomes 11.90 before formatting.
                    dr.Row[columnIndex: accountBalanceColumnIndex] = strNewBalance;
                }
            }
        }

        private sealed class RoundingAccountReader
        {
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;
            public string                       roundingAccountNumber;

            internal void LoadRoundingAccountNumber(UltraGrid g)
            {
                // When the selection is not a RoundingAccountComboItem, including no selection,
                // roundingAccountNumber keeps its previous value.
                if (!(Wizard._accountsPage_RoundingAccountComboBox.SelectedItem is RoundingAccountComboItem selectedItem)) return;
                roundingAccountNumber = selectedItem.AccountNumber;
            }
        }

        private sealed class ClassificationChecker
        {
            public Galdalin.TrialBalance.Import.AoConvert.AoConvert aoConvert;

            /// <summary>
            /// True when no conversion's ExternalClassification equals cl, so with an empty
            /// conversion list every classification counts as unmapped; conversions are fetched
            /// again on each call.
            /// </summary>
            internal bool IsUnmappedClassification(string cl) => aoConvert.GetGaldalinTbClassificationConversions().All(c => c.ExternalClassification != cl);
        }

        private sealed class GridValueReader
        {
            public List<string[]>               gridCellValues;
            public Galdalin.TrialBalance.Import.FormImportWizard.FormImportWizard Wizard;

            /// <summary>
            /// One string array per grid row in cell order; every cell needs a non-null Value,
            /// since ToString is called on it.
            /// </summary>
            internal void ReadGridCellValues(UltraGrid g) { gridCellValues = Wizard._accountsPage_AccountsGrid.Rows.Select(row => row.Cells.Cast<UltraGridCell>().Select(c => c.Value.ToString()).ToArray()).ToList(); }
        }
    }
}

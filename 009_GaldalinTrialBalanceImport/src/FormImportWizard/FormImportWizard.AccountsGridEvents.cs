/*
 * Handles events for the import wizard's accounts grid. It sets up the grid's layout, selects a
 * cell's whole text when editing starts, passes column context-menu clicks to HandleClickMenuItem
 * with the stored column index, and colours rows that raise data errors. The SyvoFen and CSA pages
 * check rounding accounts with the same AccountHelper call, which reads the shared in-use rounding
 * account combo box and the trial balance entity. Nested helper classes hold grouping page state,
 * static delegate fields with matching instance methods, and closures. The closures carry the
 * owning form and captured values, such as the menu item, column index and tax years, into later
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Galdalin.Common.UpgradeHelpers.VB6.Controls.Infragistics;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6.Forms;
using Galdalin.Common.UpgradeHelpers.VB6.Library;
using Galdalin.Common.UpgradeHelpers.VB6.PropertyGrid;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Infrastructure.Factories;
using Galdalin.TrialBalance.BL.Office.Csa;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.SyvoFen;
using Galdalin.TrialBalance.Import.EventHandlers;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Import.PropertyGridAdapters;
using TrialBalanceLib;
using TrialBalanceLib.DAL;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard : Form, IFormImportWizard
    {
        /// <summary>
        /// Handles the InitializeLayout event so that the grid's layout could be customized.
        /// </summary>
        /// <param name="sender">Standard sender argument.</param>
        /// <param name="e">Standard event argument.</param>
        private void AccountsPage_AccountsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // The header, auto-size and header alignment settings go on band 0 only, so any child
            // bands keep their defaults.
            e.Layout.Bands[0].Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            e.Layout.Appearance.BackColor = Color.White;
            e.Layout.Bands[0].Override.ColumnAutoSizeMode = ColumnAutoSizeMode.Default;
            // IncludeHeader makes auto-sizing measure the caption as well as the cell values, so
            // headers are not cut off.
            e.Layout.Bands[0].Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.IncludeHeader;
            e.Layout.Bands[0].Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            // ExtendLastColumn stretches the last column to fill any width left over, so the grid
            // has no empty strip on the right.
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // A cell being edited keeps the same white and black colours as the rest of the white
            // grid.
            e.Layout.Override.EditCellAppearance.BackColor = Color.White;
            e.Layout.Override.EditCellAppearance.ForeColor = Color.Black;
            e.Layout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
        }

        /// <summary>
        /// Runs after every grid action but acts only when a cell has just entered edit mode.
        /// </summary>
        private void _accountsPage_AccountsGrid_AfterPerformAction(object sender, AfterUltraGridPerformActionEventArgs e)
        {
            if (e.UltraGridAction == UltraGridAction.EnterEditMode)
            {
                var activeCell = _accountsPage_AccountsGrid.ActiveCell;
                // An active cell or its editor can be null at this point, and either one ends the
                // handler quietly.
                if (activeCell == null)
                {
                    return;
                }
                var editor = activeCell.Editor;
                if (editor == null)
                {
                    return;
                }
                // Selecting all the text lets the user type over the old value instead of adding
                // to it.
                editor.SelectAll();
            }
        }

        /// <summary>
        /// Handles the ClickSubMenu event.
        /// </summary>
        /// <param name="sender">Standard sender argument.</param>
        /// <param name="e">Standard event argument.</param>
        private void AccountsPage_AccountsGrid_ClickSubMenu(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the ClickMenuItem event.
        /// </summary>
        /// <param name="sender">Standard sender argument.</param>
        /// <param name="e">Standard event argument.</param>
        private void AccountsPage_AccountsGrid_ClickMenuItem(object sender, EventArgs e)
        {
            // The cast throws if the sender is not a MenuItem, so this handler must be attached
            // only to menu items.
            var menuItem = (MenuItem)sender;
            // The stored column index tells the shared handler which grid column the chosen menu
            // item applies to.
            this.HandleClickMenuItem(menuItem, this.accountsPageData_selectedColumnIndex);
        }

        /// <summary>
        /// Handles the Error event.
        /// </summary>
        /// <param name="sender">Standard sender argument.</param>
        /// <param name="e">Standard event argument.</param>
        private void _accountsPage_AccountsGrid_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            // Only data errors are handled here. Every other error type passes through untouched.
            if (e.ErrorType == ErrorType.Data)
            {
                // The pattern match skips rows that are not bound to a DataRowView, including null
                // list objects.
                if (e.DataErrorInfo.Row.ListObject is DataRowView dataRowView)
                {
                    var row = dataRowView.Row;
                    // The item count of the underlying DataRow is used as the number of columns to
                    // colour.
                    RowColorizer.ColorizeRow(e.DataErrorInfo.Row, row, row.ItemArray.Length);
                }
            }
        }

        #region IFormImportWizard Members
        /// <summary>
        /// Explicit interface implementation that forwards to Form.ShowDialog, so callers using
        /// IFormImportWizard get a modal dialog and its result.
        /// </summary>
        DialogResult IFormImportWizard.ShowDialog()
        {
            return this.ShowDialog();
        }
        #endregion

        #region Event Handlers: FieldMapping Page
        #region Event Handlers: FieldMapping Page: AccountsGrid
        private void RemoveNewRoundingAccountRow(UltraGrid g)
        {
            // The pending rounding-account row is found through the DataRowView that the new
            // rounding account item holds.
            var row = _newRoundingAccountItem.DataRowView.Row;
            if (row != null)
            {
                // The row is removed from the clipboard data table, which takes the temporary row
                // out of that table.
                _clipBoardDataTable.Rows.Remove(row);
            }
            // The item is reset even when there was no row to remove, so no stale reference to it
            // remains.
            this.ResetNewRoundingAccountItem();
        }
        #endregion
        #endregion

        /// <summary>
        /// Holds the grouping page's state as plain properties with no logic. The empty constructor
        /// leaves the defaults: null lists and strings, false flags, zero indices and no selected
        /// radio button.
        /// </summary>
        internal class GroupingsPageStateInfo
        {
            /// <summary>
            /// Gets or sets whether the next SelectedIndexChanged event should be discarded.
            /// </summary>
            internal bool DiscardNextSelectedIndexChangedEvent { get; set; }

            internal List<string> ExternalGroupingListNames { get; set; }

            internal bool HasUnsavedChanges { get; set; }

            /// <summary>
            /// Gets or sets the name of the engagement grouping list to map to.
            /// </summary>
            internal string MapToEngagementGroupingListName { get; set; }

            internal int SelectedEngagementGroupingListIndex { get; set; }

            internal int SelectedExternalGroupingIndex { get; set; }

            internal RadioButton SelectedRadioButton { get; set; }

            internal string TaxGroupingListName { get; set; }

            /// <summary>
            /// Get a new <see cref="GroupingsPageStateInfo" /> object.
            /// </summary>
            public GroupingsPageStateInfo()
            {
            }
        }

        #region SyvoFen Import Page
        /// <summary>
        /// The same rounding account check is used for the SyvoFen and CSA pages; only the append
        /// radio button passed in differs, which decides whether the existing trial balance
        /// accounts count as well as the combo box items.
        /// </summary>
        private bool IsAccountValidForSyvofenPage(string a) => AccountHelper.IsAccountInListOrTrialBalance(a, _syvofenPage_AppendRadioButton.Checked, from object i in _inUse_RoundingAccountComboBox.Items select i.ToString(), _trialBalanceEntity);

        /// <summary>
        /// Same check as the SyvoFen version, but the CSA page's append radio button decides
        /// whether the trial balance accounts count. Combo box items are converted to strings with
        /// ToString before the comparison.
        /// </summary>
        private bool IsAccountValidForCsaPage(string a) => AccountHelper.IsAccountInListOrTrialBalance(a, _csaPage_AppendRadioButton.Checked, from object i in _inUse_RoundingAccountComboBox.Items select i.ToString(), _trialBalanceEntity);

        #region SyvoFen Import Page: Event Handlers
        /// <summary>
        /// The single static Instance and the static Func fields have types that match the instance
        /// methods below, which are one-line projections and filters used in queries.
        /// </summary>
        [Serializable]
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            public static Func<Galdalin.TrialBalance.Import.GaldalinTbXml.ClassificationElement, string> ClassificationIdSelector;

            public static Func<UltraGridCell, string> CellTextSelector;

            public static Func<UltraGridRow, string[]> RowValuesSelector;

            public static Func<UltraGridColumn, Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType> ColumnTypeSelector;

            public static Func<UltraGridColumn, bool> AccountBalanceColumnFilter;

            public static Func<UltraGridColumn, int> ColumnIndexSelector;

            public static Func<string, UltraGridColumn, string> ColumnTagAppender;

            public static Func<object, string> ItemTextSelector;

            public static Func<RoundingAccountComboItem, string> RoundingItemAccountSelector;

            public static Func<Galdalin.TrialBalance.Import.GaldalinTbXml.PeriodElement, Galdalin.TrialBalance.Import.GaldalinTbXml.DateElement> PeriodStartDateSelector;

            public static Func<RadioButton, bool> TabStopFilter;

            public static Func<RadioButton, bool> CheckedFilter;

            public static Func<Galdalin.TrialBalance.Import.Groupings.GroupingListNamePair, bool> NotGifiGroupingFilter;

            public static Func<object, string> ObjectTextSelector;

            public static Func<object, string> AlternateObjectTextSelector;

            public static Func<UltraGridColumn, string> ColumnCaptionSelector;

            public static Func<IGroupingListEntity, string> GroupingListNameSelector;

            public static Func<IWorkpaperEntity, bool> WorkpaperNotTrashFilter;

            public static Func<IWorkpaperEntity, string> WorkpaperNameSelector;

            public static Func<UltraGridColumn, bool> NotRowIdColumnFilter;

            public static Func<UltraGridColumn, bool> RowIdColumnFilter;

            public static Func<GroupTagColumnIndex, int> GroupTagIndexSelector;

            public static Func<GroupTagColumnIndex, int> SortGroupTagSelector;

            public static Func<IGroupingListEntity, bool> TaxEntityNumberZeroFilter;

            public static Func<IGroupingListEntity, int> SequenceSelector;

            internal string GetClassificationId(Galdalin.TrialBalance.Import.GaldalinTbXml.ClassificationElement c) => c.Id;

            /// <summary>
            /// The column tag is converted with ToString, so the column must have a non-null Tag.
            /// </summary>
            internal Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType GetColumnType(UltraGridColumn c) => AccountsGridColumnTypeHelper.GetColumnTypeFromTag(c.Tag.ToString());

            internal bool IsAccountBalanceColumn(UltraGridColumn c) => AccountsGridColumnTypeHelper.GetColumnTypeFromTag(c.Tag.ToString()) == Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType.AccountBalance;

            internal int GetColumnIndex(UltraGridColumn c) => c.Index;

            /// <summary>
            /// Builds a string of tags, each prefixed with C and ended with a comma. For example, a
            /// current value of "C1," and a column tag of 5 give "C1,C5,".
            /// </summary>
            internal string AppendColumnTag(string current, UltraGridColumn c) => current + string.Format("C{0},", c.Tag);

            internal string ToText(object i) => i.ToString();

            internal string GetAccountNumber(RoundingAccountComboItem item) => item.AccountNumber;

            internal Galdalin.TrialBalance.Import.GaldalinTbXml.DateElement GetStartDate(Galdalin.TrialBalance.Import.GaldalinTbXml.PeriodElement p) => p.StartDate;

            internal bool IsTabStop(RadioButton rb) => rb.TabStop;

            internal bool IsChecked(RadioButton rb) => rb.Checked;

            /// <summary>
            /// Ordinary string inequality is case-sensitive, so only a list named exactly "GIFI" is
            /// filtered out.
            /// </summary>
            internal bool IsNotGifiGrouping(Galdalin.TrialBalance.Import.Groupings.GroupingListNamePair renamedGroup) => renamedGroup.ExternalGroupingListName != "GIFI";

            internal string GetColumnCaption(UltraGridColumn c) => c.Header.Caption;

            internal string GetGroupingListName(IGroupingListEntity gl) => gl.Name;

            internal bool IsNotTrash(IWorkpaperEntity tb) => !tb.IsTrash;

            internal string GetWorkpaperName(IWorkpaperEntity tb) => tb.Name;

            /// <summary>
            /// Column keys are compared exactly with "rowid", and this method is the exact opposite
            /// of IsRowIdColumn.
            /// </summary>
            internal bool IsNotRowIdColumn(UltraGridColumn c) => c.Key != "rowid";

            internal bool IsRowIdColumn(UltraGridColumn c) => c.Key == "rowid";

            internal int GetGroupTagIndex(GroupTagColumnIndex g) => g.Tag;

            internal int GetSortGroupTag(GroupTagColumnIndex sg) => sg.Tag;

            /// <summary>
            /// Matches grouping lists whose TaxEntityNumber equals zero.
            /// </summary>
            internal bool IsTaxEntityNumberZero(IGroupingListEntity gl) => gl.TaxEntityNumber == 0;

            internal int GetSequence(IGroupingListEntity gl) => gl.Sequence;
        }

        /// <summary>
        /// Captures the owner form and a set of tax years. Both fields must be set before
        /// PopulateTaxYears runs, or the call dereferences null.
        /// </summary>
        private sealed class TaxYearClosure
        {
            public FormImportWizard Owner;

            public IEnumerable<int> taxYears;

            /// <summary>
            /// Fills the CSA page's tax year combo box with the captured years through the owner's
            /// PopulateTaxYearComboBox.
            /// </summary>
            internal void PopulateTaxYears() => Owner.PopulateTaxYearComboBox(Owner._csaPage_TaxYearComboBox, taxYears);
        }

        /// <summary>
        /// Captures the clicked menu item, the owner form and the column index so the menu choice
        /// can be applied to a grid later.
        /// </summary>
        private sealed class MenuClickClosure
        {
            public MenuItem menuItem;

            public FormImportWizard Owner;

            public int selectedColumnIndex;

            internal void ApplyColumnMenuChoice(UltraGrid g)
            {
                // The menu item's Tag encodes the column type and, for grouping columns, the
                // grouping list id, so every menu item needs a non-null Tag.
                string tag = menuItem.Tag.ToString();
                string caption = menuItem.Text;
                Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType accountsGridColumnType = AccountsGridColumnTypeHelper.GetColumnTypeFromTag(tag);
                // Only grouping list group and subgroup choices get a caption built from the
                // grouping list's name. All other choices keep the menu item's text.
                if (accountsGridColumnType == Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType.GroupingListGroup
                    || accountsGridColumnType == Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType.GroupingListSubgroup)
                {
                    // The grouping list id is taken from the tag for each list compared. If no
                    // list matches, FirstOrDefault yields null, and that null is passed on as the
                    // name.
                    string arg = Owner._trialBalanceEntity.GroupingLists.Where(gl => gl.Id == AccountsGridColumnTag.GetGroupingListIntId(tag)).Select(gl => gl.Name).FirstOrDefault();
                    caption = AccountsGridColumnCaption.BuildForGroupingList(arg, accountsGridColumnType);
                }
                // The captured index must be a valid position in AccountsGridColumns, or indexing
                // throws.
                Owner.HandleClickMenuItem(tag, caption, Owner.AccountsGridColumns[selectedColumnIndex]);
                // The column change is applied first, and then the same index and grid are passed
                // to EnsureNextRightColumnIsInView.
                Owner.EnsureNextRightColumnIsInView(selectedColumnIndex, g);
            }
        }

        private sealed partial class GroupingListMatcher
        {
            public string tag;
        }
        #endregion
        #endregion
    }
}

/*
 * Writes trial balance data rows into an Excel worksheet: account rows with their balances per
 * view column, journal entry detail rows and workpaper notes, plus group and subgroup summary
 * rows. Each row carries an id in column 1, a level code in column 3, an index in column 5 and a
 * name in column 6, and view column values start at column 7. RefreshDataAccount takes the current
 * row by reference and moves it past any journal entry detail rows it writes, which it groups in
 * Excel. RefreshDataGroups and RefreshDataSubgroups walk the grouping list in sequence order from
 * RowDataStart and record the last written row in _lastDataRow. Each row is then passed to
 * RefreshDataHide with a zero-balance check.
 */
using DocumentFormat.OpenXml.Office2013.Word;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Logic;
using static Galdalin.TrialBalance.Infrastructure.DelegateInstances;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    /// <summary>
    /// Handles the TB Workbook refresh
    /// </summary>
    public partial class TrialBalanceWorkbook
    {
        /// <summary>
        /// Writes one account row at excelRow and its journal entry lines below it, then moves
        /// excelRow to the last detail row; e.g. if one adjustment column has 3 lines and another
        /// has 1, rows excelRow+1 to excelRow+3 are grouped and excelRow grows by 3.
        /// </summary>
        private void RefreshDataAccount(_Worksheet sheet, ref int excelRow,
            List<IViewColumnEntity> viewColumns, IAccountEntity account,
            List<IJournalEntryLineEntity> journalEntryLines,
            List<IWriteUpJournalEntryEntity> writeupJournalEntries,
            List<IWorkpaperReferenceEntity> workpaperReferences)
        {

            // Account data
            SetDataValue(excelRow, 1, account.AccountIntId);
            // Level code for account rows; groups use G1, subgroups G2 and journal entry detail
            // rows G4.
            SetDataValue(excelRow, 3, "G3");
            SetDataValue(excelRow, 5, account.AccountCharNo);
            SetDataValue(excelRow, 6, account.Description);

            // Account columns
            int excelColumn = 7;
            // Every adjustment column writes its lines into the same rows under the account, so
            // only the tallest stack decides how many rows are used.
            int jeLinesMaxCount = 0;
            foreach (var viewColumn in viewColumns)
            {
                RefreshDataAccountColumn(sheet, excelRow, excelColumn, viewColumn, account,
                    journalEntryLines, writeupJournalEntries, workpaperReferences, out int jeLineCount);
                jeLinesMaxCount = Math.Max(jeLinesMaxCount, jeLineCount);
                excelColumn++;

                // Balance type: Group
                if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Adjustments)
                {
                    // An adjustment column takes three cells (entry id, label, amount or balance),
                    // so the next view column starts three to the right, e.g. adjustments at 7
                    // puts the next column at 10.
                    excelColumn = excelColumn + 2;
                }
            }

            // Group of additional rows for journal entries
            if (jeLinesMaxCount > 0)
            {
                // Excel: Group the additional rows
                sheet.Rows[string.Format("{0}:{1}", excelRow + 1, excelRow + jeLinesMaxCount)].Group();

                // Next line
                excelRow = excelRow + jeLinesMaxCount;
            }

            // The check is passed as a delegate, so the balance lookups run only if
            // RefreshDataHide invokes it.
            Func<bool> areAllBalancesZero = () =>
                RefreshDataAllBalancesZero(viewColumns, (periodBalanceType) => _trialBalance.AccountBalances[periodBalanceType][account].Balance);
            // Hide
            RefreshDataHide(_hideEmptyAccounts, sheet, excelRow, jeLinesMaxCount, areAllBalancesZero);
        }
        /// <summary>
        /// Chooses what to write for one view column by its balance type category and reports
        /// through jeLineCount how many detail rows it wrote below the account row.
        /// </summary>
        private void RefreshDataAccountColumn(_Worksheet sheet, int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, IAccountEntity account,
            List<IJournalEntryLineEntity> journalEntryLines,
            List<IWriteUpJournalEntryEntity> writeupJournalEntries,
            List<IWorkpaperReferenceEntity> workpaperReferences, out int jeLineCount)
        {
            // The out value must be set on every path; categories other than adjustments keep it
            // at zero, so they add no rows.
            jeLineCount = 0;

            switch (viewColumn.Column.BalanceType.Category)
            {
                case BalanceTypeCategory.Balance:
                case BalanceTypeCategory.AdjustedBalance:
                case BalanceTypeCategory.Variance:
                    {
                        RefreshDataAccountColumn_Balance(excelRow, excelColumn, viewColumn, account);
                        break;
                    }
                // Write-up entries are used only for a write-up trial balance, column id 2 and at
                // least one write-up entry; otherwise journal entry lines of matching type are
                // used, and the account's adjustment balance then goes in the third cell of the
                // block on the account row.
                case BalanceTypeCategory.Adjustments:
                    {
                        // Journal entries
                        if (_trialBalance.IsWriteUp && viewColumn.Column.Id == 2 && writeupJournalEntries.Any())    // Journal entries (Write-Up)
                        {
                            RefreshDataAccountColumn_WriteupJournalEntries(excelRow, excelColumn, writeupJournalEntries, out jeLineCount);
                        }
                        else                                            // Journal entry lines
                        {
                            RefreshDataAccountColumn_JournalEntries(excelRow, excelColumn, viewColumn, journalEntryLines, out jeLineCount);
                        }

                        // Balance
                        RefreshDataAccountColumn_Balance(excelRow, excelColumn + 2, viewColumn, account);
                        break;
                    }
                // A workpaper reference column holds a note only, with no detail rows.
                case BalanceTypeCategory.WorkpaperReference:
                    {
                        RefreshDataAccountColumn_WorkpaperReference(excelRow, excelColumn, viewColumn, workpaperReferences);
                        break;
                    }
                // Any other category leaves the cell empty.
                default:
                    break;
            }
        }
        /// <summary>
        /// Reads the account balance for this column; an adjustment balance of zero is left blank,
        /// while other categories write zero as a value.
        /// </summary>
        private void RefreshDataAccountColumn_Balance(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, IAccountEntity account)
        {
            // Balance
            var balance = _trialBalance.AccountBalances[viewColumn.Column][account].Balance;

            // Balance type: Group
            if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Adjustments &&
                balance == 0)
            {
                // Leaves the cell empty so adjustment columns show only accounts that actually
                // have an adjustment.
                return;
            }
            RefreshDataColumnBalance(excelRow, excelColumn, viewColumn, balance);
        }
        private void RefreshDataAccountColumn_JournalEntries(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, List<IJournalEntryLineEntity> journalEntryLines, out int lineCount)
        {
            lineCount = 0;

            // Lines are matched by comparing their journal entry type id with the column id, so
            // the column id doubles as the entry type.
            List<IJournalEntryLineEntity> jeLines = journalEntryLines.Where(l => l.JournalEntry.JournalEntryType.JournalEntryTypeIntId == viewColumn.Column.Id)
                                    .ToList();
            foreach (var j in jeLines)
            {
                // Incrementing before writing puts the first line at excelRow+1, directly under
                // the account row, and leaves lineCount equal to the number of lines written.
                lineCount += 1;
                RefreshDataAccountColumn_JournalEntry(excelRow + lineCount, excelColumn, viewColumn, j);
            }
        }
        private void RefreshDataAccountColumn_JournalEntry(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, IJournalEntryLineEntity journalEntryLine)
        {
            SetDataValue(excelRow, 3, "G4");
            SetDataValue(excelRow, excelColumn, journalEntryLine.JournalEntryLineId);
            // Type (First column data)
            if (viewColumn.Column.Id == 8)
            {
                // Only column 8 adds a type suffix to the abbreviation: Temporary adds T,
                // Permanent adds P and any other value adds nothing, e.g. abbreviation A,
                // Temporary and entry 15 give "AT - 15".
                string m3Abbr = ((M3Type)journalEntryLine.M3Type) switch
                {
                    M3Type.Temporary => "T",
                    M3Type.Permanent => "P",
                    _ => string.Empty
                };
                SetDataValue(excelRow, excelColumn + 1, $"{viewColumn.Column.Abbreviation}{m3Abbr} - {journalEntryLine.JournalEntry.JournalEntryNo}");
            }
            else
            {
                SetDataValue(excelRow, excelColumn + 1, $"{viewColumn.Column.Abbreviation} - {journalEntryLine.JournalEntry.JournalEntryNo}");
            }

            // Writes the net amount, e.g. debit 100 and credit 40 give 60.
            SetDataValue(excelRow, excelColumn + 2, journalEntryLine.Debit - journalEntryLine.Credit);
        }
        /// <summary>
        /// Writes every write-up entry in the list, one row each starting directly under the
        /// account row, with no filtering by column.
        /// </summary>
        private void RefreshDataAccountColumn_WriteupJournalEntries(int excelRow, int excelColumn,
            List<IWriteUpJournalEntryEntity> writeupJournalEntries, out int lineCount)
        {
            lineCount = 0;

            foreach (var writeupJournalEntry in writeupJournalEntries)
            {
                lineCount += 1;
                RefreshDataAccountColumn_WriteUpJournalEntry(excelRow + lineCount, excelColumn, writeupJournalEntry);
            }
        }
        private void RefreshDataAccountColumn_WriteUpJournalEntry(int excelRow, int excelColumn, IWriteUpJournalEntryEntity writeupJournalEntry)
        {
            SetDataValue(excelRow, 3, "G4");
            // The GUID is written as text in the id cell, where journal entry lines write their
            // line id.
            SetDataValue(excelRow, excelColumn, writeupJournalEntry.JournalEntryGuid.ToString());
            SetDataValue(excelRow, excelColumn + 1, $"{writeupJournalEntry.JournalType.Abbreviation}" +
                                                    $" - {writeupJournalEntry.JournalEntryCharNo}");
            SetDataValue(excelRow, excelColumn + 2, writeupJournalEntry.Amount);
        }
        private void RefreshDataAccountColumn_WorkpaperReference(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, List<IWorkpaperReferenceEntity> workpaperReferences)
        {
            // Takes the first reference whose Column compares equal with == to this view column.
            IWorkpaperReferenceEntity workpaperReference = workpaperReferences.FirstOrDefault(wpref => wpref.Column == viewColumn.Column);
            // Without a matching reference the cell stays empty.
            if (workpaperReference != null)
            {
                SetDataValue(excelRow, excelColumn, workpaperReference.Note);
            }
        }

        /// <summary>
        /// Writes one row per group from RowDataStart and sets _lastDataRow to the last row
        /// written.
        /// </summary>
        private void RefreshDataGroups(_Worksheet sheet,
            List<IViewColumnEntity> viewColumns)
        {
            int excelRow = RowDataStart;

            // Groups are written in Sequence order, one row each, with no detail rows in between.
            foreach (var group in _groupingList.Groups.OrderBy(g => g.Sequence).ToList())
            {
                RefreshDataGroup(sheet, ref excelRow, viewColumns, group);
                excelRow++;
                // Each group adds an equal share of this sheet's progress, e.g. a share of 20 over
                // 4 groups adds 5 per group.
                UpdateProgress(_progressBarPercentPerSheet / _groupingList.Groups.Count);
            }
            // If there are no groups, then add last progress (100%)
            if (_groupingList.Groups.Count == 0)
            {
                // With no groups nothing was written, excelRow is still RowDataStart and progress
                // is set to 100 directly.
                _lastDataRow = excelRow;
                UpdateProgress(100);
            }
            else
            {
                // The loop leaves excelRow one past the last written row, so one is subtracted.
                _lastDataRow = excelRow - 1;
            }
        }
        /// <summary>
        /// Writes one group row; groups have no detail rows, so RefreshDataHide gets a count of 0.
        /// </summary>
        private void RefreshDataGroup(_Worksheet sheet, ref int excelRow,
            List<IViewColumnEntity> viewColumns,
            IGroupEntity group)
        {
            // Group data
            SetDataValue(excelRow, 1, group.Id);
            SetDataValue(excelRow, 3, "G1");       // Level
            SetDataValue(excelRow, 5, group.FirstLevelIndex);
            SetDataValue(excelRow, 6, group.Name);

            // Group columns
            int excelColumn = 7;
            // Each view column takes a single cell here, including adjustment columns.
            foreach (var viewColumn in viewColumns)
            {
                RefreshDataGroupColumn(excelRow, excelColumn, viewColumn, group);
                excelColumn++;
            }

            Func<bool> areAllBalancesZero = () =>
                RefreshDataAllBalancesZero(viewColumns, (periodBalanceType) => _trialBalance.GroupBalances[periodBalanceType][group].Balance);
            // Hide
            RefreshDataHide(_hideEmptyGroups, sheet, excelRow, 0, areAllBalancesZero);
        }
        /// <summary>
        /// Writes the group's balance for one column, leaving zero adjustment balances blank as for
        /// accounts.
        /// </summary>
        private void RefreshDataGroupColumn(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, IGroupEntity group)
        {
            // Balance
            var balance = _trialBalance.GroupBalances[viewColumn.Column][group].Balance;

            // Balance type: Group
            if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Adjustments &&
                balance == 0)
            {
                return;
            }
            RefreshDataColumnBalance(excelRow, excelColumn, viewColumn, balance);
        }

        private void RefreshDataSubgroups(_Worksheet sheet,
            List<IViewColumnEntity> viewColumns)
        {
            int excelRow = RowDataStart;

            // Subgroups are flattened group by group in group Sequence order, and within each
            // group in subgroup Sequence order.
            foreach (var subgroup in _groupingList.Groups.OrderBy(g => g.Sequence).SelectMany(g => g.Subgroups.OrderBy(sg => sg.Sequence)).ToList())
            {
                RefreshDataSubgroup(sheet, ref excelRow, viewColumns, subgroup);
                excelRow++;
                // The subgroup total is counted again on each pass to split this sheet's progress
                // share evenly across subgroups.
                UpdateProgress(_progressBarPercentPerSheet / _groupingList.Groups.SelectMany(g => g.Subgroups.OrderBy(sg => sg.Sequence)).ToList().Count);
            }
            // If there are no subgroups, then add last progress (100%)
            if (_groupingList.Groups.SelectMany(g => g.Subgroups.OrderBy(sg => sg.Sequence)).ToList().Count == 0)
            {
                // With no subgroups nothing was written, so excelRow stays at RowDataStart and
                // progress jumps to 100.
                _lastDataRow = excelRow;
                UpdateProgress(100);
            }
            else
            {
                // excelRow is one past the last written row after the loop, so one is subtracted.
                _lastDataRow = excelRow - 1;
            }
        }
        private void RefreshDataSubgroup(_Worksheet sheet, ref int excelRow,
            List<IViewColumnEntity> viewColumns,
            ISubgroupEntity subgroup)
        {
            // Subgroup data
            SetDataValue(excelRow, 1, subgroup.Id);
            SetDataValue(excelRow, 3, "G2");       // Level
            // The index combines both levels, e.g. first level 2 and second level 3 give "2|3".
            SetDataValue(excelRow, 5, $"{subgroup.FirstLevelIndex}|{subgroup.SecondLevelIndex}");
            SetDataValue(excelRow, 6, subgroup.Name);

            // Subgroup columns
            int excelColumn = 7;
            foreach (var viewColumn in viewColumns)
            {
                RefreshDataSubgroupColumn(excelRow, excelColumn, viewColumn, subgroup);
                excelColumn++;
            }

            // Hiding uses the same _hideEmptyGroups flag as group rows and a detail row count of
            // 0.
            Func<bool> areAllBalancesZero = () =>
                RefreshDataAllBalancesZero(viewColumns, (periodBalanceType) => _trialBalance.SubgroupBalances[periodBalanceType][subgroup].Balance);
            // Hide
            RefreshDataHide(_hideEmptyGroups, sheet, excelRow, 0, areAllBalancesZero);
        }
        /// <summary>
        /// Writes the subgroup's balance for one column; a zero adjustment balance is left blank.
        /// </summary>
        private void RefreshDataSubgroupColumn(int excelRow, int excelColumn,
            IViewColumnEntity viewColumn, ISubgroupEntity subgroup)
        {
            // Balance
            var balance = _trialBalance.SubgroupBalances[viewColumn.Column][subgroup].Balance;

            // Balance type: Group
            if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.Adjustments &&
                balance == 0)
            {
                return;
            }
            RefreshDataColumnBalance(excelRow, excelColumn, viewColumn, balance);
        }
    }
}

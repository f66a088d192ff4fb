/*
 * Checks the rows of an imported accounts table and records problems both in a shared
 * AccountsGridValidationResult and as DataRow column errors. Column 0 holds the account number and
 * column 1 the description; fund, group and subgroup columns come from indices given at
 * construction, with -1 meaning no fund column. Validate builds the list of duplicate account
 * numbers once, then sends each row through blank checks, invalid checks, a duplicate lookup and
 * finally SetColumnError. ValidateRow does the same for one row after rebuilding the duplicate
 * list from the whole table. Each validated row appends a new row result to the shared result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridValidator
    {
        /// <summary>
        /// Texts written as DataRow column errors; SetColumnError chooses among them, with Blank
        /// taking precedence over Invalid.
        /// </summary>
        public const string BlankError = "Blank";
        public const string InvalidError = "Invalid";
        public const string DuplicateError = "Duplicate";

        /// <summary>
        /// Column index of the fund code, or -1 when there is none; ColumnsToTestForBlanks and the
        /// fund value lookup treat -1 as no fund column.
        /// </summary>
        private readonly int _fundColumnIndex;
        /// <summary>
        /// Group columns, each carrying a Tag; a subgroup column is paired with the group column
        /// that has the same Tag.
        /// </summary>
        private readonly List<FormImportWizard.GroupTagColumnIndex> _groupColumnIndices;
        private readonly AccountsGridValidationResult _result;
        private readonly List<FormImportWizard.GroupTagColumnIndex> _subgroupIndexColumns;
        private readonly DataTable _table;

        /// <summary>
        /// Upper-cased account numbers that occur more than once in the table. SetDuplicates
        /// rebuilds it before any row is checked, and IsDuplicate reads it, so it must be set
        /// first.
        /// </summary>
        private List<DuplicateAccount> _duplicates;

        internal AccountsGridValidator(DataTable table, AccountsGridValidationResult result,
            int fundColumnIndex, List<FormImportWizard.GroupTagColumnIndex> groupColumnIndices,
            List<FormImportWizard.GroupTagColumnIndex> subgroupColumnIndices)
        {
            _table = table;
            _result = result;
            _fundColumnIndex = fundColumnIndex;
            _groupColumnIndices = groupColumnIndices;
            _subgroupIndexColumns = subgroupColumnIndices;
        }

        /// <summary>
        /// Builds the duplicate list once, then validates every row in table order, appending one
        /// row result per row.
        /// </summary>
        public void Validate()
        {
            SetDuplicates();
            foreach (DataRow row in _table.Rows)
                ValidateRowInternal(row);
        }

        private void SetDuplicates()
        {
            // Account numbers are grouped case-insensitively by upper-casing, so "a100" and "A100"
            // count as duplicates of each other. A null account number in column 0 is grouped as empty.
            _duplicates = _table.Rows
                .Cast<DataRow>()
                .AsParallel()
                .GroupBy(r => (r.Field<string>(0) ?? string.Empty).ToUpper())
                .Where(g => g.Count() > 1)
                .Select(g => new DuplicateAccount(g.Key.ToUpper(), g.Count()))
                .ToList();
        }

        /// <summary>
        /// Rebuilds the duplicate list from the whole table, so one edited row is compared against
        /// the current contents of all rows, then validates only this row.
        /// </summary>
        public void ValidateRow(DataRow row)
        {
            SetDuplicates();
            ValidateRowInternal(row);
        }

        /// <summary>
        /// Pairs each subgroup column with the first group column that has the same Tag, and leaves
        /// out subgroups with no matching group. For example, group tag T at column 3 and subgroup
        /// tag T at column 4 give the pair (3, 4).
        /// </summary>
        private List<GroupSubgroupColumnPair> GetGroupSubroupPairs(
            List<FormImportWizard.GroupTagColumnIndex> groups, List<FormImportWizard.GroupTagColumnIndex> subgroups)
        {
            var result = new List<GroupSubgroupColumnPair>();
            foreach (FormImportWizard.GroupTagColumnIndex subgroupTagColumnIndex in subgroups)
            {
                FormImportWizard.GroupTagColumnIndex groupTagColumnIndex =
                    groups.FirstOrDefault(g => g.Tag == subgroupTagColumnIndex.Tag);
                if (groupTagColumnIndex != null)
                {
                    var groupSubgroupIndexColumnPair = new GroupSubgroupColumnPair(groupTagColumnIndex.ColumnIndex,
                        subgroupTagColumnIndex.ColumnIndex);
                    result.Add(groupSubgroupIndexColumnPair);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs blank and invalid checks on the row's cells, flags a duplicate account number, and
        /// then writes the findings to the row as column errors.
        /// </summary>
        private void ValidateRowInternal(DataRow row)
        {
            // Null cells become empty strings, so the length and content checks below never see
            // null.
            List<string> cellValues = row.CellsAs<string>().Select(v => v ?? string.Empty).ToList();
            int length = cellValues.Count;
            var rowResult = new AccountsGridValidationRowResult(length);
            _result.RowResults.Add(rowResult);

            // Get the group and subgroup columns and their pairs
            List<GroupSubgroupColumnPair> groupSubgroupPairs =
                GetGroupSubroupPairs(_groupColumnIndices, _subgroupIndexColumns);

            ValidateBlankInRow(cellValues, rowResult, _fundColumnIndex, groupSubgroupPairs);
            ValidateInvalidInRow(cellValues, rowResult, _fundColumnIndex, _groupColumnIndices, _subgroupIndexColumns);

            // The duplicate lookup is skipped when the account number is blank or invalid. This
            // also keeps IsDuplicate from upper-casing a null cell, because a null account number
            // has become empty and been marked blank.
            bool blanksOrInvalid = rowResult.InvalidCells[0] || rowResult.BlankCells[0];

            if (!blanksOrInvalid)
            {
                if (IsDuplicate(row))
                {
                    rowResult.IsDuplicateAccountNumber = true;
                }
            }

            SetColumnError(row, length, rowResult, _fundColumnIndex);
        }

        /// <summary>
        ///     Determines whether the specified account number is duplicated.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <exception cref="System.ArgumentNullException">row</exception>
        private bool IsDuplicate(DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            // Upper-cased to match the keys built by SetDuplicates. With rows "a100", "A100" and
            // "B2", the list holds A100 with count 2, and either of the first two rows matches.
            string accountNumber = row.Field<string>(0).ToUpper();
            return _duplicates.Any(d => d.AccountNumber == accountNumber);
        }

        /// <summary>
        /// Returns the columns that must not be empty: account number (0), description (1) and,
        /// when present, the fund column. A fund column of 4 gives [0, 1, 4].
        /// </summary>
        private List<int> ColumnsToTestForBlanks(int fundColumnIndex)
        {
            var columnsTokTest = new List<int>
                { 0, 1 };
            var columnsToTest = new List<int>();
            var blankColumnsToTestFor = new List<int>();
            blankColumnsToTestFor.AddRange(columnsTokTest);
            if (fundColumnIndex != -1)
                blankColumnsToTestFor.Add(fundColumnIndex);

            columnsToTest.AddRange(blankColumnsToTestFor);

            return columnsToTest;
        }

        private void ValidateBlankInRow(List<string> cellValues, AccountsGridValidationRowResult rowResult,
            int fundColumnIndex, List<GroupSubgroupColumnPair> groupSubgroupPairs)
        {
            List<int> blankColumnsToTestFor = ColumnsToTestForBlanks(fundColumnIndex);

            // Only null or empty counts as blank here; a value made only of whitespace passes and
            // is left to the invalid checks.
            foreach (int columnToTest in blankColumnsToTestFor.Where(columnToTest =>
                         string.IsNullOrEmpty(cellValues[columnToTest])))
            {
                rowResult.BlankCells[columnToTest] = true;
            }

            if (groupSubgroupPairs != null && groupSubgroupPairs.Any())
            {
                foreach (GroupSubgroupColumnPair groupSubgroupPair in groupSubgroupPairs)
                {
                    // A group cell is required only when its paired subgroup has a value: subgroup
                    // "2" with an empty or whitespace group marks the group cell blank.
                    if (!string.IsNullOrWhiteSpace(cellValues[groupSubgroupPair.Subgroup]))
                    {
                        if (string.IsNullOrWhiteSpace(cellValues[groupSubgroupPair.Group]))
                        {
                            rowResult.BlankCells[groupSubgroupPair.Group] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Validates the invalid in row.
        /// </summary>
        /// <param name="cellValues">The cell values.</param>
        /// <param name="rowResult">The row result.</param>
        private void ValidateInvalidInRow(List<string> cellValues, AccountsGridValidationRowResult rowResult,
            int fundColumnIndex, List<FormImportWizard.GroupTagColumnIndex> groupIndexColumns,
            List<FormImportWizard.GroupTagColumnIndex> subgroupColumns)
        {
            ValidateAccountNumber(cellValues, rowResult);

            ValidateAccountDescription(cellValues, rowResult);

            ValidateFund(cellValues, rowResult, fundColumnIndex);

            ValidateGroups(cellValues, rowResult, groupIndexColumns);

            ValidateSubgroups(cellValues, rowResult, subgroupColumns);
        }

        private void ValidateSubgroups(List<string> cellValues, AccountsGridValidationRowResult rowResult,
            List<FormImportWizard.GroupTagColumnIndex> subgroupTagColumns)
        {
            foreach (int subgroupTagColumn in subgroupTagColumns.Select(s => s.ColumnIndex))
            {
                string subgroupCell = cellValues[subgroupTagColumn];
                // The extension returns a number, and any value above zero is treated as invalid.
                if (subgroupCell.IsInvalidGroupIndex() > 0)
                {
                    rowResult.InvalidCells[subgroupTagColumn] = true;
                }
            }
        }

        private void ValidateGroups(List<string> cellValues, AccountsGridValidationRowResult rowResult,
            List<FormImportWizard.GroupTagColumnIndex> groupTagColumns)
        {
            foreach (int groupIndex in groupTagColumns.Select(g => g.ColumnIndex))
            {
                string cellValue = cellValues[groupIndex];

                if (cellValue.IsInvalidGroupIndex() > 0)
                {
                    rowResult.InvalidCells[groupIndex] = true;
                }
            }
        }

        private void ValidateFund(List<string> cellValues, AccountsGridValidationRowResult rowResult,
            int fundColumnIndex)
        {
            // Without a fund column, the value checked is an empty string.
            string fundValue = fundColumnIndex != -1 ? cellValues[fundColumnIndex] : string.Empty;

            // A fund code over 10 characters is only flagged here; SetColumnError reports it
            // later, and only when no blank or invalid cell exists.
            if (fundValue.Length > 10)
            {
                rowResult.IsFundLongerThanMax = true;
            }

            // Fund codes are checked with the same rule as account numbers.
            if (fundValue.IsInvalidAccountNumber() > 0)
            {
                rowResult.InvalidCells[fundColumnIndex] = true;
            }
        }

        private void ValidateAccountDescription(List<string> cellValues, AccountsGridValidationRowResult rowResult)
        {
            string accountDescriptionValue = cellValues[1];

            // A description over 255 characters is flagged separately from invalid content.
            if (accountDescriptionValue.Length > 255)
            {
                rowResult.IsDescriptionLongerThanMax = true;
            }

            if (accountDescriptionValue.IsInvalidAccountDescription() > 0)
            {
                rowResult.InvalidCells[1] = true;
            }
        }

        private static void ValidateAccountNumber(List<string> cellValues, AccountsGridValidationRowResult rowResult)
        {
            string accountNumber = cellValues[0];

            // An account number over 64 characters sets a flag instead of an invalid cell, so the
            // length error appears only when the row has no blank or invalid cells.
            if (accountNumber.Length > 64)
            {
                rowResult.IsAccountLongerThanMax = true;
            }

            if (accountNumber.IsInvalidAccountNumber() > 0)
            {
                rowResult.InvalidCells[0] = true;
            }
        }

        /// <summary>
        ///     Sets the column error.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="length">The length.</param>
        /// <param name="result">The result.</param>
        /// <param name="fundIndex">Index of the fund.</param>
        public void SetColumnError(DataRow row, int length, AccountsGridValidationRowResult result, int fundIndex)
        {
            bool blankOrInvalidFound = false;
            // Existing errors on each column are cleared before the new result is applied, so a
            // corrected cell loses its old message.
            for (var i = 0; i < length; i++)
            {
                string columnError = row.GetColumnError(i);
                if (!string.IsNullOrWhiteSpace(columnError))
                    row.SetColumnError(i, null);

                // Blank must trump Invalid
                if (result.BlankCells[i])
                {
                    row.SetColumnError(i, BlankError);
                    blankOrInvalidFound = true;
                }
                else if (result.InvalidCells[i])
                {
                    blankOrInvalidFound = true;
                    row.SetColumnError(i, InvalidError);
                }
            }

            if (blankOrInvalidFound)
            {
                return;
            }

            // The rest need only be set length is valid.
            // Don't set more than one blank or invalid per page to make sure you can see each
            // blank or invalid in the page
            if (result.IsAccountLongerThanMax)
            {
                row.SetColumnError(0, InvalidError);
            }

            // Set after the length error, so a long duplicate account number shows Duplicate
            // rather than Invalid in column 0.
            if (result.IsDuplicateAccountNumber)
            {
                row.SetColumnError(0, DuplicateError);
            }

            if (result.IsDescriptionLongerThanMax)
            {
                row.SetColumnError(1, InvalidError);
            }

            if (result.IsFundLongerThanMax)
            {
                row.SetColumnError(fundIndex, InvalidError);
            }
        }

        /// <summary>
        /// An upper-cased account number and how many rows carry it.
        /// </summary>
        public class DuplicateAccount
        {
            private readonly string _accountNumber;
            private readonly int _count;

            public string AccountNumber => _accountNumber;
            public int Count => _count;

            public DuplicateAccount(string accountNumber, int count)
            {
                _accountNumber = accountNumber;
                _count = count;
            }
        }

        /// <summary>
        /// Column indices of a group column and of the subgroup column paired with it by Tag.
        /// </summary>
        public struct GroupSubgroupColumnPair
        {
            public readonly int Group;
            public readonly int Subgroup;

            public GroupSubgroupColumnPair(int group, int subgroup)
            {
                Group = group;
                Subgroup = subgroup;
            }
        }
    }
}

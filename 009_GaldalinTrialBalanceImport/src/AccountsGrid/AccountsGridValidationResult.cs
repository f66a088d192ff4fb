/*
 * Sums up per-row validation results into grid-wide flags and counts, recomputed by scanning
 * RowResults on every read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridValidationResult
    {
        /// <summary>
        /// The readonly field behind a getter-only property lets callers add rows but not replace
        /// the list.
        /// </summary>
        private readonly List<AccountsGridValidationRowResult> _rowResults = new List<AccountsGridValidationRowResult>();

        public List<AccountsGridValidationRowResult> RowResults => _rowResults;

        public bool IsAccountLongerThanMax => RowResults.Any(r => r.IsAccountLongerThanMax);
        public bool IsDescriptionLongerThanMax => RowResults.Any(r => r.IsDescriptionLongerThanMax);
        public bool IsFundLongerThanMax => RowResults.Any(r => r.IsFundLongerThanMax);
        public int DuplicateCount => RowResults.Count(r => r.IsDuplicateAccountNumber);
        /// <summary>
        /// A row counts once however many of its cells are blank.
        /// </summary>
        public int BlankCount => RowResults.Count(r => r.BlankCells.Contains(true));
        public int InvalidCount => RowResults.Count(r => r.InvalidCells.Contains(true));
    }
}

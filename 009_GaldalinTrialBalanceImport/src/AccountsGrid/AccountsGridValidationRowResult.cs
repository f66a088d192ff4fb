/*
 * Records one grid row's validation outcome: per-cell blank and invalid flags plus row-level
 * length and duplicate flags.
 */
namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridValidationRowResult
    {
        /// <summary>
        /// Both arrays start all false, one slot per cell.
        /// </summary>
        public AccountsGridValidationRowResult(int cellCount)
        {
            BlankCells = new bool[cellCount];
            InvalidCells = new bool[cellCount];
        }
        public bool[] BlankCells { get; set; }
        public bool[] InvalidCells { get; set; }
        public bool IsAccountLongerThanMax { get; set; }
        public bool IsDescriptionLongerThanMax { get; set; }
        public bool IsDuplicateAccountNumber { get; set; }
        public bool IsFundLongerThanMax { get; set; }
        public int FundIndex { get; set; }
    }
}

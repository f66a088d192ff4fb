/*
 * Numbers twenty-five ratio classes from 1 to 25 with no gaps or aliases: balance sheet lines
 * first (1 to 12), then sales, cost of sales, expense, income and tax lines, with memo accounts
 * last at 25.
 */
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Ratio class must not change!<br/>
  /// will resolve mapping problems from table to constant
	/// </summary>
    public enum RatioClass
    {
        AccountReceivables = 1,
        Inventory = 2,
        OtherCurrentAssets = 3,
        /// <summary>
        /// Assets split here: 1 to 3 are current, 4 to 6 non-current.
        /// </summary>
        AccumulatedDepreciation = 4,
        GrossFixedAssets = 5,
        OtherNonCurrentAssets = 6,
        /// <summary>
        /// Liabilities run 7 to 10, current before non-current.
        /// </summary>
        AccountsPayable = 7,
        OtherCurrentLiabilities = 8,
        LongTermDebt = 9,
        OtherNonCurrentLiabilities = 10,
        OtherShareholdersEquity = 11,
        RetainedEarnings = 12,
        CreditSales = 13,
        OtherSales = 14,
        ReturnsAndAllowances = 15,
        CosDepreciation = 16,
        OtherCostOfSales = 17,
        DepreciationExpense = 18,
        OtherOperatingExpenses = 19,
        InterestIncome = 20,
        OtherIncome = 21,
        InterestExpense = 22,
        OtherExpense = 23,
        TaxExpense = 24,
        MemoAccounts = 25
    }
}

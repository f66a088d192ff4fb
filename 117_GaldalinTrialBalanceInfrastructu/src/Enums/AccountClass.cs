/*
 * Numbers eleven account classes from 1 to 11 with no gaps or aliases: balance sheet classes
 * first, then income and memo.
 */
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Account class must not change!
	/// </summary>
	public enum AccountClass
	{
		CurrentAsset = 1, 
		NonCurrentAsset = 2, 
		CurrentLiability = 3, 
		NonCurrentLiability = 4, 
		Equity = 5, 
		Revenue = 6, 
		CostOfSale = 7, 
		OperationExpense = 8, 
		OtherIncome = 9, 
		OtherExpense = 10, 
		MemoAccount = 11
	}
}

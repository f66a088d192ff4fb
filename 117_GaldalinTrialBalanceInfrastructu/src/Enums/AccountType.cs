namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Account type must not change!
	/// </summary>
	public enum AccountType
	{
		/// <summary>
		/// Starts at 1; zero matches no type.
		/// </summary>
		Assets = 1, 
		Liabilities = 2, 
		Equity = 3, 
		Revenue = 4, 
		Expenses = 5
	}
}

namespace Galdalin.TrialBalance.LegacyReports.Enums
{

	/// <summary>
	/// This enum is to choose whether FS reports show zero or blank for zero amounts
	/// </summary>
	public enum FormatShowZeroOrBlank
	{
		/// <summary>
		/// Starts at 1, so default value 0 matches neither member.
		/// </summary>
		ShowZero = 1,
		/// <summary>
		/// This enum is to format FS reports to show blank instead of  zero amounts
		/// </summary>
		ShowBlank = 2
	}
	/// <summary>
	/// This enum is to decide which type of columns the Refreshing, Rerranging, and Paging are working on
	/// </summary>
	public enum DbColumnType
	{
		/// <summary>
		/// Numbering skips 1, so values are not contiguous.
		/// </summary>
		Undefined = 0,
		BalanceColumnType = 2,
		JeColumnType = 3,
		VarianceColumnType = 4,
		WpRefColumnType = 5,
		PriorPeriodColumnType = 6,
		// Named by the reports but numbered nowhere in the tree: 8 on, past 7 (ColumnType.ForcedBalanceColumn, also
		// read back as a DbColumnType); the percentage difference column goes under both names, the alias last.
		NormalColumnType = 8,
		FormulaColumnType = 9,
		PdiffColumnType = 10,
		BalancedFlag = 11,
		PercentageDifferenceColumnType = PdiffColumnType
	}

}

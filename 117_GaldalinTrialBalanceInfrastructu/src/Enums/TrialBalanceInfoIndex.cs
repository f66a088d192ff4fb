namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Trial balance info index must not change!<br/>
  /// will resolve mapping problems from table to constant
  /// <remarks>If you add elements, also add to table Mapping.Init and list order TrialBalanceInfoKey</remarks>
	/// </summary>
	public enum TrialBalanceInfoIndex
	{
    /// <summary>
    /// Order and values must match the table mapping and the TrialBalanceInfoKey list.
    /// </summary>
    TBName = 1,
    TBIndex = 2,
    TBType = 3,
    // Aliases by which 019 asks for the same three (its switch names them as ordinals 1 to 3).
    GetTrialBalanceName = TBName,
    GetTrialBalanceIndex = TBIndex,
    GetWorkpaperType = TBType
	}
}

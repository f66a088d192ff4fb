namespace Galdalin.TrialBalance.Infrastructure.Enums
{
  /// <summary>
  /// Client sort option.
  /// </summary>
  public enum ClientSortOption
  {
    /// <summary>
    /// Starts at 1, so a default zero value matches no member.
    /// </summary>
    SortByClientId = 1,
    SortByClientName = 2,
    // Alias by which 019 names the sort by client id (number).
    ByClientNumber = SortByClientId
  }
}

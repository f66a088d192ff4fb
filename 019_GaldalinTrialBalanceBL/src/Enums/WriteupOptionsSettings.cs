namespace Galdalin.TrialBalance.BL.Enums
{
  public static class WriteupOptionsSettings
  {
    /// <summary>
    /// Default date for a new write-up entry.
    /// </summary>
    public enum Date
    {
      Today,
      Specific,
      Previous,
      // Aliases by which 129's write-up options dialog names the previous-entry date.
      Repeat = Previous,
      PreviousMonth = Previous,
    }

    /// <summary>
    /// Numbering starts at 1, unlike Date.
    /// </summary>
    public enum Reference
    {
      Increment = 1,
      Repeat = 2,
      Blank = 3,
      // Named by 129's write-up journal translator (the default for a journal type with no settings) and numbered
      // nowhere in the tree: 4 collides with no other member.
      Locked = 4,
    }

    public enum Account
    {
      Repeat = 1,
      Blank = 2,
      // Named by 129's write-up journal translator (the default for a journal type with no settings) and numbered
      // nowhere in the tree: 3 collides with no other member.
      Specific = 3,
      // Alias by which 129's write-up options dialog names the repeated account.
      Previous = Repeat,
    }
  }
}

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
    }

    /// <summary>
    /// Numbering starts at 1, unlike Date.
    /// </summary>
    public enum Reference
    {
      Increment = 1,
      Repeat = 2,
      Blank = 3,
    }

    public enum Account
    {
      Repeat = 1,
      Blank = 2,
    }
  }
}

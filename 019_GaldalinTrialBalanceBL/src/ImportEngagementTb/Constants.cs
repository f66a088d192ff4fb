/*
 * Fixed names for the engagement import. They cover the active image files and their keys for
 * standard and write-up trial balances, the images subdirectory, the HTML changes file and the
 * EngagementToday directory.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
  public static class Constants
  {
    public const string ActiveTbFileName = "tbactive.gif";
    public const string ImagesSubDirectory = "images";
    public const string ImportTbBalanceHtmlFilename = "ImportTBBalance.html";
    /// <summary>
    /// Image keys are strings ("1" for the standard image, "2" for the write-up image), not
    /// numbers.
    /// </summary>
    public const string ActiveImageKey = "1";
    public const string WriteupActiveImageKey = "2";
    public const string WriteupActiveImageFileName = "wtbactive.gif";
    public const string EngagementTodayDirectory = "EngagementToday";
  }
}

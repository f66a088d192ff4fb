/*
 * Collects option key names as compile-time string constants; the CEM keys are internal to this
 * assembly, and the rest are public.
 */
namespace Galdalin.TrialBalance.Infrastructure
{
  /// <summary>
  /// Option keys.
  /// </summary>
  public static class OptionKey
  {
    /// <summary>
    /// Internal constants are visible only inside this assembly or its declared friends, so outside
    /// code cannot use these keys.
    /// </summary>
    internal const string CEMNotRefresh = "CEM_NOT_REFRESH";
    internal const string CEMReadOnly = "CEM_READONLY";
    internal const string CEMShowTBLink = "CEM_SHOW_TB_LINK";
    internal const string CEMLckWkpaper = "CEM_LCK_WKPAPER";
    internal const string CEMSaveFrozenWP = "CEM_SAVE_FROZENWP";
    internal const string CEMSaveUnFrozenWP = "CEM_SAVE_FROZENWP";
    /// <summary>
    /// Public constants are copied into calling assemblies at compile time, so a changed key string
    /// reaches them only after they are rebuilt.
    /// </summary>
    public const string CitrixUser = "CitrixInstall";
    public const string DocFileDir = "Doc_File_Dir";
    public const string TickmarkPath = "TICKMARK_DIR";
    public const string TickmarkToolbar = "SHOW_TICKMARK_TOOLBAR";
    public const string TickmarkToolbarForWord = "SHOW_TICKMARK_TOOLBAR_WORD";
    public const string TickmarkToolbarForExcel = "SHOW_TICKMARK_TOOLBAR_EXCEL";
    public const string TBTemplatesPath = "TB_TEMPLATE_DIR";
    public const string AccountGroupingPath = "ACC_GRP_PACKAGE_DIR";
    public const string MillerFootNotesPath = "MILLER_FOOTNOTES_DIR";
    public const string iTBLinkDecimalPlaces = "iTBLinkDecimalPlaces";
    /// <summary>
    /// Here the key text differs from the member name, so search for the string when tracing where
    /// this option is stored.
    /// </summary>
    public const string ShowPostOutOfBalanceJE = "PROMPT_OUT_OF_BALANCE_JE";
    public const string AutoRefresh = "AUTO_REFRESH";
    public const string AutoRefreshOnPrint = "AUTO_REFRESH_ON_PRINT";
    public const string Update25 = "Update25";
    public const string UpdateToolbar = "UpdateToolbar";
    public const string PrintRefreshWarning = "CEM_PRINT_REFRESH_WARNING";
    public const string TBLinkInsertSetting = "TBLINK_INSERT_SETTING";
    /// <summary>
    /// This key text contains spaces, unlike the others, so it must be matched exactly as written.
    /// </summary>
    public const string AdminAppPath = "Admin App Path";
    public const string BKDEncryptionPath = "PRF";
    public const string CalculateSum = "CALCULATE_SUM";
  }
}

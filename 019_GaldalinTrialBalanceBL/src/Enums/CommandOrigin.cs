namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// Where a command came from.
  /// </summary>
  public enum CommandOrigin
  {
    Undetermined,
    VbaFacade,
    LegacyComFacade,
    Internal,
    Mock,
    // Named by 085's commands and numbered nowhere in the tree: 100 onward collide with no other member.
    CommandOriginFormMenu = 100,
    FileRibbon = 101,
    OffEdit = 102,
    Ribbon = 103,
    TBLinkInsertDialog = 104,
    Tool = 105,
    UIRibbonExcel = 106,
    // Aliases by which 057's Excel and Word VBA facades name their own origin.
    Mschart = VbaFacade,
    Shell = VbaFacade,
  }
}

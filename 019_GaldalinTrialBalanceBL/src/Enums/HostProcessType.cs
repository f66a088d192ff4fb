namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// Host process the code runs under.
  /// </summary>
  public enum HostProcessType
  {
    Anonymous,
    Excel,
    Word,
    Adobe,
    WM,
    Mock,
    // Alias by which 037's Word command context names its host.
    FromWord = Word,
    // Named by 057's legacy COM facades and numbered nowhere in the tree: 100 onward collide with no other member.
    ExcelLegacy = 100,
    ProClientLegacyCom = 101,
    TBComLogger = 102,
    eLegacyComFacade = 103,
    fensaTia = 104,
    fensaTiaEditor = 105,
    // Aliases by which 057 names the hosts above (the in-process Excel VBA facade, an unknown host).
    ExcelInProc = Excel,
    Unknown = Anonymous,
  }
}

using Galdalin.CommonLibrary.Enums;

namespace Galdalin.TrialBalance.BL.Enums
{
  /// <summary>
  /// M3 difference kind; the string code is what is stored or shown.
  /// </summary>
  public enum M3Type
  {
    [EnumStringCode ("")] Undefined = -1,
    [EnumStringCode ("N/A")] NotApplicable = 0,
    [EnumStringCode ("T")] Temporary = 1,
    [EnumStringCode ("P")] Permanent = 2,
    // Named by 129's journal entry dialogs (the M-3 choice a line's account allows) and numbered nowhere in the tree:
    // 3 to 7 collide with no other member; they carry no string code.
    M3 = 3,
    NonM3 = 4,
    Skip = 5,
    M3InvalidTemp = 6,
    M3NotFlagged = 7,
    // Aliases by which 129's journal entry dialogs name the unset and not-applicable kinds.
    Unknown = Undefined,
    None = NotApplicable,
    // Alias by which 129's journal entry dialog names the non-M-3 kind.
    NoM3 = NonM3,
  }
}

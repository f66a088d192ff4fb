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
  }
}

/*
 * Single-bit binder flag masks, each a distinct power of two, combinable with bitwise operators.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Constants
{
  public class BinderDbFlag
  {
    public const int NewCfrSelected = 0x00000020;
    public const int SyncStarted = 0x00000100;
    public const int NeverBeenSynced = 0x00002000;
    public const int CheckForDuplicateTabAndWorkpaperNamesNeeded = 0x00004000;
  }
}

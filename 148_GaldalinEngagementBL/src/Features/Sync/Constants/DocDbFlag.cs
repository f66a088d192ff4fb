/*
 * Single-bit document flag masks, each a distinct power of two, so several can be set and tested
 * together.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Constants
{
  internal class DocDbFlag
  {
    public const int Deleted = 0x00000001;
    public const int HistoryNeedsToBeUpdated = 0x00000004;
    public const int Updated = 0x00000080;
    public const int DynalinkExists = 0x00000800;
    public const int DestopUpdatesExists = 0x00008000;
  }
}

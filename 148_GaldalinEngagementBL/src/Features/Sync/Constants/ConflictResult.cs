/*
 * Integer conflict outcome codes; Remote and Local are opposite signs around Undecided, zero.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Constants
{
  public class ConflictResult
  {
    public const int ShowConflict = -100;
    public const int Remote = -1;
    public const int Undecided = 0;
    public const int Local = 1;
    public const int Skip = 100;
  }
}

/*
 * Single-bit document history flag masks, combinable with bitwise OR.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Constants
{
  internal class DocHistDbFlag
  {
    public const int FileChange = 0x00000002;
    public const int OtherChange = 0x00000004;
    public const int ConversionTo611 = 0x00000008;
  }
}

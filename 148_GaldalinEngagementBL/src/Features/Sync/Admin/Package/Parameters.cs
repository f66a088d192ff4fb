/*
 * Options for an admin package sync: package path and mode flags.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Admin.Package
{
  public class Parameters
  {
    public string PackagePath { get; set; }
    public bool CreateOrReceive { get; set; }
    public bool ReceiveOnly { get; set; }
  }
}

/*
 * Describes a test extraction of files matching a spec from an archive, with an optional password.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.Zip
{
  internal class ZipTestUnzipOperation : OperationBase
  {
    #region Properties -------------------------------------------------------

    public override OperationType Type
    {
      get { return OperationType.FileTestUnZip; }
    }

    public string ZipFile { get; set; }
    public string FileSpec { get; set; }
    public string Password { get; set; }

    #endregion
  }
}

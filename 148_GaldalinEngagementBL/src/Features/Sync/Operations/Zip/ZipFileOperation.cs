/*
 * Describes one zip job: the source file, the target archive and an optional password passed on to
 * the file access layer.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.Zip
{
  internal class ZipFileOperation : OperationBase
  {
    #region Properties -------------------------------------------------------

    public override OperationType Type
    {
      get { return OperationType.FileZip; }
    }

    public string File { get; set; }
    public string ZipFile { get; set; }
    public string Password { get; set; }

    #endregion
  }
}

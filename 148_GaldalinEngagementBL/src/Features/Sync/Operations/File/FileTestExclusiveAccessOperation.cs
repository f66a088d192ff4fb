/*
 * Names a file whose exclusive access the executor checks through the file access layer, with no
 * result returned.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileTestExclusiveAccessOperation : OperationBase
    {
        public override OperationType Type
        {
            get { return OperationType.FileTestExclusiveAccess; }
        }

        public string File { get; set; }
    }
}

/*
 * Holds a source file and a destination file, which the executor passes to the file access layer's
 * FileMove.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileMoveOperation : OperationBase
    {
        public override OperationType Type
        {
            get { return OperationType.FileMove; }
        }

        public string File { get; set; }
        public string DestinationFile { get; set; }
    }
}

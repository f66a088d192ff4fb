/*
 * Holds a file and a destination, which the executor passes unchanged to the file access layer's
 * FileMoveIfStartsWith.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileMoveIfExistOperation : OperationBase
    {
        public override OperationType Type
        {
            get { return OperationType.FileMoveIfExist; }
        }

        public string File { get; set; }
        public string Destination { get; set; }
    }
}

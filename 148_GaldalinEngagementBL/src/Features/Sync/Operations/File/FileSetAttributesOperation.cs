/*
 * Holds a file and the attribute flags to apply to it, which the executor passes to the file
 * access layer's FileSetAttributes.
 */
using System.IO;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileSetAttributesOperation : OperationBase
    {
        public override OperationType Type
        {
            get { return OperationType.FileSetAttributes; }
        }

        public string File { get; set; }
        public FileAttributes Attributes { get; set; }
    }
}

/*
 * Carries a file path to the file access layer and receives that file's write time back through
 * ResultCallBack.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileGetWriteTimeOperation : OperationBase
    {
        public override OperationType Type
        {
            get { return OperationType.FileGetWriteTime; }
        }

        public string File { get; set; }
        public Action<DateTime> ResultCallBack { get; set; }
    }
}

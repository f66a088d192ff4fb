/*
 * Runs file-system requests by switching on each request's Type and handing it to a handler that
 * unpacks its properties and calls the injected file access layer. ExecuteInternal is the entry
 * point, and types this class does not list fall through to the base class. The size and
 * write-time queries return their answers by invoking the request's ResultCallBack synchronously,
 * before the handler returns. The class owns the injected layer and releases it in Dispose, which
 * clears the field, so no request should be executed after Dispose.
 */
using System;
using System.IO;
using Galdalin.Engagement.BL.Features.FileAccess;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.File
{
    internal class FileOperationAccessLayer : OperationAccessLayerBase
    {
        private IFileAccessLayer _fileAccessLayer;

        public FileOperationAccessLayer(IFileAccessLayer fileAccessLayer)
        {
            _fileAccessLayer = fileAccessLayer;
        }

        /// <summary>
        /// The null check and the clearing of the field make a second Dispose call do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_fileAccessLayer != null)
            {
                _fileAccessLayer.Dispose();
                _fileAccessLayer = null;
            }
        }

        protected override void ExecuteInternal(IOperation operation)
        {
            // Each case casts with 'as', so a request whose class does not match its Type arrives
            // as null, and the handler throws ArgumentException instead of failing later with a
            // NullReferenceException.
            switch (operation.Type)
            {
                case OperationType.FileDelete:
                    ExecuteFileDelete(operation as FileDeleteOperation);
                    break;
                case OperationType.FileDeleteDirectory:
                    ExecuteFileDeleteDirectory(operation as FileDeleteDirectoryOperation);
                    break;
                case OperationType.FileGetSize:
                    ExecuteFileGetSize(operation as FileGetSizeOperation);
                    break;
                case OperationType.FileGetWriteTime:
                    ExecuteFileGetWriteTime(operation as FileGetWriteTimeOperation);
                    break;
                case OperationType.FileMove:
                    ExecuteFileMove(operation as FileMoveOperation);
                    break;
                case OperationType.FileMoveIfExist:
                    ExecuteFileMoveIfExist(operation as FileMoveIfExistOperation);
                    break;
                case OperationType.FileSetAttributes:
                    ExecuteFileSetAttributes(operation as FileSetAttributesOperation);
                    break;
                case OperationType.FileTestExclusiveAccess:
                    ExecuteFileTestExclusiveAccess(operation as FileTestExclusiveAccessOperation);
                    break;
                default:
                    // Types not listed here are left to the base implementation to handle.
                    base.ExecuteInternal(operation);
                    break;
            }
        }

        private void ExecuteFileDelete(FileDeleteOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }
            _fileAccessLayer.FileDelete(operation.File);
        }

        private void ExecuteFileDeleteDirectory(FileDeleteDirectoryOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }
            _fileAccessLayer.DeleteDirectory(operation.Directory, operation.Recursive);
        }

        private void ExecuteFileGetSize(FileGetSizeOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }

            // The size is read first and then handed to the callback, so a request without a
            // ResultCallBack fails only after the file has been queried.
            var size = _fileAccessLayer.FileGetSize(operation.File);
            operation.ResultCallBack(size);
        }

        private void ExecuteFileGetWriteTime(FileGetWriteTimeOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }

            // The callback runs on the executing thread before this method returns, so the value
            // is delivered by the time execution completes.
            DateTime writeTimeUtc = _fileAccessLayer.FileGetWriteTime(operation.File);
            operation.ResultCallBack(writeTimeUtc);
        }

        private void ExecuteFileMove(FileMoveOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }

            _fileAccessLayer.FileMove(operation.File, operation.DestinationFile);
        }


        private void ExecuteFileMoveIfExist(FileMoveIfExistOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }
            // The source and destination go through unchanged, and any condition on the move is
            // decided inside the file access layer.
            _fileAccessLayer.FileMoveIfStartsWith(operation.File, operation.Destination);
        }

        private void ExecuteFileSetAttributes(FileSetAttributesOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }
            _fileAccessLayer.FileSetAttributes(operation.File, operation.Attributes);
        }

        private void ExecuteFileTestExclusiveAccess(FileTestExclusiveAccessOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }
            // No callback is involved, so nothing from this check reaches the caller except an
            // exception thrown by the file access layer.
            _fileAccessLayer.FileTestExclusiveAccess(operation.File);
        }
    }
}

/*
 * Executes file-transfer operations by streaming bytes from one IFileAccessLayer to another. Any
 * other operation type goes to the base class. For a transfer, the source is opened first to get
 * its size and modified time. The size is reported, and the destination is opened with that size
 * and time. A multithreaded copy then reports progress. Nested finally blocks close the
 * destination first and the source last, even after a failure. This object owns both layers and
 * releases them in Dispose.
 */
using System;
using System.IO;
using Galdalin.CommonLibrary.IO;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.Infrastructure.Validation;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer
{
    internal class FileTransferOperationAccessLayer : OperationAccessLayerBase
    {
        #region Constructors

        /// <summary>
        /// Both layers are kept until Dispose, which disposes them, so the caller hands over
        /// ownership here.
        /// </summary>
        public FileTransferOperationAccessLayer(IFileAccessLayer sourceFileAccessLayer, IFileAccessLayer destinationFileAccessLayer)
        {
            _sourceFileAccessLayer = sourceFileAccessLayer;
            _destinationFileAccessLayer = destinationFileAccessLayer;
        }

        #endregion

        #region Public Methods

        public override void Dispose()
        {
            // Each field is nulled after it is disposed, so a second Dispose call does nothing.
            if (_sourceFileAccessLayer != null)
            {
                _sourceFileAccessLayer.Dispose();
                _sourceFileAccessLayer = null;
            }

            if (_destinationFileAccessLayer != null)
            {
                _destinationFileAccessLayer.Dispose();
                _destinationFileAccessLayer = null;
            }
        }   

        #endregion

        #region Protected Methods

        protected override void ExecuteInternal(IOperation operation)
        {
            // The "as" cast gives null if an object reports FileTransfer but is another class, and
            // ExecuteFileTransfer then throws.
            if (operation.Type == OperationType.FileTransfer)
                ExecuteFileTransfer(operation as FileTransferOperation);
            else
                base.ExecuteInternal(operation);
        }

        #endregion

        #region Private Methods

        private void ExecuteFileTransfer(FileTransferOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException("operation");
            }

            long sourceSize;
            DateTime sourceDateTimeModified;

            Stream sourceFileStream = null;

            try
            {
                sourceFileStream = _sourceFileAccessLayer.FileOpenReadStream(operation.SourceFile, out sourceSize, out sourceDateTimeModified, operation.DeleteSource);
                // If this throws, the outer finally still closes the source stream that was just
                // opened.
                operation.SetSizeCallBack(sourceSize);

                Stream destinationFileStream = null;

                try
                {
                    // The destination open receives the size and timestamp taken from the source,
                    // not values from the operation.
                    destinationFileStream = _destinationFileAccessLayer.FileOpenWriteStream(operation.DestinationFile, sourceSize, sourceDateTimeModified);
                    sourceFileStream.CopyToMultiThreaded(destinationFileStream, sourceSize, operation.SetBytesTransferredCallBack);
                }
                finally
                {
                    // This runs even if the open or the copy failed, so destinationFileStream may
                    // still be null when it reaches the close call.
                    _destinationFileAccessLayer.FileCloseWriteStream(destinationFileStream, operation.DestinationFile, sourceDateTimeModified);
                }
            }
            finally
            {
                // This runs last. If the source open threw, sourceFileStream is null here.
                // DeleteSource is passed again, matching the value given at open.
                _sourceFileAccessLayer.FileCloseReadStream(sourceFileStream, operation.SourceFile, operation.DeleteSource);
            }
        }

        #endregion

        #region Private Data Members

        private IFileAccessLayer _sourceFileAccessLayer;
        private IFileAccessLayer _destinationFileAccessLayer;

        #endregion
    }
}

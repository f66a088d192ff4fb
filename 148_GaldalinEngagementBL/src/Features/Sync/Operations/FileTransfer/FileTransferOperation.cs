/*
 * Describes one file copy: the source path, the destination path, whether the source is to be
 * deleted, and two progress callbacks. FileTransferOperationAccessLayer executes it. That layer
 * opens the source, reports the total size through SetSizeCallBack, streams the bytes to the
 * destination while reporting progress through SetBytesTransferredCallBack, and then closes both
 * files.
 */
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.Infrastructure.Logging;
using System;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonLibrary.Text;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer
{
    internal class FileTransferOperation : OperationBase
    {
        #region Constructors

        public FileTransferOperation()
        {

        }

        #endregion

        #region Public Properties

        public override OperationType Type
        {
            get { return OperationType.FileTransfer; }
        }

        public string SourceFile
        {
            get{ return _sourceFile; }
            set { _sourceFile = value; }
        }

        public string DestinationFile
        {
            get { return _destinationFile; }
            set { _destinationFile = value; }
        }

        /// <summary>
        /// The access layer invokes this once with the source length, before the destination is
        /// opened. It does not check for null, so this callback must be assigned before execution.
        /// </summary>
        public System.Action<long> SetSizeCallBack
        {
            get { return _setSizeCallBack; }
            set { _setSizeCallBack = value; }
        }

        /// <summary>
        /// Passed unchanged to the copy routine, which uses it to report progress during the
        /// transfer.
        /// </summary>
        public System.Action<long> SetBytesTransferredCallBack
        {
            get { return _setBytesTransferredCallBack; }
            set { _setBytesTransferredCallBack = value; }
        }

        /// <summary>
        /// The access layer passes this flag both when it opens and when it closes the source read
        /// stream.
        /// </summary>
        public bool DeleteSource
        {
            get{ return _deleteSource; }
            set{ _deleteSource = value; }
        }

        #endregion

        #region Private Data Members

        private string _sourceFile;
        private string _destinationFile;
        private System.Action<long> _setSizeCallBack;
        private System.Action<long> _setBytesTransferredCallBack;
        private bool _deleteSource;

        #endregion
    }
}

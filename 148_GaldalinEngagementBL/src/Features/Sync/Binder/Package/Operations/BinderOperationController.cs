/*
 * Supplies the operation queues a package binder sync runs on; each is created on first access
 * from an access-layer descriptor and cached in a field for later calls. The remote file and zip
 * queues, and one end of each file transfer queue, use Environment.MachineName, so work labelled
 * remote is bound to the machine running this code. The other transfer end and the database queue
 * draw on Parameters. Because each queue is fixed on first use, later changes to those Parameters
 * values never reach a queue already created.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Operations
{
    internal class BinderOperationController : Binder.Operations.BinderOperationController
    {
        #region Constructors and Destructors
        public BinderOperationController(IOperationQueueContainer operationQueueContainer,
            IWorkpaperOperationControllerFactory workpaperOperationControllerFactory, Parameters parameters, IStatusSink statusSink)
            : base(operationQueueContainer, workpaperOperationControllerFactory, parameters, statusSink)
        {
            // Stores the same Parameters reference that the base receives.
            _packageParameters = parameters;
        }
        #endregion

        #region Public Properties
        public override IOperationQueue RemoteFileOperationQueue
        {
            get
            {
                // A null field means not yet created, so GetOperationQueue runs once per field
                // unless it returns null, in which case the next access asks again.
                if (_remoteFileOperationQueue == null)
                {
                    var fileOperationAccessLayerInfo = new FileOperationAccessLayerInfo(Environment.MachineName);
                    _remoteFileOperationQueue = _operationQueueContainer.GetOperationQueue(fileOperationAccessLayerInfo);
                }

                return _remoteFileOperationQueue;
            }
        }

        public override IOperationQueue RemoteZipOperationQueue
        {
            get
            {
                if (_remoteZipOperationQueue == null)
                {
                    var zipOperationAccessLayerInfo = new ZipOperationAccessLayerInfo(Environment.MachineName);
                    _remoteZipOperationQueue = _operationQueueContainer.GetOperationQueue(zipOperationAccessLayerInfo);
                }

                return _remoteZipOperationQueue;
            }
        }

        public override IOperationQueue LocalFileTransferOperationQueue
        {
            get
            {
                if (_localFileTransferOperationQueue == null)
                {
                    // The local transfer queue passes the current machine name, then
                    // LocalComputerName; the remote transfer queue below passes the same two names
                    // in reverse order.
                    var fileTransferOperationAccessLayerInfo = new FileTransferOperationAccessLayerInfo(
                        Environment.MachineName, Parameters.LocalComputerName);
                    _localFileTransferOperationQueue =
                        _operationQueueContainer.GetOperationQueue(fileTransferOperationAccessLayerInfo);
                }

                return _localFileTransferOperationQueue;
            }
        }

        public override IOperationQueue RemoteFileTransferOperationQueue
        {
            get
            {
                if (_remoteFileTransferOperationQueue == null)
                {
                    var fileTransferOperationAccessLayerInfo =
                        new FileTransferOperationAccessLayerInfo(Parameters.LocalComputerName, Environment.MachineName);
                    _remoteFileTransferOperationQueue =
                        _operationQueueContainer.GetOperationQueue(fileTransferOperationAccessLayerInfo);
                }

                return _remoteFileTransferOperationQueue;
            }
        }

        public override IOperationQueue DatabaseOperationQueue
        {
            get
            {
                if (_databaseOperationQueue == null)
                {
                    // The descriptor combines both computer names, whether each side is a local
                    // file room, and the remote binder path, all read from Parameters at first
                    // access.
                    var databaseOperationAccessLayerInfo = new DatabaseOperationAccessLayerInfo(
                        Parameters.LocalComputerName, Parameters.RemoteComputerName, Parameters.LocalIsLocalFileRoom,
                        Parameters.RemoteIsLocalFileRoom, Parameters.RemoteBinderPath);
                    _databaseOperationQueue =
                        _operationQueueContainer.GetOperationQueue(databaseOperationAccessLayerInfo);
                }

                return _databaseOperationQueue;
            }
        }

        /// <summary>
        /// Package transfers treat the remote side as uncompressed; the archive controller
        /// overrides this with true.
        /// </summary>
        public override bool RemoteIsCompressed { get { return false; } }
        #endregion
        #region Protected Members
        protected Parameters _packageParameters;
        #endregion

    }
}

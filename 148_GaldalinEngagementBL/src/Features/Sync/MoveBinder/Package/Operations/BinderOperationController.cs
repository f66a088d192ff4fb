/*
 * Supplies the operation queues that a move-binder package sync works through, plus its
 * compression setting. Each queue getter builds an access-layer descriptor naming the machines
 * involved, asks the shared container for a matching queue, and caches the result for later reads.
 * The file and zip queues are keyed on this machine alone. The two file-transfer queues pair this
 * machine with the configured local computer, in opposite argument order. The database queue also
 * takes both file-room flags and the remote binder path.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Operations
{
	internal class BinderOperationController : Binder.Operations.BinderOperationController
	{
		/// <summary>
		/// Holds the same object passed to the base constructor, kept here with its
		/// package-specific type.
		/// </summary>
		protected Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters _packageParameters;

		public BinderOperationController(
			IOperationQueueContainer operationQueueContainer,
			IWorkpaperOperationControllerFactory workpaperOperationControllerFactory,
			Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters parameters,
			IStatusSink statusSink )
			: base( operationQueueContainer, workpaperOperationControllerFactory, parameters, statusSink ) 
		{
			_packageParameters = parameters;
		}

		public override IOperationQueue RemoteFileOperationQueue
		{
			get
			{
				// The null check means the container is asked only on the first read; every later
				// read returns the cached queue.
				if ( _remoteFileOperationQueue == null )
				{
					// Environment.MachineName is the machine this code runs on, so the queue is
					// tied to it.
					var layerInfo = new FileOperationAccessLayerInfo( Environment.MachineName );
					_remoteFileOperationQueue = _operationQueueContainer.GetOperationQueue( layerInfo );
				}

				return _remoteFileOperationQueue;
			}
		}

		public override IOperationQueue RemoteZipOperationQueue
		{
			get
			{
				if ( _remoteZipOperationQueue == null )
				{
					var layerInfo = new ZipOperationAccessLayerInfo( Environment.MachineName );
					_remoteZipOperationQueue = _operationQueueContainer.GetOperationQueue( layerInfo );
				}

				return _remoteZipOperationQueue;
			}
		}

		public override IOperationQueue LocalFileTransferOperationQueue
		{
			get
			{
				if ( _localFileTransferOperationQueue == null )
				{
					// For example, running on machine A with LocalComputerName B, this descriptor
					// gets (A, B), while the remote transfer queue below gets (B, A).
					var layerInfo = new FileTransferOperationAccessLayerInfo( Environment.MachineName, this.Parameters.LocalComputerName );
					_localFileTransferOperationQueue = _operationQueueContainer.GetOperationQueue( layerInfo );
				}

				return _localFileTransferOperationQueue;
			}
		}

		public override IOperationQueue RemoteFileTransferOperationQueue
		{
			get
			{
				if ( _remoteFileTransferOperationQueue == null )
				{
					var layerInfo = new FileTransferOperationAccessLayerInfo( Parameters.LocalComputerName, Environment.MachineName );
					_remoteFileTransferOperationQueue = _operationQueueContainer.GetOperationQueue( layerInfo );
				}

				return _remoteFileTransferOperationQueue;
			}
		}

		public override IOperationQueue DatabaseOperationQueue
		{
			get
			{
				if ( _databaseOperationQueue == null )
				{
					// The queue is cached from these five values as they stood on first access, so
					// later changes to Parameters do not reach it.
					var layerInfo = new DatabaseOperationAccessLayerInfo(
						Parameters.LocalComputerName,
						Parameters.RemoteComputerName,
						Parameters.LocalIsLocalFileRoom,
						Parameters.RemoteIsLocalFileRoom,
						Parameters.RemoteBinderPath );
					_databaseOperationQueue = _operationQueueContainer.GetOperationQueue( layerInfo );
				}

				return _databaseOperationQueue;
			}
		}

		/// <summary>
		/// Unlike the queue getters, this reads no parameter at all.
		/// </summary>
		public override bool RemoteIsCompressed
		{
			get
			{
				// Move Binder Package is always compressed when sent from the file room, regardless of whether or not the Remote is local
				return true;
			}
		}
	}
}

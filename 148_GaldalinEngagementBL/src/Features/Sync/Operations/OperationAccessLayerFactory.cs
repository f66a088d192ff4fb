/*
 * Builds the access layer that executes one kind of sync operation, chosen by the info's Type.
 * File and zip layers get one file access layer for the info's computer name. File transfer gets
 * separate source and destination file access layers, database gets local and remote settings plus
 * a package path, and lock takes no settings. Each call creates new objects.
 */
using System;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Lock;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
	public class OperationAccessLayerFactory : IOperationAccessLayerFactory
	{
		public IOperationAccessLayer CreateOperationAccessLayer(IOperationAccessLayerInfo operationAccessLayerInfo)
		{
			// The info object must be of the class matching its Type; otherwise the as cast yields
			// null and the helper throws on its first member access.
			switch (operationAccessLayerInfo.Type)
			{
				case OperationAccessLayerType.File:
					return CreateFileOperationAccessLayer(operationAccessLayerInfo as FileOperationAccessLayerInfo);

				case OperationAccessLayerType.Database:
					return CreateDatabaseOperationAccessLayer(operationAccessLayerInfo as DatabaseOperationAccessLayerInfo);

				case OperationAccessLayerType.Lock:
					return CreateLockOperationAccessLayer(operationAccessLayerInfo as LockOperationAccessLayerInfo);

				case OperationAccessLayerType.FileTransfer:
					return CreateFileTransferOperationAccessLayer(operationAccessLayerInfo as FileTransferOperationAccessLayerInfo);

				case OperationAccessLayerType.Zip:
					return CreateZipOperationAccessLayer(operationAccessLayerInfo as ZipOperationAccessLayerInfo);

				default:
					// Any Type outside the five handled values throws here.
					throw new ArgumentOutOfRangeException();
			}
		}

		private IOperationAccessLayer CreateFileOperationAccessLayer(FileOperationAccessLayerInfo fileOperationAccessLayerInfo)
		{
			// The file access layer is picked by the computer name the operation targets.
			var fileAccessLayer = new FileAccessLayerFactory().CreateFileAccessLayer(fileOperationAccessLayerInfo.ComputerName);	
			return new FileOperationAccessLayer(fileAccessLayer);
		}

		private IOperationAccessLayer CreateDatabaseOperationAccessLayer(DatabaseOperationAccessLayerInfo databaseOperationAccessLayerInfo)
		{
			// Passes both endpoints' computer names and file room flags, then the package path, in
			// the constructor's parameter order.
			return new DatabaseOperationAccessLayer(
				
				databaseOperationAccessLayerInfo.LocalComputerName,
				databaseOperationAccessLayerInfo.RemoteComputerName,
				databaseOperationAccessLayerInfo.LocalIsLocalFileRoom,
				databaseOperationAccessLayerInfo.RemoteIsLocalFileRoom,
				databaseOperationAccessLayerInfo.PackagePath);
		}

		private IOperationAccessLayer CreateLockOperationAccessLayer(LockOperationAccessLayerInfo lockOperationAccessLayerInfo)
		{
			// The lock info carries nothing this layer uses, so it is ignored.
			return new LockOperationAccessLayer();
		}

		private IOperationAccessLayer CreateFileTransferOperationAccessLayer(FileTransferOperationAccessLayerInfo fileTransferOperationAccessLayerInfo)
		{
			// One factory builds both ends, so a transfer can read files on one computer and write
			// them on another.
			IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
			var sourceFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(fileTransferOperationAccessLayerInfo.SourceComputerName);
			var destinationFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(fileTransferOperationAccessLayerInfo.DestinationComputerName);
			return new FileTransferOperationAccessLayer(sourceFileAccessLayer, destinationFileAccessLayer);
		}

		private IOperationAccessLayer CreateZipOperationAccessLayer(ZipOperationAccessLayerInfo zipOperationAccessLayerInfo)
		{
            var fileAccessLayer = new FileAccessLayerFactory().CreateFileAccessLayer(zipOperationAccessLayerInfo.ComputerName);
            return new ZipOperationAccessLayer(fileAccessLayer);
		}
	}
}

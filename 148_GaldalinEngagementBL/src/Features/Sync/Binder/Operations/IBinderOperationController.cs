/*
 * Declares a disposable controller for a binder sync run. It exposes its Parameters, eight
 * operation queues (local and remote for file, zip and file transfer work, and one each for
 * database and lock work), local and remote bulk workpaper locks, and workpaper operation
 * controllers, with the Knowledge Coach one also exposed on its own. Execute and Stop act on the
 * whole run, while Prioritize and GetWorkpaperProgress take a single WorkpaperGuid.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    public interface IBinderOperationController : IDisposable
    {
        Parameters Parameters { get; }
        Sync.Operations.IOperationQueue LocalFileOperationQueue { get; }
        Sync.Operations.IOperationQueue RemoteFileOperationQueue { get; }
        Sync.Operations.IOperationQueue LocalZipOperationQueue { get; }
        Sync.Operations.IOperationQueue RemoteZipOperationQueue { get; }
        Sync.Operations.IOperationQueue LocalFileTransferOperationQueue { get; }
        Sync.Operations.IOperationQueue RemoteFileTransferOperationQueue { get; }
        Sync.Operations.IOperationQueue DatabaseOperationQueue { get; }
        Sync.Operations.IOperationQueue LockOperationQueue { get; }
        /// <summary>
        /// Unlike the queues, both bulk workpaper locks have setters, so a caller can assign or
        /// replace them while the controller is alive.
        /// </summary>
        ResourceLock LocalBulkWorkpaperLock { get; set; }
        ResourceLock RemoteBulkWorkpaperLock { get; set; }
        IWorkpaperOperationController KnowledgeCoachWorkpaperOperationController { get; }
        IEnumerable < IWorkpaperOperationController > WorkpaperOperationControllers { get; }
        /// <summary>
        /// Read-only flags telling whether the local and the remote side are compressed.
        /// </summary>
        bool LocalIsCompressed { get; }
        bool RemoteIsCompressed { get; }
        void Execute();
        void Prioritize(WorkpaperGuid workpaperGuid);
        /// <summary>
        /// Progress is returned as an int for the given workpaper.
        /// </summary>
        int GetWorkpaperProgress(WorkpaperGuid workpaperGuid);
        void Stop();
    }
}

/*
 * Package binder operation controller that differs only in reporting the remote side as
 * compressed. Every queue, including the file and zip queues bound to the current machine, is
 * inherited unchanged.
 */
using Galdalin.Engagement.BL.Features.Sync.Binder.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Operations
{
    internal class ArchiveBinderOperationController : BinderOperationController
    {
        public ArchiveBinderOperationController(IOperationQueueContainer operationQueueContainer,
            IWorkpaperOperationControllerFactory workpaperOperationControllerFactory, Parameters parameters,
            IStatusSink statusSink)
            : base(operationQueueContainer, workpaperOperationControllerFactory, parameters, statusSink)
        {
        }

        /// <summary>
        /// Overrides the false returned by the package controller.
        /// </summary>
        public override bool RemoteIsCompressed { get { return true; } }

    }
}

/*
 * Declares disposable operation queues, each tied to an IOperationAccessLayerInfo, and a
 * disposable container that hands out the queue for a given info.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.Sync.Operations;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
    public interface IOperationQueue : IDisposable
    {
        IOperationAccessLayerInfo OperationAccessLayerInfo { get; }
        /// <summary>
        /// The prioritize flag is given on each Queue call; Reprioritize is a separate call that
        /// takes only the operation.
        /// </summary>
        void Queue(IOperation operation, bool prioritize);
        void Reprioritize(IOperation operation);
    }

    public interface IOperationQueueContainer : IDisposable
    {
        IOperationQueue GetOperationQueue(IOperationAccessLayerInfo operationAccessLayerInfo);
    }
}

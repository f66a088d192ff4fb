using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Lock
{
    /// <summary>
    /// Describes the lock layer; layers whose info compares equal are treated as the same layer.
    /// </summary>
    internal class LockOperationAccessLayerInfo : IOperationAccessLayerInfo
    {
        /// <summary>
        /// Type Accessor.
        /// </summary>
        public OperationAccessLayerType Type
        {
            get { return OperationAccessLayerType.Lock; }
        }

        /// <summary>
        /// Maximum number of threads.
        /// </summary>
        public int MaxThreads
        {
            // A single thread runs every lock release, so releases happen one at a time in queue
            // order.
            get { return 1; }
        }

        /// <summary>
        /// Equatability.
        /// </summary>
        /// <param name="operationAccessLayerInfo"></param>
        /// <returns></returns>
        public bool Equals(IOperationAccessLayerInfo operationAccessLayerInfo)
        {
            // Any two instances count as equal, so the engine sees only one lock layer.
            return (operationAccessLayerInfo is LockOperationAccessLayerInfo);
        }
    }
}

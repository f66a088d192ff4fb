using System;
using Galdalin.CommonLibrary.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Lock
{
    internal class LockOperationAccessLayer : OperationAccessLayerBase
    {
        /// <summary>
        /// Execute (override).  Adds Lock/unLock to base while deferring to base for other operations.
        /// </summary>
        /// <param name="operation"></param>
        protected override void ExecuteInternal(IOperation operation)
        {
            // Only LockUnlock is handled here; every other type falls through to the standard
            // handling in the base class.
            if (operation.Type == OperationType.LockUnlock)
                this.ExecuteLockUnlock(operation as LockUnlockOperation);
            else
                base.ExecuteInternal(operation);
        }

        /// <summary>
        /// Execute Lock/Unlock
        /// </summary>
        /// <param name="operation"></param>
        private void ExecuteLockUnlock(LockUnlockOperation operation)
        {
            // The as-cast gives null when an operation reports LockUnlock but is a different
            // class, so that case is rejected.
            if (operation is null)
                throw new ArgumentException("operation");
            // Throws a NullReferenceException if ResourceLock was never set.
            operation.ResourceLock.UnLock(operation.LockDescription);
        }
    }
}

/*
 * Holds the data for a LockUnlock operation. LockOperationAccessLayer sends this type to
 * ExecuteLockUnlock, which calls UnLock on ResourceLock with LockDescription.
 */
using System;
using System.Threading;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Lock
{
    /// <summary>
    ///  Lock Unlock Operations.
    /// </summary>
    internal class LockUnlockOperation : OperationBase
    {
        private CommonLibrary.ResourceLock resourceLock;
        private string lockDescription;


        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            get { return OperationType.LockUnlock; }
        }
        #endregion

        /// <summary>
        /// ExecuteLockUnlock dereferences this without a null check, so it must be set before the
        /// operation runs.
        /// </summary>
        public CommonLibrary.ResourceLock ResourceLock
        {
            get { return this.resourceLock; }
            set { this.resourceLock = value; }
        }

        public string LockDescription
        {
            get { return this.lockDescription; }
            set { this.lockDescription = value; }
        }
    }
}

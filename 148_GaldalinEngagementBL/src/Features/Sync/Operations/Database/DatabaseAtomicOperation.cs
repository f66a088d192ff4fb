using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Database;

/// <summary> Class to describe an database operation of the type atomic </summary>
internal class DatabaseAtomicOperation : OperationBase {
    /// <summary> The queue with the database operations that need to be done </summary>
    public readonly Queue<IOperation> OperationQueue = new();
    /// <summary> The type of the operation (always OperationType.DatabaseAtomic) </summary>
    public override OperationType Type => OperationType.DatabaseAtomic;
    /// <summary> Dequeue the first operation in the queue </summary>
    public IOperation? DequeueFirstOperation() {
        // The lock guards the check and the dequeue together, so two workers cannot both see one
        // item left and then dequeue from an empty queue. Cancel takes the same lock, so a dequeue
        // never overlaps a clear. An empty queue returns null rather than throwing.
        lock (this)
            return OperationQueue.Any() ? OperationQueue.Dequeue() : null;
    }
    /// <summary> Cancel the database operation </summary>
    public override void Cancel() {
        // Cancel changes nothing when the status is Undefined, Completed, Canceled or Failed.
        lock (this) {
            // A queued atomic operation has not started any child, so dropping the children is
            // enough.
            if (Status == OperationStatus.Queued) {
                OperationQueue.Clear();
                Status = OperationStatus.Canceled;
            }
            else if (Status == OperationStatus.Running) {
                // A running atomic operation only cancels the children still in the queue, and
                // keeps them there. Children already dequeued are not reached from here. ToList
                // takes a copy, so the queue is not walked while children run their own Cancel.
                OperationQueue.ToList().ForEach(o => o.Cancel());
                Status = OperationStatus.Canceled;
            }
        }
    }
}

/*
 * Declares status values and a contract for sync operations: type, status, exception, an
 * ignore-failure switch, Queue and Start, and Complete, Fail and Cancel, each with a matching
 * event.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
    public enum OperationStatus
    {
        /// <summary>
        /// Pending shares value 0 with Undefined, so a switch cannot have separate case labels for
        /// both, and a status of 0 reads as either name.
        /// </summary>
        Undefined,
        Queued,
        Running,
        Completed,
        Failed,
        Canceled,
        // The status an operation waits in until it is queued (the first one, Undefined).
        Pending = Undefined
    }

    public interface IOperation
    {
        OperationType Type { get; }
        OperationStatus Status { get; }
        Exception Exception { get; }
        bool IgnoreFailure { get; set; }
        void Queue();
        /// <summary>
        /// Start returns a bool, unlike Queue, Complete, Fail and Cancel.
        /// </summary>
        bool Start();
        event EventHandler Completed;
        void Complete();
        event EventHandler Failed;
        void Fail(Exception e);
        /// <summary>
        /// The event is spelled Cancelled while the status member is Canceled; search for both
        /// spellings.
        /// </summary>
        event EventHandler Cancelled;
        void Cancel();
    }
}

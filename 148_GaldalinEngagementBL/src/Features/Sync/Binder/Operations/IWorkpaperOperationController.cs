/*
 * Declares a controller for workpaper operations, plus a factory that builds one per WorkpaperType
 * for a given binder operation controller. Callers Queue DocResultInfo items, run them with
 * Execute, and may Reprioritize or QueueStop; state is read through IsFinished, IsStopped,
 * IsFailed, FailedOperation, DocResults, Count and RefreshNeeded.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Sync.Binder.SyncGroup;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    public interface IWorkpaperOperationController
    {
        bool IsFinished { get; }
        bool IsStopped { get; }
        bool IsFailed { get; }
        IOperation  FailedOperation { get; }
        List < DocResultInfo >   DocResults { get; }
        int Count { get; }
        bool RefreshNeeded { get; }
        void Queue(DocResultInfo  docResultInfo);
        void Execute();
        void Reprioritize();
        void QueueStop();
        /// <summary>
        /// Finished is a property of delegate type, not an event, so assigning with = replaces any
        /// handler already set, and any holder of the controller can invoke it.
        /// </summary>
        EventHandler Finished { get; set; }
    }

    /// <summary>
    /// No access modifier is given, so this factory interface is internal to its assembly.
    /// </summary>
    interface IWorkpaperOperationControllerFactory
    {
        IWorkpaperOperationController CreateWorkpaperOperationController(WorkpaperType workpaperType, IBinderOperationController binderOperationController);
    }
}

/*
 * Runs one binder sync between a local and a remote computer in two blocking phases. First it
 * queues the deferred operations from Parameters and waits until each of them has ended. Then it
 * groups the document results by workpaper, hands each group to a workpaper operation controller,
 * and waits until the controllers report finished. Controllers reach their work through the lazily
 * created queue properties, which ask the shared queue container for a queue keyed by access-layer
 * info built from the computer names. Prioritize and Stop take the same lock as the workpaper
 * phase; calls made before that phase are recorded and replayed. While waiting, progress and
 * transfer rates are pushed to the status sink every three seconds.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Features.Locks;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Operations.Database;
using Galdalin.Engagement.BL.Features.Sync.Operations.File;
using Galdalin.Engagement.BL.Features.Sync.Operations.FileTransfer;
using Galdalin.Engagement.BL.Features.Sync.Operations.Lock;
using Galdalin.Engagement.BL.Features.Sync.Operations.Zip;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Operations
{
    #region BinderOperationController
    internal class BinderOperationController : IBinderOperationController
    {
        public Parameters Parameters { get; private set; }
        /// <summary>
        /// The bulk workpaper locks are assigned from outside; Dispose unlocks whichever of them
        /// are still assigned and then clears the property.
        /// </summary>
        public ResourceLock LocalBulkWorkpaperLock { get; set; }
        public ResourceLock RemoteBulkWorkpaperLock { get; set; }
        /// <summary>
        /// Each queue property is built on first read and cached in its backing field, so every
        /// later read returns the same queue from the container; Parameters must be set before the
        /// first read.
        /// </summary>
        public IOperationQueue LocalFileOperationQueue
        {
            get
            {
                if (_localFileOperationQueue == null)
                {
                    var info = new FileOperationAccessLayerInfo(Parameters.LocalComputerName);
                    _localFileOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _localFileOperationQueue;
            }
        }

        /// <summary>
        /// The remote file and zip queues use the same access-info type as their local counterparts
        /// and differ only in the computer name passed in.
        /// </summary>
        public virtual IOperationQueue RemoteFileOperationQueue
        {
            get
            {
                if (_remoteFileOperationQueue == null)
                {
                    var info = new FileOperationAccessLayerInfo(Parameters.RemoteComputerName);
                    _remoteFileOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _remoteFileOperationQueue;
            }
        }

        public IOperationQueue LocalZipOperationQueue
        {
            get
            {
                if (_localZipOperationQueue == null)
                {
                    var info = new ZipOperationAccessLayerInfo(Parameters.LocalComputerName);
                    _localZipOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _localZipOperationQueue;
            }
        }

        public virtual IOperationQueue RemoteZipOperationQueue
        {
            get
            {
                if (_remoteZipOperationQueue == null)
                {
                    var info = new ZipOperationAccessLayerInfo(Parameters.RemoteComputerName);
                    _remoteZipOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _remoteZipOperationQueue;
            }
        }

        public virtual IOperationQueue LocalFileTransferOperationQueue
        {
            get
            {
                if (_localFileTransferOperationQueue == null)
                {
                    // The local transfer queue passes the remote computer name first and the local
                    // name second; RemoteFileTransferOperationQueue passes them in the reverse
                    // order, so swapping them would mix up the two queues.
                    var info = new FileTransferOperationAccessLayerInfo(Parameters.RemoteComputerName, Parameters.LocalComputerName);
                    _localFileTransferOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _localFileTransferOperationQueue;
            }
        }

        public virtual IOperationQueue RemoteFileTransferOperationQueue
        {
            get
            {
                if (_remoteFileTransferOperationQueue == null)
                {
                    var info = new FileTransferOperationAccessLayerInfo(Parameters.LocalComputerName, Parameters.RemoteComputerName);
                    _remoteFileTransferOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _remoteFileTransferOperationQueue;
            }
        }

        public virtual IOperationQueue DatabaseOperationQueue
        {
            get
            {
                if (_databaseOperationQueue == null)
                {
                    // The database queue is the only one keyed by both computer names and both
                    // file-room flags, so a single queue serves both sides.
                    var info = new DatabaseOperationAccessLayerInfo(Parameters.LocalComputerName, Parameters.RemoteComputerName, Parameters.LocalIsLocalFileRoom, Parameters.RemoteIsLocalFileRoom);
                    _databaseOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _databaseOperationQueue;
            }
        }

        public IOperationQueue LockOperationQueue
        {
            get
            {
                if (_lockOperationQueue == null)
                {
                    // The lock queue's access info takes no computer name, so it does not depend
                    // on which side is local or remote.
                    var info = new LockOperationAccessLayerInfo();
                    _lockOperationQueue = _operationQueueContainer.GetOperationQueue(info);
                }

                return _lockOperationQueue;
            }
        }

        /// <summary>
        /// A side counts as compressed exactly when it is not a local file room; RemoteIsCompressed
        /// applies the same rule to the remote flag.
        /// </summary>
        public virtual bool LocalIsCompressed { get { return !Parameters.LocalIsLocalFileRoom; } }

        public virtual bool RemoteIsCompressed { get { return !Parameters.RemoteIsLocalFileRoom; } }

        public IWorkpaperOperationController KnowledgeCoachWorkpaperOperationController { get; private set; }

        /// <summary>
        /// This lists only the controllers created by the factory; the knowledge coach controller
        /// is kept apart and is never added to the dictionary.
        /// </summary>
        public IEnumerable<IWorkpaperOperationController> WorkpaperOperationControllers { get { return _workpaperOperationControllers.Values; } }

        /// <summary>
        /// Set by the deferred-operation event handlers once every deferred operation has reached
        /// Failed, Canceled or Completed; ExecuteDeferredOperations blocks on it.
        /// </summary>
        private readonly ManualResetEvent _deferredOperationsCompleted = new ManualResetEvent(false);
        /// <summary>
        /// Both flags are written under the dictionary lock. _executeStarted decides whether
        /// Prioritize and Stop act at once or are deferred. _stopQueued makes
        /// ExecuteWorkpaperOperations queue a stop on each controller before executing it.
        /// </summary>
        private bool _executeStarted;
        private bool _stopQueued;
        /// <summary>
        /// Holds workpapers prioritized before execution began, without duplicates, so they can be
        /// replayed once the controllers exist.
        /// </summary>
        private readonly List<WorkpaperGuid> _priorityWorkpapers = new List<WorkpaperGuid>();
        protected readonly IOperationQueueContainer _operationQueueContainer;
        private readonly IWorkpaperOperationControllerFactory _workpaperOperationControllerFactory;
        private readonly IStatusSink _statusSink;
        /// <summary>
        /// Maps a workpaper Guid to its controller. This dictionary also serves as the lock that
        /// guards controller creation, the stop and priority state, and the finish bookkeeping.
        /// </summary>
        private readonly Dictionary<Guid, IWorkpaperOperationController> _workpaperOperationControllers = new Dictionary<Guid, IWorkpaperOperationController>();
        /// <summary>
        /// Signalled when there is nothing to sync or when every controller, the knowledge coach
        /// one included, is finished; WaitUntilFinished polls it.
        /// </summary>
        private readonly ManualResetEvent _finished = new ManualResetEvent(false);
        private Galdalin.Engagement.BL.Features.Locks.TrialBalanceStateLock _localTrialBalanceStateLock;
        private Galdalin.Engagement.BL.Features.Locks.TrialBalanceStateLock _remoteTrialBalanceStateLock;
        private IOperationQueue _localFileOperationQueue;
        protected IOperationQueue _remoteFileOperationQueue;
        private IOperationQueue _localZipOperationQueue;
        protected IOperationQueue _remoteZipOperationQueue;
        protected IOperationQueue _localFileTransferOperationQueue;
        protected IOperationQueue _remoteFileTransferOperationQueue;
        protected IOperationQueue _databaseOperationQueue;
        private IOperationQueue _lockOperationQueue;
        /// <summary>
        /// These fields keep state between progress polls: the time of the last poll, the byte
        /// totals seen per side, and up to 20 recent rate samples per side for averaging.
        /// </summary>
        private DateTime _lastUpdateTime;
        private long _lastBytesTransferredToLocal;
        private long _lastBytesTransferredToRemote;
        private readonly List<double> _transferRatesLocal = new List<double>();
        private readonly List<double> _transferRatesRemote = new List<double>();

        public BinderOperationController(IOperationQueueContainer operationQueueContainer, IWorkpaperOperationControllerFactory workpaperOperationControllerFactory,
                                         Parameters parameters, IStatusSink statusSink)
        {
            _operationQueueContainer = operationQueueContainer;
            _workpaperOperationControllerFactory = workpaperOperationControllerFactory;
            _statusSink = statusSink;
            Parameters = parameters;
            // The knowledge coach controller is created directly and shared by all knowledge coach
            // workpapers, while every other workpaper gets its own controller from the factory.
            KnowledgeCoachWorkpaperOperationController = new KnowledgeCoachWorkpaperOperationController(this);
            _localTrialBalanceStateLock = new TrialBalanceStateLock();
            _remoteTrialBalanceStateLock = new TrialBalanceStateLock();
        }

        /// <summary>
        /// Releases both trial balance state locks and both bulk workpaper locks, then disposes
        /// both wait handles. Each lock is nulled after release, so a second call skips the locks.
        /// </summary>
        public void Dispose()
        {
            if (_localTrialBalanceStateLock != null)
            {
                _localTrialBalanceStateLock.Clear();
                _localTrialBalanceStateLock = null;
            }

            if (_remoteTrialBalanceStateLock != null)
            {
                _remoteTrialBalanceStateLock.Clear();
                _remoteTrialBalanceStateLock = null;
            }

            if (LocalBulkWorkpaperLock != null)
            {
                LocalBulkWorkpaperLock.UnLock();
                LocalBulkWorkpaperLock = null;
            }

            if (RemoteBulkWorkpaperLock != null)
            {
                RemoteBulkWorkpaperLock.UnLock();
                RemoteBulkWorkpaperLock = null;
            }

            _deferredOperationsCompleted.Dispose();
            _finished.Dispose();
        }

        /// <summary>
        /// Deferred operations must finish before any workpaper work is queued. A failure among
        /// them throws here, and the workpaper phase never runs.
        /// </summary>
        public void Execute()
        {
            ExecuteDeferredOperations();
            ExecuteWorkpaperOperations();
        }

        private void ExecuteDeferredOperations()
        {
            // This guard is needed because, with no deferred operations, no event handler would
            // ever set the handle and the WaitOne below would block forever.
            if (Parameters.DeferredOperations.Any())
            {
                foreach (var dfo in Parameters.DeferredOperations)
                {
                    var operation = dfo.Item1;
                    var access = dfo.Item2;
                    // Completed and Cancelled share one handler that only checks for the all-ended
                    // state. Failed also cancels whatever is still queued, so one failure stops
                    // the rest.
                    operation.Completed += DeferredOperationCompletedOrCancelled;
                    operation.Cancelled += DeferredOperationCompletedOrCancelled;
                    operation.Failed += DeferredOperationFailed;
                    // Each deferred operation carries its own access info, so it goes to whichever
                    // queue the container maps that info to, not necessarily one of this class's
                    // cached queues.
                    _operationQueueContainer.GetOperationQueue(access).Queue(operation, false);
                }

                _deferredOperationsCompleted.WaitOne();

                // After the wait, the first operation found in Failed status has its stored
                // exception rethrown. Any others that failed or were cancelled are not reported.
                var failedOperation = Parameters.DeferredOperations.Select(dfo => dfo.Item1).FirstOrDefault(o => o.Status == OperationStatus.Failed);
                if (failedOperation != null)
                {
                    throw failedOperation.Exception;
                }
            }
        }

        private void DeferredOperationCompletedOrCancelled(object sender, EventArgs e)
        {
            // The handle is set only when every deferred operation is in a terminal state. For
            // example, with three operations, the first two completing leave it unset, and the
            // third completing sets it.
            if (Parameters.DeferredOperations.Select(dfo => dfo.Item1).All(o => o.Status == OperationStatus.Failed || o.Status == OperationStatus.Canceled || o.Status == OperationStatus.Completed))
            {
                _deferredOperationsCompleted.Set();
            }
        }

        private void DeferredOperationFailed(object sender, EventArgs e)
        {
            // Only operations still in Queued status are cancelled; any already running are left
            // to end on their own.
            foreach (var deferredOperation in Parameters.DeferredOperations.Select(dfo => dfo.Item1).Where(o => o.Status == OperationStatus.Queued))
            {
                deferredOperation.Cancel();
            }

            if (Parameters.DeferredOperations.Select(dfo => dfo.Item1).All(o => o.Status == OperationStatus.Failed || o.Status == OperationStatus.Canceled || o.Status == OperationStatus.Completed))
            {
                _deferredOperationsCompleted.Set();
            }
        }

        private void ExecuteWorkpaperOperations()
        {
            // The whole setup runs under the lock, so Stop, Prioritize and the Finished handler
            // cannot observe a half-built controller set.
            lock (_workpaperOperationControllers)
            {
                _executeStarted = true;
                // With no document results there is nothing to run, so _finished is set and the
                // method returns without waiting.
                if (!Parameters.DocResults.Any())
                {
                    _finished.Set();
                    return;
                }

                // The trial balance state is marked Syncing only on sides that are local file
                // rooms. If either side refuses, the sync throws before any workpaper is queued; a
                // lock already set on the other side stays set until cleared in the Finished
                // handler or in Dispose.
                if (Parameters.DocResults.Any(d => WorkpaperTypeHelper.IsTrialBalance(d.WorkpaperType)))
                {
                    if (Parameters.LocalIsLocalFileRoom)
                    {

                        if (!_localTrialBalanceStateLock.Set(TrialBalanceState.Syncing, SyncMessagePublisherType.Sync, Parameters.BinderGuid, Parameters.LocalFileRoomPath, Parameters.LocalComputerName))
                        {
                            throw new SyncTrialBalanceInUseException();
                        }
                    }

                    if (Parameters.RemoteIsLocalFileRoom)
                    {

                        if (!_remoteTrialBalanceStateLock.Set(TrialBalanceState.Syncing, SyncMessagePublisherType.Sync, Parameters.BinderGuid, Parameters.RemoteFileRoomPath, Parameters.RemoteComputerName))
                        {
                            throw new SyncTrialBalanceInUseException();
                        }
                    }
                }

                // Grouping by workpaper Guid means one controller per workpaper. The workpaper
                // type is taken from the group's first result. Every knowledge coach group is
                // merged into the shared controller.
                var docResultsGroupedByWorkpaperGuid =
                    Parameters.DocResults.GroupBy(d => d.WorkpaperGuid).Select(ds => ds.ToList()).ToList();
                foreach (var docResultsForWorkpaper in docResultsGroupedByWorkpaperGuid)
                {
                    IWorkpaperOperationController workpaperOperationController;
                    var type = docResultsForWorkpaper.First().WorkpaperType;
                    if (type == WorkpaperType.KnowledgeCoach)
                    {
                        workpaperOperationController = KnowledgeCoachWorkpaperOperationController;
                    }
                    else
                    {
                        workpaperOperationController = _workpaperOperationControllerFactory.CreateWorkpaperOperationController(type, this);
                        // Each controller is subscribed to Finished before it is added, so no
                        // completion can be missed when Execute runs below.
                        workpaperOperationController.Finished += WorkpaperOperationControllerFinished;
                        _workpaperOperationControllers[docResultsForWorkpaper.First().WorkpaperGuid] = workpaperOperationController;
                    }

                    docResultsForWorkpaper.ForEach(d => workpaperOperationController.Queue(d));
                }

                KnowledgeCoachWorkpaperOperationController.Finished += WorkpaperOperationControllerFinished;
                // A Stop that arrived before this point is applied with QueueStop before each
                // controller's Execute, rather than after it.
                foreach (var woc in _workpaperOperationControllers.Select(kvp => kvp.Value))
                {
                    if (_stopQueued)
                    {
                        woc.QueueStop();
                    }

                    woc.Execute();
                }

                if (_stopQueued)
                {
                    KnowledgeCoachWorkpaperOperationController.QueueStop();
                }

                KnowledgeCoachWorkpaperOperationController.Execute();

                // Priority requests made before execution are replayed only after all controllers,
                // the knowledge coach one included, have been started.
                foreach (var workpaperGuid in _priorityWorkpapers)
                {
                    ReprioritizeInternal(workpaperGuid);
                }
            }

            // The wait happens outside the lock, so the Finished handler and Stop can take the
            // lock while progress is being polled.
            WaitUntilFinished();
        }

        private void WorkpaperOperationControllerFinished(object sender, EventArgs e)
        {
            lock (_workpaperOperationControllers)
            {
                // The trial balance locks are cleared only when the finishing controller holds
                // trial balance documents and every other controller is either finished or holds
                // none. For example, with two trial balance controllers, the first to finish
                // leaves the locks set and the second clears them.
                if (((IWorkpaperOperationController)sender).DocResults.Any(d => WorkpaperTypeHelper.IsTrialBalance(d.WorkpaperType)))
                {
                    if (_workpaperOperationControllers.Values.All(woc => woc.IsFinished || woc.DocResults.All(d => !WorkpaperTypeHelper.IsTrialBalance(d.WorkpaperType))))
                    {
                        _localTrialBalanceStateLock.Clear();
                        _remoteTrialBalanceStateLock.Clear();
                    }
                }

                // Completion needs every dictionary controller and the knowledge coach controller
                // to be finished; whichever finishes last sets _finished.
                if (_workpaperOperationControllers.Values.All(woc => woc.IsFinished) && KnowledgeCoachWorkpaperOperationController.IsFinished)
                {
                    _finished.Set();
                }
            }
        }

        /// <summary>
        /// Before Execute reaches the workpaper phase, the Guid is only recorded; afterwards it is
        /// applied immediately under the lock.
        /// </summary>
        public void Prioritize(WorkpaperGuid workpaperGuid)
        {
            lock (_workpaperOperationControllers)
            {
                if (_executeStarted)
                {
                    ReprioritizeInternal(workpaperGuid);
                }
                else
                {
                    if (!_priorityWorkpapers.Contains(workpaperGuid))
                    {
                        _priorityWorkpapers.Add(workpaperGuid);
                    }
                }
            }

        }

        private void ReprioritizeInternal(WorkpaperGuid workpaperGuid)
        {
            var docResults = Parameters.DocResults.Where(d => d.WorkpaperGuid == workpaperGuid).ToList();
            var isKnowledgeCoachWorkpaper = docResults.Any(d => d.WorkpaperType == WorkpaperType.KnowledgeCoach);
            // When the workpaper has an Excel or Word document (XLS, XLSX, DOC or DOCX, in any
            // case), every trial balance controller is reprioritized first, and then the
            // workpaper's own controller.
            if (docResults.Any(d => d.FileExtension.ToUpper() == "XLS" || d.FileExtension.ToUpper() == "XLSX" || d.FileExtension.ToUpper() == "DOC" || d.FileExtension.ToUpper() == "DOCX"))
            {
                foreach (var trialBalanceGuid in Parameters.DocResults.Where(d => WorkpaperTypeHelper.IsTrialBalance(d.WorkpaperType)).Select(d => d.WorkpaperGuid))
                {
                    if (_workpaperOperationControllers.TryGetValue(trialBalanceGuid, out var trialBalanceWoc))
                    {
                        trialBalanceWoc.Reprioritize();
                    }
                }
            }

            // Knowledge coach workpapers have no dictionary entry, so the shared controller is
            // reprioritized instead. A Guid with no controller is ignored.
            if (isKnowledgeCoachWorkpaper)
            {
                KnowledgeCoachWorkpaperOperationController.Reprioritize();
            }
            else
            {
                if (_workpaperOperationControllers.TryGetValue(workpaperGuid, out var woc))
                {
                    woc.Reprioritize();
                }
            }
        }

        /// <summary>
        /// Returns 0 before execution starts and 100 once every related controller is finished.
        /// Otherwise it returns the transferred share scaled to 95, so the last 5 percent is
        /// reached only on finish.
        /// </summary>
        public int GetWorkpaperProgress(WorkpaperGuid workpaperGuid)
        {
            if (!_executeStarted)
            {
                return 0;
            }

            var docResults = Parameters.DocResults.Where(d => d.WorkpaperGuid == workpaperGuid).ToList();
            var isKnowledgeCoachWorkpaper = docResults.Any(d => d.WorkpaperType == WorkpaperType.KnowledgeCoach);
            var isExcelOrWord = docResults.Any(d => d.FileExtension.ToUpper() == "XLS" || d.FileExtension.ToUpper() == "XLSX" || d.FileExtension.ToUpper() == "DOC" || d.FileExtension.ToUpper() == "DOCX");
            // Related results are the workpaper's own, plus all knowledge coach results when it is
            // a knowledge coach workpaper, plus all trial balance results when it has an Excel or
            // Word document.
            var relatedDocResults = Parameters.DocResults.Where(d => d.WorkpaperGuid == workpaperGuid || (isKnowledgeCoachWorkpaper && d.WorkpaperType == WorkpaperType.KnowledgeCoach) || (isExcelOrWord && WorkpaperTypeHelper.IsTrialBalance(d.WorkpaperType))).ToList();
            var knowledgeCoachWorkpaperIsFinished = KnowledgeCoachWorkpaperOperationController.IsFinished;
            // A related non-knowledge-coach workpaper that has no controller counts as not
            // finished.
            var relatedNonKnowledgeCoachWorkpaperOperationControllersAreFinished =
                relatedDocResults.Where(d => d.WorkpaperType != WorkpaperType.KnowledgeCoach).All(d =>
                    _workpaperOperationControllers.ContainsKey(d.WorkpaperGuid) && _workpaperOperationControllers[d.WorkpaperGuid].IsFinished);
            if ((isKnowledgeCoachWorkpaper && knowledgeCoachWorkpaperIsFinished || !isKnowledgeCoachWorkpaper) && relatedNonKnowledgeCoachWorkpaperOperationControllersAreFinished)
            {
                return 100;
            }

            var bytesTransferred = relatedDocResults.Where(d => d.FileTransferNeeded).Sum(d => d.FileSize);
            var totalBytesTransferred = relatedDocResults.Where(d => d.FileTransferNeeded).Sum(d => d.BytesTransferred);
            // For example, 500 BytesTransferred against a FileSize total of 1000 gives (int)(95.0
            // * 500 / 1000) = 47.
            var percentComplete = (int)(95.0 * totalBytesTransferred / bytesTransferred);
            return percentComplete;
        }

        /// <summary>
        /// The unlocked first check makes repeated calls return early. Before execution, setting
        /// the flag is enough, because ExecuteWorkpaperOperations applies it to each controller.
        /// </summary>
        public void Stop()
        {
            if (_stopQueued)
            {
                return;
            }

            lock (_workpaperOperationControllers)
            {
                _stopQueued = true;
                if (_executeStarted)
                {
                    KnowledgeCoachWorkpaperOperationController.QueueStop();
                    foreach (var woc in _workpaperOperationControllers.Select(kvp => kvp.Value))
                    {
                        woc.QueueStop();
                    }
                }
            }
        }

        private void WaitUntilFinished()
        {
            _lastUpdateTime = DateTime.UtcNow;
            _lastBytesTransferredToLocal = 0;
            _lastBytesTransferredToRemote = 0;
            // WaitAny returns 0 when _finished is signalled and WaitHandle.WaitTimeout after three
            // seconds, so the loop body runs once per three-second poll until the sync ends.
            while (WaitHandle.WaitAny(new WaitHandle[] { _finished }, TimeSpan.FromSeconds(3)) != 0)
            {
                // The knowledge coach controller adds its Count in one step, either all as
                // completed or all as failed, rather than counting per workpaper.
                var completedWorkpaperCount = _workpaperOperationControllers.Select(kvp => kvp.Value).Count(woc => woc.IsFinished && !woc.IsFailed)
                    + (KnowledgeCoachWorkpaperOperationController.IsFinished && !KnowledgeCoachWorkpaperOperationController.IsFailed ? KnowledgeCoachWorkpaperOperationController.Count : 0);
                var failedWorkpaperCount = _workpaperOperationControllers.Select(kvp => kvp.Value).Count(woc => woc.IsFailed)
                    + (KnowledgeCoachWorkpaperOperationController.IsFailed ? KnowledgeCoachWorkpaperOperationController.Count : 0);
                var totalWorkpaperCount = Parameters.DocResults.Select(d => d.WorkpaperGuid).Distinct().Count();
                var docResults = Parameters.DocResults.Where(d => d.FileTransferNeeded).ToList();
                // Results with Winner -1 are summed into the local figures and those with Winner 1
                // into the remote ones; any other Winner value is left out of the byte totals.
                var localBytesTransferredLeft = docResults.Where(d => d.Winner == -1).Sum(d => d.FileSize);
                var localTotalBytesTransferred = docResults.Where(d => d.Winner == -1).Sum(d => d.BytesTransferred);
                var remoteBytesTransferredLeft = docResults.Where(d => d.Winner == 1).Sum(d => d.FileSize);
                var remoteTotalBytesTransferred = docResults.Where(d => d.Winner == 1).Sum(d => d.BytesTransferred);
                var now = DateTime.UtcNow;
                var timeSpan = now - _lastUpdateTime;
                _lastUpdateTime = now;

                var localPercentComplete = 6.0;
                double localTransferRate = 0;
                var localTimeRemaining = -1;
                if (localBytesTransferredLeft > 0)
                {
                    // Each side's percentage maps onto a 6 to 98 range. For example, 250 of 1000
                    // bytes gives 6 + 0.25 * 92 = 29.
                    localPercentComplete = 6 + (((double)localTotalBytesTransferred) / localBytesTransferredLeft) * 92;
                    if (localTotalBytesTransferred != 0)
                    {
                        var localAdditionalBytesTransferred = localTotalBytesTransferred - _lastBytesTransferredToLocal;
                        _lastBytesTransferredToLocal = localTotalBytesTransferred;
                        if (localAdditionalBytesTransferred != 0)
                        {
                            // A rate sample is the bytes added since the last poll divided by the
                            // elapsed span's Seconds. For example, 3,000,000 bytes over a 3-second
                            // span is 1,000,000 bytes per second.
                            var localTransferRateItem = (localAdditionalBytesTransferred / (double)timeSpan.Seconds);
                            _transferRatesLocal.Add(localTransferRateItem);
                            // Only the latest 20 samples are kept, so the averaged rate follows
                            // recent throughput.
                            if (_transferRatesLocal.Count > 20)
                            {
                                _transferRatesLocal.RemoveAt(0);
                            }
                        }

                        localTransferRate = _transferRatesLocal.Average();
                        // The time remaining is the side's FileSize total minus the bytes seen,
                        // divided by the average rate. For example, (1,000,000 - 400,000) /
                        // 200,000 gives 3. It stays -1 until this side has moved some bytes.
                        localTimeRemaining = (int)((localBytesTransferredLeft - _lastBytesTransferredToLocal) / localTransferRate);
                    }
                }

                var remotePercentComplete = 6.0;
                double remoteTransferRate = 0;
                var remoteTimeRemaining = -1;
                if (remoteBytesTransferredLeft > 0)
                {
                    // The remote side repeats the local calculation using its own totals,
                    // last-seen byte count and sample list.
                    remotePercentComplete = 6 + (((double)remoteTotalBytesTransferred) / remoteBytesTransferredLeft) * 92;
                    if (remoteTotalBytesTransferred != 0)
                    {
                        var remoteAdditionalBytesTransferred = remoteTotalBytesTransferred - _lastBytesTransferredToRemote;
                        _lastBytesTransferredToRemote = remoteTotalBytesTransferred;
                        if (remoteAdditionalBytesTransferred != 0)
                        {
                            var remoteTransferRateItem = (remoteAdditionalBytesTransferred / (double)timeSpan.Seconds);
                            _transferRatesRemote.Add(remoteTransferRateItem);
                            if (_transferRatesRemote.Count > 20)
                            {
                                _transferRatesRemote.RemoveAt(0);
                            }
                        }

                        remoteTransferRate = _transferRatesRemote.Average();
                        remoteTimeRemaining = (int)((remoteBytesTransferredLeft - _lastBytesTransferredToRemote) / remoteTransferRate);
                    }
                }

                var sb = new StringBuilder();
                sb.Append(string.Format("Workpapers transferred: {0} of {1}", completedWorkpaperCount, totalWorkpaperCount));
                if (failedWorkpaperCount > 0)
                {
                    sb.Append(string.Format(" ({0} of {1} failed)", failedWorkpaperCount, totalWorkpaperCount));
                }

                var totalBytes = localBytesTransferredLeft + remoteBytesTransferredLeft;
                var totalTransferredBytes = localTotalBytesTransferred + remoteTotalBytesTransferred;
                sb.AppendLine();
                // The byte totals are shown in MB above 1 MB, in KB above 1 KB, and otherwise in
                // plain bytes; the transfer rate below uses the same thresholds.
                if (totalBytes > 1024 * 1024)
                {
                    sb.AppendLine(string.Format("MB transferred: {0:N} of {1:N}", totalTransferredBytes / (1024.0 * 1024.0), (totalBytes / (1024.0 * 1024.0))));
                }
                else if (totalBytes > 1024)
                {
                    sb.AppendLine(string.Format("KB transferred: {0:N} of {1:N}", totalTransferredBytes / 1024.0, totalBytes / 1024.0));
                }
                else
                {
                    sb.AppendLine(string.Format("bytes transferred: {0} of {1}", totalTransferredBytes, totalBytes));
                }

                var totalTransferRate = localTransferRate + remoteTransferRate;
                if (totalTransferRate > 1024 * 1024)
                {
                    sb.AppendLine(string.Format("Transfer rate: {0:N} MB /sec", totalTransferRate / (1024.0 * 1024.0)));
                }
                else if (totalTransferRate > 1024)
                {
                    sb.AppendLine(string.Format("Transfer rate: {0:N} KB /sec", totalTransferRate / 1024.0));
                }
                else
                {
                    sb.AppendLine(string.Format("Transfer rate: {0:N} bytes /sec", totalTransferRate));
                }

                // The reported percentage is the larger side's value, with a floor of 6. Math.Max
                // also picks the larger time remaining, so -1 appears only when neither side has
                // an estimate.
                var percentComplete = Math.Max(6, Math.Max(localPercentComplete, remotePercentComplete));
                var timeRemaining = Math.Max(localTimeRemaining, remoteTimeRemaining);
                _statusSink.Description = sb.ToString();
                _statusSink.PercentComplete = (int)percentComplete;
                _statusSink.TimeRemaining = timeRemaining;
                // The status fields are all assigned before UpdateStatus, so each update publishes
                // one consistent snapshot.
                _statusSink.UpdateStatus();
            }
        }
    }
    #endregion
}

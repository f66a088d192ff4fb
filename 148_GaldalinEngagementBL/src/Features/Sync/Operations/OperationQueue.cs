/*
 * Runs queued operations on worker threads that share one pending list, up to the access layer
 * info's MaxThreads threads, with each thread owning its own access layer. Queue adds work under a
 * lock on the instance and either starts a thread or wakes an idle one. A worker takes operations
 * from the front until the list is empty, then waits up to 60 seconds for more work or disposal
 * before exiting. A failed operation makes its worker start a replacement thread and exit, so that
 * worker's access layer is disposed. Dispose signals the workers, drops pending work and blocks
 * until the last thread ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
  internal class OperationQueue : IOperationQueue
  {
    private readonly IOperationAccessLayerFactory _operationAccessLayerFactory;
    private readonly List<IOperation> _operations;
    private readonly AutoResetEvent _operationAddedEvent;

    private bool _disposing;
    private readonly ManualResetEvent _disposingEvent;
    private readonly ManualResetEvent _lastThreadEndedEvent;

    private readonly TimeSpan OperationWaitTimeout = TimeSpan.FromSeconds(60);

    private int _threadCount;

    public IOperationAccessLayerInfo OperationAccessLayerInfo { get; }


    public OperationQueue(IOperationAccessLayerInfo operationAccessLayerInfo,
                          IOperationAccessLayerFactory operationAccessLayerFactory)
    {
      OperationAccessLayerInfo = operationAccessLayerInfo;
      _operationAccessLayerFactory = operationAccessLayerFactory;
      _operations = new List<IOperation>();
      _operationAddedEvent = new AutoResetEvent(false);
      _disposingEvent = new ManualResetEvent(false);
      // Starts signalled because no threads exist yet, so Dispose on an unused queue returns at
      // once.
      _lastThreadEndedEvent = new ManualResetEvent(true);
    }

    public void Dispose()
    {
      _disposing = true;

      _disposingEvent.Set();

      lock (this)
      {
        _operations.Clear();
      }

      // Workers check the disposing flag only between operations, so this can block until running
      // operations finish.
      _lastThreadEndedEvent.WaitOne();

      _operationAddedEvent.Dispose();
      _disposingEvent.Dispose();
      _lastThreadEndedEvent.Dispose();
    }

    public void Queue(IOperation operation, bool prioritize)
    {
      lock (this)
      {
        operation.Queue();

        if (prioritize)
        {
          _operations.Insert(0, operation);
        }
        else
        {
          _operations.Add(operation);
        }

        // A thread is added only while under the cap and with more pending items than threads. For
        // example, with MaxThreads 3, two threads and three items, a third thread starts.
        // Otherwise the auto-reset event releases one waiting worker.
        if (_threadCount < OperationAccessLayerInfo.MaxThreads && _operations.Count > _threadCount) 
        {
          StartThread();
        }
        else
        {
          _operationAddedEvent.Set();
        }
      }
    }
    
    private void StartThread()
    {
      _threadCount++;
      // Reset before the thread runs so that Dispose cannot pass the wait while this thread is
      // alive.
      _lastThreadEndedEvent.Reset();
      var thread = new Thread(Execute);
      thread.Start();
    }

    public void Reprioritize(IOperation operation)
    {
      lock (this)
      {
        if (_operations.Contains(operation))
        {
          _operations.Remove(operation);
          _operations.Insert(0, operation);
        }
      }
    }

    private void Execute()
    {
      using (var operationAccessLayer = _operationAccessLayerFactory.CreateOperationAccessLayer(OperationAccessLayerInfo))
      {
        int waitResult;
        do
        {
          var restart = false;

          while (!_disposing)
          {
            IOperation operation = null;
            lock (this)
            {
              if (_operations.Any())
              {
                operation = _operations.FirstOrDefault();
                _operations.RemoveAt(0);
              }
            }

            if (operation == null)
            {
              break;
            }

            // Runs outside the lock so other threads can queue or take work meanwhile.
            operationAccessLayer.Execute(operation);
            if (operation.Status == OperationStatus.Failed)
            {
              restart = true;
              break;
            }
          }

          if (restart)
          {
            lock (this)
            {
              // The replacement is started before the count is decremented, so the count never
              // reaches zero here and the last-thread event stays unset.
              StartThread();
              PostExecute();
            }

            return;
          }

          // Index 0 is the disposing event. The loop repeats only when the added event fired, and
          // ends on timeout or disposal.
          waitResult = WaitHandle.WaitAny(new WaitHandle[] { _disposingEvent, _operationAddedEvent }, OperationWaitTimeout);
        } while (waitResult != WaitHandle.WaitTimeout
                 && waitResult != 0);

        lock (this)
        {
          // Work may have been queued after the wait timed out, so a new thread is started to take
          // it before this one leaves.
          if (!_disposing && _operations.Any())
          {
            StartThread();
          }
          PostExecute();
        }
      }
    }

    private void PostExecute()
    {
      _threadCount--;

      if (_threadCount == 0)
      {
        _lastThreadEndedEvent.Set();
      }
    }
  }
}

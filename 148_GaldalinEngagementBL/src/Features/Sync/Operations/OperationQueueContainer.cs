/*
 * Keeps one OperationQueue for each distinct access layer info and creates it on first request. A
 * lock on the instance keeps lookups and disposal from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
  public class OperationQueueContainer : IOperationQueueContainer
  {
    private readonly IOperationAccessLayerFactory _operationAccessLayerFactory;
    private readonly List<IOperationQueue> _operationQueues = new List<IOperationQueue>();

    public OperationQueueContainer(IOperationAccessLayerFactory operationAccessLayerFactory)
    {
      _operationAccessLayerFactory = operationAccessLayerFactory;
    }

    public void Dispose()
    {
      lock (this)
      {
        foreach (var operationQueue in _operationQueues)
        {
          // Each queue's Dispose blocks until its threads end, so this holds the lock until every
          // queue has stopped.
          operationQueue.Dispose();
        }

        _operationQueues.Clear();
      }
    }

    public IOperationQueue GetOperationQueue(IOperationAccessLayerInfo operationAccessLayerInfo)
    {
      lock (this)
      {
        // Matching uses the info's own Equals, so equal infos share a queue even when they are
        // different objects.
        var operationQueue = _operationQueues.FirstOrDefault(oq => oq.OperationAccessLayerInfo.Equals(operationAccessLayerInfo));

        if (operationQueue == null)
        {
          operationQueue = new OperationQueue(operationAccessLayerInfo,
                                              _operationAccessLayerFactory);
          _operationQueues.Add(operationQueue);
        }

        return operationQueue;
      }
    }
  }  
}

/*
 * Merges two queues of BinderCfr, each sorted by CompareTo, into one sorted queue, in the manner
 * of a merge-sort merge step. When the two heads compare equal, only the source entry is kept; it
 * takes the OR of both entries' inconsistency and in-transit flags, and the target entry is
 * dropped.
 */
using System.Collections.Generic;
using System.Linq;

namespace CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderListBuilder
{
    public static class MergeBinderCfrQueues
    {
        public static Queue<BinderCfr> Merge(Queue<BinderCfr> sourceQueue, Queue<BinderCfr> targetQueue)
        {
            var returnQueue = new Queue<BinderCfr>();
            while (sourceQueue.Any() || targetQueue.Any())
            {
                if (!targetQueue.Any())
                {
                    returnQueue.Enqueue(sourceQueue.Dequeue());
                    continue;
                }
                if (!sourceQueue.Any())
                {
                    returnQueue.Enqueue(targetQueue.Dequeue());
                    continue;
                }
                // Example: source A, C and target B, C give A, B, then a single C that carries the
                // flags of both C entries.
                var diff = sourceQueue.First().CompareTo(targetQueue.First());
                if (diff == 0)
                {
                    sourceQueue.First().HasInconsistentLfrCfr |= targetQueue.First().HasInconsistentLfrCfr;
                    sourceQueue.First().InIntransitState |= targetQueue.First().InIntransitState;
                    targetQueue.Dequeue();
                }
                else if (diff < 0)
                    returnQueue.Enqueue(sourceQueue.Dequeue());
                else
                    returnQueue.Enqueue(targetQueue.Dequeue());
            }
            return returnQueue;
        }
    }
}

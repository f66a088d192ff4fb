/*
 * Turns the merged, sorted BinderCfr queue into ProblemBinders. A single pass finds Bids that
 * appear under more than one Cfr guid. Meanwhile, every dequeued entry flagged as in transit or
 * inconsistent is gathered into the static InconsistantBinders list. Binders from that list that
 * are not already covered by a duplicate are then built from their single Cfr guid. The static
 * list is cleared at the start of each GetProblemBinders call.
 */
using System.Collections.Generic;
using System.Linq;
using CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderBuilder;

namespace CFRBinderCleanUp.BL.Entity.Builder.ProblemBinderListBuilder
{
    public static class SearchProblemBinders
    {
        /// <summary>
        /// Holds at most one entry per Bid; later flagged entries with the same Bid OR their flags
        /// into that entry.
        /// </summary>
        private static readonly List<BinderCfr> InconsistantBinders = new List<BinderCfr>();
        private static readonly ProblemBinderBuilder.ProblemBinderBuilder ProblemBinderBuilder = new ProblemBinderBuilder.ProblemBinderBuilder();

        public static List<ProblemBinder> GetProblemBinders(Queue<BinderCfr> binderCfrQueue)
        {
            InconsistantBinders.Clear();
            return MergeDuplicatedBindersWithInconsistantBinders(GetDuplicatedBinders(binderCfrQueue));
        }

        public static List<ProblemBinder> MergeDuplicatedBindersWithInconsistantBinders(List<ProblemBinder> duplicatedBinders)
        {
            // Adds to and returns the list that was passed in, not a copy.
            var problemBinders = duplicatedBinders;
            // The BinderCfr Bid is compared through ToString because Build stores
            // ProblemBinder.Bid as that string.
            InconsistantBinders.FindAll(b => !duplicatedBinders.Exists(d => d.Bid == b.Bid.ToString())).ForEach(b =>
            {
                var guids = new List<System.Guid> {b.CfrGuid};
                problemBinders.Add(ProblemBinderBuilder.Build(b, guids));
            });
            return problemBinders;
        }

        private static List<ProblemBinder> GetDuplicatedBinders(Queue<BinderCfr> binderCfrQueue)
        {
            var duplicatedBinders = new List<ProblemBinder>();
            if (!binderCfrQueue.Any()) return duplicatedBinders;

            var node = PopupNextNode(binderCfrQueue);
            
            while (binderCfrQueue.Any())
            {
                var nextNode = PopupNextNode(binderCfrQueue);

                // Ignore identical nodes
                if (nextNode.Equals(node)) continue;

                // Two nodes are with the same Bid but different with their hosting Cfr guid
                if (nextNode.Bid == node.Bid && nextNode.CfrGuid != node.CfrGuid)
                {
                    // Only the first two guids of a Bid are kept, even when more entries share
                    // that Bid.
                    var guids = new List<System.Guid> { nextNode.CfrGuid, node.CfrGuid };
                    var binder = node;

                    // Pass through all nodes with the same Bid until we find a new node
                    while (node.Bid == nextNode.Bid && binderCfrQueue.Any())
                        node = PopupNextNode(binderCfrQueue);

                    // Copies flags seen on all entries of this Bid onto the node before it is
                    // built.
                    MergeInconsistantStates(binder);
                    // Example: the queue X/g1, X/g2, X/g3, Y/g1 gives one ProblemBinder for X with
                    // guids g2 and g1, and node ends on Y/g1.
                    duplicatedBinders.Add(ProblemBinderBuilder.Build(binder, guids));

                    // Skips the node = nextNode step, because node already holds the first entry
                    // after the duplicated Bid.
                    continue;
                }
                node = nextNode;
            }

            return duplicatedBinders;
        }

        private static BinderCfr PopupNextNode(Queue<BinderCfr> queue)
        {
            var node = queue.Dequeue();
            // Every dequeued entry passes through here, including those passed over for a
            // duplicated Bid, so their flags are still gathered.
            AddInconsistantBinder(node);
            return node;
        }

        private static void AddInconsistantBinder(BinderCfr node)
        {
            if (!node.InIntransitState && !node.HasInconsistentLfrCfr) return;

            if (InconsistantBinders.Exists(b => b.Bid == node.Bid))
            {
                InconsistantBinders.FindAll(b => b.Bid == node.Bid).ForEach(b =>
                {
                    b.HasInconsistentLfrCfr = b.HasInconsistentLfrCfr || node.HasInconsistentLfrCfr;
                    b.InIntransitState = b.InIntransitState || node.InIntransitState;
                });
            }
            else InconsistantBinders.Add(node);
        }

        private static void MergeInconsistantStates(BinderCfr node)
        {
            InconsistantBinders.FindAll(i => i.Bid == node.Bid).ForEach(b =>
            {
                node.HasInconsistentLfrCfr = node.HasInconsistentLfrCfr || b.HasInconsistentLfrCfr;
                node.InIntransitState = node.InIntransitState || b.InIntransitState;
            });
        }
    }
}

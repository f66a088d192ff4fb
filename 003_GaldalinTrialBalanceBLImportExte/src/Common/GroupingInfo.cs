using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    /// <summary>
    /// Container class for linked list. 
    /// </summary>
    public class GroupingInfo
    {

        /// <summary>
        /// The data item
        /// </summary>
        private IGroupingIdentity m_EngagementGroupingIdentity;

        /// <summary>
        /// The group name
        /// </summary>
        public string EngagementGroupingDescription;

        /// <summary>
        ///The group ID from the engagement.
        /// </summary>
        public int EngagementGroupingIntId;

        /// <summary>
        /// The next item in the linked list.
        /// </summary>
        public GroupingInfo Next;

        /// <summary>
        /// The first subgroup of this item.
        /// </summary>
        public GroupingInfo FirstSubgroup;

        /// <summary>
        /// Gets or sets the engagement grouping identity.
        /// </summary>
        /// <value>
        /// The engagement grouping identity.
        /// </value>
        public IGroupingIdentity EngagementGroupingIdentity
        {

            get
            {
                return m_EngagementGroupingIdentity;
            }
            set
            {

                m_EngagementGroupingIdentity = value; 
            }
        }

        /// <summary>
        /// Resets for new engagement.
        /// </summary>
        public void ResetForNewEntity()
        {

            // Sets EngagementGroupingIntId to 0 on this node, every later sibling and,
            // recursively, all their subgroups, so IDs from a previous engagement are not reused.
            GroupingInfo currentNode;

            using (var functionTimer = new FunctionTimer())
            {
                // recurse down to the bottom subgroup and then work up.
                if (this.FirstSubgroup != null)
                {
                    // Only this node's subgroups are descended here; each later sibling's subgroups are
                    // reset in the loop below.
                    FirstSubgroup.ResetForNewEntity();
                }


                // iterate along the linked list, starting with the current node.
                currentNode = this;

                while (currentNode != null)
                {

                    currentNode.EngagementGroupingIntId = 0;
                    if (currentNode != this && currentNode.FirstSubgroup != null)
                    {
                        currentNode.FirstSubgroup.ResetForNewEntity();
                    }
                    currentNode = currentNode.Next;
                }


            }
        }

    }
}
